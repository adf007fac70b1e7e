-- 博导主讲课程
CREATE TABLE xk_bsdssqb_zjkc (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,
	sj nvarchar(50) NULL,
	kcmc nvarchar(100) NULL,
	ks nvarchar(20) NULL,
	skdx char(1) NULL
)
