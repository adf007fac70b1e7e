-- 基础生活津贴: 每个学生的金额标准与起发、结束时间
CREATE TABLE jxj_jcshjt (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	jebz decimal(10,2) NULL,	-- 金额标准
	qfsj nvarchar(20) NULL,	-- 起发时间
	jssj nvarchar(20) NULL	-- 结束时间
)
