-- 学习地点代码
CREATE TABLE dm_xxdd (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(50) NULL
)
