-- 助学贷款须知(一行)
CREATE TABLE dk_dkxz (
	GoUrl nvarchar(200) NULL,	-- 附件名称
	GoUrlName nvarchar(200) NULL,	-- 附件文件
	Content ntext NULL,	-- 内容
	fbrq datetime NULL	-- 发布日期
)
