-- 工作性质代码
CREATE TABLE dm_gzxz (
	gzxzm nvarchar(10) NOT NULL PRIMARY KEY,	-- 工作性质码
	gzxz nvarchar(50) NULL	-- 工作性质
)
