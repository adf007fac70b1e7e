-- 专业学位班级(列的次序即 dmwh_bj 的 insert ... select 的次序)
CREATE TABLE xj_zyxwbjxx (
	bjbh nvarchar(20) NOT NULL PRIMARY KEY,	-- 班级编号
	bjmc nvarchar(100) NULL,				-- 班级名称
	nj nvarchar(10) NULL,					-- 年级
	bz nvarchar(200) NULL					-- 备注
)
