-- 毕业学分不合格名单(Grades/GraduationCreditFailPage, GradeReportPage): 院系 like @yx、学生分类 @fl、年级 @nj 的学生中,
-- 及格课程(cj>=60)的学位课学分或总学分不足其培养方案(py_pyfa_m)所定者
create procedure p_zqkh_wwcxfsx
	@yx varchar(10),
	@fl varchar(10),
	@nj varchar(10)
as
select xh,xm,yxmc,zymc,xwxf,yxxwxf,zxf,yxzxf,qxf=zxf-yxzxf
from (select x.xh,x.xm,yxmc=(select xsmc from py_xs where xsbh=x.yxsh),zymc=(select mc from py_zy where zydm=x.zydm),
		f.xwxf,yxxwxf=isnull((select sum(kcxf) from py_cj where xh=x.xh and xwk='1' and cj>=60),0),
		f.zxf,yxzxf=isnull((select sum(kcxf) from py_cj where xh=x.xh and cj>=60),0)
	from xj x join py_pyfa_m f on f.zydm=x.zydm and f.xsfl=x.xsfl and f.nd=x.nj and f.yxsh=x.yxsh
	where x.yxsh like @yx and x.xsfl=@fl and x.nj=@nj) t
where yxxwxf<xwxf or yxzxf<zxf
order by xh
