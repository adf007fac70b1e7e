-- 宿舍类别代码
CREATE TABLE xg_ssgl_sslb (
	sslb nvarchar(10) NOT NULL PRIMARY KEY,	-- 宿舍类别
	sslbmc nvarchar(50) NULL			-- 类别名称
)
