-- 学位英语考期
CREATE TABLE yytk_kq (
	kqbh nvarchar(20) NOT NULL PRIMARY KEY,	-- 考期编号
	kqmc nvarchar(100) NULL,	-- 考期名称
	tknf nvarchar(10) NULL,	-- 考期年份
	zt nvarchar(10) NULL,	-- 状态(新增时为空)
	bz nvarchar(200) NULL,	-- 备注(新增时为空)
	ksbkrq nvarchar(20) NULL,	-- 开始报考日期
	jsbkrq nvarchar(20) NULL,	-- 结束报考日期
	ksrq nvarchar(20) NULL,	-- 考试日期
	kssj nvarchar(20) NULL	-- 考试时间
)
