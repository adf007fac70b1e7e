-- 课程
CREATE TABLE py_kc (
	kcbh nvarchar(20) NOT NULL PRIMARY KEY,	-- 课程编号
	kcmc nvarchar(100) NULL,				-- 课程名称
	kcywmc nvarchar(200) NULL,			-- 英文名称
	kcxf decimal(5,1) NULL,				-- 学分
	kczxs int NULL,						-- 总学时
	syzxs int NULL,						-- 实验学时
	kclbm nvarchar(10) NULL,				-- 课程类别(dm_kclb.kclbm)
	kcjbm nvarchar(10) NULL,				-- 课程级别
	jslxbm nvarchar(10) NULL,
	yxsh nvarchar(10) NULL,				-- 开课院系(py_xs.xsbh)
	zy nvarchar(100) NULL,
	ssyjxk nvarchar(20) NULL,			-- 所属一级学科
	jsbh nvarchar(20) NULL,				-- 任课教师
	jsml nvarchar(2000) NULL,			-- 教学目录
	jlcs int NULL,
	kcjj nvarchar(4000) NULL,			-- 课程简介
	kkjj nvarchar(2000) NULL,
	kcyq nvarchar(2000) NULL,			-- 课程要求
	ckwx nvarchar(2000) NULL,			-- 参考文献
	kkfs nvarchar(10) NULL,				-- 考核方式
	skyy nvarchar(10) NULL,				-- 授课语言
	kjdz nvarchar(200) NULL,				-- 课件地址
	pybj char(1) NULL,					-- 培养标记('1' 在用)
	qxkc char(1) NULL,
	sj char(1) NULL,					-- '1' 成绩按等级(cjlrfs)录入
	xwkjgcj decimal(5,1) NULL,			-- 学位课及格成绩
	fxwkjgcj decimal(5,1) NULL,			-- 非学位课及格成绩
	bz nvarchar(500) NULL
)
