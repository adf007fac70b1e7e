-- 博导主要学历与工作经历
CREATE TABLE xk_bsdssqb_zyxlyjl (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,
	qsny nvarchar(20) NULL,
	jzny nvarchar(20) NULL,
	gzbm nvarchar(100) NULL,
	rz nvarchar(100) NULL
)
