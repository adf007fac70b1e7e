-- 不计入应修学位课学分的课程(博士生英语等)
CREATE TABLE py_bsyyxk (
	sbhkcbh nvarchar(20) NOT NULL PRIMARY KEY,	-- 课程(py_kc.kcbh)
	bsyykcbh nvarchar(20) NULL,	-- 所代替的博士英语课程(B00002)
	sfmx char(1) NULL,	-- '1' 免修学生的选课, '0' 非免修学生的选课
	bj nvarchar(10) NULL,	-- 课程标记; 所选课程的标记依次连成的串须等于一种选课方法
	xkfa1 nvarchar(50) NULL,	-- 选课方法一
	xkfa2 nvarchar(50) NULL,	-- 选课方法二
	xkfa3 nvarchar(50) NULL	-- 选课方法三
)
