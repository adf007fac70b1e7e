insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1301', N'毕业学分不及格学生名单', 'Grades/GraduationCreditListPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1301')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1302', N'成绩标准化', 'Grades/GradeNormalizationPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1302')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1303', N'学位英语存档成绩查询', 'Grades/ArchiveScoreQuery.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1303')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1304', N'毕业学分不合格名单', 'Grades/GraduationCreditFailPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1304')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1305', N'计算规格化成绩', 'Grades/GradeCalculationPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1305')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1306', N'三段考核录入', 'Grades/CollegeAssessmentEntry.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1306')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1307', N'同等学力生成绩查询', 'Grades/EquivalentScoreQuery.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1307')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1308', N'课程成绩排名', 'Grades/CourseScoreRankingPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1308')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1309', N'中期考核筛选', 'Grades/CourseAssessmentDetailPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1309')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1310', N'中期考核筛选名单', 'Grades/GradeReportPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1310')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1311', N'专业学位课程成绩修改', 'Grades/CourseScoreQuery.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1311')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1312', N'按培养计划录入成绩', 'Grades/CourseScorePage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1312')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1313', N'按课程录入成绩', 'Grades/CourseGradeEntryPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1313')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1314', N'学生成绩单打印', 'Grades/GradeReportPrintPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1314')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1315', N'专业学位学生成绩修改', 'Grades/MajorDegreeGradeEditPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1315')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1316', N'同等学力生成绩修改', 'Grades/EquivalentScoreEntry.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1316')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1317', N'按学生录入成绩', 'Grades/GradeEntryPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1317')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1318', N'不及格学生名单', 'Grades/FailingStudentsPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1318')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1319', N'按培养方案录入成绩', 'Grades/CourseScorePage2.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1319')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1320', N'组合课程成绩生成', 'Grades/CombinedCourseScorePage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1320')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1321', N'专业学位按开课班录入成绩', 'Grades/CourseGradeEntryPage3.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1321')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1322', N'同等学力成绩导入', 'Grades/GradeDataImportPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1322')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1323', N'专业学位按课程录入成绩', 'Grades/CourseGradeEntryPage4.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1323')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1324', N'专业学位实践课成绩录入(院系)', 'Grades/GradeEntryByCollegePage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1324')
GO
