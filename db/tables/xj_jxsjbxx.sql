-- 教学数据中的学生(不在学籍 xj 中的进修、交流等学生), 可编入开课班级; 由 Publication/jxsinfo 维护(LogicLayer.xj_jxsjbxx)
CREATE TABLE xj_jxsjbxx (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	xm nvarchar(50) NULL,	-- 姓名
	yxsh nvarchar(10) NULL,	-- 院系(py_xs.xsbh)
	zydm nvarchar(20) NULL,	-- 专业(py_zy.zydm; 进修生为 jxs_zyxx.zydm)
	bjbh nvarchar(20) NULL,	-- 班级(jxs_bjxx.bjbh)
	passwd nvarchar(50) NULL,	-- 密码(出生日期 yyyyMMdd)
	xb nvarchar(10) NULL,	-- 性别
	sfzh nvarchar(30) NULL,	-- 身份证号
	rxrq datetime NULL,	-- 入学日期
	csrq datetime NULL,	-- 出生日期
	jg nvarchar(50) NULL,	-- 籍贯
	lxdh nvarchar(50) NULL,	-- 联系电话
	gzdw nvarchar(100) NULL,	-- 工作单位
	txdz nvarchar(200) NULL,	-- 通讯地址
	yzbm nvarchar(10) NULL,	-- 邮政编码
	sqqxl nvarchar(10) NULL,	-- 入学前学历(dm_whcd.whcdm)
	dxbyyx nvarchar(100) NULL,	-- 大学毕业院校
	dxbyzy nvarchar(100) NULL,	-- 大学毕业专业
	dxbysj datetime NULL,	-- 大学毕业时间
	hxsxwsj datetime NULL,	-- 获学士学位时间
	jf1 char(1) NULL,	-- 已交费1
	jf2 char(1) NULL,	-- 已交费2
	jxhqx nvarchar(20) NULL,	-- 进修后去向
	jyzsh nvarchar(50) NULL,	-- 结业证书号
	bz nvarchar(200) NULL	-- 备注
)
