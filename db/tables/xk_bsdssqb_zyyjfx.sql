-- 博导主要研究方向(一导师一行)
CREATE TABLE xk_bsdssqb_zyyjfx (
	userid nvarchar(20) NOT NULL PRIMARY KEY,
	yjfx ntext NULL,
	wcjjxm nvarchar(500) NULL
)
