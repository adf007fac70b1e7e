-- 学位英语分班设置: 各班级类别的入学英语成绩(py_ssrxyycj.cj)分数段
CREATE TABLE py_yyfbsz (
	bjlbm int IDENTITY(1,1) NOT NULL PRIMARY KEY,	-- 班级类别码
	bjlb nvarchar(50) NULL,		-- 班级类别
	zgf decimal(5,1) NULL,		-- 最高分
	zdf decimal(5,1) NULL,		-- 最低分
	bfb decimal(5,1) NULL,		-- 百分比
	kcbh nvarchar(20) NULL		-- 课程(py_kc.kcbh)
)
