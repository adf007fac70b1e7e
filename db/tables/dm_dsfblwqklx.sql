-- 代码: 导师发表论文的刊物类型
CREATE TABLE dm_dsfblwqklx (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(50) NULL
)
