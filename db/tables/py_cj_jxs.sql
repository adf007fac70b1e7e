-- 进修生课程成绩(Publication/ScoreEntryPage 录入, jxscjSearch 修改, CourseTransferPage 转入 py_cj)
CREATE TABLE py_cj_jxs (
	id int IDENTITY(1,1) PRIMARY KEY,
	xh nvarchar(20) NOT NULL,			-- 学号
	termcode nvarchar(10) NULL,			-- 学期(py_tabterm.termcode)
	xxxq nvarchar(10) NULL,				-- 修读学期
	kcbh nvarchar(20) NOT NULL,			-- 课程(py_kc.kcbh)
	bjid nvarchar(20) NULL,				-- 开课班
	cj decimal(5,1) NULL,				-- 成绩
	pscj decimal(5,1) NULL,				-- 平时成绩
	qmcj decimal(5,1) NULL,				-- 期末成绩
	gghcj decimal(5,1) NULL,
	kcxf decimal(5,1) NULL,				-- 学分
	xwk char(1) NULL,					-- '1' 学位课
	kslx nvarchar(10) NULL,				-- 考试类型
	xwbj char(1) NULL,
	cjsx nvarchar(10) NULL,				-- 成绩属性(dm_cjsx.cjsxm)
	xklx nvarchar(10) NULL,				-- 修课类型
	bz nvarchar(200) NULL
)
