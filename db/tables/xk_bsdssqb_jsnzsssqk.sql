-- 博导近三年招收硕士生情况
CREATE TABLE xk_bsdssqb_jsnzsssqk (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,
	nd nvarchar(10) NULL,
	zsssxm nvarchar(500) NULL,
	sxwxm nvarchar(500) NULL
)
