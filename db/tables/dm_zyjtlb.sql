-- 助研津贴类别代码
CREATE TABLE dm_zyjtlb (
	lbdm nvarchar(10) NOT NULL PRIMARY KEY,	-- 类别代码
	lbmc nvarchar(100) NULL	-- 类别名称
)
