-- 政治面貌代码
CREATE TABLE dm_zzmm (
	zzmmm nvarchar(10) NOT NULL PRIMARY KEY,	-- 政治面貌码
	zzmm nvarchar(50) NULL	-- 政治面貌
)
