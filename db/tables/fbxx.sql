-- 发布信息(LogicLayer.PublishInfo): 通知、要求等, 按类型码 lxm 分('3', '4', '5' 各由 Graduation 的一个发布页维护)
CREATE TABLE fbxx (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	bt nvarchar(200) NULL,	-- 标题
	lxm nvarchar(10) NULL,	-- 类型码
	fbrq datetime NULL,	-- 发布日期
	jzrq datetime NULL,	-- 截止日期
	fbdw nvarchar(100) NULL,	-- 发布单位
	xxnr ntext NULL,	-- 信息内容
	fj nvarchar(200) NULL	-- 附件文件名(Graduation/UploadFiles 下)
)
