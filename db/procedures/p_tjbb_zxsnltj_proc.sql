-- 在校学生年龄情况(TjBbInfo/StudentAgeStats): 在校学生(status '1')按学生类别计人数与各年龄段人数
create procedure p_tjbb_zxsnltj_proc
as
select xslb=(select xslb from dm_xslb where xslbm=a.xslb), count(*) rs,
	sum(case when datediff(yy,a.csrq,getdate())<25 then 1 else 0 end) nl1,
	sum(case when datediff(yy,a.csrq,getdate()) between 25 and 29 then 1 else 0 end) nl2,
	sum(case when datediff(yy,a.csrq,getdate()) between 30 and 34 then 1 else 0 end) nl3,
	sum(case when datediff(yy,a.csrq,getdate()) between 35 and 39 then 1 else 0 end) nl4,
	sum(case when datediff(yy,a.csrq,getdate())>=40 then 1 else 0 end) nl5
from xj a
where a.status='1'
group by a.xslb
order by a.xslb
