-- 贷款学生的还款信息
CREATE TABLE dk_hkxx (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	scbyqx nvarchar(50) NULL,		-- 毕业去向
	dqdw nvarchar(100) NULL,		-- 当前单位
	gzdwdz nvarchar(200) NULL,		-- 工作单位地址
	gzdwyb nvarchar(10) NULL,		-- 工作单位邮编
	gzdwdh nvarchar(50) NULL,		-- 工作单位电话
	hkksrq nvarchar(20) NULL,		-- 还款开始日期
	hkjzrq nvarchar(20) NULL,		-- 还款截止日期
	zqly nvarchar(100) NULL,		-- 展期理由
	zqsj nvarchar(20) NULL,			-- 展期时间
	dkfs nvarchar(50) NULL,			-- 贷款方式
	hkfs nvarchar(50) NULL,			-- 还款方式
	hkjzmc nvarchar(100) NULL,		-- 还款账户名称
	hkjzzh nvarchar(50) NULL		-- 还款账号
)
