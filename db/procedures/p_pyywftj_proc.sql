-- 导师培养业务费统计(Scheduling/py_ywfbztj, py_ywfbztjdy): 年度 @nd 院系 like @yxsh 的导师(dsbh like @dsbh)所带在籍学生, 按年级(@nd 一年级, @nd-1 二年级, @nd-2 三年级)
-- 以其专业门类(left(zydm,2))的 ywfbz 计的经费, 联合培养(pylbm '2')的学生另计 lhpyjf
create procedure p_pyywftj_proc
	@nd nvarchar(10),
	@yxsh nvarchar(10),
	@dsbh nvarchar(20)
as
declare @n2 nvarchar(10), @n3 nvarchar(10)
set @n2=cast(cast(@nd as int)-1 as nvarchar(10))
set @n3=cast(cast(@nd as int)-2 as nvarchar(10))
select dsbh,dsxm,xsmc,ynjjf,enjjf,snjjf,lhpyjf,zjf=ynjjf+enjjf+snjjf+lhpyjf from (
select d.dsbh,d.dsxm,xsmc=(select xsmc from py_xs where xsbh=d.yxsh),
	ynjjf=(select isnull(sum(f.ywfbz),0) from xj s left join py_pyywf f on f.mldm=left(s.zydm,2) where s.dsbh=d.dsbh and s.status='1' and s.nj=@nd and isnull(s.pylbm,'')<>'2'),
	enjjf=(select isnull(sum(f.ywfbz),0) from xj s left join py_pyywf f on f.mldm=left(s.zydm,2) where s.dsbh=d.dsbh and s.status='1' and s.nj=@n2 and isnull(s.pylbm,'')<>'2'),
	snjjf=(select isnull(sum(f.ywfbz),0) from xj s left join py_pyywf f on f.mldm=left(s.zydm,2) where s.dsbh=d.dsbh and s.status='1' and s.nj=@n3 and isnull(s.pylbm,'')<>'2'),
	lhpyjf=(select isnull(sum(f.ywfbz),0) from xj s left join py_pyywf f on f.mldm=left(s.zydm,2) where s.dsbh=d.dsbh and s.status='1' and s.nj in (@nd,@n2,@n3) and s.pylbm='2')
from xk_dsxx d
where d.yxsh like @yxsh and d.dsbh like @dsbh
	and exists (select * from xj where dsbh=d.dsbh and status='1' and nj in (@nd,@n2,@n3))
) t
order by dsbh
GO
