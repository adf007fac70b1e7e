-- 不计入应修学位课学分的课程(博士生英语等)
CREATE TABLE py_bsyyxk (
	sbhkcbh nvarchar(20) NOT NULL PRIMARY KEY	-- 课程(py_kc.kcbh)
)
