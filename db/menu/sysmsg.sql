-- 菜单: 系统管理(19)下的代码维护、模块管理、模块组管理、创建学位委员会届、用户组管理、院系上级设置、专业代码维护、用户管理、院系用户管理、院系代码维护、专业学位专业维护、工程领域代码维护、门类代码维护、一级学科代码维护、短消息权限、通知公告、站内短消息、学位类型代码维护、研究方向维护、班级代码维护、学号编排代码维护、学期维护、学生类别代码维护、二级学科代码维护、教室信息维护、课程库管理、子课程设置、菜单重组、数据导入对照表、SQL执行、设置当前学期、课程库导入、教师信息导入、导师信息导入、学历硕士新生导入、学生成绩导入、培养方案导入、培养计划导入、教室信息导入、专业学位新生导入、同等学力新生导入、学历博士新生导入
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1962', N'代码维护', 'SysMsg/dmwh_main.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1962')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1963', N'模块管理', 'SysMsg/modulelist.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1963')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1964', N'模块组管理', 'SysMsg/moduleGroupManage.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1964')
GO
-- 代码维护左边的标准码树(c_standardCode): 一级为分类, 二级为可维护的代码表
insert into c_standardCode (id, codeName, codeTable, codeField1, codeField2, levelid, sortid, Enable) values ('01', N'学籍代码', '01', '', '', '1', 1, '1')
insert into c_standardCode (id, codeName, codeTable, codeField1, codeField2, levelid, sortid, Enable) values ('0101', N'学生类别', 'dm_xslb', 'xslbm', 'xslb', '2', 1, '1')
insert into c_standardCode (id, codeName, codeTable, codeField1, codeField2, levelid, sortid, Enable) values ('0102', N'录取类别', 'dm_lqlb', 'lqlbm', 'lqlb', '2', 2, '1')
insert into c_standardCode (id, codeName, codeTable, codeField1, codeField2, levelid, sortid, Enable) values ('0103', N'学习地点', 'dm_xxdd', 'dm', 'dmmc', '2', 3, '1')
insert into c_standardCode (id, codeName, codeTable, codeField1, codeField2, levelid, sortid, Enable) values ('0104', N'处分', 'dm_cf', 'cfm', 'cf', '2', 4, '1')
insert into c_standardCode (id, codeName, codeTable, codeField1, codeField2, levelid, sortid, Enable) values ('02', N'教学代码', '02', '', '', '1', 2, '1')
insert into c_standardCode (id, codeName, codeTable, codeField1, codeField2, levelid, sortid, Enable) values ('0201', N'成绩属性', 'dm_cjsx', 'cjsxm', 'cjsx', '2', 1, '1')
insert into c_standardCode (id, codeName, codeTable, codeField1, codeField2, levelid, sortid, Enable) values ('0202', N'专业技术职务', 'dm_zyjszw', 'zyjszwm', 'zyjszw', '2', 2, '1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1965', N'创建学位委员会届', 'SysMsg/DegreeCommitteeCreate.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1965')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1966', N'用户组管理', 'SysMsg/usergrouplist.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1966')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1967', N'院系上级设置', 'SysMsg/CollegeMappingPage.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1967')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1968', N'专业代码维护', 'SysMsg/dmwh_zy.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1968')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1969', N'用户管理', 'SysMsg/sys_userManager.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1969')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1970', N'院系用户管理', 'SysMsg/sys_userManager1.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1970')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1971', N'院系代码维护', 'SysMsg/dmwh_yx.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1971')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1972', N'专业学位专业维护', 'SysMsg/dmwh_sbxwzy.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1972')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1973', N'工程领域代码维护', 'SysMsg/dmwh_gcly.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1973')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1974', N'门类代码维护', 'SysMsg/dmwh_ml.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1974')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1975', N'一级学科代码维护', 'SysMsg/dmwh_yjxk.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1975')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1976', N'短消息权限', 'brirezo/msgqx.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1976')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1977', N'通知公告', 'Notice/tzgglist.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1977')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1978', N'站内短消息', 'brirezo/msglist.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1978')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1979', N'学位类型代码维护', 'SysMsg/dmwh_xwlx.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1979')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1980', N'研究方向维护', 'SysMsg/dmwh_yjfx.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1980')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1981', N'班级代码维护', 'SysMsg/dmwh_bj.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1981')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1982', N'学号编排代码维护', 'SysMsg/dm_xhbp.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1982')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1983', N'学期维护', 'SysMsg/dmwh_xq.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1983')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1984', N'学生类别代码维护', 'SysMsg/dmwh_xslb.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1984')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1985', N'二级学科代码维护', 'SysMsg/SecondDisciplinePage.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1985')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1986', N'教室信息维护', 'SysMsg/ClassroomInfoPage.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1986')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1987', N'课程库管理', 'SysMsg/dmwh_kc.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1987')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1988', N'子课程设置', 'SysMsg/SubCourseSetupPage.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1988')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1989', N'菜单重组', 'SysMsg/sys_menusz.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1989')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1990', N'数据导入对照表', 'SysMsg/dataimpdzb.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1990')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1991', N'SQL执行', 'SysMsg/SqlZx.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1991')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1992', N'设置当前学期', 'SysMsg/setcurrterm.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1992')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1993', N'课程库导入', 'SysMsg/kckemp.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1993')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1994', N'教师信息导入', 'SysMsg/jsemp.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1994')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1995', N'导师信息导入', 'SysMsg/dsxxemp.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1995')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1996', N'学历硕士新生导入', 'SysMsg/xlssemp.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1996')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1997', N'专业学位新生导入', 'SysMsg/ImportStudentPage.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1997')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1998', N'同等学力新生导入', 'SysMsg/StudentDataImportPage.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1998')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('19a1', N'学历博士新生导入', 'SysMsg/StudentDataImportPage2.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '19a1')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('19a2', N'学生成绩导入', 'SysMsg/StudentScoreImportPage.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '19a2')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('19a3', N'培养方案导入', 'SysMsg/TrainingPlanImportPage.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '19a3')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('19a4', N'培养计划导入', 'SysMsg/TrainingPlanImportPage2.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '19a4')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('19a5', N'教室信息导入', 'SysMsg/skjsemp.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '19a5')
GO
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('19a6', N'系统参数设置', 'SysMsg/SystemSetting.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '19a6')
GO
