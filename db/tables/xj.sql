-- 学籍(学生基本信息)
CREATE TABLE xj (
	xh varchar(20) NOT NULL PRIMARY KEY,	-- 学号
	xm varchar(50) NULL,	-- 姓名
	xmpy varchar(100) NULL,	-- 姓名拼音
	xb varchar(2) NULL,	-- 性别
	csrq datetime NULL,	-- 出生日期
	sfzh varchar(20) NULL,	-- 身份证号
	zjlx varchar(10) NULL,	-- 证件类型
	jg varchar(50) NULL,	-- 籍贯
	jgm varchar(10) NULL,
	mzm varchar(10) NULL,	-- 民族码
	zzmmm varchar(10) NULL,	-- 政治面貌码
	hyzkm varchar(10) NULL,	-- 婚姻状况码
	gbm varchar(10) NULL,	-- 国别码
	xzqh varchar(10) NULL,	-- 行政区划
	hkszssm varchar(10) NULL,	-- 户口所在省市
	jtdqm varchar(10) NULL,
	jtdz varchar(200) NULL,	-- 家庭地址
	jtdh varchar(30) NULL,
	lxdz varchar(200) NULL,	-- 联系地址
	lxdh varchar(30) NULL,
	sjhm varchar(30) NULL,
	ssdh varchar(30) NULL,	-- 宿舍电话
	email varchar(100) NULL,
	ah varchar(200) NULL,	-- 爱好
	tc varchar(200) NULL,	-- 特长
	yxsh varchar(10) NULL,	-- 院系(py_xs.xsbh)
	zydm varchar(20) NULL,	-- 专业代码
	xwzydm varchar(20) NULL,	-- 专业学位代码
	yjfx varchar(200) NULL,	-- 研究方向
	xslb varchar(10) NULL,	-- 学生类别(dm_xslb.xslbm)
	xsfl varchar(10) NULL,	-- 学生分类
	xwlx varchar(10) NULL,	-- 学位类型
	pylbm varchar(10) NULL,	-- 培养类别(dm_lqlb.lqlbm)
	nj varchar(10) NULL,	-- 年级
	xz varchar(10) NULL,	-- 学制
	dqxq varchar(10) NULL,	-- 当前学期
	xqbh varchar(10) NULL,
	dsbh varchar(20) NULL,	-- 导师(xk_dsxx.dsbh)
	fwhbh varchar(10) NULL,
	xwhbh varchar(10) NULL,
	xxdd varchar(10) NULL,	-- 学习地点(dm_xxdd.dm)
	rxrq datetime NULL,	-- 入学日期
	rxfsm varchar(10) NULL,	-- 入学方式
	rxqxwm varchar(10) NULL,	-- 入学前学位
	xxfsm varchar(10) NULL,	-- 学习方式
	kslym varchar(10) NULL,	-- 考生来源
	zkzh varchar(30) NULL,	-- 准考证号
	status char(1) NULL,	-- 学籍状态('1' 在籍)
	xjydbj char(1) NULL,	-- 学籍异动标记
	qfbj char(1) NULL,	-- 欠费标记
	fybz varchar(10) NULL,
	zczt varchar(10) NULL,	-- 注册状态
	passwd varchar(50) NULL,
	yhkh varchar(30) NULL,	-- 银行卡号
	bysj datetime NULL,	-- 毕业时间
	byzh varchar(30) NULL,	-- 毕业证号
	bkbyzh varchar(30) NULL,
	xwzh varchar(30) NULL,	-- 学位证号
	bkxwzh varchar(30) NULL,
	sqxwrq datetime NULL,	-- 申请学位日期
	sxwrq datetime NULL,	-- 授学位日期
	lwksrq datetime NULL,	-- 论文开始日期
	lwdbrq datetime NULL,	-- 论文答辩日期
	dbf decimal(5,1) NULL,
	gghcj decimal(5,1) NULL,
	sxsxwdwm varchar(10) NULL,
	hxsxkmlm varchar(10) NULL,
	hxzydm varchar(20) NULL,
	hxszy varchar(100) NULL,
	hxssj varchar(20) NULL,
	hsszym varchar(20) NULL,
	hssyxm varchar(100) NULL,
	hssxwrq datetime NULL,
	hssxwzh varchar(30) NULL,
	ybyyx varchar(100) NULL,	-- 原毕业学校
	ybyyxm varchar(20) NULL,
	ybyrq datetime NULL,
	whcdm varchar(10) NULL,	-- 文化程度
	gzdw varchar(200) NULL,	-- 工作单位
	gzdwym varchar(20) NULL,
	gzdwtxdz varchar(200) NULL,
	ygzdw varchar(200) NULL,
	gznx varchar(10) NULL,	-- 工作年限
	gzxzm varchar(10) NULL,
	fpdw varchar(200) NULL,	-- 分配单位
	fpdwlb varchar(10) NULL,
	jydwss varchar(10) NULL,
	jsxym varchar(10) NULL,
	jsxyrq datetime NULL,
	zyjszcm varchar(10) NULL,
	gbzwm varchar(10) NULL,
	qxm varchar(10) NULL,
	rdrq datetime NULL,	-- 入党日期
	sflxry char(1) NULL,
	sfydwwp char(1) NULL,
	bz varchar(500) NULL
)
