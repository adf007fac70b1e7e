-- 学生英语免修名单; 列顺序即 insert into py_xsyymxmd values(xh, kcbh, null) 的顺序
CREATE TABLE py_xsyymxmd (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	kcbh nvarchar(20) NULL,	-- 免修课程(B00002)
	bz nvarchar(200) NULL	-- 备注
)
