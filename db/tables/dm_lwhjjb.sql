-- 论文成果获奖级别代码
CREATE TABLE dm_lwhjjb (
	lwhjjbm nvarchar(10) NOT NULL PRIMARY KEY,	-- 获奖级别码
	lwhjjb nvarchar(50) NULL	-- 获奖级别
)
