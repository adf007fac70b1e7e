-- 研究生中期综合考核记录(Graduation/yjszhkhlist, yjszhkh, yjszhkhprint); yjszhkh 以 insert ... select 按列序写入
CREATE TABLE py_xszqkhjlb (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	sxzzkhdj nvarchar(20) NULL,	-- 思想政治考核等级
	xxcjkhdj nvarchar(20) NULL,	-- 学习成绩考核等级
	kynlkhdj nvarchar(20) NULL,	-- 科研能力考核等级
	zhkhdj nvarchar(20) NULL,	-- 综合考核等级
	khjl nvarchar(500) NULL,	-- 考核结论
	yxyj nvarchar(500) NULL,	-- 院系意见
	yjscyj nvarchar(500) NULL,	-- 研究生处意见
	bz nvarchar(500) NULL	-- 备注
)
