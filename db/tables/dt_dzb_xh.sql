-- 党支部学生(按列序插入: zbdm, xh)
CREATE TABLE dt_dzb_xh (
	zbdm nvarchar(20) NOT NULL,		-- 支部(dt_dzbxx)
	xh nvarchar(20) NOT NULL		-- 学号
)
