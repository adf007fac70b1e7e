insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1671', N'助学贷款须知', 'StudentLoan/zxdkInfo.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1671')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11s1', N'宿舍楼维护', 'ssgl/dmwh_ssl.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11s1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11s2', N'宿舍信息维护', 'ssgl/ssxxwh.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11s2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11s3', N'学生宿舍分配', 'ssgl/StudentDormAssign.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11s3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11s4', N'宿舍已分配学生', 'ssgl/StudentDormAssignedList.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11s4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11s5', N'学生住宿查询', 'ssgl/StudentDormSearch.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11s5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12s1', N'学科门类', 'xkgl/xkmlSearch.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12s1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12s2', N'一级学科', 'xkgl/yjxkSearch.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12s2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12s3', N'二级学科', 'xkgl/ejxksearch.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12s3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12s4', N'学历硕士专业', 'xkgl/xlszySearch.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12s4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12s5', N'专业学位专业', 'xkgl/fxlszySearch1.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12s5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12s6', N'专业学位类别', 'xkgl/gclySearch.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12s6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11s6', N'学生创业管理', 'xggl/xscygl.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11s6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11s7', N'学生社团管理', 'xggl/xsstgl.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11s7')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11s8', N'党支部维护', 'GroupManagement/dzblist.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11s8')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11s9', N'党支部学生分配', 'GroupManagement/dzb_xhadd.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11s9')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11sa', N'学生党团信息录入', 'GroupManagement/xsdtxxlrlist.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11sa')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('16s1', N'助学贷款审核', 'StudentLoan/LoanAuditPage.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '16s1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('16s2', N'助学贷款汇总', 'StudentLoan/zxdkhz.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '16s2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11sb', N'学生注册控制', 'zcgl/xsxqzckz.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11sb')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11sc', N'院系批量注册', 'zcgl/xsyxplzc.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11sc')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11sd', N'学生注册审核', 'zcgl/xszcsh_xls.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11sd')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11se', N'学生注册名单', 'zcgl/xszcmdcx.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11se')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('16s3', N'欠费名单导入', 'Finance/ArrearsImportPage.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '16s3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('16s4', N'助学金导入', 'Finance/GrantImport.aspx', '2', '16', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '16s4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11sf', N'学籍异动审核', 'Finance/StatusChangeReview.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11sf')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12s7', N'本科教务编码对照', 'pyglab/bklpxx.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12s7')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11sg', N'研究生分专业学生数', 'TjBbInfo/GraduateMajorStudentCountPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11sg')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11sh', N'研究生分培养类别统计', 'TjBbInfo/GraduateTrainingTypeStatsPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11sh')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11si', N'学生变动情况统计', 'TjBbInfo/StudentChangeStatisticsPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11si')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('14s1', N'分委员会讨论学生清单(EAS)', 'EAS/Degree/SubcommitteeDiscussionPage.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '14s1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18s1', N'导师所带学生查询', 'DisciplineBuild/TutorInfo/dssdxsSearch.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18s1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18s2', N'研究生指导教师情况', 'TjBbInfo/GraduateSupervisorStats.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18s2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11sj', N'在校学生中其他情况统计', 'TjBbInfo/CampusStudentOtherStats.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11sj')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11sk', N'在校学生来源情况统计', 'TjBbInfo/StudentSourceStats.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11sk')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11sl', N'在校学生年龄情况', 'TjBbInfo/StudentAgeStats.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11sl')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11sm', N'在职人员攻读学位分科学学生数', 'TjBbInfo/InServiceDegreeStats.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11sm')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11sn', N'通知公告管理', 'Notice/NoticeDeletePage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11sn')
GO
