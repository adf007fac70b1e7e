-- 博导成果获奖情况
CREATE TABLE xk_bsdssqb_cghjqk (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,
	cgmc nvarchar(200) NULL,
	bjbm char(1) NULL,
	dj nvarchar(10) NULL,
	rq datetime NULL,
	field1 nvarchar(20) NULL,
	zsh nvarchar(50) NULL,
	pm nvarchar(20) NULL
)
