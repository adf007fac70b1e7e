-- 语种级别代码
CREATE TABLE dm_yzjb (
	yzjbbm nvarchar(10) NOT NULL PRIMARY KEY,
	yzjb nvarchar(50) NULL
)
