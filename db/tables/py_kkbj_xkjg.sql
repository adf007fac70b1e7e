-- 开课班级选课结果
CREATE TABLE py_kkbj_xkjg (
	id int IDENTITY(1,1) NOT NULL,	-- 记录编号
	xh nvarchar(20) NOT NULL,	-- 学号
	bjid int NOT NULL,			-- 开课班级(py_kkbj.id)
	lb char(1) NULL,			-- '0' 选课, '1' ...
	xksj datetime NULL,			-- 选课时间
	PRIMARY KEY (xh, bjid)
)
