-- 系统启动所需的最少数据: 管理员及其组, 系统参数, 当前学期, 一级菜单
insert into t_comm_usergroup (groupcode, groupdesc) values ('system', N'系统管理员')
insert into sys_user (userid, username, passwd, ssyx, role, status) values ('admin', N'系统管理员', 'admin123', '', '', '0')
insert into t_comm_useringroup (userid, groupcode) values ('admin', 'system')
GO
insert into syspara (xxdm, xxmc, xhlen, pscj, qmcj, shsjdssh, jxsjdssh, cjxshddssh, zxsbgdssh, wxydbgdssh, pyjhdssh, zqkhdssh) values ('10000', N'示范大学', '10', '30', '70', '1', '1', '1', '1', '1', '1', '1')
GO
insert into py_tabterm (termName, year, term, weeks, beginDate, endDate, xqjj, currentxq) values (N'2026-2027学年第一学期', '2026', '1', 20, '2026-09-01', '2027-01-20', '1', '1')
GO
-- 一级菜单(levelid 1, toplevelid 为其自身代码, 菜单重组 sys_menusz 据此移入功能项); db/menu/*.sql 加二级菜单(toplevelid 为下列代码)及 system 组的权限
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('10', N'招生管理', '', '1', '10', '1', '0')
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('11', N'学籍管理', '', '1', '11', '1', '0')
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('12', N'培养管理', '', '1', '12', '1', '0')
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('13', N'成绩管理', '', '1', '13', '1', '0')
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('14', N'学位管理', '', '1', '14', '1', '0')
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('15', N'毕业管理', '', '1', '15', '1', '0')
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('16', N'奖助管理', '', '1', '16', '1', '0')
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('17', N'科研成果', '', '1', '17', '1', '0')
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('18', N'师资管理', '', '1', '18', '1', '0')
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('19', N'系统管理', '', '1', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) select 'system', modulecode from t_comm_module where levelid='1'
GO
