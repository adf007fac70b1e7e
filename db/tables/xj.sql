-- 学籍(学生基本信息)
CREATE TABLE xj (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	xm nvarchar(50) NULL,	-- 姓名
	xmpy nvarchar(100) NULL,	-- 姓名拼音
	xb nvarchar(2) NULL,	-- 性别
	csrq datetime NULL,	-- 出生日期
	sfzh nvarchar(20) NULL,	-- 身份证号
	zjlx nvarchar(10) NULL,	-- 证件类型
	jg nvarchar(50) NULL,	-- 籍贯
	jgm nvarchar(10) NULL,
	mzm nvarchar(10) NULL,	-- 民族码
	zzmmm nvarchar(10) NULL,	-- 政治面貌码
	hyzkm nvarchar(10) NULL,	-- 婚姻状况码
	gbm nvarchar(10) NULL,	-- 国别码
	xzqh nvarchar(10) NULL,	-- 行政区划
	hkszssm nvarchar(10) NULL,	-- 户口所在省市
	jtdqm nvarchar(10) NULL,
	jtdz nvarchar(200) NULL,	-- 家庭地址
	jtdh nvarchar(30) NULL,
	lxdz nvarchar(200) NULL,	-- 联系地址
	lxdh nvarchar(30) NULL,
	sjhm nvarchar(30) NULL,
	ssdh nvarchar(30) NULL,	-- 宿舍电话
	email nvarchar(100) NULL,
	ah nvarchar(200) NULL,	-- 爱好
	tc nvarchar(200) NULL,	-- 特长
	yxsh nvarchar(10) NULL,	-- 院系(py_xs.xsbh)
	zydm nvarchar(20) NULL,	-- 专业代码
	zymc nvarchar(100) NULL,	-- 专业名称
	xwzydm nvarchar(20) NULL,	-- 专业学位代码
	yjfx nvarchar(200) NULL,	-- 研究方向
	xslb nvarchar(10) NULL,	-- 学生类别(dm_xslb.xslbm)
	xsfl nvarchar(10) NULL,	-- 学生分类
	xwlx nvarchar(10) NULL,	-- 学位类型
	pylbm nvarchar(10) NULL,	-- 培养类别(dm_lqlb.lqlbm)
	nj nvarchar(10) NULL,	-- 年级
	bjbh nvarchar(20) NULL,	-- 班级
	xz nvarchar(10) NULL,	-- 学制
	dqxq nvarchar(10) NULL,	-- 当前学期
	xqbh nvarchar(10) NULL,
	dsbh nvarchar(20) NULL,	-- 导师(xk_dsxx.dsbh)
	fwhbh nvarchar(10) NULL,
	xwhbh nvarchar(10) NULL,
	xxdd nvarchar(10) NULL,	-- 学习地点(dm_xxdd.dm)
	rxrq datetime NULL,	-- 入学日期
	rxfsm nvarchar(10) NULL,	-- 入学方式
	rxqxwm nvarchar(10) NULL,	-- 入学前学位
	xxfsm nvarchar(10) NULL,	-- 学习方式
	kslym nvarchar(10) NULL,	-- 考生来源
	zkzh nvarchar(30) NULL,	-- 准考证号
	status char(1) NULL,	-- 学籍状态('1' 在籍)
	xjydbj char(1) NULL,	-- 学籍异动标记
	qfbj char(1) NULL,	-- 欠费标记
	fybz nvarchar(10) NULL,
	zczt nvarchar(10) NULL,	-- 注册状态
	passwd nvarchar(50) NULL,
	yhkh nvarchar(30) NULL,	-- 银行卡号
	bysj datetime NULL,	-- 毕业时间
	byzh nvarchar(30) NULL,	-- 毕业证号
	bkbyzh nvarchar(30) NULL,
	xwzh nvarchar(30) NULL,	-- 学位证号
	bkxwzh nvarchar(30) NULL,
	sqxwrq datetime NULL,	-- 申请学位日期
	sxwrq datetime NULL,	-- 授学位日期
	dbf decimal(5,1) NULL,
	gghcj decimal(5,1) NULL,
	sxsxwdwm nvarchar(10) NULL,
	hxsxkmlm nvarchar(10) NULL,
	hxzydm nvarchar(20) NULL,
	hxszy nvarchar(100) NULL,
	hxssj nvarchar(20) NULL,
	hsszym nvarchar(20) NULL,
	hssyxm nvarchar(100) NULL,
	hssxwrq datetime NULL,
	hssxwzh nvarchar(30) NULL,
	ybyyx nvarchar(100) NULL,	-- 原毕业学校
	ybyyxm nvarchar(20) NULL,
	ybyrq datetime NULL,
	whcdm nvarchar(10) NULL,	-- 文化程度
	gzdw nvarchar(200) NULL,	-- 工作单位
	gzdwym nvarchar(20) NULL,
	gzdwtxdz nvarchar(200) NULL,
	ygzdw nvarchar(200) NULL,
	dwdz nvarchar(200) NULL,	-- 单位地址
	gznx nvarchar(10) NULL,	-- 工作年限
	gzxzm nvarchar(10) NULL,
	fpdw nvarchar(200) NULL,	-- 分配单位
	fpdwlb nvarchar(10) NULL,
	jydwss nvarchar(10) NULL,
	jsxym nvarchar(10) NULL,
	jsxyrq datetime NULL,
	zyjszcm nvarchar(10) NULL,
	gbzwm nvarchar(10) NULL,
	qxm nvarchar(10) NULL,
	rdrq datetime NULL,	-- 入党日期
	sflxry char(1) NULL,
	sfydwwp char(1) NULL,
	bz nvarchar(500) NULL,
	gdlxm nvarchar(10) NULL,	-- 攻读类型(dm_gdlx.gdlxm)
	jqbbj char(1) NULL,	-- 加强班标记('0' 加强班)
	rxqsfm char(1) NULL,	-- 招生科类(dm_rxqsf.rxqsfm)
	rxklm char(1) NULL	-- 入学考类(dm_rxkl.rxklm)
)
