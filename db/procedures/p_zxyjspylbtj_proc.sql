-- 在校研究生分培养类别统计(TjBbInfo/GraduateTrainingTypeStatsPage): @nd 年级的在校学生(status '1')按学生类别计人数
create procedure p_zxyjspylbtj_proc
	@nd varchar(10)
as
select xslb=(select xslb from dm_xslb where xslbm=a.xslb), count(*) rs
from xj a
where a.nj=@nd and a.status='1'
group by a.xslb
order by a.xslb
