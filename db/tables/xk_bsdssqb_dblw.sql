-- 博导代表性论文与成果
CREATE TABLE xk_bsdssqb_dblw (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,
	cgmc nvarchar(10) NULL,
	cgbz nvarchar(500) NULL,
	pm nvarchar(20) NULL
)
