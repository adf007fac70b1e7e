-- 学生个人培养计划: 所修课程
CREATE TABLE py_pyjh (
	id int IDENTITY(1,1) PRIMARY KEY,
	xh nvarchar(20) NOT NULL,			-- 学号
	kcbh nvarchar(20) NOT NULL,			-- 课程(py_kc.kcbh)
	xklx nvarchar(10) NULL,				-- '1' 学位课
	kcxf decimal(5,1) NULL,				-- 学分
	xxxq nvarchar(10) NULL,				-- 修读学期
	kclx nvarchar(10) NULL,				-- 课程类型
	bz nvarchar(200) NULL
)
