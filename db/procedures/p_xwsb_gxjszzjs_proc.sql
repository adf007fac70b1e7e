-- 高校教师在职攻读硕士学位上报数据(Degree/xwsb_gxjszzjs): 学生类别 60、65, 授学位日期在 @qsrq 与 @jzrq 之间, 列同 xwsb_gdxxjsEdit 的上报项
create procedure p_xwsb_gxjszzjs_proc
	@qsrq datetime,
	@jzrq datetime
as
select case when xslb='60' then '9201' when xslb='65' then '9101' end gxzzxwlbm,
	xxdm=(select xxdm from syspara),
	ejxkdm=(select jwzydm from py_zy where zydm=xj.zydm),
	xh,xm,case when xb='男' then '1' when xb='女' then '2' end xbm,
	convert(varchar(10),csrq,120) csrq,sfzh,
	dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),
	xwzh xwzsh,convert(varchar(10),sxwrq,120) hxwrq
from xj
where xslb in ('60','65') and sxwrq between @qsrq and @jzrq
order by xh
