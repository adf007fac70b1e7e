-- 用户组
create table t_comm_usergroup (
	groupcode varchar(20) not null primary key,
	groupdesc nvarchar(50) null
)
