-- 导师的协作人员
CREATE TABLE xk_ssdssqb_xzry (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,			-- 导师编号
	xm nvarchar(50) NULL,				-- 姓名
	zc nvarchar(50) NULL,				-- 职称
	cdgznr nvarchar(200) NULL			-- 承担工作内容
)
