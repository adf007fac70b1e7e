-- 工作量: 教师一学期新开课的标记
CREATE TABLE py_gzl_kcjqb (
	termcode int NULL,	-- 学期(py_tabterm.termcode)
	jsbh nvarchar(20) NULL,	-- 教师(py_rkjs.jsbh)
	kcbh nvarchar(20) NULL,	-- 课程(py_kc.kcbh)
	xkbj char(1) NULL	-- '1' 新开课
)
