-- 专业学位研究生班级
CREATE TABLE xj_zyxwbjxx (
	bjbh nvarchar(20) NOT NULL PRIMARY KEY,	-- 班级编号(xj.bjbh)
	bjmc nvarchar(50) NULL,	-- 班级名称
	nj nvarchar(10) NULL	-- 年级
)
