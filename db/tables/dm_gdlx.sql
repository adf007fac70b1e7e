-- 攻读类型代码
CREATE TABLE dm_gdlx (
	gdlxm nvarchar(10) NOT NULL PRIMARY KEY,	-- 攻读类型码
	gdlx nvarchar(50) NULL	-- 攻读类型
)
