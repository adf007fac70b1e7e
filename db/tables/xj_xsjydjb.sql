-- 学生就业登记
CREATE TABLE xj_xsjydjb (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	gzdw nvarchar(200) NULL,	-- 工作单位
	dwdz nvarchar(200) NULL,	-- 单位地址
	yzbm nvarchar(10) NULL,	-- 邮政编码
	lxdh nvarchar(30) NULL,	-- 联系电话
	dwlb nvarchar(50) NULL,	-- 单位类别
	djrq datetime NULL	-- 登记日期
)
