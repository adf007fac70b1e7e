-- 专业学位专业
CREATE TABLE xk_sbxwzy (
	xwzydm varchar(20) NOT NULL PRIMARY KEY,	-- 专业学位代码
	xwzymc varchar(100) NULL,			-- 名称
	jwzydm varchar(20) NULL,
	jc varchar(50) NULL,
	ywmc varchar(200) NULL,
	lbdm varchar(10) NULL,				-- 类别(xk_gclydm.dm)
	xz varchar(10) NULL,
	zxf decimal(6,1) NULL,
	xwxf decimal(6,1) NULL
)
