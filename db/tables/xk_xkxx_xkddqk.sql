-- 重点学科学科队伍情况(zdxkjbxx_xkddqk_edit 以 insert ... select 按此列序写入, id 之后 15 列)
CREATE TABLE xk_xkxx_xkddqk (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xm nvarchar(50) NULL,		-- 姓名
	csny datetime NULL,		-- 出生年月
	xlxw nvarchar(50) NULL,		-- 学历、学位
	xkdm nvarchar(20) NULL,		-- 重点学科(xk_xkxx.id)
	zc nvarchar(50) NULL,		-- 职称
	yjfx nvarchar(200) NULL,	-- 研究方向
	lxdh nvarchar(50) NULL,		-- 联系电话
	email nvarchar(100) NULL,	-- Email
	ys nvarchar(10) NULL,		-- 院士
	bd nvarchar(10) NULL,		-- 博导
	sd nvarchar(10) NULL,		-- 硕导
	xkfzr nvarchar(10) NULL,	-- 学科负责人
	fxfzr nvarchar(10) NULL,	-- 方向负责人
	xkzjz nvarchar(10) NULL,	-- 学科专家组
	bz nvarchar(500) NULL		-- 备注
)
