-- 学位讨论汇总表(Degree/ReviewSummaryPage): @nd 年度 @pc 批次的讨论名单(xw_fwh_tlmdscb), 每个分委员会一行: 讨论人数, 学位讨论通过(xj_dblwxxb.xwtltg='1')与未通过人数
create procedure p_xwtlhzb_proc
	@nd nvarchar(10),
	@pc nvarchar(20)
as
select a.fwhbh,fwhmc=(select xwhmc from xk_xwh where xwhbh=a.fwhbh),
	count(*) tlrs,
	sum(case when b.xwtltg='1' then 1 else 0 end) tgrs,
	sum(case when b.xwtltg='1' then 0 else 1 end) wtgrs
from xw_fwh_tlmdscb a left join xj_dblwxxb b on a.xh=b.xh
where a.nd=@nd and a.pc=@pc
group by a.fwhbh
order by a.fwhbh
