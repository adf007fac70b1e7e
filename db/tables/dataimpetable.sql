-- 数据导入对照表: 导入 actionid 时, 目标表 ttablename 的字段 tfield 取源列 sfield(stablename 为'导入时选择')或常量 sfield
CREATE TABLE dataimpetable (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	actionid varchar(50) NULL,		-- 导入项目(impxscj_tmp 等)
	stablename varchar(50) NULL,	-- 来源: '导入时选择' 取源文件的列, 否则为常量
	sfield varchar(100) NULL,		-- 源列名或常量
	sfieldtype varchar(20) NULL,	-- 源字段类型
	ttablename varchar(50) NULL,	-- 目标表
	tfield varchar(50) NULL,		-- 目标字段
	tfieldtype varchar(20) NULL,	-- 目标字段类型: 字符型、日期型、数值型
	[desc] varchar(100) NULL,		-- 说明
	sformat varchar(200) NULL		-- 格式(字符型为表达式, 日期型为 convert 的样式号)
)
