-- 项目类别代码
CREATE TABLE dm_xmlb (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(50) NULL
)
