-- 付款方式代码
CREATE TABLE dm_fkfs (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(50) NULL
)
