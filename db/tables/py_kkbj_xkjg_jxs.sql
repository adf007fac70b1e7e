-- 进修生开课班级的学生(Publication/pk_jxsedit; LogicLayer.py_kkbj_xkjg_jx)
CREATE TABLE py_kkbj_xkjg_jxs (
	id int IDENTITY(1,1) NOT NULL,	-- 记录编号
	xh nvarchar(20) NOT NULL,	-- 学号(xj_jxsjbxx.xh)
	bjid int NOT NULL,			-- 开课班级(py_kkbj_jxs.id)
	lb char(1) NULL,			-- '0' 选课, '1' ...
	xksj datetime NULL,			-- 选课时间
	PRIMARY KEY (xh, bjid)
)
