-- 培养计划导师审核: 审核过的学生与审核日期
CREATE TABLE py_pyjh_dssh (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	shrq datetime NULL					-- 审核日期
)
