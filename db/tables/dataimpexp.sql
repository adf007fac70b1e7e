-- 数据导入导出的字段对照: 动作(actionid)下源表(stablename)字段到目标表(ttablename)字段
CREATE TABLE dataimpexp (
	id int IDENTITY(1,1) PRIMARY KEY,
	actionid nvarchar(50) NULL,			-- 导入动作
	stablename nvarchar(50) NULL,		-- 源表
	sfield nvarchar(50) NULL,			-- 源字段
	sfieldtype nvarchar(20) NULL,
	sformat nvarchar(200) NULL,			-- 源字段表达式
	ttablename nvarchar(50) NULL,		-- 目标表
	tfield nvarchar(50) NULL,			-- 目标字段
	tfieldtype nvarchar(20) NULL,
	[desc] nvarchar(200) NULL			-- 说明
)
