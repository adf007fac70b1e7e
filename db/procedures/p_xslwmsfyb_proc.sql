-- 学生论文盲审费用表(Graduation/BlindReviewFeePage): 登记日期在 @qsrq 至 @jzrq 的送审论文, 按盲审单位(xk_wsdwjbxx, dwbz '2')
-- 计硕士(学生分类末位 '0')、博士(末位 '1')论文数, 评审与管理费 psglfy, 汇费 hf(费用不过 200 元 5 元, 否则 1% 加 3 元)
create procedure p_xslwmsfyb_proc
	@qsrq nvarchar(20),
	@jzrq nvarchar(20)
as
select xh=dwdm,ssdwmc=dwmc,sslws,bslws,psglfy,hf=case when psglfy<=200 then 5 else round(psglfy*0.01,1)+3 end,bz=isnull(bz,'')
from (select b.dwdm,b.dwmc,b.bz,
		sslws=(select count(*) from db_xswsjlb a join xj x on a.xh=x.xh where a.wsdwdm=b.dwdm and right(x.xsfl,1)='0' and a.wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between @qsrq and @jzrq)),
		bslws=(select count(*) from db_xswsjlb a join xj x on a.xh=x.xh where a.wsdwdm=b.dwdm and right(x.xsfl,1)='1' and a.wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between @qsrq and @jzrq)),
		psglfy=(select count(*) from db_xswsjlb a join xj x on a.xh=x.xh where a.wsdwdm=b.dwdm and right(x.xsfl,1)='0' and a.wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between @qsrq and @jzrq))*(isnull(b.psfbz,0)+isnull(b.glfbz,0))
			+(select count(*) from db_xswsjlb a join xj x on a.xh=x.xh where a.wsdwdm=b.dwdm and right(x.xsfl,1)='1' and a.wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between @qsrq and @jzrq))*(isnull(b.bspsfbz,0)+isnull(b.bsglfbz,0))
	from xk_wsdwjbxx b where b.dwbz='2') t
where sslws+bslws>0
order by dwdm
