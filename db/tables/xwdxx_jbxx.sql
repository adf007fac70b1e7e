-- 学位点基本信息(xwdjbxx_edit 以 insert ... select 按此列序写入, id 之后 15 列)
CREATE TABLE xwdxx_jbxx (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	zydm nvarchar(20) NULL,		-- 专业代码
	zymc nvarchar(100) NULL,	-- 专业名称
	xkml nvarchar(10) NULL,		-- 学科门类(xk_ml.mldm)
	lb nvarchar(10) NULL,		-- 类别(dm_xwdlb.dm)
	pzsj datetime NULL,		-- 批准时间
	yjfx nvarchar(100) NULL,	-- 研究方向
	xwdjj ntext NULL,		-- 学位点简介
	yxsh nvarchar(20) NULL,		-- 院系(py_xs.xsbh)
	lxr nvarchar(50) NULL,		-- 联系人
	lxdh nvarchar(50) NULL,		-- 联系电话
	email nvarchar(100) NULL,
	bz nvarchar(500) NULL,		-- 备注
	yjxk nvarchar(10) NULL,		-- 一级学科(xk_yjxk.xkdm)
	xwddtrxm nvarchar(50) NULL,	-- 学位点带头人姓名
	pgqk nvarchar(500) NULL		-- 评估情况
)
