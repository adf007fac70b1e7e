-- 学费费用类别代码
CREATE TABLE dm_xffylb (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(50) NULL
)
