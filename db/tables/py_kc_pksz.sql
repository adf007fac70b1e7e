-- 课程排课设置
CREATE TABLE py_kc_pksz (
	kcbh nvarchar(20) NOT NULL PRIMARY KEY,	-- 课程(py_kc.kcbh)
	cs int NULL,				-- 次数
	js int NULL,				-- 节数
	ksrq nvarchar(20) NULL,		-- 开始日期
	jsbh nvarchar(20) NULL,		-- 上课教室(py_jsjbxx.jslbh)
	field1 nvarchar(50) NULL,
	field2 nvarchar(50) NULL
)
