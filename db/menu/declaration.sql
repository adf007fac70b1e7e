insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18d1', N'博导申请外审单位结算', 'DeclarationPages/bdsqwsmd_dw.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18d1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18d2', N'博士生指导教师申请表', 'DeclarationPages/bsdssqb1.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18d2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18d3', N'博导申请表列表', 'DeclarationPages/bsdssqblist.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18d3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18d4', N'博导申请分委员会表决', 'DeclarationPages/BsdssqbFwhsh.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18d4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18d5', N'博导申请学位办审查', 'DeclarationPages/bsdssgl_bsdssqbxwhsc.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18d5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18d6', N'博导申请专家组表决', 'DeclarationPages/bsdssqbzjzsh.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18d6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18d7', N'博导申请学位委员会表决', 'DeclarationPages/bsdssgl_bsdssqbyjsysh.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18d7')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18d8', N'博导申请批准', 'DeclarationPages/bsdssqbsh.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18d8')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18d9', N'博导申请汇总', 'DeclarationPages/BsdssqbHz.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18d9')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18da', N'博导申请汇总(分委员会)', 'DeclarationPages/BsdssqbHz_yx.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18da')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18db', N'博导申请校学位委员会表决汇总', 'DeclarationPages/bdsq_hzbjp_xwh.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18db')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18dc', N'博导申请专家组表决汇总', 'DeclarationPages/bdsq_hzbjp_zj.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18dc')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18dd', N'博导申请学位委员会表决票', 'DeclarationPages/bdsqxwbjp.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18dd')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18de', N'博导申请专家组表决票', 'DeclarationPages/zjzbjpPint.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18de')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18df', N'博导申请外审名单', 'DeclarationPages/bssqwsmdPrint.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18df')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18dg', N'博导外审汇款清单', 'DeclarationPages/WorkUnitRefundPage.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18dg')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18dh', N'导师基本信息录入', 'DeclarationPages/SupervisorInfoPage.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18dh')
GO
