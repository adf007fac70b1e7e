-- 专项奖学金获奖记录
CREATE TABLE jxj_zxjxj (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号(xj.xh)
	jldj nvarchar(50) NULL,	-- 获奖等级
	jlmc nvarchar(100) NULL,	-- 获奖名称
	jlje decimal(10,2) NULL,	-- 获奖金额
	jlsj datetime NULL,	-- 获奖时间
	bz nvarchar(200) NULL,	-- 备注
	djr nvarchar(100) NULL	-- 登记人(用户名,姓名)
)
