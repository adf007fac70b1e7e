-- 在校学生中其他情况统计(TjBbInfo/CampusStudentOtherStats): 在校学生(status '1')按学生类别计人数, 其中女、少数民族(民族码非 '01')、中共党员(政治面貌码 '01', '02')
create procedure p_tjbb_zxsqtqktj_proc
as
select xslb=(select xslb from dm_xslb where xslbm=a.xslb), count(*) rs,
	sum(case when a.xb=N'女' then 1 else 0 end) nrs,
	sum(case when isnull(a.mzm,'01')<>'01' then 1 else 0 end) ssmz,
	sum(case when a.zzmmm in ('01','02') then 1 else 0 end) dy
from xj a
where a.status='1'
group by a.xslb
order by a.xslb
