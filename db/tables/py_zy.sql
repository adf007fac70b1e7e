-- 专业
CREATE TABLE py_zy (
	zydm nvarchar(20) NOT NULL PRIMARY KEY,	-- 专业代码
	mc nvarchar(100) NULL,				-- 专业名称
	jwzydm nvarchar(20) NULL,			-- 教委专业代码
	jc nvarchar(50) NULL,				-- 简称
	ywmc nvarchar(200) NULL,				-- 英文名称
	xz nvarchar(10) NULL,				-- 学制
	xzb nvarchar(10) NULL,				-- 博士学制
	sfbszy char(1) NULL,				-- 是否博士专业
	zxf decimal(6,1) NULL,				-- 总学分
	xwxf decimal(6,1) NULL,				-- 学位课学分
	fzr nvarchar(50) NULL				-- 学位点负责人
)
