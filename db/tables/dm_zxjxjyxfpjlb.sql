-- 专项奖学金院系分配记录: 各院系硕士、博士、硕博人数及按标准算出的额度
CREATE TABLE dm_zxjxjyxfpjlb (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	nd nvarchar(10) NULL,	-- 分配年度
	jxjlbdm nvarchar(10) NULL,	-- 奖学金项目(dm_zxjxjfpbzszb.fpszdm)
	jxjlbmc nvarchar(100) NULL,	-- 奖学金项目名称
	yxsh nvarchar(10) NULL,	-- 院系(py_xs.xsbh)
	yxmc nvarchar(100) NULL,	-- 院系名称
	ssrs int NULL,	-- 硕士人数
	bsrs int NULL,	-- 博士人数
	sbrs int NULL,	-- 硕博人数
	ssed decimal(12,2) NULL,	-- 硕士额度
	bsed decimal(12,2) NULL,	-- 博士额度
	sbed decimal(12,2) NULL,	-- 硕博额度
	yxzed decimal(12,2) NULL	-- 院系总额度
)
