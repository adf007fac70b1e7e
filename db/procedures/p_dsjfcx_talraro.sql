-- 导师经费查询(Enrollment/jfcx_talraro, jfcx_talraro_dy): 年度 @nd 院系 @yxsh('%' 不限)各导师(xk_dsxx)所带硕士(xj.xslb '2', 一、二年级: 年级 @nd, @nd-1)、
-- 博士(xslb '9', 一、二、三年级: 年级 @nd, @nd-1, @nd-2)人数, 经费 = 各年级人数 × 该年度每生经费标准(xk_dsjf: ssyjf, ssejf; bsyjf, bsejf, bssjf), 说明取其 ssysm.. bsssm;
-- 每导师每类学生一行: 导师、类别、一二三年级人数、经费、导师经费合计、说明、导师的行数(页面据此合并导师与合计两格)
create procedure p_dsjfcx_talraro
	@nd varchar(10),
	@yxsh varchar(10)
as
declare @nd1 varchar(10), @nd2 varchar(10)
set @nd1=cast(cast(@nd as int)-1 as varchar(10))
set @nd2=cast(cast(@nd as int)-2 as varchar(10))
select d.dsbh,ds=d.dsbh+' '+isnull(d.dsxm,''),xslb='2',lb='硕士',
	ynjrs=(select count(*) from xj where dsbh=d.dsbh and xslb='2' and nj=@nd),
	enjrs=(select count(*) from xj where dsbh=d.dsbh and xslb='2' and nj=@nd1),
	snjrs=0,
	ynjjf=isnull(f.ssyjf,0),enjjf=isnull(f.ssejf,0),snjjf=0,
	sm=ltrim(rtrim(isnull(f.ssysm,'')+' '+isnull(f.ssesm,'')))
into #rs
from xk_dsxx d, xk_dsjf f
where f.nd=@nd and isnull(d.yxsh,'') like @yxsh
insert into #rs
select d.dsbh,d.dsbh+' '+isnull(d.dsxm,''),'9','博士',
	(select count(*) from xj where dsbh=d.dsbh and xslb='9' and nj=@nd),
	(select count(*) from xj where dsbh=d.dsbh and xslb='9' and nj=@nd1),
	(select count(*) from xj where dsbh=d.dsbh and xslb='9' and nj=@nd2),
	isnull(f.bsyjf,0),isnull(f.bsejf,0),isnull(f.bssjf,0),
	ltrim(rtrim(isnull(f.bsysm,'')+' '+isnull(f.bsesm,'')+' '+isnull(f.bsssm,'')))
from xk_dsxx d, xk_dsjf f
where f.nd=@nd and isnull(d.yxsh,'') like @yxsh
delete from #rs where ynjrs+enjrs+snjrs=0
select ds,lb,ynjrs,enjrs,snjrs,jf=ynjrs*ynjjf+enjrs*enjjf+snjrs*snjjf,
	hj=(select sum(ynjrs*ynjjf+enjrs*enjjf+snjrs*snjjf) from #rs where dsbh=r.dsbh),
	sm,hs=(select count(*) from #rs where dsbh=r.dsbh)
from #rs r
order by dsbh,xslb
GO
