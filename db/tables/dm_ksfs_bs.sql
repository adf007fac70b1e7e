-- 博士考试方式代码(Admissions/bsbmxxview)
CREATE TABLE dm_ksfs_bs (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(100) NULL
)
