insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1191', N'专业学位研究生查询', 'StudentRecords/zyxwscdsearch.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1191')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1197', N'学生违纪情况统计', 'StudentRecords/wjxstotal.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1197')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1192', N'学历生查询', 'StudentRecords/xlsSearch.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1192')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1193', N'学生查询', 'StudentRecords/xlsSearch_yx.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1193')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1194', N'专业学位研究生查询(分页)', 'StudentRecords/zyxwsSearch.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1194')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1195', N'学历生学籍管理', 'StudentRecords/xlslist.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1195')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1196', N'学历生出档学生', 'StudentRecords/xlscdlist.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1196')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1198', N'学历生出档查询', 'StudentRecords/xlscdsearch.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1198')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1199', N'同等学力出档学生', 'StudentRecords/tdxlcdlist.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1199')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11a1', N'专业学位出档学生', 'StudentRecords/zyxwscdlist.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11a1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11a2', N'学历生信息统计', 'StudentRecords/xlstotal.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11a2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11a3', N'同等学力人员信息统计', 'StudentRecords/tdxlstotal.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11a3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11a4', N'专业学位研究生分班', 'StudentRecords/zyxwsfbxx.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11a4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11a5', N'学生交费登记', 'StudentRecords/xsjfdj.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11a5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11a6', N'学籍信息导出', 'StudentRecords/xjexp.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11a6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11a7', N'学籍批量异动', 'StudentRecords/student_xjydpl.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11a7')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11a8', N'同等学力出档查询', 'StudentRecords/tdxlscdsearch.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11a8')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11a9', N'同等学力人员查询', 'StudentRecords/tdxlsSearch.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11a9')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11b1', N'同等学力人员学籍管理', 'StudentRecords/tdxlslist.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11b1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11b2', N'学籍异动', 'StudentRecords/student_yjyd.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11b2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11b3', N'学生医疗保险', 'StudentRecords/student_ylbx.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11b3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11b4', N'学生医疗保险查询', 'StudentRecords/student_ylbxcx.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11b4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11b5', N'学生贷款', 'StudentRecords/student_lendmoney.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11b5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11b6', N'学生欠费管理', 'StudentRecords/student_paytask.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11b6')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11x3', N'学历研究生学号编排', 'StudentRecords/xsxhbp_xls.aspx', '2', '11', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '11x3')
GO
