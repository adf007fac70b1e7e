-- 培养方案调入(Scheduling/pyfa_intopyfa): 把年度 @ynd 学生分类 @yxsfl('sbld' 硕博连读即 '12')的培养方案(专业 like @zydm, 院系 like @yxsh)连同其课程
-- 复制为年度 @nd 学生分类 @xsfl 的方案; 目标中已有的方案和课程不再复制
create procedure p_pyfainto_pyfa
	@ynd nvarchar(10),
	@yxsfl nvarchar(10),
	@nd nvarchar(10),
	@xsfl nvarchar(10),
	@zydm nvarchar(20),
	@yxsh nvarchar(10)
as
if @yxsfl='sbld' set @yxsfl='12'
if @xsfl='sbld' set @xsfl='12'
insert into py_pyfa_m (zydm,xsfl,nd,yxsh,xwxf,zxf,zgxf,yjfx,zynr,zsy,pymb,fabz,bdsm)
select a.zydm,@xsfl,@nd,a.yxsh,a.xwxf,a.zxf,a.zgxf,a.yjfx,a.zynr,a.zsy,a.pymb,a.fabz,a.bdsm from py_pyfa_m a
where a.nd=@ynd and a.xsfl=@yxsfl and a.zydm like @zydm and isnull(a.yxsh,'') like @yxsh
	and not exists (select * from py_pyfa_m b where b.zydm=a.zydm and b.xsfl=@xsfl and b.nd=@nd and isnull(b.yxsh,'')=isnull(a.yxsh,''))
insert into py_pyfa (zydm,xsfl,nd,yxsh,kcbh,kcxf,kcxs,xwk,kksj,kkfs,ksfs,zu,zunum1,zunum2,sm,bz,kclx)
select a.zydm,@xsfl,@nd,a.yxsh,a.kcbh,a.kcxf,a.kcxs,a.xwk,a.kksj,a.kkfs,a.ksfs,a.zu,a.zunum1,a.zunum2,a.sm,a.bz,a.kclx from py_pyfa a
where a.nd=@ynd and a.xsfl=@yxsfl and a.zydm like @zydm and isnull(a.yxsh,'') like @yxsh
	and not exists (select * from py_pyfa b where b.zydm=a.zydm and b.xsfl=@xsfl and b.nd=@nd and isnull(b.yxsh,'')=isnull(a.yxsh,'') and b.kcbh=a.kcbh)
GO
