-- 工作量: 课程系数(一行)
CREATE TABLE py_gzl_kcxsbzb (
	bskcxs decimal(6,2) NULL,	-- 博士课程系数
	sskcxs decimal(6,2) NULL,	-- 硕士课程系数
	zyxwkcxs decimal(6,2) NULL,	-- 专业学位课程系数
	kcjqxs1 decimal(6,2) NULL,	-- 一般加权系数
	kcjqxs2 decimal(6,2) NULL	-- 新开课加权系数
)
