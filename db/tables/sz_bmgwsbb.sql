-- 部门助教/助研/助管岗位申报; gwid 之后的列顺序即 szsgsbadd 的 insert into sz_bmgwsbb select ... 的顺序
CREATE TABLE sz_bmgwsbb (
	gwid int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	gwlx nvarchar(10) NULL,			-- 岗位类型(dm_szlb.szlbm)
	fbrq datetime NULL,				-- 发布日期
	termcode int NULL,				-- 学期(py_tabterm.termCode)
	yxsh nvarchar(10) NULL,			-- 申报院系
	pjgzl nvarchar(20) NULL,		-- 平均工作量
	hgzbz nvarchar(20) NULL,		-- 工作标准
	dgzbz nvarchar(20) NULL,
	mgzbz nvarchar(20) NULL,
	xqgz nvarchar(20) NULL,
	gwksrq datetime NULL,			-- 聘用起止日期
	gwjzrq datetime NULL,
	sgdsxm nvarchar(50) NULL,		-- 设岗导师姓名(助研)
	sgdszc nvarchar(50) NULL,		-- 设岗导师职称
	cdkcqk nvarchar(500) NULL,		-- 承担课题情况
	gwxx nvarchar(200) NULL,		-- 岗位信息
	gwzz nvarchar(500) NULL,		-- 岗位职责
	gwzgnr nvarchar(500) NULL,		-- 岗位工作内容
	gwryyq nvarchar(500) NULL,		-- 岗位人员基本要求
	sqgwly nvarchar(500) NULL,		-- 申请岗位理由
	yqrs int NULL,					-- 岗位需求人数
	sfyx char(1) NULL,				-- 是否有效
	lxr nvarchar(50) NULL,
	lxdh nvarchar(50) NULL,
	bz nvarchar(500) NULL,
	yjsbshyj nvarchar(500) NULL,	-- 研究生部审核意见
	status char(1) NULL				-- '0' 待审核, '1' 已审核
)
