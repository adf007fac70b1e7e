-- 毕业生推荐表(就业推荐)信息: 每个学生一行(Graduation/sxtjblist, sxtjedit, sxtjbprint)
CREATE TABLE sxtjbxx (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	zwwyzl nvarchar(200) NULL,	-- 外语种类及水平
	slcd nvarchar(200) NULL,	-- 熟练程度(实践水平)
	jsjsp nvarchar(200) NULL,	-- 计算机水平
	jkzt nvarchar(100) NULL,	-- 健康状况
	jcqk ntext NULL,	-- 奖惩情况
	xxpy ntext NULL,	-- 学习评语
	xxtjyj ntext NULL,	-- 学校推荐意见
	xl nvarchar(50) NULL,	-- 学历
	lxfs nvarchar(100) NULL,	-- 联系方式
	zxdrzw nvarchar(200) NULL,	-- 在校担任职务
	tcah nvarchar(200) NULL	-- 特长爱好
)
