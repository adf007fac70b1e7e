-- 招生单位信息(单位代码 dwdm 为导出文件名的前缀)
CREATE TABLE zs_dwxx (
	dwdm nvarchar(10) NOT NULL PRIMARY KEY,	-- 招生单位代码
	dwmc nvarchar(100) NULL					-- 单位名称
)
