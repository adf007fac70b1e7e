-- 操作日志(ssActLogAdd 写入)
create table ssactlog (
	logid int identity(1,1) not null primary key,
	empname nvarchar(50) null,
	action nvarchar(200) null,
	logtable varchar(20) null,
	logtarget nvarchar(200) null,
	ip varchar(50) null,
	loginid varchar(50) null,
	ldate datetime null default getdate()
)
