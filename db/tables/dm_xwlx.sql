-- 学位类型代码
CREATE TABLE dm_xwlx (
	xwlxm nvarchar(10) NOT NULL PRIMARY KEY,	-- 学位类型码
	xwlx nvarchar(50) NULL,	-- 学位类型
	xwzhqz nvarchar(20) NULL	-- 学位证号前缀
)
