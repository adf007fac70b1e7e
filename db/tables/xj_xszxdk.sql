-- 学生助学贷款
CREATE TABLE xj_xszxdk (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	bynf nvarchar(10) NULL,				-- 毕业年份
	dkje decimal(10,2) NULL,			-- 贷款金额
	qx nvarchar(20) NULL,				-- 期限
	jkrhkzh nvarchar(50) NULL,			-- 借款人还款账号
	jkrlxdh nvarchar(30) NULL			-- 借款人联系电话
)
