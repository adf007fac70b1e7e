-- 学科门类代码
CREATE TABLE xk_ml (
	mldm nvarchar(10) NOT NULL PRIMARY KEY,	-- 门类代码
	mlmc nvarchar(100) NULL,			-- 门类名称
	bz nvarchar(200) NULL
)
