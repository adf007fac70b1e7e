-- 研究生指导教师情况(TjBbInfo/GraduateSupervisorStats): 导师按导师类别计人数, 其中女(xbm '2')、在岗(zgxx '1')
create procedure p_tjbb_yjsdsqttj_proc
as
select dslb=(select dslb from dm_dslb where dslbm=a.dslbm), count(*) rs,
	sum(case when a.xbm='2' then 1 else 0 end) nrs,
	sum(case when a.zgxx='1' then 1 else 0 end) zgrs
from xk_dsxx a
group by a.dslbm
order by a.dslbm
