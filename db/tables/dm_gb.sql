-- 国别代码
CREATE TABLE dm_gb (
	gbm nvarchar(10) NOT NULL PRIMARY KEY,	-- 国别码
	gb nvarchar(50) NULL	-- 国别
)
