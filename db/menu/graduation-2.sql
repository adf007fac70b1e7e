-- 菜单: 毕业管理(15)下 1550 起
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1550', N'研究生综合考核', 'Graduation/yjszhkhlist.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1550')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1551', N'就业信息登记', 'Graduation2/EmploymentList.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1551')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1552', N'就业信息导出', 'Graduation2/EmploymentExport.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1552')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1553', N'拟毕业名单确定', 'Graduation2/nbymdqd.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1553')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1554', N'拟毕业生添加', 'Graduation2/pqzssc_add.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1554')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1555', N'拟毕业名单维护', 'Graduation2/pqzgsc.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1555')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1556', N'协议书号编排', 'Graduation2/xyshbp.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1556')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1557', N'派遣资格库上报', 'Graduation2/pqzgksb.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1557')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1558', N'论文评审清单', 'Graduation/ThesisReviewRequestPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1558')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1559', N'毕业答辩结果查询', 'Graduation/bydbjgcx.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1559')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1560', N'学历硕士毕业生名单', 'Graduation/xlssbysmd.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1560')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1561', N'同等学力毕业生名单', 'Graduation/tdxlbysmd.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1561')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1562', N'盲审论文送审单位', 'Graduation/ThesisUnitPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1562')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1563', N'毕业证号编排', 'Graduation/byzInfoList.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1563')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1564', N'毕业证号删除', 'Graduation/byzInfoListDel.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1564')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1565', N'毕业证号重排', 'Graduation/byzInfoListcp.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1565')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1566', N'同等学力答辩申请审核', 'Graduation/tdxlsdbsh.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1566')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1567', N'专业学位答辩申请审核', 'Graduation/zyxwdbsh.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1567')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1568', N'论文二次送审登记', 'Graduation/bydbecssdj.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1568')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1569', N'同等学力生学位论文摘要', 'Graduation/tdxlslwzysc.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1569')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1570', N'学历生论文答辩信息', 'Graduation/xls_lwdbxx.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1570')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1571', N'同等学力论文答辩信息', 'Graduation/tdxls_lwdbxx.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1571')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1573', N'盲审论文成绩录入', 'Graduation/ThesisScorePage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1573')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1572', N'毕业生推荐表', 'Graduation/sxtjblist.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1572')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1574', N'学历生离校通知单打印', 'Graduation/xlslxtzdprint.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1574')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1575', N'毕业证书打印', 'Graduation/byzsprint.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1575')
GO
