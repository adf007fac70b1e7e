-- 教师导入的临时表(jsemp): 列与 py_rkjs 相同且同序(转入用 insert into py_rkjs select * from py_rkjs_dataimp)
CREATE TABLE py_rkjs_dataimp (
	jsbh varchar(20) NULL,	-- 教师编号
	jsxm varchar(50) NULL,				-- 姓名
	xbm varchar(2) NULL,				-- 性别
	csrq datetime NULL,
	yxsh varchar(10) NULL,				-- 院系(py_xs.xsbh)
	zcbm varchar(10) NULL,				-- 职称(dm_zyjszw.zyjszwm)
	zwbm varchar(10) NULL,				-- 职务(dm_gbzwmc.gbzwm)
	email varchar(100) NULL,
	sjhm varchar(30) NULL,				-- 手机号码
	sfjzjs char(1) NULL,				-- 是否兼职教师
	bz varchar(500) NULL
)
