-- 博士生答辩申请的代表作品(3-5 篇发表论文)
CREATE TABLE xw_bslwdbzp (
	xh nvarchar(20) NOT NULL,	-- 学号(xj.xh)
	lwid int NOT NULL	-- 发表论文(xw_lwcg.id)
)
