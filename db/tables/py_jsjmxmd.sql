-- 学生计算机免修名单; 列顺序即 insert into py_jsjmxmd values(xh, 'c99900011', null) 的顺序
CREATE TABLE py_jsjmxmd (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	kcbh nvarchar(20) NULL,	-- 免修课程(c99900011)
	bz nvarchar(200) NULL	-- 备注
)
