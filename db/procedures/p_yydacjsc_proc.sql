-- 英语档案成绩生成(DataQueryClass.RunStroeProcessForEnglishMarkArc): 考期 @kqbh 的学位英语考试成绩存为档案成绩(cxcj)
create procedure p_yydacjsc_proc
	@kqbh nvarchar(10)
as
update yytk_bxcj set cxcj = kscj where kqbh = @kqbh and kscj is not null
GO
