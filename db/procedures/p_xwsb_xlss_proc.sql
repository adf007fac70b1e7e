-- 学历硕士学位上报数据(Degree/DegreeReportPage2 的导出): 学历生(xsfl 首位 1), 授学位日期在 @qsrq 与 @jzrq 之间
create procedure p_xwsb_xlss_proc
	@qsrq datetime,
	@jzrq datetime
as
select xxdm=(select xxdm from syspara),
	ejxkdm=(select jwzydm from py_zy where zydm=xj.zydm),
	xh,xm,case when xb='男' then '1' when xb='女' then '2' end xbm,
	convert(varchar(10),csrq,120) csrq,sfzh zjhm,
	dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),
	xwzh xwzsh,convert(varchar(10),sxwrq,120) hxwrq
from xj
where left(xsfl,1)='1' and sxwrq between @qsrq and @jzrq
order by xh
