-- 进修生基本信息(不在学籍表中的进修生)
CREATE TABLE xj_jxsjbxx (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	xm nvarchar(50) NULL	-- 姓名
)
