-- 基础生活津贴停发原因代码
CREATE TABLE dm_jcshjttfyy (
	tfdm nvarchar(10) NOT NULL PRIMARY KEY,	-- 原因代码
	tfmc nvarchar(100) NULL	-- 原因名称
)
