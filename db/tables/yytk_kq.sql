-- 学位英语考期
CREATE TABLE yytk_kq (
	kqbh nvarchar(10) NOT NULL PRIMARY KEY,	-- 考期编号
	kqmc nvarchar(50) NULL,	-- 考期名称
	ksrq nvarchar(20) NULL,	-- 考试日期
	kssj nvarchar(20) NULL,	-- 考试时间
	ksbkrq datetime NULL,	-- 报名开始日期
	jsbkrq datetime NULL	-- 报名截止日期
)
