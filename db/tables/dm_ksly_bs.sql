-- 博士考生来源代码(Admissions/bsbmxxview)
CREATE TABLE dm_ksly_bs (
	kslym nvarchar(10) NOT NULL PRIMARY KEY,
	ksly nvarchar(100) NULL
)
