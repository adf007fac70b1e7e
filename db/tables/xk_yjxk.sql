-- 一级学科代码(代码前两位为门类 xk_ml.mldm)
CREATE TABLE xk_yjxk (
	xkdm nvarchar(10) NOT NULL PRIMARY KEY,	-- 一级学科代码
	xkmc nvarchar(100) NULL,			-- 名称
	bz nvarchar(200) NULL,
	xkjsxz nvarchar(10) NULL				-- 学科建设性质
)
