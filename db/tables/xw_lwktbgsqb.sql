-- 论文开题报告申请
CREATE TABLE xw_lwktbgsqb (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	sqrq datetime NULL,	-- 申请日期
	lwtm nvarchar(200) NULL,	-- 论文题目
	tmly nvarchar(100) NULL,	-- 题目来源
	lwlx nvarchar(10) NULL,	-- 论文类型(dm_lwlx.lwlxm)
	ywht char(1) NULL,	-- 有无合同('1' 有)
	jfs nvarchar(50) NULL,	-- 经费数
	lwksny nvarchar(20) NULL,	-- 论文开始年月
	lwjzny nvarchar(20) NULL,	-- 论文截止年月
	cxrs int NULL,	-- 出席人数
	tgrs int NULL,	-- 通过人数
	btgrs int NULL,	-- 不通过人数
	zzxm nvarchar(50) NULL,	-- 组长姓名
	xzzcry nvarchar(500) NULL,	-- 小组组成人员
	bz nvarchar(500) NULL,	-- 开题地点(备注)
	pyyj nvarchar(1000) NULL,	-- 评阅意见
	sftg char(1) NULL,	-- 审核('0' 题目待审核, '1' 题目通过待开题审核, '2' 开题通过)
	ktbh nvarchar(30) NULL,	-- 开题编号
	ktcxbg nvarchar(10) NULL,	-- 开题是否重新报告('1' 是; 硕士 xsfl '11', '31')
	xtyj nvarchar(4000) NULL,	-- 选题依据
	yjnr nvarchar(4000) NULL,	-- 研究内容
	gzjh nvarchar(4000) NULL,	-- 工作计划
	czkn nvarchar(4000) NULL,	-- 存在困难
	jjff nvarchar(4000) NULL,	-- 解决方法
	yqjg nvarchar(4000) NULL,	-- 预期结果
	zdry nvarchar(500) NULL	-- 指导人员
)
