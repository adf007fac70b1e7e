-- 同等学力硕士学位上报数据(Degree/xwsb_tdxl 的导出): 同等学力人员(xsfl 30, 或 xsfl 20 而学生类别 6、60, 同 xwsbinfolist 打开 xwsb_tdxlssEdit 的学生), 授学位日期在 @qsrq 与 @jzrq 之间
create procedure p_xwsb_tdxlss_proc
	@qsrq datetime,
	@jzrq datetime
as
select xxdm=(select xxdm from syspara),
	ejxkdm=(select jwzydm from py_zy where zydm=xj.zydm),
	xh sqh,xm,case when xb='男' then '1' when xb='女' then '2' end xbm,
	convert(varchar(10),csrq,120) csrq,sfzh zjhm,
	dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),
	left(gzdw,15) gzdw,
	xwzh xwzsh,convert(varchar(10),sxwrq,120) hxwrq
from xj
where (xsfl='30' or (xsfl='20' and xslb in ('6','60'))) and sxwrq between @qsrq and @jzrq
order by xh
