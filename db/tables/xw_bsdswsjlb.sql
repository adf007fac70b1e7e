-- 博士导师申请送外审记录; ReportingUnitAssignmentPage inserts (sqnd, sqid, wsdwdm) without a column list
CREATE TABLE xw_bsdswsjlb (
	sqnd nvarchar(10) NULL,	-- 申请年度
	sqid nvarchar(50) NULL,	-- 申请人(xk_bsdssqb_jbxx.userid)
	wsdwdm nvarchar(20) NULL	-- 外审单位代码
)
