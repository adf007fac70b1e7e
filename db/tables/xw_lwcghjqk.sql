-- 学生科技成果(论文成果获奖情况)
CREATE TABLE xw_lwcghjqk (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号(xj.xh)
	hjsj datetime NULL,	-- 获奖时间
	pm nvarchar(20) NULL,	-- 排名
	cgmc nvarchar(200) NULL,	-- 成果名称
	hjjb nvarchar(10) NULL,	-- 获奖级别(dm_lwhjjb.lwhjjbm)
	hjdc nvarchar(10) NULL,	-- 获奖等次(dm_lwhjdc.lwhjdcm)
	sfhzl char(1) NULL,	-- 是否获专利
	bz nvarchar(500) NULL,	-- 备注
	zt char(1) NULL	-- 审核状态
)
