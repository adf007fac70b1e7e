-- 毕业学分审核(Grades/CourseAssessmentDetailPage, zyxws_byxfbjgmd): 学生类别 @xslb、年级 @nj、学生分类以 @xsfl 起头、班级 @bjbh(null 为不限)的学生中,
-- 及格课程(cj>=60)的总学分不足其培养方案(py_pyfa_m)总学分者
create procedure p_cj_byxfsh
	@xslb varchar(10),
	@nj varchar(10),
	@xsfl varchar(10),
	@bjbh varchar(20) = null
as
select xh,xm,yxmc,zymc,zxf,yxzxf,qxf=zxf-yxzxf
from (select x.xh,x.xm,yxmc=(select xsmc from py_xs where xsbh=x.yxsh),zymc=isnull((select zymc from v_zy where id=left(x.xsfl,1)+x.zydm),(select mc from py_zy where zydm=x.zydm)),
		f.zxf,yxzxf=isnull((select sum(kcxf) from py_cj where xh=x.xh and cj>=60),0)
	from xj x join py_pyfa_m f on f.zydm=x.zydm and f.xsfl=x.xsfl and f.nd=x.nj and f.yxsh=x.yxsh
	where (@xslb is null or x.xslb=@xslb) and x.nj=@nj and (@xsfl is null or x.xsfl like @xsfl+'%') and (@bjbh is null or x.bjbh=@bjbh)) t
where yxzxf<zxf
order by xh
