-- 校区代码
CREATE TABLE dm_xq (
	dm nvarchar(10) NOT NULL PRIMARY KEY,	-- 校区代码
	dmmc nvarchar(100) NULL	-- 校区名称
)
