-- 课程教学工作量(Enrollment/kcjx_tdxy, kcjx_talraro_dy): 年度 @nd(py_tabterm.year = @nd 的各学期)、院系 @yxsh('%' 不限)有主讲教师的开课班,
-- 工作量如 p_kcjxgzltj_proc: 学时 × 标准班型系数(py_gzl_bjbzb: 课程级别、课程类型、选课人数所在人数段; 无则 1)
--        × 课程系数(py_gzl_kcxsbzb: 级别 11 博士, 10 硕士, 其余专业学位; 无则 1) × 加权系数(py_gzl_kcjqb 标为新开课的用 kcjqxs2, 否则 kcjqxs1; 无则 1)
create procedure p_kcjx_tdxy
	@nd varchar(10),
	@yxsh varchar(10)
as
select k.id,k.termcode,k.zjjsbh jsbh,k.kcbh,k.kcmc,k.bjmc,isnull(k.kczxs,0) kczxs,c.kcjbm,c.kclbm,
	xkrs=(select count(*) from py_kkbj_xkjg where bjid=k.id),
	xk=(select count(*) from py_gzl_kcjqb q where q.termcode=k.termcode and q.kcbh=k.kcbh and q.jsbh=k.zjjsbh and q.xkbj='1')
into #bj
from py_kkbj k left join py_kc c on c.kcbh=k.kcbh
where k.termcode in (select termcode from py_tabterm where year=@nd) and k.yx like @yxsh and isnull(k.zjjsbh,'')<>''
select b.jsbh,jsxm=(select jsxm from py_rkjs where jsbh=b.jsbh),termname=(select termname from py_tabterm where termcode=b.termcode),
	b.kcbh,b.kcmc,b.bjmc,b.kczxs,b.xkrs,
	bzxs=isnull((select top 1 z.bzxs from py_gzl_bjbzb z where z.kcjb=b.kcjbm and (z.kcjb='11' or z.kclx=b.kclbm) and b.xkrs between z.rsxx and z.rssx),1),
	kcxs=isnull((select top 1 case when b.kcjbm='11' then bskcxs when b.kcjbm='10' then sskcxs else zyxwkcxs end from py_gzl_kcxsbzb),1),
	jqxs=isnull((select top 1 case when b.xk>0 then kcjqxs2 else kcjqxs1 end from py_gzl_kcxsbzb),1)
into #gzl
from #bj b
select jsbh,jsxm,termname,kcbh,kcmc,bjmc,kczxs,xkrs,bzxs,kcxs,jqxs,gzl=kczxs*bzxs*kcxs*jqxs
from #gzl
order by jsbh,termname,kcbh
GO
