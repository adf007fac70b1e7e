-- 学生处分信息
CREATE TABLE xj_cfxx (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,				-- 学号(xj.xh)
	cfm nvarchar(10) NULL,				-- 处分码(dm_cf.cfm)
	cfyy nvarchar(500) NULL,			-- 处分原因
	cfwh nvarchar(50) NULL,				-- 处分文号
	cfrq datetime NULL,				-- 处分日期
	bz nvarchar(500) NULL,				-- 备注
	cxrq datetime NULL,				-- 撤销日期
	cxwh nvarchar(50) NULL,				-- 撤销文号
	zfbz char(1) NULL				-- 作废标志
)
