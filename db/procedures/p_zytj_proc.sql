-- 助研统计(Faculty/MajorStatisticsPage): 年度 @nd 的助研('2')发放记录按院系汇总人数、金额
create procedure p_zytj_proc
	@nd varchar(10)
as
select 院系=c.xsmc,人数=count(distinct b.xh),金额=sum(b.je)
from xj_szxxb b join xj a on a.xh=b.xh left join py_xs c on c.xsbh=a.yxsh
where b.lb='2' and b.nd=@nd
group by a.yxsh,c.xsmc
order by a.yxsh
