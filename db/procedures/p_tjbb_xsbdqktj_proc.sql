-- 学生变动情况统计(TjBbInfo/StudentChangeStatisticsPage): @nd 年异动的学生按异动类别计人次
create procedure p_tjbb_xsbdqktj_proc
	@nd varchar(10)
as
select ydlb=(select ydlb from dm_xjyd where ydlbm=a.ydm), count(*) rs
from xj_xjyd a
where cast(year(a.ydrq) as varchar(4))=@nd
group by a.ydm
order by a.ydm
