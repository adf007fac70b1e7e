-- 校区代码
CREATE TABLE dm_xq (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(50) NULL
)
