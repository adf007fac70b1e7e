-- 专项奖学金分配标准: 代码从 401 起编
CREATE TABLE dm_zxjxjfpbzszb (
	fpszdm nvarchar(10) NOT NULL PRIMARY KEY,	-- 分配设置代码
	fpszmc nvarchar(100) NULL,	-- 分配设置(奖学金项目)名称
	slz nvarchar(100) NULL,	-- 设立者
	yqrs int NULL,	-- 要求人数
	fpzed decimal(12,2) NULL,	-- 分配总额度
	ssbzed decimal(10,2) NULL,	-- 硕士每人额度
	bsbzed decimal(10,2) NULL,	-- 博士每人额度
	sbbzed decimal(10,2) NULL,	-- 硕博每人额度
	bz nvarchar(200) NULL	-- 备注
)
