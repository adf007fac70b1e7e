-- 学习方式代码
CREATE TABLE dm_xxfs (
	xxfsm nvarchar(10) NOT NULL PRIMARY KEY,	-- 学习方式码
	xxfs nvarchar(50) NULL	-- 学习方式(全日制, 在职, ...)
)
