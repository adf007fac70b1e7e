-- 学士学位专业代码
CREATE TABLE dm_xsxwzy (
	zydm nvarchar(20) NOT NULL PRIMARY KEY,	-- 专业代码
	zymc nvarchar(100) NULL	-- 专业名称
)
