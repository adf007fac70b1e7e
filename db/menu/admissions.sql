-- 菜单: 招生管理(10)下的初试成绩上传、博士初试成绩上传、统考初试成绩上传
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10a1', N'初试成绩上传', 'Admissions/ScoreUploadPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10a1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10a2', N'博士初试成绩上传', 'Admissions/ScoreUploadBsPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10a2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10a3', N'统考初试成绩上传', 'Admissions/ScoreUploadXtPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10a3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10a4', N'入学考试初试成绩查询', 'Admissions/AdmissionExamScoreQuery.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10a4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10a5', N'初试成绩查询', 'Admissions/ExamNoScoreQueryPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10a5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10a6', N'初试成绩查询(含科目名称)', 'Admissions/ExamNoScoreQueryExtPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10a6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10a7', N'博士初试成绩查询', 'Admissions/TicketScoreQueryPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10a7')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10a8', N'博士初试成绩查询(证件号码)', 'Admissions/TicketNameScoreQueryPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10a8')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10a9', N'考生成绩查询', 'Admissions/ScoreQueryPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10a9')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10c1', N'考生类别成绩查询', 'Admissions/ExtraScoreQueryPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10c1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10c2', N'招生简章管理', 'Admissions/fbzsjzInfoalist.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10c2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10c3', N'教务公告管理', 'Admissions/fbzsksInfolist.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10c3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10c4', N'博士招生报名设置', 'Admissions/EnrollmentSettingsPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10c4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10c5', N'博士招生研究方向', 'Admissions/ResearchDirectionPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10c5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10c6', N'博士报名考试科目', 'Admissions/bsbmkskmwh.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10c6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10c7', N'研究方向考试科目', 'Admissions/ExamSubjectMappingPage.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10c7')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10c8', N'博士网上报名信息', 'Admissions/DoctoralApplicationList.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10c8')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10c9', N'资格审查表', 'Admissions/sczgscbInfo.aspx', '2', '10', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '10c9')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('19c1', N'调查类别', 'dcpg/dclblist.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '19c1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('19c2', N'调查管理', 'dcpg/dcpglist.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '19c2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('19c3', N'参加调查', 'dcpg/joindcpg.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '19c3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('19c4', N'调查结果分析', 'dcpg/SurveyAnalysis.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '19c4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12c1', N'课程评教管理', 'dcpg/dcpglist1.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12c1')
GO
