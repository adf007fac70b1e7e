-- 博士考生最后学位代码(Admissions/bsbmxxview)
CREATE TABLE dm_xwlx_bs (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(100) NULL
)
