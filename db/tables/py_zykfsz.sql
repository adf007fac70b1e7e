-- 语种开放设置(Scheduling/zykfsz): dm_yzdmb 的每个语种一行, zt '1' 开放 '0' 关闭; p_zykfsz_proc 据此增删 dm_yzdmb
CREATE TABLE py_zykfsz (
	xh nvarchar(10) NOT NULL PRIMARY KEY,	-- 序号(语种代码)
	gndm nvarchar(10) NULL,	-- 语种代码(dm_yzdmb.dm)
	gnmc nvarchar(50) NULL,	-- 语种名称(dm_yzdmb.dmmc)
	zt char(1) NULL	-- '1' 开放, '0' 关闭
)
