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
	bz varchar(500) NULL,
	grjj nvarchar(2000) NULL,			-- 个人简介
	byzy nvarchar(100) NULL,			-- 毕业专业
	byxx nvarchar(20) NULL,				-- 毕业学校(dm_gdyxdw.yxdm)
	byrq nvarchar(20) NULL,				-- 毕业日期
	mzm nvarchar(10) NULL,				-- 民族(dm_mz.mzm)
	xlbm nvarchar(10) NULL,				-- 学历(dm_whcd.whcdm)
	xwbm nvarchar(10) NULL,				-- 学位(dm_zgxw.xwm)
	zzmmm nvarchar(10) NULL,			-- 政治面貌(dm_zzmm.zzmmm)
	jg nvarchar(50) NULL,				-- 籍贯
	gzdw nvarchar(100) NULL,			-- 工作单位
	sxwdw nvarchar(20) NULL,			-- 授学位单位(dm_gdyxdw.yxdm)
	sxwsj nvarchar(20) NULL,			-- 授学位时间
	gzdh nvarchar(30) NULL,				-- 工作电话
	fgzdh nvarchar(30) NULL,			-- 传真
	sfzh nvarchar(30) NULL,				-- 身份证号
	hzcsj nvarchar(20) NULL				-- 获职称时间
)
