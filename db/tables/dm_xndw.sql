-- 校内单位代码
CREATE TABLE dm_xndw (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(100) NULL
)
