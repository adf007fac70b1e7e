-- 入学考试成绩记录(初试、复试、录取): 列的次序即 Admissions2/dataimpcscj 按位插入的次序
CREATE TABLE zs_rxcjjlb (
	ksbh nvarchar(30) NOT NULL,	-- 考生编号
	zjhm nvarchar(30) NULL,	-- 证件号码
	xm nvarchar(50) NULL,	-- 姓名
	nd nvarchar(10) NULL,	-- 年度
	lqlbm nvarchar(10) NULL,	-- 录取类别(dm_lqlb.lqlbm)
	ksfsm nvarchar(10) NULL,	-- 考试方式
	zydm nvarchar(20) NULL,	-- 专业(py_zy.zydm)
	zzll nvarchar(20) NULL,	-- 政治理论成绩
	wgy nvarchar(20) NULL,	-- 外国语成绩
	ywk1 nvarchar(20) NULL,	-- 业务课1成绩
	ywk2 nvarchar(20) NULL,	-- 业务课2成绩
	zf nvarchar(20) NULL,	-- 总分
	sflq nvarchar(10) NULL,	-- 是否录取
	fscj nvarchar(20) NULL,	-- 复试成绩
	js1mc nvarchar(100) NULL,	-- 加试课程1名称
	js1cj nvarchar(20) NULL,	-- 加试课程1成绩
	js2mc nvarchar(100) NULL,	-- 加试课程2名称
	js2cj nvarchar(20) NULL,	-- 加试课程2成绩
	zypm nvarchar(20) NULL,	-- 专业排名
	bmrs nvarchar(20) NULL,	-- 报名人数
	cjlb char(1) NULL,	-- 成绩类别('1' 硕士初试, '2' 硕士复试, '3' 硕士录取)
	tzjsdz nvarchar(200) NULL	-- 通知书寄送地址
)
