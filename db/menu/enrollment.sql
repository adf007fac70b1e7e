-- 菜单: 师资管理(18)下的导师科研信息
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18e1', N'导师科研信息', 'Enrollment/dskyInfo/dsInfo.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18e1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18e2', N'导师信息维护', 'Enrollment/yjsdsxxwh.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18e2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18e3', N'导师信息查询', 'Enrollment/yjsdsxxSearch.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18e3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18e4', N'导师在职维护', 'Enrollment/GraduateTutorMaintenance.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18e4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18e5', N'导师延招', 'Enrollment/dsyz.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18e5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18e6', N'导师延招查询', 'Enrollment/dsyzsearch.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18e6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18e7', N'导师停招', 'Enrollment/dstz.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18e7')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18e8', N'研究生处教师信息', 'Enrollment/rkjs.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18e8')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18e9', N'教师对应导师编号', 'Enrollment/jsbh_dsbh_wh.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18e9')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('14e1', N'外审单位信息维护', 'Enrollment/wsdwjbxx.aspx', '2', '14', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '14e1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18ea', N'导师所带学生统计', 'Enrollment/SupervisorStatistics.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18ea')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18eb', N'导师经费标准设置', 'Enrollment/SupervisorFundingSettings.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18eb')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18ec', N'导师申请表打印', 'Enrollment/sdsqb_list.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18ec')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18ed', N'导师申请表决汇总', 'Enrollment/dssbhzbjpPrint.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18ed')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18ee', N'博导申请交费录入', 'Enrollment/bdsqjflr.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18ee')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18ef', N'博导外审结果录入', 'Enrollment/OnlineResultEntryPage.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18ef')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18eg', N'博导申请外审单位分配', 'Enrollment/ReportingUnitAssignmentPage.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18eg')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18eh', N'导师申报维护', 'Enrollment/yjsdssbwh.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18eh')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18ei', N'研究生指导教师列表', 'Enrollment/dsxk.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18ei')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18ej', N'导师信息导出', 'Enrollment/dsexp.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18ej')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18ek', N'导师经费年度标准', 'Enrollment/dsjf_talraro.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18ek')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18el', N'导师信息查询统计', 'Enrollment/dssearch.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18el')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18em', N'导师经费查询', 'Enrollment/jfcx_talraro.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18em')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18en', N'研究生科研业务费', 'Enrollment/dsjf_tdxy.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18en')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18eo', N'导师经费汇总', 'Enrollment/dsjf.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18eo')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18ep', N'课程教学工作量', 'Enrollment/kcjx_tdxy.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18ep')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18eq', N'研究生指导教学工作量', 'Enrollment/TeachingWorkloadReport.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18eq')
GO
