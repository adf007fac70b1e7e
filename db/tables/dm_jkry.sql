-- 监考人员
CREATE TABLE dm_jkry (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xndm nvarchar(10) NULL,	-- 学年
	xm nvarchar(50) NULL,	-- 姓名
	bz nvarchar(200) NULL	-- 备注
)
