-- 院系-专业对应(xslb: '0' 学术学位专业 py_zy, '1' 专业学位 xk_sbxwzy)
CREATE TABLE py_xs_zy (
	xslb char(1) NOT NULL,
	xsbh nvarchar(10) NOT NULL,
	zydm nvarchar(20) NOT NULL,
	sfbszy char(1) NULL,	-- 专业标记('1' 列入专业选择)
	PRIMARY KEY (xslb, xsbh, zydm)
)
