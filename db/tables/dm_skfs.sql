-- 授课(考核)方式代码
CREATE TABLE dm_skfs (
	skfsm nvarchar(10) NOT NULL PRIMARY KEY,
	skfs nvarchar(50) NULL
)
