-- 学历博士学位上报数据(Degree/DegreeReportPage 的导出): 学历博士生(xsfl 11), 授学位日期在 @qsrq 与 @jzrq 之间
create procedure p_xwsb_xlbs_proc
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
where xsfl='11' and sxwrq between @qsrq and @jzrq
order by xh
