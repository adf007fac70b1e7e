-- 文化程度代码
CREATE TABLE dm_whcd (
	whcdm nvarchar(10) NOT NULL PRIMARY KEY,	-- 文化程度码
	whcd nvarchar(50) NULL	-- 文化程度
)
