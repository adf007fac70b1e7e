-- 学生创业团队成员(按列序插入: tdid, xh, hnzw, lxdh)
CREATE TABLE xg_xscyglb_mx (
	tdid int NOT NULL,			-- 团队(xg_xscyglb.id)
	xh nvarchar(20) NOT NULL,		-- 学号
	hnzw nvarchar(50) NULL,			-- 团队内职务
	lxdh nvarchar(50) NULL			-- 联系电话
)
