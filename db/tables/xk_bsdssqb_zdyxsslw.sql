-- 博导指导优秀硕士论文情况
CREATE TABLE xk_bsdssqb_zdyxsslw (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(50) NULL,			-- 申请人代码
	yjsxm nvarchar(50) NULL,			-- 研究生姓名
	lwtm nvarchar(200) NULL,			-- 论文题目
	dwkwsj nvarchar(200) NULL,			-- 登载刊物及时间
	shpj nvarchar(500) NULL,			-- 社会评价
	field1 nvarchar(200) NULL,
	field2 nvarchar(200) NULL
)
