-- 学生助学贷款申请
CREATE TABLE dk_xsxx (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	kncd nvarchar(10) NULL,			-- 困难程度(dm_kncd)
	tjbj nvarchar(1) NULL,			-- 审核: '2' 未审核, '3' 不通过, '4' 通过(isnull 为 0: 未提交)
	tgsj datetime NULL,			-- 通过时间
	fqxm nvarchar(50) NULL,			-- 父亲姓名
	fqgzdw nvarchar(100) NULL,		-- 父亲工作单位
	fqlxdh nvarchar(50) NULL,		-- 父亲联系电话
	mqxm nvarchar(50) NULL,			-- 母亲姓名
	mqgzdw nvarchar(100) NULL,		-- 母亲工作单位
	mqlxdh nvarchar(50) NULL,		-- 母亲联系电话
	jtlxdh nvarchar(50) NULL,		-- 家庭联系电话
	jkqx nvarchar(10) NULL,			-- 借款期限(月)
	dkzje nvarchar(20) NULL,		-- 贷款总金额(元)
	dkjey nvarchar(20) NULL,		-- 第一年贷款金额
	dkjee nvarchar(20) NULL,		-- 第二年
	dkjes nvarchar(20) NULL,		-- 第三年
	htbh nvarchar(50) NULL,			-- 合同编号(银行回执导入)
	fkjey nvarchar(20) NULL,		-- 第一年放款金额
	fkjee nvarchar(20) NULL,
	fkjes nvarchar(20) NULL,
	hkstatus nvarchar(20) NULL,		-- 还款状态
	yqhkje nvarchar(20) NULL,		-- 逾期还款金额
	newlxfs nvarchar(100) NULL,		-- 最新联系方式
	bz nvarchar(500) NULL
)
