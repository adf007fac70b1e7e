-- 进修生班级信息(Publication/jxsbjxx 维护, insert 按此列序)
CREATE TABLE jxs_bjxx (
	bjbh nvarchar(20) NOT NULL PRIMARY KEY,	-- 班级编号
	bjmc nvarchar(100) NULL,	-- 班级名称
	ssyx nvarchar(10) NULL,	-- 所属院系(py_xs.xsbh)
	bz nvarchar(200) NULL	-- 备注
)
