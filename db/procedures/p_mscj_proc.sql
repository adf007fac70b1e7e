-- 盲审抽检(Graduation/BlindReviewSamplePage): 年级 @nj、学生分类 @xsfl 的在籍且未抽过的学生中, 按比例 @cjbl(%) 随机抽出若干人;
-- 第一个结果集是抽出的名单(按学号), 第二个是未抽审总人数 zrs 与抽出人数 ycsrs
create procedure p_mscj_proc
	@nj varchar(10),
	@xsfl varchar(10),
	@cjbl varchar(10)
as
declare @zrs int, @ycsrs int
select @zrs=count(xh) from xj where nj=@nj and xsfl=@xsfl and status='1' and xh not in(select xh from db_msxsxx)
set @ycsrs=round(@zrs*convert(decimal(10,2),@cjbl)/100,0)
select * from (select top (@ycsrs) xh,xm,xsmc=(select xsmc from py_xs where xsbh=xj.yxsh),
	zymc=(select zymc from v_zy where id=left(xj.xsfl,1)+xj.zydm),dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh) from xj
	where nj=@nj and xsfl=@xsfl and status='1' and xh not in(select xh from db_msxsxx)
	order by newid()) a order by xh
select zrs=@zrs,ycsrs=@ycsrs
