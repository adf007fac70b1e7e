-- 研究方向
CREATE TABLE py_yjfx (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	yjfxm nvarchar(20) NULL,		-- 研究方向码
	yjfx nvarchar(100) NULL,		-- 研究方向
	zydm nvarchar(20) NULL,			-- 专业代码
	dsbh nvarchar(20) NULL,			-- 导师编号
	xsbh nvarchar(10) NULL			-- 院系编号
)
