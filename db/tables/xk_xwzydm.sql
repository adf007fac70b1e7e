-- 学位授予专业(教委专业)代码
CREATE TABLE xk_xwzydm (
	JWZYDM nvarchar(20) NOT NULL PRIMARY KEY,	-- 教委专业代码
	JWZYMC nvarchar(100) NULL,			-- 专业名称
	YJXKDM nvarchar(10) NULL,			-- 一级学科代码(xk_yjxk)
	MLDM nvarchar(10) NULL,				-- 门类代码(xk_ml)
	BZ nvarchar(200) NULL,
	XKJSXZ nvarchar(10) NULL				-- 学科建设性质
)
