-- 学生社团成员(按列序插入: stid, xh, hnzw, lxdh)
CREATE TABLE xg_xsstglb_mx (
	stid int NOT NULL,			-- 社团(xg_xsstglb.id)
	xh nvarchar(20) NOT NULL,		-- 学号
	hnzw nvarchar(50) NULL,			-- 社团内职务
	lxdh nvarchar(50) NULL			-- 联系电话
)
