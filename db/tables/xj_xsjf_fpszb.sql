-- 学费分配设置: 分配单位与比例, 按年级(fpnd)与专业学位班级(bjid); 列的次序即 FundAllocationPage 的 insert ... select 的次序
CREATE TABLE xj_xsjf_fpszb (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	fpdwmc nvarchar(100) NULL,	-- 分配单位名称
	fpbl decimal(6,2) NULL,	-- 分配比例
	fpnd nvarchar(10) NULL,	-- 年级
	bjid nvarchar(20) NULL	-- 班级(xj_zyxwbjxx.bjbh)
)
