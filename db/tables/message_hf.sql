-- 短消息的回复
CREATE TABLE message_hf (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	msgid int NULL,				-- 消息(message.id)
	bt nvarchar(200) NULL,		-- 标题
	nr ntext NULL,				-- 内容
	hfr varchar(50) NULL,		-- 回复人
	hfsj datetime NULL,			-- 回复时间
	fsr varchar(50) NULL		-- 原消息的发送人
)
