-- 系统用户: status '1' 为禁用; ssyx 为所属院系(空为全校)
create table sys_user (
	userid varchar(50) not null primary key,
	username nvarchar(50) null,
	passwd varchar(50) null,
	ssyx varchar(20) null,
	role varchar(20) null,
	status char(1) null default '0'
)
