-- 论文发表类别代码
CREATE TABLE dm_lwfblb (
	fblbm nvarchar(10) NOT NULL PRIMARY KEY,	-- 发表类别码
	fblb nvarchar(50) NULL	-- 发表类别
)
