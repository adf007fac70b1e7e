-- 博士生答辩申请条件检查(Degree/EditdbxxInfo_bs): 学生 @xh 的各项条件一行, sftg '1' 满足, '0' 不满足
create procedure p_xsdbsqcheck
	@xh varchar(20)
as
select xm=N'开题报告',yq=N'已开题',wc=case when exists(select * from py_ktbg where xh=@xh) then N'已开题' else N'未开题' end,
	sftg=case when exists(select * from py_ktbg where xh=@xh) then '1' else '0' end
union all
select N'代表作品',N'3-5篇',convert(nvarchar(10),(select count(*) from xw_bslwdbzp where xh=@xh))+N'篇',
	case when (select count(*) from xw_bslwdbzp where xh=@xh) between 3 and 5 then '1' else '0' end
union all
select N'学术报告',N'至少1次',convert(nvarchar(10),(select count(*) from xw_bslwdb_xstl where xh=@xh))+N'次',
	case when exists(select * from xw_bslwdb_xstl where xh=@xh) then '1' else '0' end
union all
select N'学术会议',N'至少1次',convert(nvarchar(10),(select count(*) from xw_bslwdb_xshy where xh=@xh))+N'次',
	case when exists(select * from xw_bslwdb_xshy where xh=@xh) then '1' else '0' end
