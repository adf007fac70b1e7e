-- 菜单: 系统管理(19)下的发布信息维护、发布信息查询, 学籍管理(11)下的进修生信息管理、进修生班级信息、进修生专业信息、进修生信息查询、进修生密码查询、进修生年度信息报表、进修生成绩转入, 培养管理(12)下的进修生排课、进修生课表查询, 成绩管理(13)下的进修生成绩录入、进修生开课班成绩录入、进修生成绩查询、进修生成绩单打印; 信息类别 ZS_InfoClass 登记为代码表(代码维护), 并有发布页固定写入的类别 6 进修信息(fbrcxxSearch 按 lxm 连接它)
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('19f1', N'发布信息维护', 'Publication/PublishListPage.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '19f1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('19f2', N'发布信息查询', 'Publication/fbrcxxSearch.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '19f2')
GO
insert into c_standardCode (id, codeName, codeTable, codeField1, codeField2, levelid, sortid, Enable) values ('09', N'发布信息代码', '09', '', '', '1', 9, '1')
insert into c_standardCode (id, codeName, codeTable, codeField1, codeField2, levelid, sortid, Enable) values ('0901', N'信息类别', 'ZS_InfoClass', 'lxm', 'lx', '2', 1, '1')
insert into ZS_InfoClass (lxm, lx) values ('6', N'进修信息')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11f1', N'进修生信息管理', 'Publication/jxslist.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11f1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11f2', N'进修生班级信息', 'Publication/jxsbjxx.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11f2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11f3', N'进修生专业信息', 'Publication/jxszyxx.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11f3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11f4', N'进修生信息查询', 'Publication/jxsSearch.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11f4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11f5', N'进修生密码查询', 'Publication/jxsmmcx.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11f5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11f6', N'进修生年度信息报表', 'Publication/jxsInfoBb.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11f6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13f1', N'进修生成绩录入', 'Publication/ScoreEntryPage.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13f1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13f2', N'进修生开课班成绩录入', 'Publication/jxs_cjlr_kc.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13f2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13f3', N'进修生成绩查询', 'Publication/jxscjSearch.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13f3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13f4', N'进修生成绩单打印', 'Publication/jxscjdprint.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13f4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11f7', N'进修生成绩转入', 'Publication/CourseTransferPage.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11f7')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12f1', N'进修生排课', 'Publication/pk_jxs.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12f1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12f2', N'进修生课表查询', 'Publication/jxspkSearch.aspx', '2', '12', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '12f2')
GO
