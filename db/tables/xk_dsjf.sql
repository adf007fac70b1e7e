-- 导师经费标准(按年度): 硕士一、二年级, 博士一、二、三年级每生经费及说明
CREATE TABLE xk_dsjf (
	nd nvarchar(10) NOT NULL PRIMARY KEY,	-- 年度
	ssyjf decimal(12,2) NULL,	-- 硕士一年级经费
	ssejf decimal(12,2) NULL,	-- 硕士二年级经费
	bsyjf decimal(12,2) NULL,	-- 博士一年级经费
	bsejf decimal(12,2) NULL,	-- 博士二年级经费
	bssjf decimal(12,2) NULL,	-- 博士三年级经费
	ssysm nvarchar(200) NULL,	-- 说明
	ssesm nvarchar(200) NULL,
	bsysm nvarchar(200) NULL,
	bsesm nvarchar(200) NULL,
	bsssm nvarchar(200) NULL
)
