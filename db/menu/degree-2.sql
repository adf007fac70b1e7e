insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1461', N'高校教师在职硕士学位上报', 'Degree/xwsb_gxjszzjs.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1461')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1462', N'优秀硕士学位论文审核', 'Degree/yxxwlw_ss.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1462')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1463', N'优秀博士学位论文审核', 'Degree/yxxwlw_bs.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1463')
GO
