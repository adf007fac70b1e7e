-- 自动排课的工作表: 院系各教室在学期各工作日的各节次, 已占用的记下开课班级与教师
CREATE TABLE py_pk_temp (
	bjid nvarchar(20) NULL,	-- 开课班级(py_kkbj.id); '' 为空闲
	rq datetime NULL,	-- 日期
	jcid int NULL,	-- 节次(py_kcjc.id)
	jcmc nvarchar(50) NULL,	-- 节次名称
	jsbh nvarchar(20) NULL,	-- 教室(py_jsjbxx.jslbh)
	rkjs nvarchar(20) NULL,	-- 任课教师
	yxsh nvarchar(10) NULL,	-- 院系
	sortid int NULL,	-- 节次序号
	sjbz char(1) NULL	-- 上午/下午/晚上
)
