-- 学生参加学术活动登记表
CREATE TABLE py_xscjxshddjb (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NOT NULL,	-- 学号
	sj datetime NULL,	-- 时间
	xshdnr nvarchar(500) NULL,	-- 学术活动内容
	cjry nvarchar(200) NULL,	-- 参加人员
	xshdlx nvarchar(50) NULL,	-- 学术活动类型
	zjr nvarchar(50) NULL,	-- 主讲人
	bz nvarchar(500) NULL,	-- 备注
	status char(1) NULL	-- 审核状态(0/空 待审核)
)
