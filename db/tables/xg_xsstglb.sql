-- 学生社团
CREATE TABLE xg_xsstglb (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	stmc nvarchar(100) NULL,		-- 社团名称
	stlx nvarchar(50) NULL,			-- 社团类型
	fzrxm nvarchar(50) NULL,		-- 负责人姓名
	lxfs nvarchar(100) NULL,		-- 联系方式
	gkyxbm nvarchar(100) NULL,		-- 挂靠院系部门
	lxrxm nvarchar(50) NULL,		-- 联系人姓名
	lxdh nvarchar(50) NULL,			-- 联系电话
	clsj datetime NULL,			-- 成立时间
	zdjs nvarchar(50) NULL,			-- 指导教师
	hyrs nvarchar(10) NULL,			-- 会员人数
	hfje nvarchar(20) NULL,			-- 会费金额
	bz nvarchar(500) NULL			-- 备注
)
