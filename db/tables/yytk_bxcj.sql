-- 学位英语考试报名与成绩: 列的次序即 EnglishExamSignUpPage 按位插入的次序
CREATE TABLE yytk_bxcj (
	kqbh nvarchar(10) NOT NULL,			-- 考期(py_tabterm.termcode / yytk_kq.kqbh)
	zkzh nvarchar(20) NULL,				-- 准考证号
	xh nvarchar(20) NOT NULL,			-- 学号
	xm nvarchar(50) NULL,				-- 姓名
	sfzh nvarchar(30) NULL,				-- 身份证号
	zydm nvarchar(20) NULL,				-- 专业
	rxkl nvarchar(10) NULL,				-- 入学考类
	cs int NULL,						-- 考试次数
	rxfs nvarchar(10) NULL,				-- 入学方式(dm_rxqsf.rxqsfm)
	kscj float NULL,					-- 考试成绩
	ptcj float NULL,
	cxcj float NULL,					-- 成绩(存档)
	dwpm int NULL,						-- 单位排名
	qspm int NULL,						-- 全校排名
	flag nvarchar(10) NULL,
	bz nvarchar(200) NULL,				-- 备注
	zsbh nvarchar(30) NULL,				-- 证书编号
	ksdd nvarchar(10) NULL,				-- 考试校区(dm_xq.dm)
	bmrq datetime NULL,					-- 报名日期
	PRIMARY KEY (xh, kqbh)
)
