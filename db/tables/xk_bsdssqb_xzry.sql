-- 博导协作人员
CREATE TABLE xk_bsdssqb_xzry (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,
	xm nvarchar(50) NULL,
	zc nvarchar(50) NULL,
	cdgznr nvarchar(200) NULL
)
