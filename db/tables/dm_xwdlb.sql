-- 学位点类别代码(重点学科: 学位点的类别)
CREATE TABLE dm_xwdlb (
	dm nvarchar(10) NOT NULL PRIMARY KEY,	-- 代码
	dmmc nvarchar(100) NULL			-- 名称
)
