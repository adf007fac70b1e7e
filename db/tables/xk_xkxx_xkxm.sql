-- 重点学科项目(zdxkjbxx_xkxm_edit 以 insert ... select 按此列序写入, id 之后 16 列)
CREATE TABLE xk_xkxx_xkxm (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xkdm nvarchar(20) NULL,		-- 重点学科(xk_xkxx.id)
	xmpzh nvarchar(50) NULL,	-- 项目批准号
	xmmc nvarchar(200) NULL,	-- 项目名称
	xmfzr nvarchar(50) NULL,	-- 项目负责人
	fzrszdw nvarchar(100) NULL,	-- 负责人所在单位
	qsn nvarchar(10) NULL,		-- 起始年
	qsy nvarchar(10) NULL,		-- 起始月
	zzn nvarchar(10) NULL,		-- 终止年
	zzy nvarchar(10) NULL,		-- 终止月
	xmzjf decimal(18,2) NULL,	-- 项目总经费
	sfjt nvarchar(10) NULL,		-- 是否结题(1:是, 0:否)
	jtn nvarchar(10) NULL,		-- 结题年
	jty nvarchar(10) NULL,		-- 结题月
	xmdkqk nvarchar(500) NULL,	-- 项目到款情况
	xmzcy nvarchar(500) NULL,	-- 项目组成人员
	bz nvarchar(500) NULL		-- 备注
)
