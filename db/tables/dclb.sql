-- 调查类别(dcpg/dclblist 维护)
CREATE TABLE dclb (
	dclbid int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	dclbmc nvarchar(100) NULL	-- 类别名称
)
