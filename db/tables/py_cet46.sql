-- 英语四六级等考试报名; 列顺序即 insert into py_cet46 select 学期, 学号, 语种, 级别, getdate(), null 的顺序
CREATE TABLE py_cet46 (
	xqbh nvarchar(10) NOT NULL,	-- 学期(py_tabterm.termCode)
	xh nvarchar(20) NOT NULL,	-- 学号
	yzdm nvarchar(10) NULL,		-- 语种(dm_yzdmb.dm, '10' 四级 '14' 六级)
	yzjbm nvarchar(10) NULL,	-- 级别(dm_yzjb.yzjbbm)
	bmrq datetime NULL,			-- 报名日期
	bz nvarchar(200) NULL,		-- 备注
	PRIMARY KEY (xqbh, xh)
)
