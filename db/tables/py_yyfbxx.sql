-- 学生的学位英语分班结果
CREATE TABLE py_yyfbxx (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	bjlbm nvarchar(10) NULL	-- 班级类别(py_yyfbsz.bjlbm)
)
