-- 专业培养计划中从课程库加入的课程(未保存前的暂存)
CREATE TABLE py_zypyjh_tmp (
	nj nvarchar(10) NOT NULL,	-- 年级
	zydm nvarchar(20) NOT NULL,	-- 专业
	kcbh nvarchar(20) NOT NULL,	-- 课程(py_kc.kcbh)
	xklx nvarchar(10) NULL,		-- '1' 学位课 '0' 非学位课
	kcxf decimal(5,1) NULL,		-- 学分
	xxxq nvarchar(10) NULL,		-- 修读学期
	bz nvarchar(200) NULL,
	kclx nvarchar(10) NULL		-- 课程类型
)
