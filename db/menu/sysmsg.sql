-- sysmsg 部分的菜单: 系统管理(19)下的代码维护、模块管理、模块组管理
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1962', N'代码维护', 'SysMsg/dmwh_main.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1962')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1963', N'模块管理', 'SysMsg/modulelist.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1963')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1964', N'模块组管理', 'SysMsg/moduleGroupManage.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1964')
GO
