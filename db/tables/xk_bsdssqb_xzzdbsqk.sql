-- 博导协助指导博士生情况
CREATE TABLE xk_bsdssqb_xzzdbsqk (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,
	sj nvarchar(50) NULL,
	dsxm nvarchar(50) NULL,
	bssxxm nvarchar(200) NULL,
	brcdgz nvarchar(200) NULL
)
