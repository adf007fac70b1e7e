-- 导师发表论文刊物类型代码(国内/国外)
CREATE TABLE dm_dsfblwqklx (
	dm nvarchar(10) NOT NULL PRIMARY KEY,	-- 代码
	dmmc nvarchar(50) NULL	-- 名称
)
