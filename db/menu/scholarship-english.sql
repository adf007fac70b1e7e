-- 菜单: 奖助管理(16)下的奖学金类别代码维护、院系奖学金管理、专项奖学金管理、助研津贴审核、普通奖学金分配设置、院系奖学金分配设置、专项奖学金分配标准、专项奖学金院系分配、奖学金申报录入、普通奖学金分配、普通奖学金查询、其它奖学金查询、奖学金申报审核、基础生活津贴; 学位管理(14)下的校区代码维护、校内单位维护、教学楼维护、监考人员维护、学位英语考期维护、学位英语题型设置、学位英语证书编排与打印、学位英语成绩查询、学位英语成绩录入; 招生管理(10)下的硕士初试成绩查询、数据导入字段对照、专业学位新生导入、全日制专业学位新生导入、入学考试成绩导入、学历硕士新生导入、学历博士新生导入、同等学力硕士导入、同等学力博士导入、硕士入学英语成绩导入
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1640', N'奖学金类别代码维护', 'Scholarship/ScholarshipCategoryPage.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1640')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1480', N'校区代码维护', 'DegreeEnglish/CampusCodePage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1480')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1481', N'校内单位维护', 'DegreeEnglish/CampusUnitMaintenance.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1481')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1482', N'教学楼维护', 'DegreeEnglish/TeachingBuildingMaintenance.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1482')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1483', N'监考人员维护', 'DegreeEnglish/InvigilatorMaintenance.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1483')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1484', N'学位英语考期维护', 'DegreeEnglish/ExamPeriodPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1484')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1485', N'学位英语题型设置', 'DegreeEnglish/QuestionTypeSettingsPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1485')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1641', N'院系奖学金管理', 'Scholarship/FacultyScholarshipList.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1641')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1642', N'专项奖学金管理', 'Scholarship/ScholarshipListPage.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1642')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1643', N'助研津贴审核', 'Scholarship/ScholarshipAuditPage.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1643')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1486', N'学位英语证书编排与打印', 'DegreeEnglish/AdmissionTicketPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1486')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1487', N'学位英语成绩查询', 'DegreeEnglish/DegreeEnglishScoreQueryPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1487')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1644', N'普通奖学金分配设置', 'Scholarship/AllocationStandardSettings.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1644')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1645', N'院系奖学金分配设置', 'Scholarship/AwardAllocationSettings.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1645')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1646', N'专项奖学金分配标准', 'Scholarship/zxjxjyxfp.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1646')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1647', N'专项奖学金院系分配', 'Scholarship/zxjxjsblr.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1647')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1648', N'奖学金申报录入', 'Scholarship/ScholarshipAwardListPage.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1648')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1649', N'普通奖学金分配', 'Scholarship/GeneralScholarshipAllocation.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1649')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('164a', N'普通奖学金查询', 'Scholarship/GeneralScholarshipSearch.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '164a')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('164b', N'其它奖学金查询', 'Scholarship/OtherScholarshipSearch.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '164b')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('164c', N'奖学金申报审核', 'Scholarship/ScholarshipReview.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '164c')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('164d', N'基础生活津贴', 'Scholarship/jcshjt.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '164d')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1080', N'硕士初试成绩查询', 'Admissions2/cjSearch.aspx?lb=sscs', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1080')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1488', N'学位英语成绩录入', 'DegreeEnglish/ScoreEntryPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1488')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1081', N'数据导入字段对照', 'Admissions2/DataImportManagePage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1081')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1082', N'专业学位新生导入', 'Admissions2/dataimpzyxws.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1082')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1083', N'全日制专业学位新生导入', 'Admissions2/dataimpzyxws_qrz.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1083')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1084', N'入学考试成绩导入', 'Admissions2/dataimpcscj.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1084')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1085', N'学历硕士新生导入', 'Admissions2/dataimpxlss.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1085')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1086', N'学历博士新生导入', 'Admissions2/dataimpxlbs.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1086')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1087', N'同等学力硕士导入', 'Admissions2/TdxlssDataImportPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1087')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1088', N'同等学力博士导入', 'Admissions2/UploadImportPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1088')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1089', N'硕士入学英语成绩导入', 'Admissions2/ScoreImportPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1089')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1090', N'照片批量上传', 'Admissions2/zpplsc.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1090')
GO
