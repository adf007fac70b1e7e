-- 学生注册控制(按学生分类; 按列序插入)
CREATE TABLE xj_xszckz (
	xsfl nvarchar(10) NOT NULL PRIMARY KEY,	-- 学生分类
	ksrq datetime NULL,			-- 开始注册时间
	jsrq datetime NULL,			-- 结束注册时间
	fwxz char(1) NULL,			-- 注册 IP 范围限制('1' 限制)
	ip1 nvarchar(20) NULL,			-- 起始 IP
	ip2 nvarchar(20) NULL,			-- 结束 IP
	zcsm nvarchar(1000) NULL,		-- 注册说明
	zcts nvarchar(500) NULL,		-- 提示信息
	qfzc char(1) NULL			-- 欠费控制注册('1' 欠费不得注册)
)
