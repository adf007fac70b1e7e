-- 教室类型代码
CREATE TABLE dm_jslx (
	jslxbm nvarchar(10) NOT NULL PRIMARY KEY,	-- 教室类型编码
	jslxmc nvarchar(50) NULL					-- 教室类型名称
)
