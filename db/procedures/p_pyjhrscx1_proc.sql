-- 学院上课任务生成查询(Scheduling/xyskrwscx, xyskrwscx_print): 院系 like @yx 开的课程(课程编号 like @kcbh)有多少年级 like @nj 的学生列入了培养计划;
-- @gl '1' 时只数院系 @yx 自己的学生; @jj 开课季节 '0' 春 '1' 秋 时取该季节与春秋季('2')的课程, '2' 时取全部
create procedure p_pyjhrscx1_proc
	@yx varchar(10),
	@nj varchar(10),
	@gl varchar(1),
	@kcbh varchar(20),
	@jj varchar(1)
as
select k.kcbh,k.kcmc,kcxz=(select kclb from dm_kclb where kclbm=k.kclbm),k.kczxs,k.kcxf,yxmc=(select xsmc from py_xs where xsbh=k.yxsh),
	zrs=(select count(*) from py_pyjh a join xj b on b.xh=a.xh where a.kcbh=k.kcbh and isnull(b.nj,'') like @nj and (@gl<>'1' or b.yxsh like @yx))
from py_kc k
where isnull(k.yxsh,'') like @yx and k.kcbh like @kcbh and (@jj='2' or k.kkjj=@jj or k.kkjj='2') and exists (select * from py_pyjh where kcbh=k.kcbh)
order by k.kcbh
GO
