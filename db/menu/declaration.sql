insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18d1', N'博导申请外审单位结算', 'DeclarationPages/bdsqwsmd_dw.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18d1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18d2', N'博士生指导教师申请表', 'DeclarationPages/bsdssqb1.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18d2')
GO
