-- 高校毕业去向代码(Graduation2/jyxxdjEdit, EmploymentExport)
CREATE TABLE dm_gxbyqx (
	gxbyqxm nvarchar(10) NOT NULL PRIMARY KEY,
	gxbyqx nvarchar(100) NULL
)
