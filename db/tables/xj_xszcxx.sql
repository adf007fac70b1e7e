-- 学生注册信息(zcgl/xsyxplzc 按列序插入: xh, zcrq, zcxq, zclx, termcode, shzt, bz)
CREATE TABLE xj_xszcxx (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号
	zcrq datetime NULL,	-- 注册日期
	zcxq nvarchar(20) NULL,	-- 注册学期
	zclx char(1) NULL,	-- 注册类型('1' 正常注册, '2' 院系注册)
	termcode int NULL,	-- 学期(py_tabterm.termCode)
	shzt char(1) NULL,	-- 审核状态('0' 未审核, '1' 已审核)
	bz nvarchar(500) NULL	-- 审核备注
)
