-- 学生总成绩查询(Grades/EquivalentScoreQuery, xls_cjcx, 成绩单打印页): 学生分类 @fl、院系 like @yx、专业 like @zy、年级 @nj(空为全部)、
-- 学号在 @qsxh 与 @jzxh 之间(null 为不限)的学生及其及格课程(cj>=60)的学位课学分、总学分和平均成绩; 专业名取 v_zy, 同等学力(学生分类 3x)无 v_zy 行时取 py_zy
create procedure p_xszcjcxdy_proc
	@fl nvarchar(10),
	@yx nvarchar(10),
	@zy nvarchar(20),
	@nj nvarchar(10),
	@qsxh nvarchar(20) = null,
	@jzxh nvarchar(20) = null
as
select x.xh,x.xm,x.xb,x.nj,yxmc=(select xsmc from py_xs where xsbh=x.yxsh),zymc=isnull((select zymc from v_zy where id=left(x.xsfl,1)+x.zydm),(select mc from py_zy where zydm=x.zydm)),
	xwkxf=isnull((select sum(kcxf) from py_cj where xh=x.xh and xwk='1' and cj>=60),0),
	zxf=isnull((select sum(kcxf) from py_cj where xh=x.xh and cj>=60),0),
	pjcj=(select convert(decimal(5,1),avg(cj)) from py_cj where xh=x.xh and cj is not null)
from xj x
where x.xsfl=@fl and x.yxsh like @yx and x.zydm like @zy and (isnull(@nj,'')='' or x.nj=@nj)
	and (@qsxh is null or x.xh>=@qsxh) and (@jzxh is null or x.xh<=@jzxh)
order by x.xh
