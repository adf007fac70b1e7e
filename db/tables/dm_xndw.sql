-- 校内单位代码(监考人员所在单位)
CREATE TABLE dm_xndw (
	dm nvarchar(10) NOT NULL PRIMARY KEY,	-- 单位代码
	dmmc nvarchar(100) NULL	-- 单位名称
)
