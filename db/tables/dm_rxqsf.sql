-- 入学方式代码
CREATE TABLE dm_rxqsf (
	rxqsfm nvarchar(10) NOT NULL PRIMARY KEY,
	rxqsf nvarchar(50) NULL
)
