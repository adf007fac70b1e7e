-- 学位论文与成果信息(Degree/DegreeApplicationView 等学位申请查看): 学生 @xh 的答辩论文(xj_dblwxxb)一行,
-- 另有发表论文数(xw_lwcg, 按发表类别 dm_lwfblb 与收录情况 dm_lwslqk 的名称)与获奖次数(xw_lwcghjqk, 按获奖级别 dm_lwhjjb 与等次 dm_lwhjdc 的名称)
create procedure p_xwlwinfo_proc
	@xh varchar(20)
as
select a.xh,convert(varchar(10),a.lwdbrq,120) lwdbrq,a.lwlx,a.lwxtly,a.lwztc,a.lwtm,a.lwzs,convert(varchar(10),a.lwqzrq,120) lwqzrq,
	zls=(select count(*) from xw_lwcg where xh=a.xh),
	gnkwfblws=(select count(*) from xw_lwcg c,dm_lwfblb d where c.fbnb=d.fblbm and c.xh=a.xh and d.fblb=N'国内刊物'),
	gwkwfblws=(select count(*) from xw_lwcg c,dm_lwfblb d where c.fbnb=d.fblbm and c.xh=a.xh and d.fblb=N'国外刊物'),
	gnhylws=(select count(*) from xw_lwcg c,dm_lwfblb d where c.fbnb=d.fblbm and c.xh=a.xh and d.fblb=N'国内会议'),
	gjhylws=(select count(*) from xw_lwcg c,dm_lwfblb d where c.fbnb=d.fblbm and c.xh=a.xh and d.fblb=N'国际会议'),
	scisls=(select count(*) from xw_lwcg c,dm_lwslqk d where c.slqk=d.slqkm and c.xh=a.xh and d.slqk='SCI'),
	eisls=(select count(*) from xw_lwcg c,dm_lwslqk d where c.slqk=d.slqkm and c.xh=a.xh and d.slqk='EI'),
	istpsls=(select count(*) from xw_lwcg c,dm_lwslqk d where c.slqk=d.slqkm and c.xh=a.xh and d.slqk='ISTP'),
	gj1djcs=(select count(*) from xw_lwcghjqk c,dm_lwhjjb j,dm_lwhjdc d where c.hjjb=j.lwhjjbm and c.hjdc=d.lwhjdcm and c.xh=a.xh and j.lwhjjb=N'国家级' and d.lwhjdc=N'一等奖'),
	gj2djcs=(select count(*) from xw_lwcghjqk c,dm_lwhjjb j,dm_lwhjdc d where c.hjjb=j.lwhjjbm and c.hjdc=d.lwhjdcm and c.xh=a.xh and j.lwhjjb=N'国家级' and d.lwhjdc=N'二等奖'),
	gj3djcs=(select count(*) from xw_lwcghjqk c,dm_lwhjjb j,dm_lwhjdc d where c.hjjb=j.lwhjjbm and c.hjdc=d.lwhjdcm and c.xh=a.xh and j.lwhjjb=N'国家级' and d.lwhjdc=N'三等奖'),
	gj4djcs=(select count(*) from xw_lwcghjqk c,dm_lwhjjb j,dm_lwhjdc d where c.hjjb=j.lwhjjbm and c.hjdc=d.lwhjdcm and c.xh=a.xh and j.lwhjjb=N'国家级' and d.lwhjdc=N'四等奖'),
	sb1djcs=(select count(*) from xw_lwcghjqk c,dm_lwhjjb j,dm_lwhjdc d where c.hjjb=j.lwhjjbm and c.hjdc=d.lwhjdcm and c.xh=a.xh and j.lwhjjb=N'省部级' and d.lwhjdc=N'一等奖'),
	sb2djcs=(select count(*) from xw_lwcghjqk c,dm_lwhjjb j,dm_lwhjdc d where c.hjjb=j.lwhjjbm and c.hjdc=d.lwhjdcm and c.xh=a.xh and j.lwhjjb=N'省部级' and d.lwhjdc=N'二等奖'),
	sb3djcs=(select count(*) from xw_lwcghjqk c,dm_lwhjjb j,dm_lwhjdc d where c.hjjb=j.lwhjjbm and c.hjdc=d.lwhjdcm and c.xh=a.xh and j.lwhjjb=N'省部级' and d.lwhjdc=N'三等奖')
from xj_dblwxxb a
where a.xh=@xh
