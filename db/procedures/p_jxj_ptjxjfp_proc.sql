-- 普通奖学金分配(Scholarship/GeneralScholarshipAllocation 的"分配"): 年级 @nj、学生分类 @xsfl 的学生, 按入学日期落在
-- 哪一条普通奖学金分配设置(xj_ptjxjfpszb)的年限起止之间, 得该设置的额度; 先删去这些学生 @fpnd 年度已有的普通奖学金(类别 '10' 开头)
create procedure p_jxj_ptjxjfp_proc
	@nj varchar(10),
	@xsfl varchar(10),
	@fpnd varchar(10)
as
delete from xj_jxjxsfpjlb where fpnd=@fpnd and left(jxjlb,2)='10' and xh in (select xh from xj where nj=@nj and xsfl=@xsfl)
insert into xj_jxjxsfpjlb (xh,xm,fpnd,ssyx,jxjlb,gznx,jxjje,shjg)
select a.xh,a.xm,@fpnd,a.yxsh,c.fpszdm,convert(int,@fpnd)-year(a.rxrq),c.fped,'0'
from xj a, xj_ptjxjfpszb c
where a.nj=@nj and a.xsfl=@xsfl and a.rxrq>=convert(datetime,c.gznxq) and a.rxrq<=convert(datetime,c.gznxz)
