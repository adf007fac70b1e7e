-- 助学贷款汇总(StudentLoan/zxdkhz, zxdkhzprint): 审核通过(tjbj '4')的贷款学生按院系、通过年度、年级计人数; 参数为 like 模式, '%' 为全部
create procedure p_dkxshzb_proc
	@yxsh varchar(20),
	@nd varchar(10),
	@nj varchar(10)
as
select b.yxsh, yxmc=(select xsmc from py_xs where xsbh=b.yxsh), cast(year(a.tgsj) as varchar(4)) nd, b.nj, count(*) rs
from dk_xsxx a join xj b on a.xh=b.xh
where a.tjbj='4' and isnull(b.yxsh,'') like @yxsh and isnull(cast(year(a.tgsj) as varchar(4)),'') like @nd and isnull(b.nj,'') like @nj
group by b.yxsh, cast(year(a.tgsj) as varchar(4)), b.nj
order by b.yxsh, nd, b.nj
