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
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1389', N'专业学位毕业学分不合格名单', 'Grades/zyxws_byxfbjgmd.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1389')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1391', N'课程选修学生成绩表', 'Grades/xls_cjcx_kcbhprint.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1391')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1392', N'任课课程学生成绩', 'Grades/xls_cjcx_jsfw.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1392')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1393', N'专业学位课程平均成绩', 'Grades/zyxws_kcpjcjcx.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1393')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1394', N'专业学位开题登记', 'Grades/zyxws_ktbg.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1394')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1395', N'专业学位研究生成绩单', 'Grades/zyxws_xscjdprint.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1395')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1396', N'同等学力开题登记', 'Grades/tdxls_ktbg.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1396')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1397', N'同等学力研究生成绩单', 'Grades/tdxls_xscjdprint.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1397')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1398', N'按开课班录入成绩', 'Grades/xls_cjlr_kc.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1398')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1399', N'学生成绩修改', 'Grades/xscjxg.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1399')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13a1', N'已删除成绩还原', 'Grades/xsscsearch.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13a1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13a2', N'任课教师录入成绩', 'Grades/xls_cjlr_bj.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13a2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13a3', N'专业学位不及格学生名单', 'Grades/zyxws_bjgxsmd.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13a3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13a4', N'按开课班修改成绩', 'Grades/xls_cjcx_kcbh.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13a4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13a5', N'学历生实践课成绩录入', 'Grades/xls_cjlr_sjk.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13a5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13a6', N'学历生实践课成绩录入(院系)', 'Grades/xls_cjlrsjk_yx.aspx', '2', '13', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '13a6')
GO
