insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12v1', N'本院系学生选外院课程统计', 'Scheduling/wyxktj.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12v1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12v2', N'外院系学生选本院课程统计', 'Scheduling/wyxbyxktj.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12v2')
GO
