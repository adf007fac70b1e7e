-- 学号编排代码: 每个学生类别一个学号编码(列的次序即 dm_xhbp 的 insert ... select 的次序)
CREATE TABLE dm_xhbpdmb (
	xslbm nvarchar(10) NOT NULL PRIMARY KEY,	-- 学生类别码(dm_xslb)
	xhbm nvarchar(20) NULL						-- 学号编码
)
