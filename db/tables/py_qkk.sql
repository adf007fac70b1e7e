-- 期刊库; 列顺序即 Insert Into py_qkk select ... 的顺序
CREATE TABLE py_qkk (
	qkdm nvarchar(20) NOT NULL PRIMARY KEY,	-- 期刊号
	qkmc nvarchar(200) NULL,	-- 期刊名称
	qklb nvarchar(10) NULL,		-- 期刊类别(dm_qklbm)
	zbdw nvarchar(200) NULL,	-- 主办单位
	dz nvarchar(200) NULL,		-- 地址
	email nvarchar(100) NULL,
	qkjj nvarchar(2000) NULL,	-- 期刊简介
	bz nvarchar(500) NULL		-- 备注
)
