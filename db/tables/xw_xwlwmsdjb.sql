-- 学位论文盲审(送审)登记: 每份送审论文一行
CREATE TABLE xw_xwlwmsdjb (
	xh nvarchar(20) NOT NULL,	-- 学号(xj.xh)
	wslwbh nvarchar(30) NOT NULL PRIMARY KEY,	-- 送审论文编号(p_lwbhsc 生成的编号 + '-1', '-2', ...)
	wslwdjrq datetime NULL,	-- 登记日期
	sfjf char(1) NULL	-- 是否交费('1' 已交)
)
