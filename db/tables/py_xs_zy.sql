-- 院系-专业对应(xslb: '0' 学术学位专业 py_zy, '1' 专业学位 xk_sbxwzy)
CREATE TABLE py_xs_zy (
	xslb char(1) NOT NULL,
	xsbh nvarchar(10) NOT NULL,
	zydm nvarchar(20) NOT NULL,
	PRIMARY KEY (xslb, xsbh, zydm)
)
