-- 规格化成绩计算时选定的开课班(Grades/GradeCalculationPage), 列次序即其 insert 的次序
CREATE TABLE py_jsggh_xzbj (
	kcbh varchar(20) NOT NULL,			-- 课程
	bjid int NOT NULL					-- 开课班(py_kkbj.id)
)
