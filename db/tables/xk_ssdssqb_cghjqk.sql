-- 导师成果获奖情况
CREATE TABLE xk_ssdssqb_cghjqk (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,			-- 导师编号
	cgmc nvarchar(200) NULL,			-- 成果名称
	bjbm char(1) NULL,					-- 级别: 1 国家, 2 省部, 3 其它
	dj nvarchar(10) NULL,				-- 等级(dm_lwhjdc)
	field1 nvarchar(10) NULL,			-- 奖项
	rq datetime NULL,					-- 日期
	zsh nvarchar(50) NULL,				-- 证书号
	pm nvarchar(20) NULL				-- 排名
)
