-- 录取(培养)类别代码
CREATE TABLE dm_lqlb (
	lqlbm varchar(10) NOT NULL PRIMARY KEY,
	lqlb varchar(50) NULL
)
