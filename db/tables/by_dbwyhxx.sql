-- 答辩委员会成员(一个学生的答辩委员会一组行: bh 为学生学号)
CREATE TABLE by_dbwyhxx (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	bh nvarchar(20) NULL,	-- 答辩委员会编号(学生学号 xj.xh)
	mc nvarchar(50) NULL,	-- 答辩委员会名称(学生姓名)
	zcry nvarchar(50) NULL,	-- 成员姓名
	zw char(1) NULL,	-- 职称('1' 正高, '2' 副高, '3' 其他)
	dslb char(1) NULL,	-- 导师类别('1' 硕导, '2' 博导, '3' 其他)
	lxdh nvarchar(30) NULL,	-- 联系电话
	gzdw nvarchar(100) NULL,	-- 工作单位
	ssyx nvarchar(10) NULL,	-- 所属院系(py_xs.xsbh)
	sfzx char(1) NULL,	-- 是否主席('1' 是)
	bz nvarchar(200) NULL	-- 备注
)
