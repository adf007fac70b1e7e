-- 学位论文盲审报送表(Graduation/ThesisBlindReviewListPage): 登记日期(yyyyMMdd)在 @qsrq 至 @jzrq 的送审论文, 按编号
create procedure p_xwlwmsbsb_proc
	@qsrq varchar(8),
	@jzrq varchar(8)
as
select a.wslwbh,a.xh,b.xm,xsmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),
	dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),djrq=convert(varchar(10),a.wslwdjrq,120)
from xw_xwlwmsdjb a join xj b on a.xh=b.xh
where convert(varchar(8),a.wslwdjrq,112) between @qsrq and @jzrq
order by a.wslwbh
