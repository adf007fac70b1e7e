-- 同等学力申请硕士学位的附加信息(推荐人)
CREATE TABLE xj_tdxlsb_fjxx (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	tjr1 nvarchar(50) NULL,	-- 推荐人一
	tjr1dw nvarchar(100) NULL,	-- 推荐人一单位
	tjr1zw varchar(10) NULL,	-- 推荐人一职称(dm_zyjszw.zyjszwm)
	tjr2 nvarchar(50) NULL,	-- 推荐人二
	tjr2dw nvarchar(100) NULL,	-- 推荐人二单位
	tjr2zw varchar(10) NULL	-- 推荐人二职称(dm_zyjszw.zyjszwm)
)
