-- 专业学位班级培养计划: 班级(xj_zyxwbjxx.bjbh)的计划课程
CREATE TABLE py_bjpyjh (
	bjbh nvarchar(20) NOT NULL,			-- 班级
	kcbh nvarchar(20) NOT NULL,			-- 课程(py_kc.kcbh)
	xklx nvarchar(10) NULL,				-- '1' 学位课
	kcxf decimal(5,1) NULL,				-- 学分
	xxxq nvarchar(10) NULL,				-- 修读学期
	bz nvarchar(200) NULL,
	kclx nvarchar(10) NULL,				-- 课程类型
	PRIMARY KEY (bjbh, kcbh)
)
