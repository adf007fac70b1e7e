-- 研究生指导教学工作量(Enrollment/TeachingWorkloadReport, TeachingWorkloadPrint): 年度 @nd 院系 @yxsh('%' 不限),
-- 即 p_yjszdgzl_proc: 各导师(xk_dsxx)所带一、二、三年级(xj.nj = @nd, @nd-1, @nd-2)学生数与工作量(各生按学生分类与年级取 py_gzl_yjszdbz 的系数之和)
create procedure p_zdjx_tdxy
	@nd varchar(10),
	@yxsh varchar(10)
as
exec p_yjszdgzl_proc @nd,@yxsh
GO
