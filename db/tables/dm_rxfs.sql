-- 入学方式(入学考试类别)代码
CREATE TABLE dm_rxfs (
	rxfsm nvarchar(10) NOT NULL PRIMARY KEY,
	rxfs nvarchar(50) NULL
)
