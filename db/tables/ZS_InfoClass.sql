-- 发布信息的类别(LogicLayer.PublishInfo.GetList 与 Publication/fbrcxxSearch 按 lxm 连接)
CREATE TABLE ZS_InfoClass (
	lxm nvarchar(10) NOT NULL PRIMARY KEY,	-- 类型码(fbxx.lxm)
	lx nvarchar(50) NULL	-- 类别名称
)
