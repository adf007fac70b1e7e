-- 学位讨论汇总表明细(Degree/ReviewSummaryDetailPage): 分委员会 @fwhbh 在 @nd 年度 @pc 批次讨论的学生与讨论结果
create procedure p_xwtlhzb_ssmx_proc
	@fwhbh nvarchar(10),
	@nd nvarchar(10),
	@pc nvarchar(20)
as
select a.xh,b.xm,zymc=(select mc from py_zy where zydm=b.zydm),c.lwtm,
	case when c.xwtltg='1' then '通过' else '未通过' end jg
from xw_fwh_tlmdscb a join xj b on a.xh=b.xh left join xj_dblwxxb c on a.xh=c.xh
where a.fwhbh=@fwhbh and a.nd=@nd and a.pc=@pc
order by a.xh
