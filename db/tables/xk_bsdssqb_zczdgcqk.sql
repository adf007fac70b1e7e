-- 博导主持指导工程情况
CREATE TABLE xk_bsdssqb_zczdgcqk (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,
	xmmc nvarchar(200) NULL,
	rwly nvarchar(10) NULL,
	wcxs nvarchar(100) NULL,
	field1 nvarchar(20) NULL,
	jdysdw nvarchar(100) NULL,
	zyjl nvarchar(500) NULL,
	pm nvarchar(20) NULL,
	field2 nvarchar(100) NULL
)
