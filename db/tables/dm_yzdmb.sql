-- 外语考试语种代码('10' 英语四级, '14' 英语六级)
CREATE TABLE dm_yzdmb (
	dm nvarchar(10) NOT NULL PRIMARY KEY,	-- 代码
	dmmc nvarchar(50) NULL	-- 名称
)
