-- 教室类型代码
CREATE TABLE dm_jslx (
	jslxbm nvarchar(10) NOT NULL PRIMARY KEY,
	jslxmc nvarchar(50) NULL
)
