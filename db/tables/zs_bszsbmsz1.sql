-- 博士招生网上报名设置(一行: Admissions/EnrollmentSettingsPage 先删后插; StudentRecords/kskmsc 读招生年度)
CREATE TABLE zs_bszsbmsz1 (
	wbksrq datetime NULL,	-- 网上报名开始日期
	wbjzrq datetime NULL,	-- 网上报名截止日期
	dwdm nvarchar(10) NULL,	-- 单位代码(syspara.xxdm)
	dwmc nvarchar(100) NULL,	-- 单位名称
	zsnd nvarchar(10) NULL,	-- 招生年度
	rxjj nvarchar(10) NULL,	-- 入学季节
	zsjz ntext NULL,	-- 招生简章
	notice ntext NULL,	-- 报名须知
	byxx1 nvarchar(200) NULL,	-- 备用信息
	byxx2 nvarchar(200) NULL,
	byxx3 nvarchar(200) NULL,
	byxx4 nvarchar(200) NULL
)
