-- 专业学位专业
CREATE TABLE xk_sbxwzy (
	xwzydm nvarchar(20) NOT NULL PRIMARY KEY,	-- 专业学位代码
	xwzymc nvarchar(100) NULL,			-- 名称
	jwzydm nvarchar(20) NULL,
	jc nvarchar(50) NULL,
	ywmc nvarchar(200) NULL,
	lbdm nvarchar(10) NULL,				-- 类别(xk_gclydm.dm)
	xz nvarchar(10) NULL,
	zxf decimal(6,1) NULL,
	xwxf decimal(6,1) NULL
)
