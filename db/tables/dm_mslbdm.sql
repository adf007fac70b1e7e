-- 盲审类别代码
CREATE TABLE dm_mslbdm (
	dm nvarchar(10) NOT NULL PRIMARY KEY,	-- 代码
	dmmc nvarchar(50) NULL	-- 名称
)
