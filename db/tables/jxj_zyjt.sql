-- 助研津贴发放记录(按类别, 起止年月, 应发/核减金额, 卡号)
CREATE TABLE jxj_zyjt (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号(xj.xh)
	jtlb nvarchar(10) NULL,	-- 津贴类别(dm_zyjtlb.lbdm)
	kssj datetime NULL,	-- 开始时间
	jssj datetime NULL,	-- 结束时间
	yfcje decimal(10,2) NULL,	-- 应发金额
	hjcje decimal(10,2) NULL,	-- 核减金额
	kh nvarchar(30) NULL,	-- 卡号
	bz nvarchar(200) NULL,	-- 备注
	shbj char(1) NULL	-- 审核标记('1' 已审核, '0' 未审核)
)
