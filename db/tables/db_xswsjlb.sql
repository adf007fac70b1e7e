-- 学生论文送审(盲审)成绩: 每份送审论文一行(列序为 ThesisUnitPage 的 insert ... select 所需)
CREATE TABLE db_xswsjlb (
	nd nvarchar(10) NULL,	-- 送审年度
	xh nvarchar(20) NULL,	-- 学号(xj.xh)
	wsdwdm nvarchar(20) NULL,	-- 送审单位代码
	wslwbh nvarchar(30) NULL,	-- 送审论文编号(xw_xwlwmsdjb.wslwbh)
	wslwcj nvarchar(10) NULL,	-- 送审论文成绩
	sftydb char(1) NULL,	-- 是否同意答辩
	sfzcss char(1) NULL,	-- 是否再次送审
	wcbj char(1) NULL	-- 完成(成绩已返回)标记
)
