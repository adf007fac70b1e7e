-- 菜单: 系统管理(19)下的修改密码、加密锁; 选择窗口(WebControl/sel*.aspx, CourseSelectPage.aspx)、picfile.aspx、exportfile.aspx 由别的页面打开, 不进菜单
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1960', N'修改密码', 'changepwd.aspx', '2', '19', '1', '0')
insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values ('1961', N'加密锁', 'WebForm2.aspx', '2', '19', '1', '0')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1960')
insert into t_comm_groupmodule (groupcode, modulecode) values ('system', '1961')
GO
-- 查询条件控件 SeachSel/SeachSeljxs 的条件列表与导出页(xjexp 等)的导出字段(common_table_field, fieldsel 为空串: 导出用字段名本身)
-- xj: SeachSel 按名另给输入的字段(学号、性别、学生类别、出生日期、毕业证号、学位证号、培养类别、学习地点)及学生列表所列字段
insert into common_table_field (tableid, fieldid, fieldname, fieldsel, fieldtype) values
('xj', 'xh', N'学号', '', '1'), ('xj', 'xm', N'姓名', '', '1'), ('xj', 'xb', N'性别', '', '1'), ('xj', 'csrq', N'出生日期', '', '1'),
('xj', 'sfzh', N'身份证号', '', '1'), ('xj', 'jg', N'籍贯', '', '1'), ('xj', 'yxsh', N'院系', '', '1'), ('xj', 'zydm', N'专业代码', '', '1'),
('xj', 'xslb', N'学生类别', '', '1'), ('xj', 'pylbm', N'培养类别', '', '1'), ('xj', 'dsbh', N'导师', '', '1'), ('xj', 'rxrq', N'入学日期', '', '1'),
('xj', 'ygzdw', N'入学前工作单位', '', '1'), ('xj', 'xxdd', N'学习地点', '', '1'), ('xj', 'byzh', N'毕业证号', '', '1'), ('xj', 'xwzh', N'学位证号', '', '1')
-- jxs: 进修生(xj_jxsjbxx)列表 jxslist、jxsSearch 所列字段; SeachSeljxs 把条件写作 xj_jxsjbxx.<字段>
insert into common_table_field (tableid, fieldid, fieldname, fieldsel, fieldtype) values
('jxs', 'xh', N'学号', '', '1'), ('jxs', 'xm', N'姓名', '', '1'), ('jxs', 'xb', N'性别', '', '1'), ('jxs', 'csrq', N'出生日期', '', '1'),
('jxs', 'bjbh', N'班级', '', '1'), ('jxs', 'yxsh', N'院系', '', '1'), ('jxs', 'zydm', N'专业', '', '1'), ('jxs', 'jg', N'籍贯', '', '1'),
('jxs', 'rxrq', N'入学日期', '', '1'), ('jxs', 'gzdw', N'工作单位', '', '1'), ('jxs', 'txdz', N'通讯地址', '', '1')
-- xk_dsxx: 导师信息导出(dsexp)的导出字段; fieldtype '0' 不作查询条件(SeachSel 把条件写作 xj.<字段>)
insert into common_table_field (tableid, fieldid, fieldname, fieldsel, fieldtype) values
('xk_dsxx', 'dsbh', N'导师编号', '', '0'), ('xk_dsxx', 'dsxm', N'姓名', '', '0'), ('xk_dsxx', 'xbm', N'性别码', '', '0'), ('xk_dsxx', 'csrq', N'出生日期', '', '0'),
('xk_dsxx', 'yxsh', N'院系', '', '0'), ('xk_dsxx', 'jszcm', N'技术职称码', '', '0'), ('xk_dsxx', 'dslbm', N'导师类别码', '', '0'), ('xk_dsxx', 'yjfx', N'研究方向', '', '0')
GO
