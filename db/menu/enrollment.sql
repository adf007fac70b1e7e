-- enrollment 部分的菜单: 师资管理(18)下的导师科研信息
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18e1', N'导师科研信息', 'Enrollment/dskyInfo/dsInfo.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18e1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18e2', N'导师信息维护', 'Enrollment/yjsdsxxwh.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18e2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18e3', N'导师信息查询', 'Enrollment/yjsdsxxSearch.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18e3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18e4', N'导师在职维护', 'Enrollment/GraduateTutorMaintenance.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18e4')
GO
