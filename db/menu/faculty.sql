-- 菜单: 师资管理(18)下的助教、助研、助管管理与统计, 岗位申报、审核, 学生岗位申请审核、面试、聘用、考核、津贴发放、考核审核
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18g1', N'助教管理', 'Faculty/AssistantList.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18g1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18g2', N'助研管理', 'Faculty/ResearchAssistantGrantPage.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18g2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18g3', N'助管管理', 'Faculty/AdminAssistantList.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18g3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18g4', N'助教统计', 'Faculty/AssistantStats.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18g4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18g5', N'助研统计', 'Faculty/MajorStatisticsPage.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18g5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18g6', N'助管统计', 'Faculty/zgtj.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18g6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18g7', N'岗位申报', 'Faculty/szsgsb.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18g7')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18g8', N'岗位申报审核', 'Faculty/szsgsh.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18g8')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18g9', N'学生岗位申请审核', 'Faculty/szgwsh.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18g9')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18ga', N'学生岗位面试', 'Faculty/szgwms.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18ga')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18gb', N'学生岗位聘用', 'Faculty/szgwpy.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18gb')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18gc', N'岗位考核', 'Faculty/PostAssessmentPage.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18gc')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18gd', N'岗位津贴发放', 'Faculty/gwjtffgl.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18gd')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18ge', N'岗位考核审核', 'Faculty/PostApprovalPage.aspx', '2', '18', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '18ge')
GO
