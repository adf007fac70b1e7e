-- 中期考核筛选(Grades/CourseAssessmentDetailPage, GradeReportPage): 院系 like @yx、学生分类以 @xsfl 起头、年级 @nj 的学生,
-- 四个结果集(GradeReportPage 导出名): 规格化成绩(gghcj)平均分高分段(不低于 @gfd)、中分段(@dfd 至 @gfd)、低分段(低于 @dfd)、学位课不及格(cj<60)不少于 @bjgfs 门的
create procedure p_zqkhsx_gghcj
	@yx varchar(10) = '%',
	@xsfl varchar(10),
	@nj varchar(10),
	@gfd int,
	@dfd int,
	@bjgfs int
as
select x.xh,x.xm,yxmc=(select xsmc from py_xs where xsbh=x.yxsh),zymc=isnull((select zymc from v_zy where id=left(x.xsfl,1)+x.zydm),(select mc from py_zy where zydm=x.zydm)),
	pjgghcj=(select convert(decimal(5,1),avg(gghcj)) from py_cj where xh=x.xh and gghcj is not null),
	bjgms=(select count(*) from py_cj where xh=x.xh and xwk='1' and cj<60)
into #t
from xj x
where x.yxsh like @yx and x.xsfl like @xsfl+'%' and x.nj=@nj
select * from #t where pjgghcj>=@gfd order by pjgghcj desc,xh
select * from #t where pjgghcj>=@dfd and pjgghcj<@gfd order by pjgghcj desc,xh
select * from #t where pjgghcj<@dfd order by pjgghcj desc,xh
select * from #t where bjgms>0 and bjgms>=@bjgfs order by xh
