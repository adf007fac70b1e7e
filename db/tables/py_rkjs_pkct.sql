-- 任课教师排课冲突节次(教师不能上课的星期与节次)
CREATE TABLE py_rkjs_pkct (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	jsbh varchar(20) NULL,		-- 教师编号(py_rkjs.jsbh)
	jcid int NULL,				-- 节次(py_kcjc.id)
	jcmc nvarchar(50) NULL,		-- 节次名称
	weekno int NULL				-- 星期(1-7)
)
