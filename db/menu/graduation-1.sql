-- 菜单: 毕业管理(15)下 1501 起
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
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1511', N'学生答辩信息录入', 'Graduation/ThesisInfoEntryPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1511')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1512', N'答辩委员会设置', 'Graduation/DefenseCommitteePage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1512')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1513', N'毕业证书号查询', 'Graduation/GraduationNumberPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1513')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1514', N'学历博士毕业生名单', 'Graduation/DoctoralGraduateListPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1514')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1515', N'博士生论文成果审核', 'Graduation/ThesisAchievementPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1515')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1516', N'学历生答辩申请审核', 'Graduation/ThesisReviewPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1516')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1517', N'在校生转为毕业生', 'Graduation/StudentListPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1517')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1518', N'结业生处理', 'Graduation/GraduationTransferPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1518')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1519', N'学生发表论文审核', 'Graduation/StudentPublicationReview.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1519')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1520', N'学生科研成果审核', 'Graduation/StudentResearchReview.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1520')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1521', N'专业学位联系通知单', 'Graduation/ContactNoticePrintPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1521')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1522', N'学生综合测评录入', 'Graduation/StudentEvaluation.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1522')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1523', N'学生综合测评查询', 'Graduation/StudentEvaluationSearch.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1523')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1524', N'应毕业生查询', 'Graduation/GraduationQuery.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1524')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1525', N'研究生就业信息查询', 'Graduation/EmploymentSearch.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1525')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1526', N'答辩通知发布', 'Graduation/NoticeEditPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1526')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1527', N'论文要求发布', 'Graduation/ArticleEditPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1527')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1528', N'毕业信息发布', 'Graduation/PublishInfoEntryPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1528')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1529', N'硕士学位论文摘要', 'Graduation/ThesisAbstractListPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1529')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1530', N'答辩委员会列表', 'Graduation/CampusUnitListPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1530')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1531', N'毕业证书号名单', 'Graduation/CertificateNoListPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1531')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1532', N'博士学位论文摘要', 'Graduation/DoctoralThesisAbstractPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1532')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1533', N'留学过程信息', 'Graduation/RecordListPage.aspx', '2', '15', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1533')
GO
