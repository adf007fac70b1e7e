-- 专项计划代码(Admissions/bsbmxxview)
CREATE TABLE dm_zxjh (
	zxjhm nvarchar(10) NOT NULL PRIMARY KEY,
	zxjh nvarchar(100) NULL
)
