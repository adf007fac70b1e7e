-- 学生医疗保险; 列的次序即 student_ylbx 的 insert ... select 的次序
CREATE TABLE xj_ylbx (
	nd nvarchar(10) NOT NULL,	-- 年度
	xh nvarchar(20) NOT NULL,	-- 学号
	je decimal(10,2) NULL,	-- 金额
	ksny datetime NULL,	-- 开始年月
	jzny datetime NULL,	-- 截止年月
	PRIMARY KEY (nd, xh)
)
