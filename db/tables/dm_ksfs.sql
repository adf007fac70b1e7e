-- 考试方式代码
CREATE TABLE dm_ksfs (
	ksfsm nvarchar(10) NOT NULL PRIMARY KEY,
	ksfs nvarchar(50) NULL
)
