-- 学生培养计划课程的暂存(删除计划课程时一并删除)
CREATE TABLE py_pyjh_tmp (
	xh nvarchar(20) NOT NULL,			-- 学号
	kcbh nvarchar(20) NOT NULL			-- 课程(py_kc.kcbh)
)
