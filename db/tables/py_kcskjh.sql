-- 课程授课计划: 教师一门课一学期的各次课
CREATE TABLE py_kcskjh (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	kcbh nvarchar(20) NULL,	-- 课程(py_kc.kcbh)
	skdx nvarchar(200) NULL,	-- 授课对象
	kckc nvarchar(20) NULL,	-- 课次
	sksj nvarchar(30) NULL,	-- 上课时间
	ss nvarchar(20) NULL,	-- 时数
	sknrzy nvarchar(2000) NULL,	-- 授课内容摘要
	skfs nvarchar(10) NULL,	-- 授课方式(dm_ksfs.ksfsm)
	kwyq nvarchar(1000) NULL,	-- 课外要求
	xq nvarchar(10) NULL,	-- 学期(py_tabterm.termcode)
	jsbh nvarchar(20) NULL	-- 教师(py_rkjs.jsbh)
)
