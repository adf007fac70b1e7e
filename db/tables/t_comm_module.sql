-- 菜单模块: modulecode 两位为一级(levelid 1), 四位为二级(levelid 2, toplevelid 为一级代码); target 为页面
create table t_comm_module (
	modulecode varchar(20) not null primary key,
	moduledesc nvarchar(200) null,
	[filename] varchar(100) null,
	imagename varchar(100) null,
	target varchar(200) null,
	levelid varchar(2) null,
	toplevelid varchar(20) null,
	visible char(1) null default '1',
	state char(1) null default '0'
)
