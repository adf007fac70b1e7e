-- 可查询/导出字段(查询条件控件 SeachSel 的条件列表)
CREATE TABLE common_table_field (
	tableid nvarchar(50) NOT NULL,		-- 表名(xj ...)
	fieldid nvarchar(50) NOT NULL,		-- 字段名
	fieldname nvarchar(50) NULL,			-- 显示名称
	fieldsel nvarchar(200) NULL,			-- 导出用表达式(空则用 fieldid; 非空时不作查询条件)
	fieldtype char(1) NULL,				-- '1' 可作查询条件
	bz nvarchar(100) NULL,
	PRIMARY KEY (tableid, fieldid)
)
