-- 培养计划导入临时表(TrainingPlanImportPage2): 列同 py_pyjh 去掉标识列 id, 顺序一致, 供 insert into py_pyjh select * from py_pyjh_dataimp
CREATE TABLE py_pyjh_dataimp (
	xh nvarchar(20) NULL,				-- 学号
	kcbh nvarchar(20) NULL,				-- 课程(py_kc.kcbh)
	xklx nvarchar(10) NULL,				-- '1' 学位课
	kcxf decimal(5,1) NULL,				-- 学分
	xxxq nvarchar(10) NULL,				-- 修读学期
	kclx nvarchar(10) NULL,				-- 课程类型
	bz nvarchar(200) NULL
)
