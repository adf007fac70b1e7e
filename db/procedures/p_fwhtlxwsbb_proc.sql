-- 分委员会讨论学位申报表(Degree/DegreeDeclarationPage): 分委员会 @fwhbh 在 @nd 年度 @pc 批次讨论名单中的学生, 学位类型(dm_xslb.xwlx) like @xwlx ('%' 为全部)
create procedure p_fwhtlxwsbb_proc
	@nd varchar(10),
	@pc varchar(20),
	@xwlx varchar(10),
	@fwhbh varchar(10)
as
select a.xh,b.xm,b.xb,
	xwlx=(select xwlx from dm_xwlx where xwlxm=c.xwlx),
	zymc=(select mc from py_zy where zydm=b.zydm),
	dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),
	d.lwtm
from xw_fwh_tlmdscb a join xj b on a.xh=b.xh left join dm_xslb c on b.xslb=c.xslbm left join xj_dblwxxb d on a.xh=d.xh
where a.fwhbh=@fwhbh and a.nd=@nd and a.pc=@pc and isnull(c.xwlx,'') like @xwlx
order by a.xh
