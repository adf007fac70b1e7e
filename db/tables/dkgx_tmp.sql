-- 贷款回执导入的暂存
CREATE TABLE dkgx_tmp (
	xh nvarchar(20) NULL,
	xm nvarchar(50) NULL,
	htbh nvarchar(50) NULL,
	fkjey nvarchar(20) NULL,
	fkjee nvarchar(20) NULL,
	fkjes nvarchar(20) NULL,
	hkstatus nvarchar(20) NULL,
	yqhkje nvarchar(20) NULL,
	newlxfs nvarchar(100) NULL,
	bz nvarchar(500) NULL
)
