-- 进修生专业信息(Publication/jxszyxx 维护, insert 按此列序)
CREATE TABLE jxs_zyxx (
	zydm nvarchar(20) NOT NULL PRIMARY KEY,	-- 专业代码
	zymc nvarchar(100) NULL,	-- 专业名称
	jwzydm nvarchar(20) NULL,	-- 教委专业代码
	ssyx nvarchar(10) NULL,	-- 所属院系(py_xs.xsbh)
	xwxf nvarchar(10) NULL,	-- 学位课学分
	zxf nvarchar(10) NULL,	-- 总学分
	xz nvarchar(10) NULL,	-- 学制
	bz nvarchar(200) NULL	-- 备注
)
