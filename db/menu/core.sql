-- core 部分的菜单: 系统管理(19)下的修改密码、加密锁; 选择窗口(WebControl/sel*.aspx, CourseSelectPage.aspx)、picfile.aspx、exportfile.aspx 由别的页面打开, 不进菜单
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1960', N'修改密码', 'changepwd.aspx', '2', '19', '1', '0')
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1961', N'加密锁', 'WebForm2.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1960')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1961')
GO
