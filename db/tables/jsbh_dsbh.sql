-- 教师编号与导师编号对应
CREATE TABLE jsbh_dsbh (
	jsbh varchar(20) NOT NULL PRIMARY KEY,
	dsbh varchar(20) NULL
)
