-- 培养方案导入临时表(TrainingPlanImportPage): 列同 py_pyfa 去掉标识列 id, 顺序一致, 供 insert into py_pyfa select * from py_pyfa_dataimp
CREATE TABLE py_pyfa_dataimp (
	zydm nvarchar(20) NULL,				-- 专业
	xsfl nvarchar(10) NULL,				-- 学生分类
	nd nvarchar(10) NULL,				-- 年度(年级)
	yxsh nvarchar(10) NULL,				-- 院系
	kcbh nvarchar(20) NULL,				-- 课程(py_kc.kcbh)
	kcxf decimal(5,1) NULL,				-- 学分
	kcxs int NULL,						-- 学时
	xwk char(1) NULL,					-- '1' 学位课
	kksj nvarchar(20) NULL,				-- 开课时间('9' 不限)
	kkfs nvarchar(20) NULL,				-- 开课方式
	ksfs nvarchar(20) NULL,				-- 考试方式
	zu nvarchar(10) NULL,				-- 选课组
	zunum1 int NULL,					-- 组内至少选的门数
	zunum2 int NULL,					-- 组内至多选的门数(0 即恰选至少数)
	sm nvarchar(100) NULL,				-- 组说明
	bz nvarchar(200) NULL,
	kclx nvarchar(10) NULL				-- 课程类型
)
