-- 重点学科经费(zdxkjbxx_xkjf_edit 以 insert ... select 按此列序写入, id 之后 7 列)
CREATE TABLE xk_xkxx_xkjf (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xkdm nvarchar(20) NULL,		-- 重点学科(xk_xkxx.id)
	dwjf nvarchar(50) NULL,		-- 到位经费
	bkrq datetime NULL,		-- 拨款日期
	jfly nvarchar(100) NULL,	-- 经费来源
	nd nvarchar(10) NULL,		-- 年度
	jbr nvarchar(50) NULL,		-- 经办人
	bz nvarchar(500) NULL		-- 备注
)
