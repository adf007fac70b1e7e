-- 录取(培养)类别代码
CREATE TABLE dm_lqlb (
	lqlbm nvarchar(10) NOT NULL PRIMARY KEY,
	lqlb nvarchar(50) NULL
)
