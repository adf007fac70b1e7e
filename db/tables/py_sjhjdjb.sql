-- 实践环节登记表(sjlb: '10' 社会实践, '20' 教学实践)
CREATE TABLE py_sjhjdjb (
	xh nvarchar(20) NOT NULL,	-- 学号
	sjlb char(2) NOT NULL,		-- 实践类别
	sjxs nvarchar(100) NULL,	-- 实践形式
	sjzxs nvarchar(20) NULL,	-- 实践总学时
	sjqzsj nvarchar(20) NULL,	-- 实践起始时间
	sjjzsj nvarchar(20) NULL,	-- 实践截止时间
	sjnr ntext NULL,			-- 实践内容
	grsjxj ntext NULL,			-- 个人实践小结
	zdjsyj nvarchar(1000) NULL,	-- 指导教师意见
	yxyj nvarchar(1000) NULL,	-- 院系意见
	sjcj nvarchar(20) NULL,		-- 实践成绩
	status char(1) NULL,		-- 审核状态 '1' 已审
	PRIMARY KEY (xh, sjlb)
)
