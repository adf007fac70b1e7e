-- 生成专业学位研究生培养计划(Scheduling/MajorCoursePlanPage): 年级 @nj、专业 @zydm 的专业学位学生(xsfl 20)
-- 从专业培养计划(py_zypyjh)得到尚未列入其培养计划(py_pyjh)的课程
create procedure p_sczyxwspyjh_zy_proc
	@nj varchar(10),
	@zydm varchar(20)
as
insert into py_pyjh (xh,kcbh,xklx,kcxf,xxxq,bz,kclx)
select x.xh,p.kcbh,p.xklx,p.kcxf,p.xxxq,p.bz,p.kclx
from xj x, py_zypyjh p
where x.xsfl='20' and x.nj=@nj and x.zydm=@zydm and p.nj=@nj and p.zydm=@zydm
	and not exists (select * from py_pyjh where xh=x.xh and kcbh=p.kcbh)
