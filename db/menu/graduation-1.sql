-- graduation-1 部分的菜单: 毕业管理(15)下 1501 起
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1501', N'盲审学生名单', 'Graduation/BlindReviewListPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1501')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1502', N'盲审结果录入', 'Graduation/BlindReviewEntryPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1502')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1503', N'盲审论文登记', 'Graduation/BlindReviewRegistrationPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1503')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1504', N'盲审抽检', 'Graduation/BlindReviewSamplePage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1504')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1505', N'盲审费用表', 'Graduation/BlindReviewFeePage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1505')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1506', N'盲审单位维护', 'Graduation/ReviewUnitPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1506')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1507', N'外审单位汇费清单', 'Graduation/ReviewFeeListPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1507')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1508', N'盲审情况统计', 'Graduation/BlindReviewStatsPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1508')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1509', N'盲审报送表', 'Graduation/ThesisBlindReviewListPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1509')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1510', N'专业学位论文答辩信息', 'Graduation/ThesisDefenseListPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1510')
GO
