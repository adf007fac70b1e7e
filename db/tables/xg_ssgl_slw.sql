-- 宿舍楼
CREATE TABLE xg_ssgl_slw (
	sslbh nvarchar(20) NOT NULL PRIMARY KEY,	-- 宿舍楼编号
	sslmc nvarchar(50) NULL,			-- 宿舍楼名称
	ssldz nvarchar(100) NULL,			-- 宿舍楼地址
	bz nvarchar(200) NULL				-- 备注
)
