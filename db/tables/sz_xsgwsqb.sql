-- 学生岗位申请: status '0' 已申请, '1' 已审核(待面试), '2' 面试通过; sfpy '1' 己聘用, '0' 未聘用
CREATE TABLE sz_xsgwsqb (
	xh nvarchar(20) NOT NULL,
	gwid int NOT NULL,				-- sz_bmgwsbb.gwid
	termcode int NOT NULL,			-- 学期(py_tabterm.termCode)
	sqrq datetime NULL,				-- 申请日期
	sqgwly nvarchar(500) NULL,		-- 申请岗位理由
	sgbmyj nvarchar(500) NULL,		-- 设岗部门意见
	yjsbyj nvarchar(500) NULL,		-- 研究生部意见
	msjl nvarchar(500) NULL,		-- 面试结论
	wlyyy nvarchar(500) NULL,		-- 未录用原因
	pyrq datetime NULL,				-- 聘用日期
	sfpy char(1) NULL,				-- 是否聘用
	status char(1) NULL
)
