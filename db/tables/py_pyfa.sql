-- 培养方案课程(专业、学生分类、年度一组)
CREATE TABLE py_pyfa (
	zydm nvarchar(20) NOT NULL,	-- 专业
	xsfl nvarchar(10) NOT NULL,	-- 学生分类
	nd nvarchar(10) NOT NULL,	-- 年度(年级)
	kcbh nvarchar(20) NOT NULL,	-- 课程(py_kc.kcbh)
	xwk char(1) NULL,			-- '1' 学位课
	kcxf decimal(5,1) NULL,		-- 学分
	kcxs int NULL,				-- 学时
	kksj nvarchar(10) NULL,		-- 开课学期('9' 不限)
	zu nvarchar(10) NULL,		-- 选课组
	zunum1 int NULL,			-- 组内至少选的门数
	zunum2 int NULL,			-- 组内至多选的门数(0 即恰选至少数)
	sm nvarchar(100) NULL,		-- 组说明
	bz nvarchar(200) NULL,
	kclx nvarchar(10) NULL,		-- 课程类型
	PRIMARY KEY (zydm, xsfl, nd, kcbh)
)
