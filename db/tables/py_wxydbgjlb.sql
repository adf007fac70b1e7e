-- 文献阅读报告记录表
CREATE TABLE py_wxydbgjlb (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	yjkt nvarchar(200) NULL,	-- 研究课题
	bgcs nvarchar(20) NULL,		-- 报告次数
	wxydqk ntext NULL,			-- 文献阅读情况
	wwwxydml ntext NULL,		-- 外文文献阅读目录
	pdcj nvarchar(20) NULL,		-- 评定成绩
	dsyj nvarchar(1000) NULL,	-- 导师意见
	yxyj nvarchar(1000) NULL,	-- 院系意见
	status char(1) NULL			-- 审核状态 '1' 已审
)
