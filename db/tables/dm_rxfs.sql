-- 入学方式代码
CREATE TABLE dm_rxfs (
	rxfsm nvarchar(10) NOT NULL PRIMARY KEY,	-- 入学方式码
	rxfs nvarchar(50) NULL	-- 入学方式
)
