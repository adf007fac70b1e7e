-- 学生统考(外语、综合考试)信息; 列的次序即 tdxlsjbxx 的 insert ... select 的次序
CREATE TABLE xj_tkxxb (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	tkwymc nvarchar(50) NULL,	-- 统考外语语种
	tkwycj nvarchar(10) NULL,	-- 外语成绩
	tkwyrq datetime NULL,	-- 外语考试时间
	tkwyzh nvarchar(30) NULL,	-- 外语合格证书号码
	zhksmc nvarchar(100) NULL,	-- 综合考试名称
	zhksrq datetime NULL,	-- 综合考试时间
	zhkscj nvarchar(10) NULL,	-- 综合考试成绩
	zhkshgzh nvarchar(30) NULL,	-- 综合考试合格证书号码
	bz nvarchar(200) NULL	-- 备注
)
