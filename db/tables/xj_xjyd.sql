-- 学籍异动记录
CREATE TABLE xj_xjyd (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号
	ydm nvarchar(10) NULL,	-- 异动类别(dm_xjyd.ydlbm)
	ydyy nvarchar(500) NULL,	-- 异动原因
	ydwh nvarchar(50) NULL,	-- 异动文号
	ydrq datetime NULL,	-- 异动日期
	tfrq datetime NULL,	-- 通知(退费)日期
	bz nvarchar(500) NULL,	-- 备注
	status char(1) NULL,	-- 审核状态
	shnr nvarchar(500) NULL	-- 审核意见
)
