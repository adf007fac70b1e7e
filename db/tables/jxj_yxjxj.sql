-- 院系奖学金获奖记录
CREATE TABLE jxj_yxjxj (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号(xj.xh)
	jldj nvarchar(10) NULL,	-- 奖励等级(dm_yxjxj.jldm)
	jlmc nvarchar(100) NULL,	-- 奖励名称
	jlje decimal(10,2) NULL,	-- 奖励金额
	jlsj datetime NULL,	-- 获奖时间
	bz nvarchar(200) NULL,	-- 备注
	djr nvarchar(100) NULL	-- 登记人(用户名,姓名)
)
