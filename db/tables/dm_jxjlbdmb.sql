-- 奖学金类别代码
CREATE TABLE dm_jxjlbdmb (
	lbdm nvarchar(10) NOT NULL PRIMARY KEY,	-- 类别代码('10' 为普通奖学金)
	lbmc nvarchar(100) NULL,	-- 类别名称
	bz nvarchar(200) NULL,	-- 备注
	lb char(1) NULL	-- 类别('0' 按院系分配名额)
)
