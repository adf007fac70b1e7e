-- 导师目前承担项目
CREATE TABLE xk_ssdssqb_mqcdxm (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,			-- 导师编号
	xmmc nvarchar(200) NULL,			-- 项目名称及下达编号
	xmly nvarchar(10) NULL,				-- 项目来源(dm_lwxtly)
	field1 nvarchar(10) NULL,			-- 项目类别(dm_xmlb)
	qzsj nvarchar(50) NULL,				-- 起讫时间
	kyjf nvarchar(50) NULL,				-- 科研经费
	brcdrw nvarchar(200) NULL			-- 本人承担任务
)
