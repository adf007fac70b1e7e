-- 学位点学术团队情况(xwdjbxx_xstdqk 按学位点列出与删除)
CREATE TABLE xwdxx_tdxx (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xwdid nvarchar(20) NULL,	-- 学位点(xwdxx_jbxx.id)
	yjfx nvarchar(200) NULL,	-- 研究方向
	xm nvarchar(50) NULL,		-- 姓名
	csny nvarchar(20) NULL,		-- 出生年月
	szxy nvarchar(10) NULL,		-- 所在学院(py_xs.xsbh)
	zc nvarchar(50) NULL,		-- 职称
	xl nvarchar(50) NULL,		-- 学历
	xw nvarchar(50) NULL		-- 学位
)
