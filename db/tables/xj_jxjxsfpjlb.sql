-- 奖学金学生分配记录: 奖学金类别(jxjlb)为分配设置代码, 前两位为奖学金类别(dm_jxjlbdmb.lbdm, '10' 普通奖学金)
CREATE TABLE xj_jxjxsfpjlb (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号
	xm nvarchar(50) NULL,	-- 姓名
	fpnd nvarchar(10) NULL,	-- 分配年度
	ssyx nvarchar(10) NULL,	-- 所属院系(py_xs.xsbh)
	jxjlb nvarchar(10) NULL,	-- 奖学金类别(分配设置代码)
	gznx int NULL,	-- 工作年限
	jxjje decimal(10,2) NULL,	-- 奖学金金额
	shjg char(1) NULL,	-- 审核结果('1' 已审核, '0' 未审核)
	bz nvarchar(200) NULL	-- 备注
)
