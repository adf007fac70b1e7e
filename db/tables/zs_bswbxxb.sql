-- 博士网上报名信息(Admissions/DoctoralApplicationList 列出、导出、删除, bsbmxxview 显示登记表)
CREATE TABLE zs_bswbxxb (
	userid int NOT NULL PRIMARY KEY,	-- 报名号
	sqrq datetime NULL,	-- 申请日期
	xm nvarchar(50) NULL,	-- 姓名
	xmpy nvarchar(100) NULL,	-- 姓名拼音
	zjlx nvarchar(10) NULL,	-- 证件类型(dm_zjlxm)
	zjhm nvarchar(30) NULL,	-- 证件号码
	ksbh nvarchar(30) NULL,	-- 考生编号
	csrq datetime NULL,	-- 出生日期
	mzm nvarchar(10) NULL,	-- 民族
	xbm nvarchar(10) NULL,	-- 性别码('1' 男)
	hfm nvarchar(10) NULL,	-- 婚否
	zzmmm nvarchar(10) NULL,	-- 政治面貌
	xyjrm nvarchar(10) NULL,	-- 现役军人
	csdm nvarchar(10) NULL,	-- 出生地(dm_xzqh)
	jgdm nvarchar(10) NULL,	-- 籍贯
	hkszdm nvarchar(10) NULL,	-- 户口所在地
	daszdm nvarchar(10) NULL,	-- 档案所在地
	daszdw nvarchar(200) NULL,	-- 档案所在单位
	daszdwdz nvarchar(200) NULL,	-- 档案所在单位地址
	daszdwyzbm nvarchar(10) NULL,	-- 档案所在单位邮编
	kslym nvarchar(10) NULL,	-- 考生来源(dm_ksly_bs)
	xxgzdwxz nvarchar(10) NULL,	-- 学习工作单位性质
	xxgzdw nvarchar(200) NULL,	-- 学习工作单位
	xxgzjl ntext NULL,	-- 学习工作经历: 年月|单位|职务 以 # 或 | 分隔
	jlcf ntext NULL,	-- 奖励处分: 时间|单位|奖惩
	jtcy ntext NULL,	-- 家庭成员: 姓名|关系|工作单位|电话
	fblwzz ntext NULL,	-- 发表论文著作: 刊物|名称
	xsxwdwm nvarchar(20) NULL,	-- 学士学位单位码
	xsxwdw nvarchar(200) NULL,	-- 学士学位单位
	xsxwzydm nvarchar(20) NULL,	-- 学士学位专业码
	xsxwzymc nvarchar(100) NULL,	-- 学士学位专业
	xsxwny nvarchar(6) NULL,	-- 学士学位年月(yyyyMM)
	xsxwzsbh nvarchar(30) NULL,	-- 学士学位证书编号
	bkbydwm nvarchar(20) NULL,	-- 本科毕业单位码
	bkbydwmc nvarchar(200) NULL,	-- 本科毕业单位
	bkbyzydm nvarchar(20) NULL,	-- 本科毕业专业码
	bkbyzymc nvarchar(100) NULL,	-- 本科毕业专业
	bkbyny nvarchar(6) NULL,	-- 本科毕业年月(yyyyMM)
	bkbyzsbh nvarchar(30) NULL,	-- 本科毕业证书编号
	bkxxxs nvarchar(10) NULL,	-- 本科学习形式(dm_bkxxxs_bs)
	ssxwdwm nvarchar(20) NULL,	-- 硕士学位单位码
	ssxwdw nvarchar(200) NULL,	-- 硕士学位单位
	ssxwzydm nvarchar(20) NULL,	-- 硕士学位专业码
	ssxwzymc nvarchar(100) NULL,	-- 硕士学位专业
	ssxwny nvarchar(6) NULL,	-- 硕士学位年月(yyyyMM)
	ssxwzsbh nvarchar(30) NULL,	-- 硕士学位证书编号
	ssxwfs nvarchar(10) NULL,	-- 硕士学位方式
	ssbydwm nvarchar(20) NULL,	-- 硕士毕业单位码
	ssbydw nvarchar(200) NULL,	-- 硕士毕业单位
	ssbyzydm nvarchar(20) NULL,	-- 硕士毕业专业码
	ssbyzymc nvarchar(100) NULL,	-- 硕士毕业专业
	ssbyny nvarchar(6) NULL,	-- 硕士毕业年月(yyyyMM)
	ssbyzsbh nvarchar(30) NULL,	-- 硕士毕业证书编号
	xwm nvarchar(10) NULL,	-- 最后学位(dm_xwlx_bs)
	xlm nvarchar(10) NULL,	-- 最后学历(dm_zhxl_bs)
	zcxh nvarchar(30) NULL,	-- 注册学号
	dwdm nvarchar(10) NULL,	-- 招生单位代码
	dwmc nvarchar(100) NULL,	-- 招生单位
	bkyxsm nvarchar(10) NULL,	-- 报考院系(py_xs.xsbh)
	bkyxsmc nvarchar(100) NULL,	-- 报考院系名称
	bkzydm nvarchar(20) NULL,	-- 报考专业代码
	bkzymc nvarchar(100) NULL,	-- 报考专业
	bkyjfxm nvarchar(20) NULL,	-- 报考研究方向码
	bkyjfxmc nvarchar(100) NULL,	-- 报考研究方向
	bkbdxm nvarchar(50) NULL,	-- 报考博导姓名
	bkbdbh nvarchar(20) NULL,	-- 报考博导编号
	bkbdsx nvarchar(10) NULL,	-- 报考博导顺序
	ksfsm nvarchar(10) NULL,	-- 考试方式(dm_ksfs_bs)
	bklbm nvarchar(10) NULL,	-- 报考类别(dm_bklbm_bs)
	zxjh nvarchar(10) NULL,	-- 专项计划(dm_zxjh)
	dxwpdwszdm nvarchar(10) NULL,	-- 定向委培单位所在地
	dxwpdw nvarchar(200) NULL,	-- 定向委培单位
	wgym nvarchar(10) NULL,	-- 外国语码
	wgymc nvarchar(100) NULL,	-- 外国语
	ywk1m nvarchar(10) NULL,	-- 业务课一码
	ywk1mc nvarchar(100) NULL,	-- 业务课一
	ywk2m nvarchar(10) NULL,	-- 业务课二码
	ywk2mc nvarchar(100) NULL,	-- 业务课二
	txdz nvarchar(200) NULL,	-- 通讯地址
	yzbm nvarchar(10) NULL,	-- 邮政编码
	lxdh nvarchar(30) NULL,	-- 固定电话
	yddh nvarchar(30) NULL,	-- 移动电话
	dzxx nvarchar(100) NULL,	-- 电子信箱
	byxx nvarchar(200) NULL,	-- 备用信息
	byxx1 nvarchar(200) NULL,
	byxx2 nvarchar(200) NULL,
	byxx3 nvarchar(200) NULL
)
