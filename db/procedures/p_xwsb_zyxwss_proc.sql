-- 专业学位上报数据(Degree/xwsb_zyxw 的导出): 专业学位研究生(xsfl 20, 学生类别不为 6、60, 同 xwsbinfolist 打开 xwsb_zyxwEdit 的学生), 授学位日期在 @qsrq 与 @jzrq 之间
create procedure p_xwsb_zyxwss_proc
	@qsrq datetime,
	@jzrq datetime
as
select xxdm=(select xxdm from syspara),
	zyxwlbm=(select left(jwzydm,4) from xk_sbxwzy where xwzydm=xj.zydm),
	xh,xm,case when xb='男' then '1' when xb='女' then '2' end xbm,
	convert(varchar(10),csrq,120) csrq,sfzh zjhm,
	dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),
	xwzh xwzsh,convert(varchar(10),sxwrq,120) hxwrq
from xj
where xsfl='20' and isnull(xslb,'') not in ('6','60') and sxwrq between @qsrq and @jzrq
order by xh
