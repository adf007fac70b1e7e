insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1381', N'课程成绩单', 'Grades/xls_zycjdprint.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1381')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1382', N'学生成绩查询', 'Grades/xscjcx.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1382')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1383', N'专业学位生成绩查询', 'Grades/zyxws_cjcx.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1383')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1384', N'学历生成绩查询', 'Grades/xls_cjcx.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1384')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1385', N'院系硕士生成绩单', 'Grades/yx_ssscjdprint.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1385')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1386', N'院系博士生成绩单', 'Grades/yx_bsscjdprint.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1386')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1387', N'中期筛选导师审核', 'Grades/zqsxsh_dssh.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1387')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1388', N'中期筛选审核', 'Grades/zqsxsh_yjsy.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1388')
GO
