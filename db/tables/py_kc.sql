-- 课程
CREATE TABLE py_kc (
	kcbh varchar(20) NOT NULL PRIMARY KEY,	-- 课程编号
	kcmc varchar(100) NULL,				-- 课程名称
	kcywmc varchar(200) NULL,			-- 英文名称
	kcxf decimal(5,1) NULL,				-- 学分
	kczxs int NULL,						-- 总学时
	syzxs int NULL,						-- 实验学时
	kclbm varchar(10) NULL,				-- 课程类别(dm_kclb.kclbm)
	kcjbm varchar(10) NULL,				-- 课程级别
	jslxbm varchar(10) NULL,
	yxsh varchar(10) NULL,				-- 开课院系(py_xs.xsbh)
	zy varchar(100) NULL,
	ssyjxk varchar(20) NULL,			-- 所属一级学科
	jsbh varchar(20) NULL,				-- 任课教师
	jsml varchar(2000) NULL,			-- 教学目录
	jlcs int NULL,
	kcjj varchar(4000) NULL,			-- 课程简介
	kkjj varchar(2000) NULL,
	kcyq varchar(2000) NULL,			-- 课程要求
	ckwx varchar(2000) NULL,			-- 参考文献
	kkfs varchar(10) NULL,				-- 考核方式
	skyy varchar(10) NULL,				-- 授课语言
	kjdz varchar(200) NULL,				-- 课件地址
	pybj char(1) NULL,					-- 培养标记('1' 在用)
	qxkc char(1) NULL,
	zu varchar(10) NULL,
	sj char(1) NULL,					-- '1' 成绩按等级(cjlrfs)录入
	xwkjgcj decimal(5,1) NULL,			-- 学位课及格成绩
	fxwkjgcj decimal(5,1) NULL,			-- 非学位课及格成绩
	bz varchar(500) NULL
)
