-- 学生发表论文
CREATE TABLE xw_lwcg (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL,	-- 学号(xj.xh)
	lwmc nvarchar(200) NULL,	-- 论文名称
	kwm nvarchar(200) NULL,	-- 刊物名
	kwjh nvarchar(50) NULL,	-- 刊物卷号
	fbnh nvarchar(20) NULL,	-- 发表年号
	fbqh nvarchar(20) NULL,	-- 发表期号
	zzpm nvarchar(20) NULL,	-- 作者排名
	ksys nvarchar(20) NULL,	-- 开始页
	jsys nvarchar(20) NULL,	-- 结束页
	fbnb nvarchar(10) NULL,	-- 发表类别(dm_lwfblb.fblbm)
	slqk nvarchar(10) NULL,	-- 收录情况(dm_lwslqk.slqkm)
	fbqk nvarchar(50) NULL,	-- 发表情况
	bz nvarchar(500) NULL,	-- 备注
	zt char(1) NULL	-- 审核状态
)
