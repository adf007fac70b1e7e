-- 调查种类代码(dcpg 评教)
CREATE TABLE dm_dclx (
	dclxm varchar(10) NOT NULL PRIMARY KEY,
	dclx nvarchar(50) NULL
)
