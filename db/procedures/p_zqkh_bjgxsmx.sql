-- 不及格学生明细(Grades/CourseAssessmentDetailPage, GradeReportPage): 院系 like @yx、学生分类以 @xsfl 起头、年级 @nj 的学生的不及格(cj<60)成绩
create procedure p_zqkh_bjgxsmx
	@yx varchar(10) = '%',
	@xsfl varchar(10),
	@nj varchar(10)
as
select x.xh,x.xm,yxmc=(select xsmc from py_xs where xsbh=x.yxsh),c.kcbh,kcmc=(select kcmc from py_kc where kcbh=c.kcbh),c.cj
from py_cj c join xj x on x.xh=c.xh
where c.cj<60 and x.yxsh like @yx and x.xsfl like @xsfl+'%' and x.nj=@nj
order by x.xh,c.kcbh
