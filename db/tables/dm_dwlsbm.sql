-- 单位隶属部门代码(Graduation2/jyxxdjEdit, EmploymentExport)
CREATE TABLE dm_dwlsbm (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(100) NULL
)
