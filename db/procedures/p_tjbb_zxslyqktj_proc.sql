-- 在校学生来源情况统计(TjBbInfo/StudentSourceStats): 在校学生(status '1')按考生来源(dm_xsly)计人数
create procedure p_tjbb_zxslyqktj_proc
as
select xsly=isnull((select xsly from dm_xsly where xslym=a.kslym),N'其他'), count(*) rs
from xj a
where a.status='1'
group by a.kslym
order by a.kslym
