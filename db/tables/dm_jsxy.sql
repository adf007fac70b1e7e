-- 结束学业状态代码(Student/student_info4)
CREATE TABLE dm_jsxy (
	jsxym nvarchar(10) NOT NULL PRIMARY KEY,
	jsxy nvarchar(50) NULL
)
