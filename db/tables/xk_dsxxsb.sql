-- 导师信息申报
CREATE TABLE xk_dsxxsb (
	dsbh nvarchar(20) NOT NULL PRIMARY KEY,	-- 导师编号
	dsxm nvarchar(50) NULL,	-- 姓名
	xbm nvarchar(2) NULL,	-- 性别码
	yxsh nvarchar(10) NULL,	-- 院系(专业)
	sxm nvarchar(10) NULL,	-- 所学专业
	dslbm nvarchar(2) NULL	-- 导师类别('0' 硕导)
)
