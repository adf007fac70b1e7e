-- 专业学位类别(工程领域)代码
CREATE TABLE xk_gclydm (
	dm nvarchar(10) NOT NULL PRIMARY KEY,	-- 类别代码
	dmmc nvarchar(100) NULL				-- 类别名称
)
