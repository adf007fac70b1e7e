-- 外院系学生选本院课程情况(Scheduling/wyxbyxktj): 学期 @xq 中, 院系 @ssyx 开的课程班里外院系(培养院系 like @cxyx)学生的人数, 一个开课班一个培养院系一行
create procedure p_py_wyxbykcqktj
	@xq varchar(10),
	@ssyx varchar(10),
	@cxyx varchar(10)
as
select kcbj=a.kcbh+a.bjmc,a.kcbh,pyyxmc=(select xsmc from py_xs where xsbh=b.yxsh),pyyx=b.yxsh,a.kcmc,a.bjmc,rs=count(distinct c.xh)
from py_kkbj a join py_kkbj_xkjg c on c.bjid=a.id join xj b on b.xh=c.xh
where a.termcode=@xq and a.yx=@ssyx and b.yxsh<>@ssyx and b.yxsh like @cxyx
group by a.kcbh,a.bjmc,a.kcmc,b.yxsh
order by a.kcbh,a.bjmc,b.yxsh
GO
