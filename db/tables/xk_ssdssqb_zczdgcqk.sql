-- 导师主持指导工程情况
CREATE TABLE xk_ssdssqb_zczdgcqk (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,			-- 导师编号
	xmmc nvarchar(200) NULL,			-- 名称
	rwly nvarchar(10) NULL,				-- 任务来源(dm_lwxtly)
	wcxs nvarchar(100) NULL,			-- 完成形式
	jdysdw nvarchar(100) NULL,			-- 鉴定验收单位
	zyjl nvarchar(500) NULL,			-- 主要结论
	pm nvarchar(20) NULL,				-- 排名
	field1 nvarchar(50) NULL			-- 时间
)
