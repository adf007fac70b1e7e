-- 硕士生指导教师申请表 基本信息(SummaryPrint/SupervisorApplicationPage; 与博导申请表 xk_bsdssqb_jbxx 同列); status 0 申请 1 分委员会 2 学位委员会 3 批准
CREATE TABLE xk_ssdssqb_jbxx (
	userid nvarchar(50) NOT NULL PRIMARY KEY,	-- 申请人(用户)代码
	xm nvarchar(50) NULL,	-- 姓名
	xbm nvarchar(2) NULL,	-- 性别码
	dw nvarchar(20) NULL,	-- 单位(院系)
	yjxk nvarchar(20) NULL,	-- 一级学科
	ejxk nvarchar(20) NULL,	-- 二级学科
	sqxkzydm nvarchar(20) NULL,	-- 申请学科专业代码
	sqxkzymc nvarchar(100) NULL,	-- 申请学科专业名称
	sfsh nvarchar(30) NULL,	-- 身份证号
	csrq datetime NULL,	-- 出生日期
	mzm nvarchar(4) NULL,	-- 民族码
	zzmmm nvarchar(4) NULL,	-- 政治面貌码
	jg nvarchar(50) NULL,	-- 籍贯
	dwdh nvarchar(30) NULL,	-- 单位电话
	zzdh nvarchar(30) NULL,	-- 住宅电话
	zyjszw nvarchar(10) NULL,	-- 专业技术职务
	dzsj datetime NULL,	-- 定职时间
	xzzw nvarchar(10) NULL,	-- 行政职务
	zgxw nvarchar(10) NULL,	-- 最高学位
	hdsj datetime NULL,	-- 获得时间
	sydw nvarchar(100) NULL,	-- 授予单位
	zhxl nvarchar(50) NULL,	-- 最后学历
	email nvarchar(100) NULL,	-- 电子邮件
	zyyjfx nvarchar(500) NULL,	-- 主要研究方向
	cjxstt nvarchar(500) NULL,	-- 参加学术团体
	field1 nvarchar(200) NULL,
	sqrq datetime NULL,	-- 申请日期
	status nvarchar(2) NULL,	-- 审核状态
	fwhbjty int NULL, fwhbjbty nvarchar(10) NULL, fwhbjqq nvarchar(10) NULL, fwhbjrs int NULL,	-- 分委员会表决
	wsty nvarchar(10) NULL, wsbty nvarchar(10) NULL, wsqq nvarchar(10) NULL,	-- 外审
	zjzbjty int NULL, zjzbjbty int NULL, zjzbjqq nvarchar(10) NULL, zjzbjrs nvarchar(10) NULL,	-- 专家组表决
	bjty int NULL, bjbty nvarchar(10) NULL, bjqq nvarchar(10) NULL, bjrs int NULL,	-- 学位委员会表决
	pzzt nvarchar(2) NULL,	-- 批准状态
	pzrq datetime NULL	-- 批准日期
)
