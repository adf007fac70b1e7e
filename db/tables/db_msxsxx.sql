-- 抽中盲审的学生
CREATE TABLE db_msxsxx (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	mslb nvarchar(10) NULL,	-- 盲审类别(dm_mslbdm)
	msjg char(1) NULL,	-- 盲审结果('1' 通过, '0' 未通过, '2' 或空 未返回)
	msrq datetime NULL	-- 盲审日期
)
