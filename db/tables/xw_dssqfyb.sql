-- 导师申请费用表(博导申请交费); 列顺序即 insert into xw_dssqfyb select ... 的顺序
CREATE TABLE xw_dssqfyb (
	sqnd nvarchar(4) NULL,	-- 申请年度
	sqid nvarchar(50) NULL,	-- 申请人代码
	dszh nvarchar(50) NULL,	-- 转账账号
	je decimal(12,2) NULL,	-- 金额
	bz nvarchar(200) NULL	-- 备注
)
