-- 外审(送审)单位基本信息; dwbz '1' 博士学位申请送审单位, '2' 学位论文盲审单位
CREATE TABLE xk_wsdwjbxx (
	dwdm nvarchar(20) NOT NULL,	-- 单位代码
	dwmc nvarchar(100) NULL,	-- 单位名称
	yzbm nvarchar(10) NULL,	-- 邮政编码
	skrxm nvarchar(50) NULL,	-- 收款人姓名
	skrdz nvarchar(200) NULL,	-- 收款人地址
	psfbz int NULL,	-- 硕士论文评审费标准(元)
	glfbz int NULL,	-- 硕士论文管理费标准(元)
	bspsfbz int NULL,	-- 博士论文评审费标准(元)
	bsglfbz int NULL,	-- 博士论文管理费标准(元)
	dwbz char(1) NOT NULL,	-- 单位标志
	bz nvarchar(200) NULL,	-- 备注
	PRIMARY KEY (dwdm, dwbz)
)
