-- 重修(缓考)学生记录: 学号、课程、学期(py_tabterm.termcode)
CREATE TABLE py_cxxsjl (
	id int IDENTITY(1,1) PRIMARY KEY,
	xh nvarchar(20) NULL,
	kcbh nvarchar(20) NULL,
	xqbh int NULL,
	bz nvarchar(10) NULL				-- '5' 重修, '6' 缓考(py_cj.kslx)
)
