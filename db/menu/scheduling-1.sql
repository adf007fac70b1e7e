insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1211', N'实践审核', 'Scheduling/PracticeAudit.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1211')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1212', N'查询回显', 'Scheduling/QueryEchoPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1212')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1213', N'学术活动记录', 'Scheduling/GradeRecordList.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1213')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1214', N'学术报告打印', 'Scheduling/ReportStatusPrint.aspx?xh=', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1214')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1215', N'学术活动内容审核', 'Scheduling/ActivityContentReview.aspx?rule=system&xh=', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1215')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1216', N'期刊库维护', 'Scheduling/JournalMaintenancePage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1216')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1217', N'期刊信息录入', 'Scheduling/JournalEditPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1217')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1218', N'公共课开课班级', 'Scheduling/OpenClassPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1218')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1219', N'教学实践审核', 'Scheduling/PracticeReportList.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1219')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121a', N'教学实践导师审核', 'Scheduling/PracticeGradingAudit.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121a')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121b', N'教学实践考核', 'Scheduling/PracticeGrading.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121b')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121c', N'课程节次', 'Scheduling/CourseSections.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121c')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121d', N'文献阅读报告审核', 'Scheduling/ProposalReportList.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121d')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121e', N'文献阅读报告导师审核', 'Scheduling/ProposalSupervisorList.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121e')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121f', N'文献阅读报告审核(单人)', 'Scheduling/ReportReviewPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121f')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121g', N'文献阅读报告导师审核(单人)', 'Scheduling/ReportSecondReviewPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121g')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121h', N'专业学位开题报告审核', 'Scheduling/ProposalReviewPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121h')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121i', N'专业学位开题报告审核(评阅意见)', 'Scheduling/OpenReportPendingPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121i')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121j', N'开题结果审核', 'Scheduling/OpenReportReviewPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121j')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121k', N'开题报告题目审核', 'Scheduling/ProposalApprovalPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121k')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121l', N'英语免修审核', 'Scheduling/EnglishExemptionAudit.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121l')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121m', N'专业学位开课班级', 'Scheduling/OpenClassListPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121m')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121n', N'开课班级维护', 'Scheduling/CourseScheduleList.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121n')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121o', N'计算机考试成绩录入', 'Scheduling/ComputerExamScoreEntryPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121o')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121p', N'选课结果查询', 'Scheduling/CourseSelectionQuery.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121p')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121q', N'硕博连读培养方案', 'Scheduling/DualDegreePlanPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121q')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121r', N'学历博士培养方案', 'Scheduling/DoctoralPlanPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121r')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121s', N'同等学力硕士培养方案', 'Scheduling/EquivalentDegreePlanPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121s')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121t', N'同等学力博士培养方案', 'Scheduling/EquivalentDoctoratePlans.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121t')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121u', N'学位英语准考证分配', 'Scheduling/DegreeEnglishCardAssignPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121u')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121v', N'学位英语考场标签', 'Scheduling/ExamRoomAssignmentPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121v')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121w', N'学位英语监考安排', 'Scheduling/InvigilatorAssignmentPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121w')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121x', N'学位英语报名', 'Scheduling/EnglishExamSignUpPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121x')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121y', N'学位英语报名查询', 'Scheduling/EnglishExamSignUpQueryPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121y')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('121z', N'学位英语准考证查询', 'Scheduling/DegreeEnglishCardListPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '121z')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12k1', N'学位英语考场查询', 'Scheduling/DegreeEnglishRegistrationPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12k1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12k2', N'学位英语考场编排', 'Scheduling/ClassroomAllocationPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12k2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12k3', N'院系排课情况', 'Scheduling/CourseSchedulePage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12k3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12k4', N'专业学位排课', 'Scheduling/ClassScheduleListPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12k4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12k5', N'课程排课设置', 'Scheduling/CourseScheduleSetting.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12k5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12k6', N'专业学位培养计划', 'Scheduling/MajorCoursePlanPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12k6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12k7', N'专业课表查询', 'Scheduling/CourseQueryByMajor.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12k7')
GO
