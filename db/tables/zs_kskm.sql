-- 博士报名考试科目(Admissions/bsbmkskmwh 维护)
CREATE TABLE zs_kskm (
	kmdm nvarchar(10) NOT NULL PRIMARY KEY,	-- 科目代码
	kmmc nvarchar(100) NULL	-- 科目名称
)
