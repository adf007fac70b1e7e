-- 单位(外审单位 xk_wsdwjbxx.dwdm)的博士点学科代码
CREATE TABLE dm_gxbsdjlb (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	gxdwdm nvarchar(20) NULL,	-- 单位代码
	bsdxkdm nvarchar(20) NULL	-- 博士点学科代码
)
