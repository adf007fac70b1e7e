-- 专业介绍
CREATE TABLE py_zy_zyjs (
	zydm nvarchar(20) NOT NULL PRIMARY KEY,	-- 专业代码(py_zy)
	zyjs ntext NULL					-- 介绍
)
