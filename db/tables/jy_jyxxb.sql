-- 毕业生就业信息(Graduation2: EmploymentList, EmploymentExport, jyxxdjEdit, nbymdqd, pqzgksb, pqzgsc, pqzssc_add, xyshbp); 一个学号一年一行
CREATE TABLE jy_jyxxb (
	nd nvarchar(4) NULL,	-- 毕业年度
	xh nvarchar(20) NOT NULL,	-- 学号
	xm nvarchar(50) NULL,	-- 姓名
	xysh nvarchar(30) NULL,	-- 协议书号
	pyfsm nvarchar(10) NULL,	-- 培养方式(dm_jylsfs)
	xlm nvarchar(10) NULL,	-- 学历码
	syszdm nvarchar(10) NULL,	-- 生源所在地(dm_xzqh)
	xz nvarchar(10) NULL,	-- 学制
	rxnf nvarchar(10) NULL,	-- 入学年份
	bysj nvarchar(10) NULL,	-- 毕业时间
	wpdxdw nvarchar(100) NULL,	-- 委培定向单位
	wpdxdwszdm nvarchar(10) NULL,	-- 委培定向单位所在地
	byqxdm nvarchar(10) NULL,	-- 毕业去向(dm_gxbyqx)
	wyyzdm nvarchar(10) NULL,	-- 外语语种(dm_wyyzm)
	sfsflchjy nvarchar(2) NULL,	-- 是否(是/否)
	jsdw nvarchar(100) NULL,	-- 接收单位
	jsdwlsbmdm nvarchar(10) NULL,	-- 接收单位隶属部门(dm_dwlsbm)
	jsdwszddm nvarchar(10) NULL,	-- 接收单位所在地
	jsdwxzdm nvarchar(10) NULL,	-- 接收单位性质(dm_dwlb)
	gzdwdzdm nvarchar(10) NULL,	-- 工作单位地址
	dwsbqzh nvarchar(50) NULL,	-- 单位社保卡号
	byzh nvarchar(30) NULL,	-- 毕业证号
	dajyh nvarchar(50) NULL,	-- 档案机要号
	dafwdw nvarchar(100) NULL,	-- 档案服务单位
	sddwyb nvarchar(10) NULL,	-- 送达单位邮编
	sddwdz nvarchar(200) NULL,	-- 送达单位地址
	dasffc nvarchar(2) NULL,	-- 档案是否封存
	bz nvarchar(500) NULL,	-- 备注
	sf1cjy nvarchar(2) NULL,	-- 是否一次就业
	sfcsjy nvarchar(2) NULL,	-- 是否初始就业
	jxszlbdm nvarchar(10) NULL,	-- 继续深造类别
	lqdwmc nvarchar(100) NULL,	-- 录取单位名称
	zzcydwmc nvarchar(100) NULL,	-- 自主创业单位名称
	gsdjzhhtbh nvarchar(50) NULL,	-- 工商登记证号或合同编号
	dwlxdh nvarchar(30) NULL,	-- 单位联系电话
	byslxdh nvarchar(30) NULL,	-- 毕业生联系电话
	lxhgzszghdw nvarchar(100) NULL,	-- 留学或工作所在国或单位
	xzjydwmc nvarchar(100) NULL,	-- 新增就业单位名称
	sfwpdxgp nvarchar(2) NULL,	-- 是否委培定向改派
	kz1 nvarchar(50) NULL,	-- 扩展
	kz2 nvarchar(50) NULL,
	kz3 nvarchar(50) NULL,
	kz4 nvarchar(50) NULL,
	kz5 nvarchar(50) NULL,
	jsxblsj datetime NULL,	-- 时间
	jsxdycs nvarchar(50) NULL	-- 次数
)
