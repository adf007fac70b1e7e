-- 博导出版著作教材情况
CREATE TABLE xk_bsdssqb_cbzzjcqk (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,
	mc nvarchar(200) NULL,
	lb char(1) NULL,
	cbdw nvarchar(100) NULL,
	rq datetime NULL,
	pm nvarchar(20) NULL
)
