-- 三段考核录入名单(Grades/CollegeAssessmentEntry): 院系 like @yxsh、年级 like @nj、学号以 @qsxh 起头的学生及其已录的考核结果
create procedure P_YXY_SDKHLR_PROC
	@yxsh varchar(10),
	@nj varchar(10),
	@qsxh varchar(20)
as
select yxmc=(select xsmc from py_xs where xsbh=x.yxsh),x.nj,x.xh,x.xm,k.nlzk,k.zhnl,k.sxpd
from xj x left join xw_yxysdkhjlb k on k.xh=x.xh
where x.yxsh like @yxsh and x.nj like @nj and x.xh like @qsxh+'%'
order by x.xh
