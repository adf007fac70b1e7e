-- 教学楼代码
CREATE TABLE dm_jxl (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(50) NULL,
	xqdm nvarchar(10) NULL	-- 校区(dm_xq.dm)
)
