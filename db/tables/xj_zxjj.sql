-- 助学金发放导入(按列序插入: xh, xm, je, sj)
CREATE TABLE xj_zxjj (
	xh nvarchar(20) NULL,		-- 学号
	xm nvarchar(50) NULL,		-- 姓名
	je nvarchar(20) NULL,		-- 金额
	sj nvarchar(20) NULL		-- 时间
)
