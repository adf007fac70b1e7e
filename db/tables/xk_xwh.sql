-- 学位(分)委员会; 列顺序即 insert into xk_xwh select ... 的顺序
CREATE TABLE xk_xwh (
	xwhbh nvarchar(10) NOT NULL PRIMARY KEY,	-- 编号(前两位届次, '00' 为校学位委员会)
	xwhmc nvarchar(100) NULL,
	zxxm nvarchar(50) NULL,				-- 主席
	fzxxm1 nvarchar(50) NULL,			-- 副主席
	fzxxm2 nvarchar(50) NULL,
	fzxxm3 nvarchar(50) NULL,
	msxm1 nvarchar(50) NULL,				-- 秘书
	msxm1dh nvarchar(50) NULL,
	msxm2 nvarchar(50) NULL,
	msxm2dh nvarchar(50) NULL,
	bz nvarchar(500) NULL,
	zcry nvarchar(500) NULL,				-- 组成人员
	qsnf nvarchar(10) NULL,				-- 起始年份
	jznf nvarchar(10) NULL,				-- 截止年份
	zrs int NULL,						-- 总人数
	qybz char(1) NULL					-- 启用标志
)
