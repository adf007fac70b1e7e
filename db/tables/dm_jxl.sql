-- 教学楼代码
CREATE TABLE dm_jxl (
	dm nvarchar(10) NOT NULL PRIMARY KEY,	-- 教学楼编码
	xqdm nvarchar(10) NULL,	-- 校区(dm_xq.dm)
	dmmc nvarchar(100) NULL	-- 教学楼名称
)
