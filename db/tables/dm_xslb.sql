-- 学生类别代码
CREATE TABLE dm_xslb (
	xslbm nvarchar(10) NOT NULL PRIMARY KEY,	-- 学生类别码
	xslb nvarchar(50) NULL,				-- 学生类别
	xsfl nvarchar(10) NULL,				-- 学生分类(首位: 1 学历, 2 专业学位, 3, 4 ...)
	xwlx nvarchar(10) NULL,				-- 学位类型(dm_xwlx.xwlxm)
	[by] nvarchar(10) NULL,
	byzh nvarchar(20) NULL				-- 毕业证号前缀
)
