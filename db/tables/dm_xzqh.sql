-- 行政区划(省)代码(Graduation2/jyxxdjEdit, EmploymentExport)
CREATE TABLE dm_xzqh (
	xzqh nvarchar(10) NOT NULL PRIMARY KEY,
	dqmc nvarchar(100) NULL
)
