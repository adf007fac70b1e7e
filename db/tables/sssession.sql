-- 系统戳记表: 每个 session 一行, ssCloseSession 在 session 结束时记下关闭时间
create table sssession (
	sessionid varchar(100) not null primary key,
	loginid varchar(50) null,
	opentime datetime null default getdate(),
	closetime datetime null
)
