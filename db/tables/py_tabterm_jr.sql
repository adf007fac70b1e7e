-- 学期中的节假日(不排课)
CREATE TABLE py_tabterm_jr (
	termcode int NULL,	-- 学期(py_tabterm.termcode)
	rq datetime NULL	-- 日期
)
