-- 研究生答辩审核时的盲审情况(Degree/GraduateDefensePage): 学生 @xh 抽中盲审(db_msxsxx)时一行, bz 说明盲审结果; 未抽中时无行
create procedure p_db_yjsyshsj_proc
	@xh varchar(20)
as
select xh,msjg,
	bz=case when msjg='1' then '该学生抽中盲审，盲审通过,可以审核' when msjg='0' then '该学生抽中盲审，盲审未通过' else '该学生抽中盲审，盲审结果未返回' end
from db_msxsxx
where xh=@xh
