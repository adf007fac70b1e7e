-- 进修生已转记录(进修生信息转入在校生记录后写入)
CREATE TABLE xj_jxs_zy (
	jxsxh nvarchar(20) NULL,			-- 进修生学号(xj.xh)
	zxsxh nvarchar(20) NULL				-- 转入的在校生学号(xj.xh)
)
