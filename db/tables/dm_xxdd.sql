-- 学习地点代码
CREATE TABLE dm_xxdd (
	dm varchar(10) NOT NULL PRIMARY KEY,
	dmmc varchar(50) NULL
)
