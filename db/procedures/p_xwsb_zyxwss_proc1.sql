-- 专业学位上报名单(Degree/xwsb_zyxw 的列表、照片与导出): 同 p_xwsb_zyxwss_proc 的学生, 另加院系、专业学位名称
create procedure p_xwsb_zyxwss_proc1
	@qsrq datetime,
	@jzrq datetime
as
select xh,xm,xb,sfzh zjhm,
	yxmc=(select xsmc from py_xs where xsbh=xj.yxsh),
	zymc=(select xwzymc from xk_sbxwzy where xwzydm=xj.zydm),
	xwzh xwzsh,convert(varchar(10),sxwrq,120) hxwrq
from xj
where xsfl='20' and isnull(xslb,'') not in ('6','60') and sxwrq between @qsrq and @jzrq
order by xh
