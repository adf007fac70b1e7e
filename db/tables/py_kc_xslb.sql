-- 课程适用的学生类别
CREATE TABLE py_kc_xslb (
	kcbh varchar(20) NOT NULL,
	xslb varchar(10) NOT NULL,			-- dm_xslb.xslbm
	PRIMARY KEY (kcbh, xslb)
)
