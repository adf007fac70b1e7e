-- 教室信息导入临时表(skjsemp): 列同 py_jsjbxx, 顺序一致, 供 insert into py_jsjbxx select * from py_jsjbxx_dataimp
CREATE TABLE py_jsjbxx_dataimp (
	jslbh nvarchar(20) NULL,	-- 教室编号
	jslxbm nvarchar(10) NULL,	-- 教室类型(dm_jslx)
	yxsh nvarchar(10) NULL,		-- 院系
	dz nvarchar(100) NULL,		-- 地址
	skrl int NULL,				-- 上课容量
	ksrl int NULL,				-- 考试容量
	mj decimal(8,2) NULL,		-- 面积
	sb nvarchar(200) NULL,		-- 设备
	jxldm nvarchar(10) NULL,	-- 教学楼
	xqdm nvarchar(10) NULL		-- 校区(dm_xq.dm)
)
