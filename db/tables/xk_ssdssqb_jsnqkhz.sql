-- 导师近三年科研情况汇总(一导师一行)
CREATE TABLE xk_ssdssqb_jsnqkhz (
	userid nvarchar(20) NOT NULL PRIMARY KEY,	-- 导师编号
	hgjjj nvarchar(50) NULL,			-- 获国家级奖
	hbsjj nvarchar(50) NULL,			-- 获部省级奖
	fblw nvarchar(50) NULL,				-- 发表论文
	cbzz nvarchar(50) NULL,				-- 出版著作
	cbjc nvarchar(50) NULL,				-- 出版教材
	wcgjxm nvarchar(50) NULL,			-- 完成国家级项目
	wcsbxm nvarchar(50) NULL,			-- 完成省部级项目
	jfdk decimal(12,2) NULL,			-- 经费到款
	cdgjxm nvarchar(50) NULL,			-- 承担国家级项目
	cdsbxm nvarchar(50) NULL,			-- 承担省部级项目
	xyjf decimal(12,2) NULL				-- 现有经费
)
