-- 导师发表论文情况
CREATE TABLE xk_ssdssqb_fblwqk (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,			-- 导师编号
	lwtm nvarchar(200) NULL,			-- 论文题目
	kwmc nvarchar(200) NULL,			-- 刊物名称
	gnw char(1) NULL,					-- 0 国内, 1 国外
	ei char(1) NULL,					-- 收录: EI, SCI, ISTP
	sci char(1) NULL,
	istp char(1) NULL,
	jq nvarchar(50) NULL,				-- 卷期
	pm nvarchar(20) NULL,				-- 排名
	field1 nvarchar(200) NULL,			-- 作者
	field2 nvarchar(200) NULL
)
