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
