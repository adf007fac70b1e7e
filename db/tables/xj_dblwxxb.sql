-- 学历生答辩论文信息
CREATE TABLE xj_dblwxxb (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	lwtm nvarchar(200) NULL,	-- 论文题目
	lwlx nvarchar(50) NULL,	-- 论文类型
	lwxtly nvarchar(10) NULL,	-- 选题来源(dm_lwxtly.lwxtlym)
	lwztc nvarchar(200) NULL,	-- 主题词
	lwzy ntext NULL,	-- 论文摘要
	lwksrq datetime NULL,	-- 论文开始日期
	lwjsrq datetime NULL,	-- 论文结束日期
	lwdbrq datetime NULL,	-- 答辩日期
	dbdd nvarchar(100) NULL,	-- 答辩地点
	lwzs nvarchar(20) NULL,	-- 论文字数
	lwqzrq datetime NULL,	-- 论文签字日期
	ywlwtm nvarchar(400) NULL,	-- 英文题目
	ywztc nvarchar(400) NULL,	-- 英文主题词
	ywzy ntext NULL,	-- 英文摘要
	status char(1) NULL,	-- 状态(0 录入, 1 提交, 2, 3 答辩通过待审, 4 审核通过)
	bydbtg char(1) NULL,	-- 毕业答辩通过
	xwtltg char(1) NULL	-- 学位讨论通过
)
