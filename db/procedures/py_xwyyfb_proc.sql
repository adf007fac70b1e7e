-- 学位英语分班统计(Scheduling/englishClassSet): 年级 @nj(学号前两位为入学年份)的入学英语成绩(py_ssrxyycj)落在各班级类别(py_yyfbsz)
-- 分数段 zdf..zgf 的人数及占总人数的百分比; 第一行为合计
create procedure py_xwyyfb_proc
	@nj varchar(10)
as
select xh, cj = cast(cj as decimal(5,1)) into #cj from py_ssrxyycj
where LEFT(CONVERT(VARCHAR(8),CONVERT(DATETIME,LEFT(XH,2)+'-01-01'),112),4) = @nj
declare @zrs int
select @zrs = count(*) from #cj
select bjlb, zdf, zgf, rs, bl from (
	select px = 0, bjlb = N'合计', zdf = null, zgf = null, rs = @zrs, bl = 100.0
	union all
	select a.bjlbm, a.bjlb, a.zdf, a.zgf, (select count(*) from #cj where cj >= a.zdf and cj <= a.zgf),
		case when @zrs = 0 then 0 else round((select count(*) from #cj where cj >= a.zdf and cj <= a.zgf) * 100.0 / @zrs, 1) end
	from py_yyfbsz a
) t order by px
GO
