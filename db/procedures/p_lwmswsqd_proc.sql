-- 送某盲审单位评审的学位论文清单(Graduation/ThesisReviewRequestPage, ThesisReviewRequestPrintPage): 送审单位 @wsdwdm 的送审论文,
-- 登记日期在 @qsrq 至 @jzrq(不给日期时不限), 按送审论文编号排, id 为序号
create procedure p_lwmswsqd_proc
	@wsdwdm nvarchar(20),
	@qsrq nvarchar(20) = null,
	@jzrq nvarchar(20) = null
as
select id=row_number() over (order by a.wslwbh),a.wslwbh,xkzy=(select mc from py_zy where zydm=x.zydm),
	lwtm=(select lwtm from xj_dblwxxb where xh=a.xh),bz=''
from db_xswsjlb a join xw_xwlwmsdjb b on a.wslwbh=b.wslwbh join xj x on a.xh=x.xh
where a.wsdwdm=@wsdwdm and (@qsrq is null or b.wslwdjrq>=@qsrq) and (@jzrq is null or b.wslwdjrq<=@jzrq)
order by a.wslwbh
