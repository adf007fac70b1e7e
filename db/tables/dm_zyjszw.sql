-- 专业技术职务(职称)代码
CREATE TABLE dm_zyjszw (
	zyjszwm varchar(10) NOT NULL PRIMARY KEY,
	zyjszw varchar(50) NULL
)
