-- 学生信息录入字段控制
CREATE TABLE xxlr_zdkz (
	xh nvarchar(10) NOT NULL PRIMARY KEY,	-- 序号
	zdm nvarchar(50) NULL,				-- 字段名(xj 的列)
	zdmc nvarchar(50) NULL,				-- 字段中文名
	sfyx char(1) NULL,				-- 是否允许学生录入(1 是, 0 否)
	sfbt char(1) NULL				-- 是否必填(1 是, 0 否)
)
