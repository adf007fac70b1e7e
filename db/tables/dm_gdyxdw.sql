-- 高等院校(单位)代码
CREATE TABLE dm_gdyxdw (
	yxdm nvarchar(20) NOT NULL PRIMARY KEY,	-- 院校代码
	yxmc nvarchar(100) NULL	-- 院校名称
)
