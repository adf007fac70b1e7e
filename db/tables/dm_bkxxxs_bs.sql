-- 博士考生本科学习形式代码(Admissions/bsbmxxview)
CREATE TABLE dm_bkxxxs_bs (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(100) NULL
)
