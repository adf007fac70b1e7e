-- 站内短消息发送权限(按用户类别 lb)
CREATE TABLE message_qx (
	lb varchar(10) NOT NULL PRIMARY KEY,	-- 用户类别
	def_user varchar(200) NULL,			-- 缺省收信人
	byxxs char(1) NULL,					-- 可发本院系学生
	byxjs char(1) NULL,					-- 可发本院系教工
	qtyxxs char(1) NULL,				-- 可发其他院系学生
	qtyxjs char(1) NULL,				-- 可发其他院系教工
	nj varchar(10) NULL
)
