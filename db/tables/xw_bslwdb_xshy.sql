-- 博士生答辩申请: 参加的学术会议(列顺序即 insert into xw_bslwdb_xshy values(xh,...) 的顺序)
CREATE TABLE xw_bslwdb_xshy (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号(xj.xh)
	hymc nvarchar(200) NULL,	-- 会议名称
	sj nvarchar(20) NULL,	-- 时间
	dd nvarchar(100) NULL,	-- 地点
	sfbrbg nvarchar(2) NULL,	-- 是否本人报告(是/否)
	brbgtm nvarchar(200) NULL,	-- 本人报告题目
	bz nvarchar(200) NULL	-- 备注
)
