-- 学籍异动类别代码
CREATE TABLE dm_xjyd (
	ydlbm nvarchar(10) NOT NULL PRIMARY KEY,	-- 异动类别码
	ydlb nvarchar(50) NULL	-- 异动类别
)
