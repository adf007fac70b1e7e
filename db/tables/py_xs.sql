-- 院系
CREATE TABLE py_xs (
	xsbh nvarchar(10) NOT NULL PRIMARY KEY,	-- 院系编号('990' 研究生处)
	xsmc nvarchar(100) NULL,				-- 院系名称
	xwhbh nvarchar(10) NULL				-- 所属学位(分)委员会编号
)
