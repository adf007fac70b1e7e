-- 监考人员
CREATE TABLE dm_jkry (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xndm nvarchar(10) NULL,	-- 校内单位(dm_xndw.dm)
	xm nvarchar(50) NULL,	-- 姓名
	zt char(1) NULL,	-- 状态(新增时 '0')
	bz nvarchar(200) NULL	-- 备注
)
