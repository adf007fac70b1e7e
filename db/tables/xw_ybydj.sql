-- 应毕业生登记(申请毕业的学生)
CREATE TABLE xw_ybydj (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	djrq datetime NULL	-- 登记日期
)
