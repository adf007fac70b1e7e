-- 学生党团信息(按列序插入)
CREATE TABLE dt_xsdtxx (
	zbdm nvarchar(20) NULL,			-- 组织单位(dt_dzbxx)
	xh nvarchar(20) NOT NULL,		-- 学号
	jgdm nvarchar(10) NULL,			-- 籍贯(dm_jg)
	gzsj datetime NULL,			-- 参加工作时间
	sqsj datetime NULL,			-- 申请入党时间
	pyr nvarchar(50) NULL,			-- 培养人
	pysj datetime NULL,			-- 培养时间
	jhfzsj datetime NULL,			-- 积极分子确定时间
	rdsj datetime NULL,			-- 入党时间
	zzsj datetime NULL,			-- 转正时间
	sfdy char(1) NULL,			-- 有入党时间为 1, 否则 0
	bz1 nvarchar(500) NULL,
	bz2 nvarchar(500) NULL,
	bz3 nvarchar(500) NULL
)
