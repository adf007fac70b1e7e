-- 学位(分)委员会; 列顺序即 insert into xk_xwh select ... 的顺序
CREATE TABLE xk_xwh (
	xwhbh varchar(10) NOT NULL PRIMARY KEY,	-- 编号(前两位届次, '00' 为校学位委员会)
	xwhmc varchar(100) NULL,
	zxxm varchar(50) NULL,				-- 主席
	fzxxm1 varchar(50) NULL,			-- 副主席
	fzxxm2 varchar(50) NULL,
	fzxxm3 varchar(50) NULL,
	msxm1 varchar(50) NULL,				-- 秘书
	msxm1dh varchar(50) NULL,
	msxm2 varchar(50) NULL,
	msxm2dh varchar(50) NULL,
	bz varchar(500) NULL,
	zcry varchar(500) NULL,				-- 组成人员
	qsnf varchar(10) NULL,				-- 起始年份
	jznf varchar(10) NULL,				-- 截止年份
	zrs int NULL,						-- 总人数
	qybz char(1) NULL					-- 启用标志
)
