insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12t1', N'英语归档成绩查询', 'Scheduling/englishArchiveMarkQuery.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12t1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12t2', N'教师密码查询', 'Scheduling/jsmmcx.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12t2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12t3', N'教学实践院系审核', 'Scheduling/jxsjshlist.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12t3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12t4', N'教学实践导师审核', 'Scheduling/jxsjshlist_dssh.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12t4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12t5', N'任课教师排课冲突', 'Scheduling/TeacherTimetablePage2.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12t5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12t6', N'任课教师信息', 'Scheduling/StaffEntryPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12t6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12t7', N'导师所带学生信息', 'Scheduling/dssdXsInfor.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12t7')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12t8', N'教师任务书', 'Scheduling/jsrws.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12t8')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12t9', N'培养计划学生(30类)', 'Scheduling/TrainingPlanCategory30Page.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12t9')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12ta', N'培养计划学生(20类)', 'Scheduling/TrainingPlanCategory20Page.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12ta')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12tb', N'培养计划学生(12、13类)', 'Scheduling/TrainingPlanCategory12Page.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12tb')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12tc', N'未提交培养计划查询', 'Scheduling/UntrainingPlanQuery.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12tc')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12td', N'培养计划课程统计', 'Scheduling/TrainingPlanStatisticsPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12td')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12te', N'导师指导学生汇总', 'Scheduling/SupervisorSummaryPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12te')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12tf', N'教师课表分析', 'Scheduling/TeacherTimetableAnalysis.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12tf')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12tg', N'教师课表查询', 'Scheduling/TeacherTimetableQuery.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12tg')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12th', N'教室课表查询', 'Scheduling/TeacherTimetablePage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12th')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12ti', N'开题报告审核(20类)', 'Scheduling/ThesisProposalReviewPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12ti')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12tj', N'教师个人信息', 'Scheduling/TeacherInfoPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12tj')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12tk', N'英语免修管理', 'Scheduling/englishNoStudy.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12tk')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12tl', N'计算机免修管理', 'Scheduling/jsjNoStudy.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12tl')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12tm', N'学位英语免修学分生成', 'Scheduling/englishCreditGen.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12tm')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12tn', N'计算机免修学分生成', 'Scheduling/jsjCreditGen.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12tn')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12to', N'英语四六级报名管理', 'Scheduling/cet46Manage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12to')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12tp', N'学位英语分班设置', 'Scheduling/englishClassSet.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12tp')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12tq', N'学位英语分班名单', 'Scheduling/englisClassList.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12tq')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12tr', N'学位英语成绩导入', 'Scheduling/englishMarkImp.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12tr')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12ts', N'英语档案成绩', 'Scheduling/englistArchiveMarkInput.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12ts')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12tt', N'省学位英语统考报名', 'Scheduling/englishExamReport.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12tt')
GO
