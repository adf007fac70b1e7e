-- 单位类别代码
CREATE TABLE dm_dwlb (
	dwlbm nvarchar(10) NOT NULL PRIMARY KEY,	-- 单位类别码
	dwlb nvarchar(50) NULL	-- 单位类别
)
