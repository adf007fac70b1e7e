-- 考试(授课)方式代码
CREATE TABLE dm_ksfs (
	ksfsm nvarchar(10) NOT NULL PRIMARY KEY,	-- 代码
	ksfs nvarchar(50) NULL	-- 名称
)
