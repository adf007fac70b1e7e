-- 短消息的接收人
CREATE TABLE message_jsr (
	msgid int NOT NULL,			-- 消息(message.id)
	jsr varchar(50) NULL,	-- 接收人
	ckbz char(1) NULL,			-- 查看标志: '1' 已看
	cksj datetime NULL			-- 查看时间
)
