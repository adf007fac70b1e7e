-- 学历博士学位上报名单(Degree/DegreeReportPage 的列表、照片与导出): 同 p_xwsb_xlbs_proc, 另加院系、专业名称
create procedure p_xwsb_xlbs_proc1
	@qsrq datetime,
	@jzrq datetime
as
select xh,xm,xb,sfzh zjhm,
	yxmc=(select xsmc from py_xs where xsbh=xj.yxsh),
	zymc=(select mc from py_zy where zydm=xj.zydm),
	xwzh xwzsh,convert(varchar(10),sxwrq,120) hxwrq
from xj
where xsfl='11' and sxwrq between @qsrq and @jzrq
order by xh
