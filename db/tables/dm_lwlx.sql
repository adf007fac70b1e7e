-- 论文类型代码
CREATE TABLE dm_lwlx (
	lwlxm nvarchar(10) NOT NULL PRIMARY KEY,	-- 论文类型码
	lwlx nvarchar(50) NULL	-- 论文类型
)
