-- 学费分配分单位查询(StudentRecords/jffpqkSearch): 学费分配设置(xj_xsjf_fpszb)的每一行, 其班级学生 @fpnd 年所交费用之和, 按分配比例(百分数)分得的金额
create procedure p_xffpfdwcx_proc
	@fpnd varchar(10)
as
select a.fpdwmc, a.fpnd, b.bjmc, a.fpbl,
	jfje = isnull((select sum(j.jfje) from xj_xsjfjlb j, xj x where j.xh = x.xh and x.bjbh = a.bjid and year(j.jfrq) = convert(int, @fpnd)), 0)
into #fp
from xj_xsjf_fpszb a left join xj_zyxwbjxx b on a.bjid = b.bjbh
select fpdwmc, fpnd, bjmc, fpbl, jfje, fpje = convert(decimal(12,2), jfje * fpbl / 100) from #fp order by fpdwmc, fpnd, bjmc
GO
