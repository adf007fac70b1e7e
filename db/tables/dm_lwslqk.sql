-- 论文收录情况代码
CREATE TABLE dm_lwslqk (
	slqkm nvarchar(10) NOT NULL PRIMARY KEY,	-- 收录情况码
	slqk nvarchar(50) NULL	-- 收录情况
)
