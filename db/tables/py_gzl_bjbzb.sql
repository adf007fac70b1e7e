-- 工作量: 标准班型系数(按课程级别、课程类型、班级人数段)
CREATE TABLE py_gzl_bjbzb (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xsfl nvarchar(10) NULL,	-- 同课程级别
	kcjb nvarchar(10) NULL,	-- 课程级别(dm_kcjb.kcjbm)
	kclx nvarchar(10) NULL,	-- 课程类型(dm_kclb.kclbm; 级别 11 为 '9')
	rsxx int NULL,	-- 人数下限
	rssx int NULL,	-- 人数上限
	bzxs decimal(6,2) NULL,	-- 标准系数
	bz nvarchar(200) NULL	-- 备注
)
