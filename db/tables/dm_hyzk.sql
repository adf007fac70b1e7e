-- 婚姻状况代码
CREATE TABLE dm_hyzk (
	hyzkm nvarchar(10) NOT NULL PRIMARY KEY,	-- 婚姻状况码
	hyzk nvarchar(50) NULL	-- 婚姻状况
)
