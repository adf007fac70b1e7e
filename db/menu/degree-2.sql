insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1461', N'高校教师在职硕士学位上报', 'Degree/xwsb_gxjszzjs.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1461')
GO
