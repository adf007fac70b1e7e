-- 籍贯(行政区划)代码
CREATE TABLE dm_jg (
	dm nvarchar(10) NOT NULL PRIMARY KEY,	-- 代码(xj.xzqh)
	dmmc nvarchar(100) NULL	-- 名称
)
