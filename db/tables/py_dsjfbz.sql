-- 导师经费标准(一级学科、培养类别一行)
CREATE TABLE py_dsjfbz (
	yjxkdm nvarchar(10) NOT NULL,		-- 一级学科(xk_yjxk.xkdm)
	pylb char(1) NOT NULL,				-- 培养类别: 2 硕士, 9 博士
	jfbz decimal(12,2) NULL,			-- 计划内经费标准
	jfbzw decimal(12,2) NULL,			-- 计划外经费标准
	qjjfbz decimal(12,2) NULL,			-- 强军计划经费标准
	PRIMARY KEY (yjxkdm, pylb)
)
