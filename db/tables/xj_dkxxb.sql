-- 学生贷款记录
CREATE TABLE xj_dkxxb (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号
	dklx nvarchar(10) NULL,	-- 贷款类型
	dkyy nvarchar(500) NULL,	-- 贷款原因
	dkksrq datetime NULL,	-- 贷款开始日期
	dkjzrq datetime NULL,	-- 贷款截止日期
	dkje decimal(12,2) NULL,	-- 贷款金额
	nd1 nvarchar(10) NULL,	-- 年度1
	nd1je decimal(12,2) NULL,
	nd2 nvarchar(10) NULL,	-- 年度2
	nd2je decimal(12,2) NULL,
	nd3 nvarchar(10) NULL,	-- 年度3
	nd3je decimal(12,2) NULL,
	bz nvarchar(500) NULL	-- 备注
)
