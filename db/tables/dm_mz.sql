-- 民族代码
CREATE TABLE dm_mz (
	mzm nvarchar(10) NOT NULL PRIMARY KEY,	-- 民族码
	mz nvarchar(50) NULL	-- 民族
)
