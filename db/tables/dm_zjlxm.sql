-- 证件类型代码
CREATE TABLE dm_zjlxm (
	zjlxm nvarchar(10) NOT NULL PRIMARY KEY,	-- 证件类型码
	zjlx nvarchar(50) NULL	-- 证件类型
)
