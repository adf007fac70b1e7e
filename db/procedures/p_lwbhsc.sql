-- 送审论文编号生成: 学生分类首位(1 硕士 'S', 其余 'B')+ 年份 + 四位流水号(按已登记的学生数)
CREATE PROCEDURE p_lwbhsc
	@xsfl nvarchar(10)
AS
	select case when right(@xsfl, 1) = '0' then 'S' else 'B' end + convert(varchar(4), year(getdate()))
		+ right('0000' + convert(varchar(10), (select count(distinct xh) from xw_xwlwmsdjb) + 1), 4)
