-- 培养计划课程统计(Scheduling/TrainingPlanStatisticsPage): 院系 @yx(like)、年级 @nj 学生的培养计划中各课程的人数;
-- @kclx '1' 只统计学位课(py_pyjh.xklx '1'), @term1..@term2 修读学期范围('%' 不限), 人数不少于 @xxrs(空不限)
create procedure p_pyjhtj_proc
	@yx nvarchar(20),
	@nj nvarchar(10),
	@kclx nvarchar(10),
	@term1 nvarchar(10),
	@term2 nvarchar(10),
	@xxrs nvarchar(10)
as
select a.kcbh, c.kcmc, c.kcxf, rs = count(*)
from py_pyjh a, xj b, py_kc c
where a.xh = b.xh and a.kcbh = c.kcbh and b.yxsh like @yx and b.nj = @nj
	and (@kclx <> '1' or a.xklx = '1')
	and (@term1 = '%' or cast(a.xxxq as int) >= cast(@term1 as int))
	and (@term2 = '%' or cast(a.xxxq as int) <= cast(@term2 as int))
group by a.kcbh, c.kcmc, c.kcxf
having count(*) >= cast(isnull(nullif(@xxrs, ''), '0') as int)
order by a.kcbh
GO
