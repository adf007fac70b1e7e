-- 学生(考生)来源代码
CREATE TABLE dm_xsly (
	xslym nvarchar(10) NOT NULL PRIMARY KEY,	-- 来源码(xj.kslym)
	xsly nvarchar(50) NULL	-- 来源
)
