-- 删除的课程成绩(py_cj)备份
CREATE TABLE py_cj_temp (
	id int IDENTITY(1,1) PRIMARY KEY,
	xh nvarchar(20) NULL,
	termcode nvarchar(10) NULL,
	xxxq nvarchar(10) NULL,
	kcbh nvarchar(20) NULL,
	bjid nvarchar(20) NULL,
	cj decimal(5,1) NULL,
	kcxf decimal(5,1) NULL,
	cjsx nvarchar(10) NULL,
	kslx nvarchar(10) NULL,
	xklx nvarchar(10) NULL,
	gghcj decimal(5,1) NULL,
	xwbj char(1) NULL,
	bz nvarchar(200) NULL,
	xwk char(1) NULL
)
