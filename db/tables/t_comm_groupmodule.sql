-- 用户组可用的模块
create table t_comm_groupmodule (
	groupcode varchar(20) not null,
	modulecode varchar(20) not null,
	primary key (groupcode, modulecode)
)
