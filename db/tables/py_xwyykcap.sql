-- 学位英语考场安排
CREATE TABLE py_xwyykcap (
	kqbh nvarchar(10) NOT NULL,	-- 考期(yytk_kq.kqbh)
	xh nvarchar(20) NOT NULL,	-- 学号
	zkzh nvarchar(20) NULL,		-- 准考证号
	jsbh nvarchar(20) NULL,		-- 考场教室(py_jsjbxx.jslbh)
	kch nvarchar(10) NULL,		-- 考场号
	zkls nvarchar(20) NULL,		-- 主考老师(dm_jkry.id)
	fjls nvarchar(20) NULL,		-- 副监老师
	fjls1 nvarchar(20) NULL,
	fjls2 nvarchar(20) NULL,
	PRIMARY KEY (xh, kqbh)
)
