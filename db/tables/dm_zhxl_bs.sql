-- 博士考生最后学历代码(Admissions/bsbmxxview)
CREATE TABLE dm_zhxl_bs (
	xlm nvarchar(10) NOT NULL PRIMARY KEY,
	xl nvarchar(100) NULL
)
