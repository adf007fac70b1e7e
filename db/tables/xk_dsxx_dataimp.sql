-- 导师导入的临时表(dsxxemp): 列与 xk_dsxx 相同且同序(转入用 insert into xk_dsxx select * from xk_dsxx_dataimp)
CREATE TABLE xk_dsxx_dataimp (
	dsbh nvarchar(20) NULL,	-- 导师编号
	userid nvarchar(20) NULL,
	dsxm nvarchar(50) NULL,				-- 姓名
	yxsh nvarchar(10) NULL,				-- 院系(py_xs.xsbh)
	xbm nvarchar(2) NULL,				-- 性别码
	sfz nvarchar(20) NULL,				-- 身份证号
	csrq datetime NULL,					-- 出生日期
	jg nvarchar(50) NULL,				-- 籍贯
	mzm nvarchar(10) NULL,
	zzmmm nvarchar(10) NULL,
	gbm nvarchar(10) NULL,
	jszcm nvarchar(10) NULL,				-- 技术职称码
	zyjszwm nvarchar(10) NULL,
	gzzwm nvarchar(10) NULL,				-- 工作职务码
	whcdm nvarchar(10) NULL,
	xwm nvarchar(10) NULL,
	hxwyx nvarchar(100) NULL,			-- 获学位院校
	hxwsj nvarchar(20) NULL,
	hxlyx nvarchar(100) NULL,			-- 获学历院校
	hxlsj nvarchar(20) NULL,
	sxzy nvarchar(100) NULL,				-- 所学专业
	sgzny nvarchar(20) NULL,				-- 参加工作年月
	dslbm nvarchar(10) NULL,				-- 导师类别码
	pzsdny nvarchar(20) NULL,			-- 批准硕导年月
	pzbdny nvarchar(20) NULL,			-- 批准博导年月
	sfzg char(1) NULL,					-- 是否在岗
	yjxkdm nvarchar(20) NULL,			-- 一级学科
	zydm nvarchar(20) NULL,
	cszym nvarchar(20) NULL,				-- 从事专业
	cszym1 nvarchar(20) NULL,
	cszym2 nvarchar(20) NULL,
	yjfx nvarchar(200) NULL,				-- 研究方向
	zgxx nvarchar(100) NULL,
	dwdh nvarchar(30) NULL,
	zzdh nvarchar(30) NULL,
	yddh nvarchar(30) NULL,
	email nvarchar(100) NULL,
	bsyhxws int NULL,					-- 博士已获学位数
	ssyhxws int NULL,					-- 硕士已获学位数
	zxbss int NULL,						-- 在学博士数
	zxsss int NULL,						-- 在学硕士数
	zdbsss int NULL,
	zdbsqsny nvarchar(20) NULL,
	zdssss int NULL,
	zdssqsny nvarchar(20) NULL,
	hjqk nvarchar(2000) NULL,			-- 获奖情况
	dsjl nvarchar(2000) NULL,			-- 导师简历
	xsjz nvarchar(2000) NULL,			-- 学术兼职
	sfcy char(1) NULL,
	sfys char(1) NULL,
	sxm nvarchar(50) NULL,
	xkdtr nvarchar(50) NULL,
	sftz char(1) NULL,
	tzrq datetime NULL,
	sfyz char(1) NULL,
	yzcs int NULL,
	yzrq datetime NULL,
	bz nvarchar(500) NULL
)
