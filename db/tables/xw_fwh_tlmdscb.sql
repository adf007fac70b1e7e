-- 分委员会讨论名单(列顺序即 insert into xw_fwh_tlmdscb values(nd,pc,xh,fwhbh) 的顺序)
CREATE TABLE xw_fwh_tlmdscb (
	nd nvarchar(10) NULL,	-- 年度
	pc nvarchar(20) NULL,	-- 批次
	xh nvarchar(20) NOT NULL,	-- 学号(xj.xh)
	fwhbh nvarchar(10) NULL	-- 分委员会(xk_xwh.xwhbh)
)
