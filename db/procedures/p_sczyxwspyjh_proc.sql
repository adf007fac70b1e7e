-- 生成专业学位研究生培养计划(Scheduling/pyjhzd_zyxws): 班级 @bjbh 的学生从班级培养计划(py_bjpyjh)得到尚未列入其培养计划(py_pyjh)的课程
create procedure p_sczyxwspyjh_proc
	@bjbh varchar(20)
as
insert into py_pyjh (xh,kcbh,xklx,kcxf,xxxq,bz,kclx)
select x.xh,p.kcbh,p.xklx,p.kcxf,p.xxxq,p.bz,p.kclx
from xj x, py_bjpyjh p
where x.bjbh=@bjbh and p.bjbh=@bjbh
	and not exists (select * from py_pyjh where xh=x.xh and kcbh=p.kcbh)
GO
