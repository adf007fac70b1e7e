-- 中期筛选登记
CREATE TABLE zqsxdjb (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	jlcf nvarchar(500) NULL,		-- 奖励处分
	zzsxbx nvarchar(500) NULL,		-- 政治思想表现
	jxsj nvarchar(50) NULL,			-- 教学实践
	shsj nvarchar(50) NULL,			-- 社会实践
	xshd nvarchar(50) NULL,			-- 学术活动
	bxkccj nvarchar(500) NULL,		-- 必修课程成绩
	lwjkyxx nvarchar(1000) NULL,	-- 论文及科研成果
	xwlwktcj nvarchar(50) NULL,		-- 学位论文开题成绩
	dsyj nvarchar(1000) NULL,		-- 导师意见
	ywkhzp nvarchar(1000) NULL,		-- 院(系)考核组评语
	khdj nvarchar(20) NULL,			-- 考核等级
	fwhjg nvarchar(10) NULL,		-- 分委会结果
	xwkpjjd nvarchar(10) NULL,		-- 学位课平均绩点
	status char(1) NULL,			-- '1' 已审
	bz nvarchar(500) NULL
)
