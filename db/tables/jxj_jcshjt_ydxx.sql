-- 基础生活津贴异动信息(停发、恢复)
CREATE TABLE jxj_jcshjt_ydxx (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号
	tfsj nvarchar(20) NULL,	-- 停发时间
	tfyydm nvarchar(10) NULL,	-- 停发原因(dm_jcshjttfyy.tfdm)
	hfsj nvarchar(20) NULL,	-- 恢复时间
	bz nvarchar(200) NULL	-- 备注
)
