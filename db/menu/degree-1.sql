-- 菜单: 学位管理(14)下 1401 起
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1401', N'学历生论文答辩审核', 'Degree/ThesisAuditPage2.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1401')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1402', N'专业学位论文答辩审核', 'Degree/ThesisAuditPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1402')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1403', N'学生科技成果查询', 'Degree/StudentTechQuery.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1403')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1404', N'学生答辩申请查询', 'Degree/DefenseApplicationQuery.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1404')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1405', N'学位评定委员会', 'Degree/DegreeCommitteeInfo.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1405')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1406', N'发表文章清单', 'Degree/PublishedArticleList.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1406')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1407', N'学历生答辩讨论结果审核', 'Degree/DefenseResultsPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1407')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1408', N'同等学力答辩讨论结果审核', 'Degree/ThesisDefenseResultReview.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1408')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1409', N'答辩申请信息维护', 'Degree/Edit_lwdbxx.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1409')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1410', N'学位讨论汇总表', 'Degree/ReviewSummaryPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1410')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1411', N'研究生答辩审核', 'Degree/GraduateDefensePage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1411')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1412', N'学历硕士学位上报', 'Degree/DegreeReportPage2.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1412')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1413', N'分委员会讨论学位申报表', 'Degree/DegreeDeclarationPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1413')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1414', N'同等学力开题报告审核', 'Degree/ProposalReviewPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1414')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1415', N'同等学力开题报告审核(评阅意见)', 'Degree/ProposalReviewExtendedPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1415')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1416', N'同等学力论文题目审核', 'Degree/ProposalReviewPage2.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1416')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1417', N'毕业答辩结果查询', 'Degree/DefenseResultPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1417')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1418', N'分委会讨论名单生成', 'Degree/SubcommitteeDiscussionListPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1418')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1419', N'分委会讨论结果', 'Degree/SubcommitteeReviewPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1419')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1420', N'校学位委员会表决', 'Degree/DegreeCommitteeVotePage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1420')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1421', N'博士学位授予公示名单', 'Degree/DoctoralDegreeAnnouncement.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1421')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1422', N'学位证书名单', 'Degree/DegreeRosterPrint.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1422')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1423', N'开题报告查询修改', 'Degree/ProposalReviewQueryPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1423')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1424', N'硕士学位授予公示名单', 'Degree/DegreeAwardList.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1424')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1425', N'学历博士学位上报', 'Degree/DegreeReportPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1425')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1426', N'学位证号删除', 'Degree/byzInfoListDel.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1426')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1427', N'学位证号编排', 'Degree/byzInfoList.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1427')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1489', N'学生科技成果列表', 'Degree/StudentTechQueryList.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1489')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1490', N'学位证号重排', 'Degree/byzInfoListcp.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1490')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('14x1', N'同等学力人员申请审核', 'Degree/EquivalentDegreeApplicationReview.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '14x1')
GO
