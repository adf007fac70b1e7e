-- 学生交费记录
CREATE TABLE xj_xsjfjlb (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号
	djh nvarchar(30) NULL,	-- 单据号
	fylb nvarchar(10) NULL,	-- 费用类别(dm_xffylb.dm)
	fkfs nvarchar(10) NULL,	-- 付款方式(dm_fkfs.dm)
	jfrq datetime NULL,	-- 交费日期
	jfje decimal(12,2) NULL,	-- 交费金额
	nd nvarchar(10) NULL,	-- 年度
	sfjbx char(1) NULL,	-- 是否减免(报销)
	bz nvarchar(500) NULL	-- 备注
)
