-- 工作量: 指导研究生系数, 按学生分类('10' 硕士, '11' 博士, '20' 专业学位)的一、二、三年级
CREATE TABLE py_gzl_yjszdbz (
	xsfl nvarchar(10) NULL,	-- 学生分类
	ynj decimal(6,2) NULL,	-- 一年级
	enj decimal(6,2) NULL,	-- 二年级
	snj decimal(6,2) NULL	-- 三年级
)
