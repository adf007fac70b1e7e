-- 新生学籍(招生): 录取的新生, 编排学号后由 StudentRecords/xsxhbp_xls、StudentIdAssignPage 按同名列转入 xj
CREATE TABLE zs_xj (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号(编排前为空)
	xm nvarchar(50) NULL,	-- 姓名
	passwd nvarchar(50) NULL,
	xslb nvarchar(10) NULL,	-- 学生类别(dm_xslb.xslbm)
	nj nvarchar(10) NULL,	-- 年级
	xmpy nvarchar(100) NULL,	-- 姓名拼音
	sfzh nvarchar(20) NULL,	-- 身份证号
	xb nvarchar(2) NULL,	-- 性别
	jg nvarchar(50) NULL,	-- 籍贯
	csrq datetime NULL,	-- 出生日期
	gbm nvarchar(10) NULL,	-- 国别码
	mzm nvarchar(10) NULL,	-- 民族码
	hyzkm nvarchar(10) NULL,	-- 婚姻状况码
	zzmmm nvarchar(10) NULL,	-- 政治面貌码
	rdrq datetime NULL,	-- 入党日期
	rxrq datetime NULL,	-- 入学日期
	kslym nvarchar(10) NULL,	-- 考生来源
	jtdqm nvarchar(10) NULL,
	xzqh nvarchar(10) NULL,	-- 行政区划
	jtdz nvarchar(200) NULL,	-- 家庭地址
	rxfsm nvarchar(10) NULL,	-- 入学方式
	whcdm nvarchar(10) NULL,	-- 文化程度
	rxqxwm nvarchar(10) NULL,	-- 入学前学位
	ybyyxm nvarchar(20) NULL,
	ybyyx nvarchar(100) NULL,	-- 原毕业学校
	ybyrq datetime NULL,
	ygzdw nvarchar(200) NULL,
	dwdz nvarchar(200) NULL,	-- 单位地址
	sfydwwp char(1) NULL,
	sflxry char(1) NULL,
	pylbm nvarchar(10) NULL,	-- 培养类别(dm_lqlb.lqlbm)
	yxsh nvarchar(10) NULL,	-- 院系(py_xs.xsbh)
	zydm nvarchar(20) NULL,	-- 专业代码
	dsbh nvarchar(20) NULL,	-- 导师(xk_dsxx.dsbh)
	xwlx nvarchar(10) NULL,	-- 学位类型
	yjfx nvarchar(200) NULL,	-- 研究方向
	byzh nvarchar(30) NULL,	-- 毕业证号
	bysj datetime NULL,	-- 毕业时间
	xwzh nvarchar(30) NULL,	-- 学位证号
	sqxwrq datetime NULL,	-- 申请学位日期
	sxwrq datetime NULL,	-- 授学位日期
	fpdw nvarchar(200) NULL,	-- 分配单位
	fpdwlb nvarchar(10) NULL,
	zyjszcm nvarchar(10) NULL,
	gbzwm nvarchar(10) NULL,
	hxszy nvarchar(100) NULL,
	hxssj nvarchar(20) NULL,
	hssyxm nvarchar(100) NULL,
	hsszym nvarchar(20) NULL,
	hssxwzh nvarchar(30) NULL,
	hssxwrq datetime NULL,
	xjydbj char(1) NULL,	-- 学籍异动标记
	jsxym nvarchar(10) NULL,
	jsxyrq datetime NULL,
	qfbj char(1) NULL,	-- 欠费标记
	xsfl nvarchar(10) NULL,	-- 学生分类
	email nvarchar(100) NULL,
	lxdh nvarchar(30) NULL,
	lxdz nvarchar(200) NULL,	-- 联系地址
	sjhm nvarchar(30) NULL,
	ssdh nvarchar(30) NULL,	-- 宿舍电话
	jtdh nvarchar(30) NULL,
	gzdw nvarchar(200) NULL,	-- 工作单位
	tc nvarchar(200) NULL,	-- 特长
	ah nvarchar(200) NULL,	-- 爱好
	xqbh nvarchar(10) NULL,
	bz nvarchar(500) NULL,
	status char(1) NULL,	-- 学籍状态('1' 在籍)
	dqxq nvarchar(10) NULL,	-- 当前学期
	zczt nvarchar(10) NULL,	-- 注册状态
	gghcj decimal(5,1) NULL,
	xxfsm nvarchar(10) NULL,	-- 学习方式
	hxsxkmlm nvarchar(10) NULL,
	sxsxwdwm nvarchar(10) NULL,
	zkzh nvarchar(30) NULL,	-- 准考证号
	gzdwtxdz nvarchar(200) NULL,
	gzdwym nvarchar(20) NULL,
	gznx nvarchar(10) NULL,	-- 工作年限
	xz nvarchar(10) NULL,	-- 学制
	xxdd nvarchar(10) NULL,	-- 学习地点(dm_xxdd.dm)
	bkbyzh nvarchar(30) NULL,
	bkxwzh nvarchar(30) NULL,
	zjlx nvarchar(10) NULL	-- 证件类型
)
