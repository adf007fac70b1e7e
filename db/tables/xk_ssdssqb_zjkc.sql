-- 导师主讲课程
CREATE TABLE xk_ssdssqb_zjkc (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,			-- 导师编号
	sj nvarchar(50) NULL,				-- 时间
	kcmc nvarchar(100) NULL,			-- 课程名称
	xs nvarchar(20) NULL				-- 学时
)
