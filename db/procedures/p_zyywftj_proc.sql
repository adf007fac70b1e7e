-- 学位点(专业)培养业务费统计(Scheduling/py_xwdywfbztj, py_xwdbztjdy): 年度 @nd 专业(zydm like @zydm)的在籍学生, 按年级(@nd 一年级, @nd-1 二年级, @nd-2 三年级)
-- 以其门类(left(zydm,2))的 xwdbz 计的经费, 联合培养(pylbm '2')的学生另计 lhpyjf
create procedure p_zyywftj_proc
	@nd varchar(10),
	@zydm varchar(20)
as
declare @n2 varchar(10), @n3 varchar(10)
set @n2=cast(cast(@nd as int)-1 as varchar(10))
set @n3=cast(cast(@nd as int)-2 as varchar(10))
select zydm,zymc,fzr,xsmc,ynjjf,enjjf,snjjf,lhpyjf,zjf=ynjjf+enjjf+snjjf+lhpyjf from (
select z.zydm,zymc=z.mc,z.fzr,xsmc=(select top 1 x.xsmc from py_xs_zy a join py_xs x on x.xsbh=a.xsbh where a.xslb='0' and a.zydm=z.zydm),
	ynjjf=isnull(f.xwdbz,0)*(select count(*) from xj where zydm=z.zydm and status='1' and nj=@nd and isnull(pylbm,'')<>'2'),
	enjjf=isnull(f.xwdbz,0)*(select count(*) from xj where zydm=z.zydm and status='1' and nj=@n2 and isnull(pylbm,'')<>'2'),
	snjjf=isnull(f.xwdbz,0)*(select count(*) from xj where zydm=z.zydm and status='1' and nj=@n3 and isnull(pylbm,'')<>'2'),
	lhpyjf=isnull(f.xwdbz,0)*(select count(*) from xj where zydm=z.zydm and status='1' and nj in (@nd,@n2,@n3) and pylbm='2')
from py_zy z left join py_pyywf f on f.mldm=left(z.zydm,2)
where z.zydm like @zydm
	and exists (select * from xj where zydm=z.zydm and status='1' and nj in (@nd,@n2,@n3))
) t
order by zydm
GO
