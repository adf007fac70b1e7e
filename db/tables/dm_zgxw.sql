-- 最高学位代码
CREATE TABLE dm_zgxw (
	xwm nvarchar(10) NOT NULL PRIMARY KEY,	-- 学位码
	xw nvarchar(50) NULL	-- 学位
)
