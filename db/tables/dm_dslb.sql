-- 导师类别代码
CREATE TABLE dm_dslb (
	dslbm nvarchar(10) NOT NULL PRIMARY KEY,	-- 导师类别码(2, 4: 硕士生导师信息页)
	dslb nvarchar(50) NULL	-- 导师类别
)
