-- 课程类别代码
CREATE TABLE dm_kclb (
	kclbm nvarchar(10) NOT NULL PRIMARY KEY,
	kclb nvarchar(50) NULL
)
