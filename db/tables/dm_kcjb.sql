-- 课程级别代码
CREATE TABLE dm_kcjb (
	kcjbm nvarchar(10) NOT NULL PRIMARY KEY,
	kcjb nvarchar(50) NULL
)
