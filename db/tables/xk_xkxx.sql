-- 重点学科基本信息(zdxkjbxx_edit 以 insert ... select 按此列序写入, id 之后 14 列)
CREATE TABLE xk_xkxx (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xkmc nvarchar(100) NULL,	-- 学科名称
	xkdm nvarchar(20) NULL,		-- 学科代码
	Xgyjxkmc nvarchar(100) NULL,	-- 相关一级学科名称
	yxsh nvarchar(10) NULL,		-- 院系(py_xs.xsbh)
	xklb nvarchar(10) NULL,		-- 学科类别(dm_xklb.dm)
	pc nvarchar(50) NULL,		-- 批次
	fwh nvarchar(50) NULL,		-- 发文号
	jszq nvarchar(50) NULL,		-- 建设周期
	xkfzr nvarchar(50) NULL,	-- 学科负责人
	yjfx nvarchar(500) NULL,	-- 研究方向
	khysqk nvarchar(500) NULL,	-- 考核验收情况
	sqs nvarchar(200) NULL,		-- 申请书(附件名)
	zqjcbg nvarchar(200) NULL,	-- 中期检查报告(附件名)
	qmjcbg nvarchar(200) NULL	-- 期满检查报告(附件名)
)
