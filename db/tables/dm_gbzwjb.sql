-- 干部职务级别代码
CREATE TABLE dm_gbzwjb (
	gbzwjbm nvarchar(10) NOT NULL PRIMARY KEY,	-- 职务级别码(xj.gbzwm)
	gbzwjb nvarchar(50) NULL	-- 职务级别
)
