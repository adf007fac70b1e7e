-- 博士招生报名设置(一行: 当前招生年度等)
CREATE TABLE zs_bszsbmsz1 (
	zsnd nvarchar(10) NULL,		-- 招生年度
	wbksrq datetime NULL,		-- 网上报名开始日期
	wbjzrq datetime NULL,		-- 网上报名截止日期
	dwdm nvarchar(10) NULL,		-- 单位代码
	dwmc nvarchar(100) NULL,	-- 单位名称
	rxjj nvarchar(20) NULL,		-- 入学季节
	zsjz nvarchar(20) NULL,		-- 招生简章
	notice ntext NULL,			-- 报名须知
	byxx1 nvarchar(200) NULL,
	byxx2 nvarchar(200) NULL,
	byxx3 nvarchar(200) NULL,
	byxx4 nvarchar(200) NULL
)
