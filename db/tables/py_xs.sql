-- 院系
CREATE TABLE py_xs (
	xsbh varchar(10) NOT NULL PRIMARY KEY,	-- 院系编号('990' 研究生处)
	xsmc varchar(100) NULL,				-- 院系名称
	xwhbh varchar(10) NULL				-- 所属学位(分)委员会编号
)
