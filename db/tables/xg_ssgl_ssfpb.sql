-- 学生宿舍分配
CREATE TABLE xg_ssgl_ssfpb (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ssid int NULL,				-- 宿舍(xg_ssgl_ssxx.id)
	xh nvarchar(20) NULL,			-- 学号
	ksrq datetime NULL,			-- 开始日期
	jzrq datetime NULL			-- 截止日期
)
