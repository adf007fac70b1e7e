-- 实践环节及学术活动成绩与学分; 列顺序即 Insert Into py_sjhjxshdxf select ... 的顺序
CREATE TABLE py_sjhjxshdxf (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	shsjcj nvarchar(20) NULL,	-- 社会实践成绩
	shsjxf varchar(10) NULL,	-- 社会实践学分
	jxsjcj nvarchar(20) NULL,	-- 教学实践成绩
	jxsjxf varchar(10) NULL,	-- 教学实践学分
	xsbgcj nvarchar(20) NULL,	-- 学术报告成绩
	xsbgxf varchar(10) NULL,	-- 学术报告学分
	bz nvarchar(200) NULL,		-- (第 8 列, 代码只插入 null)
	wxydbgcj nvarchar(20) NULL,	-- 文献阅读报告成绩
	wxydbgxf varchar(10) NULL	-- 文献阅读报告学分
)
