insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1371', N'专业学位成绩单打印', 'Grades/MajorDegreePrint.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1371')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1372', N'硕博连读生成绩转入', 'Grades/sscj_bscj.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1372')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1373', N'课程平均成绩查询', 'Grades/kcpjcjcx.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1373')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1374', N'学位课平均绩点查询', 'Grades/pjjdcx.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1374')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1375', N'硕士研究生成绩单打印', 'Grades/TranscriptPrintPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1375')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1376', N'绩点系数维护', 'Grades/pjjdxswh.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1376')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1377', N'学生平均成绩查询', 'Grades/StudentAverageScores.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1377')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1378', N'规格化成绩查询', 'Grades/NormalizedGradeReportPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1378')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13k1', N'学生成绩查询(院系)', 'Grades/ScoreQueryPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13k1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13k2', N'英语免修成绩查询', 'Grades/ScoreQueryPage2.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13k2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13k3', N'学生成绩查询(学号)', 'Grades/StudentGradeSearch.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13k3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13k4', N'开题报告管理', 'Grades/py_ktbg.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13k4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13k5', N'开题报告管理(院系)', 'Grades/py_ktbg_yx.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13k5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13k6', N'学生成绩汇总', 'Grades/StudentScoreSummary.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13k6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13k7', N'专业学位课程成绩排名', 'Grades/StudentCourseScorePage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13k7')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13k8', N'成绩录入审核', 'Grades/cjlrsh_xls.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13k8')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13k9', N'其他学生按开课班录入成绩', 'Grades/qt_cjlr_kc.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13k9')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13ka', N'教师按开课班录入成绩', 'Grades/ScoreEntryByClassPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13ka')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13kb', N'按培养计划成绩查询(院系)', 'Grades/akcjhlrcj-yxcx.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13kb')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13kc', N'公共课成绩上传', 'Grades/ggkcjsc.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13kc')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13kd', N'专业学位实践课成绩录入', 'Grades/SpecialGradeEntryPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13kd')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13ke', N'博士英语成绩计算', 'Grades/bsyycjjs.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13ke')
GO
