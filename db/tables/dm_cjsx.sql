-- 成绩属性代码
CREATE TABLE dm_cjsx (
	cjsxm nvarchar(10) NOT NULL PRIMARY KEY,
	cjsx nvarchar(50) NULL
)
