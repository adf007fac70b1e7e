-- 等级成绩录入方式: 分数对应的等级名称
CREATE TABLE cjlrfs (
	lrcj decimal(5,1) NOT NULL PRIMARY KEY,	-- 录入成绩
	mc nvarchar(20) NULL					-- 等级(优秀/良好 ...)
)
