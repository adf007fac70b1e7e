-- 硕士入学英语成绩(Admissions2/ScoreImportPage 按字段对照导入): 学期 xqbh 为 py_tabterm.termCode
CREATE TABLE py_ssrxyycj (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号
	xm nvarchar(50) NULL,	-- 姓名
	xqbh nvarchar(10) NULL,	-- 学期
	cj nvarchar(20) NULL	-- 成绩
)
