insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1181', N'助学贷款学生', 'StudentRecords/StudentLoanPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1181')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1182', N'导师任务通知书', 'StudentRecords/SupervisorTaskNotice.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1182')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1183', N'学生处分', 'StudentRecords/student_cfxx.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1183')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1184', N'学历生名单打印', 'StudentRecords/StudentRosterPrint.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1184')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1185', N'进修生查询', 'StudentRecords/VisitingStudentQueryPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1185')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1186', N'进修生管理', 'StudentRecords/ptslist.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1186')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1187', N'信息录入字段控制', 'StudentRecords/RegistrationFieldControl.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1187')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1188', N'专业学位统考成绩', 'StudentRecords/ExamScoreListPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1188')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1189', N'同等学力统考成绩', 'StudentRecords/StudentTestScoreList.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1189')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118a', N'导师变更', 'StudentRecords/changeds.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118a')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118b', N'学生学籍卡打印', 'StudentRecords/StudentInfoListPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118b')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118c', N'政治面貌修改', 'StudentRecords/PoliticalStatusPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118c')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118d', N'档案报送管理', 'StudentRecords/dabsgl.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118d')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118e', N'档案登记管理', 'StudentRecords/DadjGl.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118e')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118f', N'欠费信息统计', 'StudentRecords/qfxxtj.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118f')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118g', N'贷款信息统计', 'StudentRecords/dkxxtj.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118g')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118h', N'缴费明细查询', 'StudentRecords/jfmxSearch.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118h')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118i', N'同等学力人员名单', 'StudentRecords/StudentListPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118i')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118j', N'专业学位研究生名单', 'StudentRecords/StudentList.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118j')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118k', N'毕业证信息', 'StudentRecords/byzInfoList.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118k')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118l', N'学费分配设置', 'StudentRecords/FundAllocationPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118l')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118m', N'学费分配情况查询', 'StudentRecords/jffpqkSearch.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118m')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118n', N'学籍异动信息查询', 'StudentRecords/StatusChangeReport.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118n')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118o', N'学生违纪处分统计', 'StudentRecords/StudentDisciplineStatistics.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118o')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118p', N'学生异动情况统计', 'StudentRecords/StatusChangeSummary.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118p')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118q', N'奖惩合计统计', 'StudentRecords/PunishmentStatistics.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118q')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118r', N'专业学位研究生注册审核', 'StudentRecords/MajorRegAudit.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118r')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118s', N'学历生注册审核', 'StudentRecords/StudentRegAuditList.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118s')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118t', N'进修生信息转入', 'StudentRecords/VisitingStudentPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118t')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118u', N'安排专业学位研究生导师', 'StudentRecords/apzyxwsds.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118u')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118v', N'安排学历研究生导师', 'StudentRecords/apzyxwsds_xls.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118v')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118w', N'学生欠费信息导入', 'StudentRecords/StudentArrearsImportPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118w')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118x', N'学生交费信息导入', 'StudentRecords/StudentFeeImportPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118x')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118y', N'学历生注册名单导出', 'StudentRecords/StudentExportXlsPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118y')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('118z', N'专业学位研究生名单导出', 'StudentRecords/ZyxwsStudentListPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '118z')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11r1', N'博士招生考试科目导入', 'StudentRecords/kskmsc.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11r1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11r2', N'专业学位研究生信息统计', 'Pelvaro/StudentRecords/StudentSummaryPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11r2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11x1', N'专业学位研究生交费登记', 'StudentRecords/FeePaymentPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11x1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11x2', N'专业学位研究生学号编排', 'StudentRecords/StudentIdAssignPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11x2')
GO
