-- 研究生科研业务费导师签收(Enrollment/dsexp 的 dsjf_tdxy, jfcx_tyxy_dy): 年级 @nj 院系 @yxsh('%' 不限, 导师 xk_dsxx.yxsh)各导师所带该年级硕士(xj.xslb '2')、博士(xslb '9')每生一行,
-- 经费 = 所学专业(py_zy.zydm = xj.zydm)的一级学科(py_zy.jwzydm 前四位 = py_dsjfbz.yjxkdm 前四位)、培养类别(py_dsjfbz.pylb = xslb)的计划内经费标准 jfbz, 无标准则 0;
-- 列: 导师、学号、姓名、类别、专业、一级学科、经费、签收(空, 供签名)、导师的行数(页面据此合并导师格)
create procedure p_dsjfcx_tdxy
	@nj varchar(10),
	@yxsh varchar(10)
as
select d.dsbh,ds=d.dsbh+' '+isnull(d.dsxm,''),x.xh,x.xm,x.xslb,lb=case x.xslb when '2' then '硕士' else '博士' end,
	zymc=isnull((select top 1 mc from py_zy where zydm=x.zydm),x.zymc),
	yjxk=(select top 1 left(jwzydm,4) from py_zy where zydm=x.zydm)
into #xs
from xj x, xk_dsxx d
where d.dsbh=x.dsbh and x.nj=@nj and x.xslb in ('2','9') and isnull(d.yxsh,'') like @yxsh
select ds,xh,xm,lb,zymc,
	xkmc=(select top 1 xkmc from xk_yjxk where left(xkdm,4)=s.yjxk),
	jf=isnull((select top 1 jfbz from py_dsjfbz where left(yjxkdm,4)=s.yjxk and pylb=s.xslb),0),
	qs='',
	hs=(select count(*) from #xs where dsbh=s.dsbh)
from #xs s
order by dsbh,xslb,xh
GO
