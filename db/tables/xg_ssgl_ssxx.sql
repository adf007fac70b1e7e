-- 宿舍信息
CREATE TABLE xg_ssgl_ssxx (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ssbh nvarchar(20) NULL,			-- 宿舍编号
	ssdz nvarchar(100) NULL,		-- 宿舍地址
	fybz nvarchar(20) NULL,			-- 费用标准
	rnrs nvarchar(10) NULL,			-- 容纳人数
	ssdj nvarchar(20) NULL,			-- 宿舍等级
	sslbh nvarchar(20) NULL,		-- 宿舍楼(xg_ssgl_slw)
	ssdh nvarchar(30) NULL,			-- 宿舍电话
	sslb nvarchar(10) NULL,			-- 宿舍类别(xg_ssgl_sslb)
	nj nvarchar(10) NULL,			-- 年级
	bz nvarchar(200) NULL,			-- 备注
	qybj nvarchar(1) NULL			-- 启用标记: 1 启用
)
