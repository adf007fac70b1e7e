-- 入学考类代码
CREATE TABLE dm_rxkl (
	rxklm nvarchar(10) NOT NULL PRIMARY KEY,	-- 入学考类码
	rxkl nvarchar(50) NULL	-- 入学考类
)
