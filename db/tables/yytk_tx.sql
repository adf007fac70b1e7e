-- 学位英语题型设置
CREATE TABLE yytk_tx (
	txbh nvarchar(20) NOT NULL PRIMARY KEY,	-- 题型编号
	txmc nvarchar(100) NULL,	-- 题型名称
	ksth int NULL,	-- 开始题号
	jsth int NULL,	-- 结束题号
	ts int NULL,	-- 题数
	zfs decimal(8,2) NULL	-- 总分数
)
