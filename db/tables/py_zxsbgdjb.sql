-- 学生专项(学术)报告登记表
CREATE TABLE py_zxsbgdjb (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	sj datetime NULL,	-- 报告时间
	dd nvarchar(100) NULL,	-- 地点
	cjry nvarchar(200) NULL,	-- 参加人员
	bgtm nvarchar(200) NULL,	-- 报告题目
	bgnr ntext NULL,	-- 报告内容
	zdjsyj nvarchar(1000) NULL,	-- 指导教师意见
	yxyj nvarchar(1000) NULL,	-- 院系意见
	status char(1) NULL	-- 审核状态 0 未通过 1 通过
)
