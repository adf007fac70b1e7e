-- 导师主要学历与工作经历
CREATE TABLE xk_ssdssqb_zyxlyjl (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,			-- 导师编号
	qsny nvarchar(20) NULL,				-- 自何年月
	jzny nvarchar(20) NULL,				-- 至何年月
	gzbm nvarchar(100) NULL,			-- 工作部门
	rz nvarchar(100) NULL				-- 任职
)
