-- 研究生指导教师列表(Enrollment/dsxk): 全部导师按从事专业(xk_dsxx.cszym 存教委专业代码)、导师编号排列
create procedure p_dsjs_fxkcx_proc_1
as
select zymc=(select top 1 mc from py_zy where jwzydm=a.cszym),a.dsbh,a.dsxm,
	xb=case a.xbm when '1' then '男' when '2' then '女' else '' end,
	jszc=(select zyjszw from dm_zyjszw where zyjszwm=a.jszcm),
	dslb=(select dslb from dm_dslb where dslbm=a.dslbm)
from xk_dsxx a
order by a.cszym,a.dsbh
GO
