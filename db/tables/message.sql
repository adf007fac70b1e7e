-- 站内短消息: fw '1' 发给全体用户, '2' 发给指定用户(message_jsr)
CREATE TABLE message (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	bt nvarchar(200) NULL,		-- 标题
	nr ntext NULL,				-- 内容
	fssj datetime NULL,			-- 发送时间
	fsr varchar(50) NULL,		-- 发送人(sys_user.userid 或 xj.xh)
	lb char(1) NULL,			-- 类别
	scbz char(1) NULL,			-- 删除标志
	fw char(1) NULL				-- 范围
)
