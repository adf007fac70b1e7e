-- 研究生指导工作量统计(Scheduling/py_gzl_yjszdcx): 年度 @nd 院系 @yxsh('%' 不限)各导师所带一、二、三年级(年级 @nd, @nd-1, @nd-2)学生数,
-- 工作量 = 各生按学生分类与年级取 py_gzl_yjszdbz 的系数之和
create procedure p_yjszdgzl_proc
	@nd varchar(10),
	@yxsh varchar(10)
as
declare @nd1 varchar(10), @nd2 varchar(10)
set @nd1=cast(cast(@nd as int)-1 as varchar(10))
set @nd2=cast(cast(@nd as int)-2 as varchar(10))
select d.dsbh,d.dsxm,yxmc=(select xsmc from py_xs where xsbh=d.yxsh),
	ynjrs=(select count(*) from xj where dsbh=d.dsbh and nj=@nd),
	enjrs=(select count(*) from xj where dsbh=d.dsbh and nj=@nd1),
	snjrs=(select count(*) from xj where dsbh=d.dsbh and nj=@nd2),
	gzl=isnull((select sum(case when x.nj=@nd then z.ynj when x.nj=@nd1 then z.enj else z.snj end)
		from xj x, py_gzl_yjszdbz z where x.dsbh=d.dsbh and z.xsfl=x.xsfl and x.nj in (@nd,@nd1,@nd2)),0)
from xk_dsxx d
where isnull(d.yxsh,'') like @yxsh and exists(select * from xj where dsbh=d.dsbh and nj in (@nd,@nd1,@nd2))
order by d.dsbh
GO
