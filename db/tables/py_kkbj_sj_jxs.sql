-- 进修生开课班级上课时间; 列顺序即 insert into py_kkbj_sj_jxs values(班级, 日期, 节次, 节次名) 的顺序
CREATE TABLE py_kkbj_sj_jxs (
	bjid int NOT NULL,		-- 开课班级(py_kkbj_jxs.id)
	rq datetime NULL,		-- 上课日期
	jcid int NULL,			-- 节次(py_kcjc.id)
	jcmc nvarchar(20) NULL	-- 节次名称
)
