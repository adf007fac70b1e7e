-- 导师变更记录
CREATE TABLE xj_changeds (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,				-- 学号(xj.xh)
	olddsbh nvarchar(20) NULL,			-- 原导师编号(xk_dsxx.dsbh)
	dsbh nvarchar(20) NULL,				-- 新导师编号(xk_dsxx.dsbh)
	bdrq datetime NULL,				-- 变动日期
	bz nvarchar(200) NULL				-- 备注
)
