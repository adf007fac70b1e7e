-- 论文选题来源代码
CREATE TABLE dm_lwxtly (
	lwxtlym nvarchar(10) NOT NULL PRIMARY KEY,	-- 选题来源码
	lwxtly nvarchar(50) NULL	-- 选题来源
)
