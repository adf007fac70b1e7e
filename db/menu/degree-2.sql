insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1461', N'高校教师在职硕士学位上报', 'Degree/xwsb_gxjszzjs.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1461')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1462', N'优秀硕士学位论文审核', 'Degree/yxxwlw_ss.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1462')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1463', N'优秀博士学位论文审核', 'Degree/yxxwlw_bs.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1463')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1464', N'分委员会讨论材料统计', 'Degree/fwhcltj.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1464')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1465', N'学生论文库管理', 'Degree/xslwkgl.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1465')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1466', N'汇总表决票打印', 'Degree/hzgjpPrint.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1466')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1468', N'学位授予决定书打印', 'Degree/xw_syjdsprint.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1468')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1469', N'专业学位论文审核', 'Degree/fxlsxwsh.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1469')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1470', N'学位委员会讨论结果', 'Degree/xwwyhglxwtljkb.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1470')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1471', N'专业表决票打印', 'Degree/zybjpprint.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1471')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1472', N'学位上报信息', 'Degree/xwsbinfolist.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1472')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1473', N'分委员会讨论结果查询', 'Degree/fwhtlclcx.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1473')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1474', N'分委员会讨论学生清单', 'Degree/fwhtlxxxg.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1474')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1475', N'校学位委员会讨论学位简况表', 'Degree/fwhtlxwjkhzb.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1475')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1476', N'校学位委员会讨论结果查询', 'Degree/xwhtljgSearch.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1476')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1477', N'专业学位答辩讨论结果审核', 'Degree/zyxws_dbtljgsh.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1477')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1478', N'分委员会讨论信息录入', 'Degree/fwhlrxx.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1478')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1479', N'学位证书打印', 'Degree/xwzinfoprint.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1479')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1460', N'同等学力硕士学位上报', 'Degree/xwsb_tdxl.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1460')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1459', N'专业学位上报', 'Degree/xwsb_zyxw.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1459')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1458', N'学位授予统计(学科门类)', 'Degree/xwsytotal_ml.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1458')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1457', N'学位授予统计(专业)', 'Degree/xwsytotal_zy.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1457')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1456', N'学位授予统计(专业学位领域)', 'Degree/xwsytotal_ly.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1456')
GO
