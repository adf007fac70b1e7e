-- 招生上传的表格文件(LogicLayer.ZS_SCBG; Admissions/sczgscbInfo 列出类型 '2' 资格审查表, 文件在 Admissions/uploadfiles)
CREATE TABLE ZS_SCBG (
	ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	MC nvarchar(200) NULL,	-- 名称
	LX nvarchar(10) NULL,	-- 类型
	SJ datetime NULL,	-- 上传时间
	LJ nvarchar(200) NULL,	-- 文件名
	BZ nvarchar(500) NULL	-- 备注
)
