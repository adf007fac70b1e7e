-- 助教/助管(及助研)统计(Faculty/AssistantStats @lb '1', Faculty/zgtj @lb '3'): 年度 @nd 类别 @lb 的发放记录按院系汇总人数、金额
create procedure p_zjzgtj_proc
	@lb nvarchar(10),
	@nd nvarchar(10)
as
select 院系=c.xsmc,人数=count(distinct b.xh),金额=sum(b.je)
from xj_szxxb b join xj a on a.xh=b.xh left join py_xs c on c.xsbh=a.yxsh
where b.lb=@lb and b.nd=@nd
group by a.yxsh,c.xsmc
order by a.yxsh
