-- 外语语种代码(Graduation2/jyxxdjEdit, EmploymentExport)
CREATE TABLE dm_wyyzm (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(100) NULL
)
