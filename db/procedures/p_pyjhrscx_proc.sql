-- 培养计划选课人数(Scheduling/pyjhcx): 院系 like @yx 开的课程(课程编号 like @kcbh)有多少年级 like @nj 的学生列入了培养计划;
-- @gl '1' 时只数院系 @yx 自己的学生
create procedure p_pyjhrscx_proc
	@yx varchar(10),
	@nj varchar(10),
	@gl varchar(1),
	@kcbh varchar(20)
as
select k.kcbh,k.kcmc,k.kcxf,yxmc=(select xsmc from py_xs where xsbh=k.yxsh),
	rs=(select count(*) from py_pyjh a join xj b on b.xh=a.xh where a.kcbh=k.kcbh and isnull(b.nj,'') like @nj and (@gl<>'1' or b.yxsh like @yx))
from py_kc k
where isnull(k.yxsh,'') like @yx and k.kcbh like @kcbh and exists (select * from py_pyjh where kcbh=k.kcbh)
order by k.kcbh
GO
