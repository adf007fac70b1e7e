-- 学科类别代码(重点学科的类别)
CREATE TABLE dm_xklb (
	dm nvarchar(10) NOT NULL PRIMARY KEY,	-- 代码
	dmmc nvarchar(100) NULL			-- 名称
)
