-- 选课限制: 开课班级(py_kkbj.id)只向所列院系的学生开放
CREATE TABLE py_xkxz (
	bjid int NOT NULL,					-- 开课班级
	yxsh nvarchar(10) NOT NULL,			-- 院系(py_xs.xsbh)
	PRIMARY KEY (bjid, yxsh)
)
