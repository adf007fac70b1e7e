-- 课程教学工作量(Enrollment/kcjx_tdxy, kcjx_talraro_dy): 年度 @nd 的各学期(py_tabterm.year = @nd, 其学期号首尾之间)、院系 @yxsh('%' 不限),
-- 由 p_kcjxgzltj_proc 计算: 学时 × 标准班型系数 × 课程系数 × 加权系数
create procedure p_kcjx_tdxy
	@nd varchar(10),
	@yxsh varchar(10)
as
declare @t1 varchar(10), @t2 varchar(10)
select @t1=min(termcode), @t2=max(termcode) from py_tabterm where year=@nd
exec p_kcjxgzltj_proc @t1,@t2,@yxsh
GO
