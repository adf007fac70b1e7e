-- 学生来源代码
CREATE TABLE dm_xsly (
	xslym nvarchar(10) NOT NULL PRIMARY KEY,
	xsly nvarchar(50) NULL
)
