-- 党支部(按列序插入)
CREATE TABLE dt_dzbxx (
	zbdm nvarchar(20) NOT NULL PRIMARY KEY,	-- 支部代码
	zbmc nvarchar(100) NULL,		-- 支部名称
	zbsjid nvarchar(20) NULL,		-- 支部书记(sys_user.userid, dzb 组)
	sshy nvarchar(100) NULL,		-- 所属行业
	dwsx nvarchar(100) NULL,		-- 单位属性
	zyfl nvarchar(100) NULL,		-- 专业分类
	bz nvarchar(500) NULL			-- 备注
)
