-- 重点学科年度计划与总结(zdxkjbxx_ndjhzjwhdbd 以 insert ... select 按此列序写入, id 之后 5 列)
CREATE TABLE zdxk_ndjhzj (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xkdm nvarchar(20) NULL,		-- 重点学科(xk_xkxx.id)
	nd nvarchar(10) NULL,		-- 年度
	gzjh nvarchar(200) NULL,	-- 工作计划(附件名)
	gzzj nvarchar(200) NULL,	-- 工作总结(附件名)
	bz nvarchar(500) NULL		-- 备注
)
