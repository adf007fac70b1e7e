-- 本院系学生选外院课程情况(Scheduling/wyxktj): 学期 @xq 中, 培养院系 @ssyx 的学生所选的外院系(开课院系 like @cxyx)开课班及其人数
create procedure p_py_byxwykcqktj
	@xq varchar(10),
	@ssyx varchar(10),
	@cxyx varchar(10)
as
select kcbj=a.kcbh+a.bjmc,a.kcbh,a.kcmc,a.bjmc,kkyx=(select xsmc from py_xs where xsbh=a.yx),rs=count(distinct c.xh)
from py_kkbj a join py_kkbj_xkjg c on c.bjid=a.id join xj b on b.xh=c.xh
where a.termcode=@xq and b.yxsh=@ssyx and a.yx<>@ssyx and a.yx like @cxyx
group by a.kcbh,a.bjmc,a.kcmc,a.yx
order by a.kcbh,a.bjmc
GO
