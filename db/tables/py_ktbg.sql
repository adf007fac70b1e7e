-- 开题报告
CREATE TABLE py_ktbg (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	ktrq datetime NULL	-- 开题日期
)
