-- 学生创业团队(公司)
CREATE TABLE xg_xscyglb (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	tdgsmc nvarchar(100) NULL,		-- 团队(公司)名称
	lx nvarchar(50) NULL,			-- 类型
	fzrxm nvarchar(50) NULL,		-- 负责人姓名
	lxfs nvarchar(100) NULL,		-- 联系方式
	gkyxbm nvarchar(100) NULL,		-- 挂靠院系部门
	lxrxm nvarchar(50) NULL,		-- 联系人姓名
	lxdh nvarchar(50) NULL,			-- 联系电话
	cjsj datetime NULL,			-- 创建时间
	zdjs nvarchar(50) NULL,			-- 指导教师
	rs nvarchar(10) NULL,			-- 人数
	zczj nvarchar(50) NULL,			-- 注册资金
	zcd nvarchar(100) NULL,			-- 注册地
	bz nvarchar(500) NULL			-- 备注
)
