-- 绩点系数: 成绩在 [cjxx, cjsx] 之间的课程绩点系数
CREATE TABLE py_jdxs (
	id int IDENTITY(1,1) PRIMARY KEY,
	cjxx decimal(5,1) NULL,		-- 成绩下限
	cjsx decimal(5,1) NULL,		-- 成绩上限
	jd decimal(5,2) NULL		-- 绩点系数
)
