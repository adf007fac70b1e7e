-- 论文答辩信息(答辩委员会表决结果)
CREATE TABLE xw_lwdbxx (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NOT NULL,	-- 学号(xj.xh)
	dbrq datetime NULL,	-- 答辩日期
	lwlb nvarchar(50) NULL,	-- 论文类别
	dbjss int NULL,	-- 答辩委员: 教授数
	dbfjss int NULL,	-- 副教授数
	dbbds int NULL,	-- 博导数
	dbggs int NULL,	-- 高工数
	dbqts int NULL,	-- 其他
	cjbjs int NULL,	-- 参加表决数
	tys int NULL,	-- 同意
	qqs int NULL,	-- 弃权
	fds int NULL,	-- 反对
	dbjl nvarchar(500) NULL,	-- 答辩结论
	dbcj nvarchar(20) NULL,	-- 答辩成绩
	lwdbcj nvarchar(20) NULL,	-- 论文答辩成绩
	shjg nvarchar(20) NULL,	-- 审核结果
	dbwyhbh char(1) NULL,	-- 审核('1' 已审核, '0' 未审核)
	bz nvarchar(500) NULL
)
