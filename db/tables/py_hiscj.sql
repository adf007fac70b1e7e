-- 历史课程成绩
CREATE TABLE py_hiscj (
	id int IDENTITY(1,1) PRIMARY KEY,
	xh nvarchar(20) NOT NULL,			-- 学号
	kcbh nvarchar(20) NOT NULL,			-- 课程(py_kc.kcbh)
	kcxf decimal(5,1) NULL,				-- 学分
	xxxq nvarchar(10) NULL,				-- 修读学期
	cj decimal(5,1) NULL,				-- 成绩
	pscj decimal(5,1) NULL,				-- 平时成绩
	qmcj decimal(5,1) NULL,				-- 期末成绩
	kslx nvarchar(10) NULL				-- 考试类型('1' 正常 '2' 旷考 ...)
)
