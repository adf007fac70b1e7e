-- 专业
CREATE TABLE py_zy (
	zydm varchar(20) NOT NULL PRIMARY KEY,	-- 专业代码
	mc varchar(100) NULL,				-- 专业名称
	jwzydm varchar(20) NULL,			-- 教委专业代码
	jc varchar(50) NULL,				-- 简称
	ywmc varchar(200) NULL,				-- 英文名称
	xz varchar(10) NULL,				-- 学制
	xzb varchar(10) NULL,				-- 博士学制
	sfbszy char(1) NULL,				-- 是否博士专业
	zxf decimal(6,1) NULL,				-- 总学分
	xwxf decimal(6,1) NULL				-- 学位课学分
)
