-- 行政(干部)职务代码
CREATE TABLE dm_gbzwmc (
	gbzwm nvarchar(10) NOT NULL PRIMARY KEY,	-- 行政职务码
	gbzw nvarchar(50) NULL	-- 行政职务
)
