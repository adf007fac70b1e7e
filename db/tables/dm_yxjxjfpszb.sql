-- 院系奖学金分配设置: 代码为奖学金类别(sjdm, dm_jxjlbdmb.lbdm)后接序号
CREATE TABLE dm_yxjxjfpszb (
	fpszdm nvarchar(10) NOT NULL PRIMARY KEY,	-- 分配设置代码
	fpszmc nvarchar(100) NULL,	-- 分配设置名称
	fped decimal(10,2) NULL,	-- 分配额度
	yqrs int NULL,	-- 要求人数
	sjdm nvarchar(10) NULL,	-- 上级代码(奖学金类别)
	bz nvarchar(200) NULL	-- 备注
)
