-- 进修生开课班级(Publication/pk_jxs, pk_jxsedit; LogicLayer.py_kkbj_jx)
CREATE TABLE py_kkbj_jxs (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	termcode int NULL,					-- 学期(py_tabterm.termCode)
	bjmc varchar(100) NULL,				-- 班级名称
	kcbh varchar(20) NULL,				-- 课程编号
	kcmc varchar(100) NULL,
	yx varchar(10) NULL,				-- 开课院系
	kccs int NULL,
	kcxf decimal(5,1) NULL,
	kczxs int NULL,
	zjjsbh varchar(20) NULL,			-- 主讲教师
	fjjs varchar(200) NULL,				-- 辅讲教师
	jsbh varchar(20) NULL,				-- 教室
	kkfs char(1) NULL,					-- '1' 网上选课, '0' 人工安排
	rnrs int NULL,						-- 容纳人数
	rnbxrs int NULL,
	rnxxrs int NULL,
	xkrs int NULL,						-- 选课人数
	sksj varchar(200) NULL,				-- 上课时间
	bz varchar(500) NULL
)
