-- 普通奖学金分配设置(按工作年限的分配额度); 代码从 101 起编
CREATE TABLE xj_ptjxjfpszb (
	fpszdm nvarchar(10) NOT NULL PRIMARY KEY,	-- 分配设置代码
	fpszmc nvarchar(100) NULL,	-- 分配设置名称
	fped decimal(10,2) NULL,	-- 分配额度
	gznxq nvarchar(20) NULL,	-- 工作年限起
	gznxz nvarchar(20) NULL,	-- 工作年限止
	bz nvarchar(200) NULL	-- 备注
)
