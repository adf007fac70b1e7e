-- 外语语种级别代码(首位 '0'/'1' 为英语等级)
CREATE TABLE dm_yzjb (
	yzjbbm nvarchar(10) NOT NULL PRIMARY KEY,	-- 级别编码
	yzjb nvarchar(50) NULL	-- 级别名称
)
