-- 培养方案(专业、学生分类、年度、院系一行)
CREATE TABLE py_pyfa_m (
	zydm nvarchar(20) NOT NULL,			-- 专业
	xsfl nvarchar(10) NOT NULL,			-- 学生分类
	nd nvarchar(10) NOT NULL,			-- 年度(年级)
	yxsh nvarchar(10) NULL,				-- 院系
	xwxf decimal(5,1) NULL,				-- 学位课学分
	zxf decimal(5,1) NULL,				-- 总学分
	zgxf decimal(5,1) NULL,				-- 最高学分
	yjfx ntext NULL,					-- 研究方向
	zynr ntext NULL,
	zsy ntext NULL,
	pymb ntext NULL,					-- 培养目标
	fabz ntext NULL,
	bdsm ntext NULL
)
