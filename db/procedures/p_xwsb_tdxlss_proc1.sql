-- 同等学力硕士学位上报名单(Degree/xwsb_tdxl 的列表、照片与导出): 同 p_xwsb_tdxlss_proc 的学生, 另加院系、专业名称
create procedure p_xwsb_tdxlss_proc1
	@qsrq datetime,
	@jzrq datetime
as
select xh,xm,xb,sfzh zjhm,
	yxmc=(select xsmc from py_xs where xsbh=xj.yxsh),
	zymc=(select mc from py_zy where zydm=xj.zydm),
	gzdw,
	xwzh xwzsh,convert(varchar(10),sxwrq,120) hxwrq
from xj
where (xsfl='30' or (xsfl='20' and xslb in ('6','60'))) and sxwrq between @qsrq and @jzrq
order by xh
