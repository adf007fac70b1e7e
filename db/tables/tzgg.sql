-- 通知公告
CREATE TABLE tzgg (
	tzid int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	TM nvarchar(200) NULL,				-- 标题
	NR ntext NULL,						-- 内容
	ZT nvarchar(50) NULL,				-- 发布人
	RQ datetime NULL,					-- 发布日期
	TZLB nvarchar(10) NULL,				-- 通知类别
	BZ nvarchar(200) NULL,
	Yjlb nvarchar(10) NULL,				-- 附件类别
	Yjmc nvarchar(200) NULL,				-- 附件文件名
	fwyjtype nvarchar(50) NULL,
	jzrq datetime NULL,					-- 截止日期
	yx nvarchar(10) NULL				-- 院系
)
