-- 培养计划课程统计明细(Scheduling/TrainingPlanDetailPage): 培养计划中有课程 @kcbh 的学生, 条件同 p_pyjhtj_proc
create procedure p_pyjhtjmc_proc
	@yx nvarchar(20),
	@kclx nvarchar(10),
	@term1 nvarchar(10),
	@term2 nvarchar(10),
	@kcbh nvarchar(20)
as
select b.xh, b.xm, d.xsmc, b.nj, a.xxxq, a.kcxf
from py_pyjh a inner join xj b on a.xh = b.xh left join py_xs d on b.yxsh = d.xsbh
where a.kcbh = @kcbh and b.yxsh like @yx
	and (@kclx <> '1' or a.xklx = '1')
	and (@term1 = '%' or cast(a.xxxq as int) >= cast(@term1 as int))
	and (@term2 = '%' or cast(a.xxxq as int) <= cast(@term2 as int))
order by b.xh
GO
