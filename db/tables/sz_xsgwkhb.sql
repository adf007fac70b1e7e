-- 学生岗位考核: status '0' 未考核, '1' 已考核, '2' 已定发放金额, '3' 考核审核通过
CREATE TABLE sz_xsgwkhb (
	xh nvarchar(20) NOT NULL,
	gwid int NOT NULL,				-- sz_bmgwsbb.gwid
	termcode int NOT NULL,			-- 学期(py_tabterm.termCode)
	zhpj nvarchar(20) NULL,			-- 综合评价(总分)
	pjdj nvarchar(10) NULL,			-- 评价等级(dm_szkhdj.dm)
	nfsr nvarchar(10) NULL,			-- 能否胜任
	qtjy nvarchar(500) NULL,		-- 其他意见
	bz nvarchar(500) NULL,
	ffje decimal(10,2) NULL,		-- 发放金额
	status char(1) NULL
)
