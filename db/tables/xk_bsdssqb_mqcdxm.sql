-- 博导目前承担项目
CREATE TABLE xk_bsdssqb_mqcdxm (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,
	xmmc nvarchar(200) NULL,
	xmly nvarchar(10) NULL,
	field1 nvarchar(10) NULL,
	field2 nvarchar(100) NULL,
	qzsj nvarchar(50) NULL,
	kyjf nvarchar(50) NULL,
	brcdrw nvarchar(200) NULL
)
