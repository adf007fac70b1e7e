-- 导师信息
CREATE TABLE xk_dsxx (
	dsbh varchar(20) NOT NULL PRIMARY KEY,	-- 导师编号
	userid varchar(20) NULL,
	dsxm varchar(50) NULL,				-- 姓名
	yxsh varchar(10) NULL,				-- 院系(py_xs.xsbh)
	xbm varchar(2) NULL,				-- 性别码
	sfz varchar(20) NULL,				-- 身份证号
	csrq datetime NULL,					-- 出生日期
	jg varchar(50) NULL,				-- 籍贯
	mzm varchar(10) NULL,
	zzmmm varchar(10) NULL,
	gbm varchar(10) NULL,
	jszcm varchar(10) NULL,				-- 技术职称码
	zyjszwm varchar(10) NULL,
	gzzwm varchar(10) NULL,				-- 工作职务码
	whcdm varchar(10) NULL,
	xwm varchar(10) NULL,
	hxwyx varchar(100) NULL,			-- 获学位院校
	hxwsj varchar(20) NULL,
	hxlyx varchar(100) NULL,			-- 获学历院校
	hxlsj varchar(20) NULL,
	sxzy varchar(100) NULL,				-- 所学专业
	sgzny varchar(20) NULL,				-- 参加工作年月
	dslbm varchar(10) NULL,				-- 导师类别码
	pzsdny varchar(20) NULL,			-- 批准硕导年月
	pzbdny varchar(20) NULL,			-- 批准博导年月
	sfzg char(1) NULL,					-- 是否在岗
	yjxkdm varchar(20) NULL,			-- 一级学科
	zydm varchar(20) NULL,
	cszym varchar(20) NULL,				-- 从事专业
	cszym1 varchar(20) NULL,
	cszym2 varchar(20) NULL,
	yjfx varchar(200) NULL,				-- 研究方向
	zgxx varchar(100) NULL,
	dwdh varchar(30) NULL,
	zzdh varchar(30) NULL,
	yddh varchar(30) NULL,
	email varchar(100) NULL,
	bsyhxws int NULL,					-- 博士已获学位数
	ssyhxws int NULL,					-- 硕士已获学位数
	zxbss int NULL,						-- 在学博士数
	zxsss int NULL,						-- 在学硕士数
	zdbsss int NULL,
	zdbsqsny varchar(20) NULL,
	zdssss int NULL,
	zdssqsny varchar(20) NULL,
	hjqk varchar(2000) NULL,			-- 获奖情况
	dsjl varchar(2000) NULL,			-- 导师简历
	xsjz varchar(2000) NULL,			-- 学术兼职
	sfcy char(1) NULL,
	sfys char(1) NULL,
	sxm varchar(50) NULL,
	xkdtr varchar(50) NULL,
	sftz char(1) NULL,
	tzrq datetime NULL,
	sfyz char(1) NULL,
	yzcs int NULL,
	yzrq datetime NULL,
	bz varchar(500) NULL
)
