-- 同等学力人员申请硕士学位申请表: Degree/EquivalentDegreeApplicationReview 审核(xwbsh '0' 待审, '1' 通过), 通过时以分配的学号转入 xj
CREATE TABLE xj_tdxlssqb (
	sqid int IDENTITY(1,1) NOT NULL PRIMARY KEY,	-- 申请号
	xm nvarchar(50) NULL,	-- 姓名
	xb nvarchar(2) NULL,	-- 性别
	csrq datetime NULL,	-- 出生日期
	sfzh nvarchar(20) NULL,	-- 身份证号
	jg nvarchar(50) NULL,	-- 籍贯
	mzm nvarchar(10) NULL,	-- 民族码
	zzmmm nvarchar(10) NULL,	-- 政治面貌码
	yzbm nvarchar(10) NULL,	-- 家庭地址邮编(xj.jtdqm)
	jtdz nvarchar(200) NULL,	-- 家庭地址
	xlm nvarchar(10) NULL,	-- 学历(dm_whcd.whcdm)
	rxqxw nvarchar(10) NULL,	-- 入学前学位(dm_zgxw.xwm)
	ybyyx nvarchar(100) NULL,	-- 原毕业学校
	ybyrq datetime NULL,	-- 原毕业日期
	hxszy nvarchar(100) NULL,	-- 获学士专业
	gzdw nvarchar(200) NULL,	-- 工作单位
	yxsh nvarchar(10) NULL,	-- 院系(py_xs.xsbh)
	zydm nvarchar(20) NULL,	-- 申请专业(py_zy.zydm)
	sqrq nvarchar(10) NULL,	-- 申请日期(yyyy-mm-dd; 通过时前四位作年级)
	xwbsh char(1) NULL	-- 审核('0' 待审, '1' 通过)
)
