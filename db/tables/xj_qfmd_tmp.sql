-- 欠费名单导入(按列序插入: xh)
CREATE TABLE xj_qfmd_tmp (
	xh nvarchar(20) NULL		-- 学号
)
