-- 导师经费(按一级学科)汇总(Enrollment/dsexp 的 dsjf): 年度 @year 院系 @yx(学生 xj.yxsh; '' 不限)在读硕士(xj.xslb '2', 年级 @year, @year-1)、
-- 博士(xslb '9', 年级 @year, @year-1, @year-2)按所学专业(py_zy.zydm = xj.zydm)的一级学科(py_zy.jwzydm 前四位)计人数,
-- 经费 = 人数 × 该一级学科、培养类别(py_dsjfbz.pylb = xslb)的计划内经费标准 jfbz(无则 0); 年度非数字时无行
create procedure p_xkjsb_dsjf
	@yx varchar(10),
	@year varchar(10)
as
declare @y int, @nd varchar(10), @nd1 varchar(10), @nd2 varchar(10)
if isnumeric(@year)=1 set @y=cast(@year as int)
set @nd=cast(@y as varchar(10))
set @nd1=cast(@y-1 as varchar(10))
set @nd2=cast(@y-2 as varchar(10))
select x.xslb,yjxk=isnull((select top 1 left(jwzydm,4) from py_zy where zydm=x.zydm),'')
into #xs
from xj x
where (@yx='' or x.yxsh=@yx) and ((x.xslb='2' and x.nj in (@nd,@nd1)) or (x.xslb='9' and x.nj in (@nd,@nd1,@nd2)))
select distinct yjxk,
	ssrs=(select count(*) from #xs where yjxk=k.yjxk and xslb='2'),
	ssbz=isnull((select top 1 jfbz from py_dsjfbz where left(yjxkdm,4)=k.yjxk and pylb='2'),0),
	bsrs=(select count(*) from #xs where yjxk=k.yjxk and xslb='9'),
	bsbz=isnull((select top 1 jfbz from py_dsjfbz where left(yjxkdm,4)=k.yjxk and pylb='9'),0)
into #xk
from #xs k
select 一级学科代码=yjxk,一级学科=isnull((select top 1 xkmc from xk_yjxk where left(xkdm,4)=k.yjxk),''),
	硕士人数=ssrs,硕士经费标准=ssbz,硕士经费=ssrs*ssbz,博士人数=bsrs,博士经费标准=bsbz,博士经费=bsrs*bsbz,经费合计=ssrs*ssbz+bsrs*bsbz
from #xk k
order by yjxk
GO
