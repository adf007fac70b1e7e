-- admissions 部分的菜单: 招生管理(10)下的初试成绩上传、博士初试成绩上传、统考初试成绩上传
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
