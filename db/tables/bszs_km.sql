-- 博士招生考试科目(按年度导入: 院系, 专业, 研究方向, 导师, 考试科目)
CREATE TABLE bszs_km (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	nd nvarchar(10) NULL,		-- 招生年度(zs_bszsbmsz1.zsnd)
	yxsh nvarchar(10) NULL,		-- 院系(py_xs.xsbh)
	zydm nvarchar(10) NULL,		-- 专业
	yjfxdm nvarchar(10) NULL,	-- 研究方向代码
	yjfxmc nvarchar(100) NULL,	-- 研究方向名称
	dsbh nvarchar(20) NULL,		-- 导师编号
	dsxm nvarchar(50) NULL,		-- 导师姓名
	dssx nvarchar(20) NULL,		-- 导师顺序
	kskmdm nvarchar(20) NULL,	-- 考试科目代码
	kskmmc nvarchar(200) NULL	-- 考试科目名称
)
