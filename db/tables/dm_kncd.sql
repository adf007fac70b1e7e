-- 困难程度代码
CREATE TABLE dm_kncd (
	kncdm nvarchar(10) NOT NULL PRIMARY KEY,
	kncd nvarchar(50) NULL
)
