-- 分委员会讨论(学位)信息: 一个学生一行, 有行即已讨论
CREATE TABLE xw_fwhxx (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NOT NULL,	-- 学号(xj.xh)
	xwhdm nvarchar(10) NULL,	-- 分委员会(xk_xwh.xwhbh)
	xwlxm nvarchar(10) NULL,	-- 学位类型码(dm_xwlx.xwlxm)
	xwlx nvarchar(50) NULL,	-- 学位类型
	synd nvarchar(10) NULL,	-- 授予年度
	pc nvarchar(20) NULL,	-- 批次
	cxrs int NULL,	-- 出席人数
	tyrs int NULL,	-- 同意人数
	xwsyyf nvarchar(20) NULL	-- 学位授予与否(建议/不建议)
)
