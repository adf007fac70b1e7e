-- 学生培养计划(所修课程)
CREATE TABLE py_pyjh (
	xh nvarchar(20) NOT NULL,	-- 学号
	kcbh varchar(20) NOT NULL,	-- 课程编号(py_kc.kcbh)
	xklx nvarchar(10) NULL,		-- 选课类型
	kcxf decimal(5,1) NULL,		-- 学分
	xxxq nvarchar(10) NULL,		-- 修读学期
	bz nvarchar(200) NULL,
	kclx nvarchar(10) NULL,		-- 课程类型
	PRIMARY KEY (xh, kcbh)
)
