-- 学生综合测评(Graduation/StudentEvaluation): 每个学生一行, 列序即页面 insert ... select 的次序
CREATE TABLE xj_xszhcp (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	dyf1 decimal(6,2) NULL,	-- 德育分(一)
	dyf2 decimal(6,2) NULL,	-- 德育分(二)
	zyf1 decimal(6,2) NULL,	-- 智育分(一)
	zyf2 decimal(6,2) NULL,	-- 智育分(二)
	tyf decimal(6,2) NULL,	-- 体育分
	shhdf1 decimal(6,2) NULL,	-- 社会活动分(一)
	shhdf2 decimal(6,2) NULL,	-- 社会活动分(二)
	zhdf decimal(8,4) NULL	-- 综合得分: (德育)*0.2 + (智育)*0.5 + 体育*0.12 + (社会活动)*0.18
)
