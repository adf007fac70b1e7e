-- 处分代码
CREATE TABLE dm_cf (
	cfm nvarchar(10) NOT NULL PRIMARY KEY,	-- 处分码
	cf nvarchar(50) NULL				-- 处分名称
)
