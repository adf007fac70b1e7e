-- 学期节假日: 学期(py_tabterm.termCode)中不上课的日期
CREATE TABLE py_tabterm_jr (
	termcode int NOT NULL,				-- 学期
	rq datetime NOT NULL,				-- 日期
	PRIMARY KEY (termcode, rq)
)
