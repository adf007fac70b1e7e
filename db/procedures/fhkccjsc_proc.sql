-- 组合课程成绩生成(Grades/CombinedCourseScorePage): 学期 @xq 里, 组合课程 like @kcbh 的成绩 = 学生各子课程成绩 × 所占比例之和;
-- 先删该学期这些组合课程的旧成绩; 及格(>=60)得组合课程的学分, 否则 0
create procedure fhkccjsc_proc
	@xq varchar(10),
	@kcbh varchar(20) = '%'
as
delete from py_cj where termcode=@xq and kcbh in (select kcbh from py_kc_zkcsz where kcbh like @kcbh)
insert into py_cj (xh, termcode, kcbh, cj, kcxf)
select c.xh, @xq, z.kcbh, sum(c.cj*z.szcjbl),
	case when sum(c.cj*z.szcjbl)>=60 then (select kcxf from py_kc where kcbh=z.kcbh) else 0 end
from py_kc_zkcsz z join py_cj c on c.kcbh=z.zkkcbh and c.termcode=@xq
where z.kcbh like @kcbh
group by c.xh, z.kcbh
