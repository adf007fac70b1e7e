-- 博士生答辩申请: 参加的学术报告(列顺序即 insert into xw_bslwdb_xstl values(xh,...) 的顺序)
CREATE TABLE xw_bslwdb_xstl (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号(xj.xh)
	zbdw nvarchar(100) NULL,	-- 主办单位
	sj nvarchar(20) NULL,	-- 时间
	dd nvarchar(100) NULL,	-- 地点
	bgr nvarchar(50) NULL,	-- 报告人
	bgzt nvarchar(200) NULL,	-- 报告主题
	bz nvarchar(200) NULL	-- 备注
)
