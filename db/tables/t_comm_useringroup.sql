-- 用户所在组
create table t_comm_useringroup (
	userid varchar(50) not null,
	groupcode varchar(20) not null,
	primary key (userid, groupcode)
)
