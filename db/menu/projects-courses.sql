-- 菜单: 培养管理(12)下的重点学科(DesignatedCourses)代码维护与信息维护
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12p1', N'学位点类别代码维护', 'DesignatedCourses/DegreeCodePage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12p1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12p2', N'学科类别代码维护', 'DesignatedCourses/DisciplineCodePage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12p2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12p3', N'学位点基本信息', 'DesignatedCourses/DegreePointInfoPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12p3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12p4', N'重点学科信息录入', 'DesignatedCourses/zdxkjbxx_edit.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12p4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12p5', N'重点学科信息查询', 'DesignatedCourses/zdxkjbxxSearch.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12p5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12p6', N'重点学科经费', 'DesignatedCourses/zdxkjbxx_xkjf.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12p6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12p7', N'重点学科年度计划与总结', 'DesignatedCourses/zdxkjbxx_ndjhzjwh.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12p7')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12p8', N'重点学科学科队伍', 'DesignatedCourses/zdxkjbxx_xkddqk.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12p8')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12p9', N'学科队伍导入', 'DesignatedCourses/zdxkjbxx_xkddqkxxdr.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12p9')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pa', N'重点学科项目', 'DesignatedCourses/zdxkjbxx_xkxm.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pa')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pb', N'学科项目导入', 'DesignatedCourses/zdxkjbxx_xkxmxxdr.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pb')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pc', N'学科经费导入', 'DesignatedCourses/zdxkjbxx_xkjfdr.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pc')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pd', N'学位点学术团队情况', 'DesignatedCourses/xwdjbxx_xstdqk.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pd')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pe', N'重点学科维护', 'DesignatedCourses/CourseSelectionPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pe')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pf', N'硕士生指导教师申请管理', 'ProjectApplication/SummaryPrint/ssdssqblist.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pf')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pg', N'硕士生指导教师申请表', 'ProjectApplication/SummaryPrint/SupervisorApplicationPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pg')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12ph', N'硕导申请分委员会表决', 'ProjectApplication/SummaryPrint/CommitteeReviewPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12ph')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pi', N'硕导申请学位会审查', 'ProjectApplication/SummaryPrint/ssdssqbxwhsc.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pi')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pj', N'硕导申请学位委员会表决', 'ProjectApplication/SummaryPrint/ssdssqbyjsysh.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pj')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pk', N'硕导申请批准', 'ProjectApplication/SummaryPrint/ssdssqbsh.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pk')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pl', N'硕导申请材料汇总', 'ProjectApplication/SummaryPrint/SummaryReportPage.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pl')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pm', N'硕导申请院系汇总', 'ProjectApplication/SummaryPrint/ssdssqbhz_yx.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pm')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pn', N'导师申请表决票打印', 'ProjectApplication/SummaryPrint/jsbjpPrint.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pn')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12po', N'硕导申请专家表决汇总', 'ProjectApplication/SummaryPrint/jsbjp_xwbPrint.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12po')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12pp', N'硕导申请专家组表决票', 'ProjectApplication/SummaryPrint/zjbjpPint.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12pp')
GO
