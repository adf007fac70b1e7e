-- 院系奖学金等级代码
CREATE TABLE dm_yxjxj (
	jldm nvarchar(10) NOT NULL PRIMARY KEY,	-- 奖励代码
	jlmc nvarchar(100) NULL	-- 奖励名称
)
