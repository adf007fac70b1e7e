-- 单位类别(性质)代码(Graduation2/jyxxdjEdit, EmploymentExport)
CREATE TABLE dm_dwlb (
	dwlbm nvarchar(10) NOT NULL PRIMARY KEY,
	dwlb nvarchar(100) NULL
)
