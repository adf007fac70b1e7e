insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1671', N'助学贷款须知', 'StudentLoan/zxdkInfo.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1671')
GO
