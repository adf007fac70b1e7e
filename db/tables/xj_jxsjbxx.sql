-- 教学数据中的学生(不在学籍 xj 中的进修、交流等学生), 可编入开课班级
CREATE TABLE xj_jxsjbxx (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	xm nvarchar(50) NULL,	-- 姓名
	yxsh nvarchar(10) NULL,	-- 院系(py_xs.xsbh)
	zydm nvarchar(20) NULL	-- 专业(py_zy.zydm)
)
