-- 就业培养方式代码(Graduation2/jyxxdjEdit, EmploymentExport)
CREATE TABLE dm_jylsfs (
	jylsfsm nvarchar(10) NOT NULL PRIMARY KEY,
	jylsfs nvarchar(100) NULL
)
