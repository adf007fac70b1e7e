-- 论文成果获奖等次代码
CREATE TABLE dm_lwhjdc (
	lwhjdcm nvarchar(10) NOT NULL PRIMARY KEY,	-- 获奖等次码
	lwhjdc nvarchar(50) NULL	-- 获奖等次
)
