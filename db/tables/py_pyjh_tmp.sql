-- 学生个人培养计划的暂存课程(py_pyjh 的同形表)
CREATE TABLE py_pyjh_tmp (
	id int IDENTITY(1,1) PRIMARY KEY,
	xh nvarchar(20) NOT NULL,			-- 学号
	kcbh nvarchar(20) NOT NULL,			-- 课程(py_kc.kcbh)
	xklx nvarchar(10) NULL,
	kcxf decimal(5,1) NULL,
	xxxq nvarchar(10) NULL,
	kclx nvarchar(10) NULL,
	bz nvarchar(200) NULL
)
