-- 优秀学位论文申请
CREATE TABLE yxlwsqb (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	xm nvarchar(50) NULL,				-- 姓名
	zymc nvarchar(100) NULL,				-- 专业名称
	yjfx nvarchar(200) NULL,				-- 研究方向
	xwjb nvarchar(50) NULL,				-- 学位级别(学历硕士/学历博士)
	dsxm nvarchar(50) NULL,				-- 导师姓名
	xsmc nvarchar(100) NULL,				-- 院系名称
	lwnr ntext NULL,						-- 论文内容简介
	status char(1) NULL					-- 审核('1' 已审核, '0' 未审核)
)
