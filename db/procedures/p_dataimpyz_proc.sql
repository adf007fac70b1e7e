-- 导入数据验证(各导入页的"验证数据"): 列出临时表中转不进正式表的行, 无行时方可转入; @lx 为导入项目:
-- '1' 学历硕士(xlssemp)、'3' 专业学位(ImportStudentPage)、'4' 同等学力(StudentDataImportPage)、'2' 学历博士(StudentDataImportPage2)新生(xj_dataimp → xj): 学号为空、已在学籍中或在导入数据中重复的行;
-- '6' 教师(jsemp, py_rkjs_dataimp → py_rkjs): 教师编号为空、已在教师库中或在导入数据中重复的行;
-- '7' 导师(dsxxemp, xk_dsxx_dataimp → xk_dsxx): 导师编号为空、已在导师库中或在导入数据中重复的行;
-- '8' 教室(skjsemp, py_jsjbxx_dataimp → py_jsjbxx): 教室编号为空、已在教室库中或在导入数据中重复的行;
-- '9' 课程库(kckemp, py_kc_dataimp → py_kc): 课程编号为空、已在课程库中或在导入数据中重复的行;
-- '10' 培养方案(TrainingPlanImportPage, py_pyfa_dataimp → py_pyfa): 课程不在课程库中或此专业、学生分类、年度的培养方案中已有此课程的行;
-- '11' 培养计划(TrainingPlanImportPage2, py_pyjh_dataimp → py_pyjh): 学号不在学籍中、课程不在课程库中或此学生的培养计划中已有此课程的行;
-- '12' 学生成绩(StudentScoreImportPage, py_cj_dataimp → py_cj): 学号不在学籍中、课程不在课程库中或此课程成绩已在成绩库中的行
create procedure p_dataimpyz_proc
	@lx varchar(10)
as
if @lx='9'
	select kcbh [课程编号], kcmc [课程名称],
		case when isnull(kcbh,'')='' then N'课程编号为空' when exists(select 1 from py_kc where kcbh=a.kcbh) then N'课程库中已有此课程' else N'导入数据中课程编号重复' end [问题]
	from py_kc_dataimp a
	where isnull(kcbh,'')='' or exists(select 1 from py_kc where kcbh=a.kcbh) or (select count(*) from py_kc_dataimp b where b.kcbh=a.kcbh)>1
	order by kcbh
if @lx='6'
	select jsbh [教师编号], jsxm [姓名],
		case when isnull(jsbh,'')='' then N'教师编号为空' when exists(select 1 from py_rkjs where jsbh=a.jsbh) then N'教师库中已有此教师' else N'导入数据中教师编号重复' end [问题]
	from py_rkjs_dataimp a
	where isnull(jsbh,'')='' or exists(select 1 from py_rkjs where jsbh=a.jsbh) or (select count(*) from py_rkjs_dataimp b where b.jsbh=a.jsbh)>1
	order by jsbh
if @lx='7'
	select dsbh [导师编号], dsxm [姓名],
		case when isnull(dsbh,'')='' then N'导师编号为空' when exists(select 1 from xk_dsxx where dsbh=a.dsbh) then N'导师库中已有此导师' else N'导入数据中导师编号重复' end [问题]
	from xk_dsxx_dataimp a
	where isnull(dsbh,'')='' or exists(select 1 from xk_dsxx where dsbh=a.dsbh) or (select count(*) from xk_dsxx_dataimp b where b.dsbh=a.dsbh)>1
	order by dsbh
if @lx='1' or @lx='2' or @lx='3' or @lx='4'
	select xh [学号], xm [姓名],
		case when isnull(xh,'')='' then N'学号为空' when exists(select 1 from xj where xh=a.xh) then N'学籍中已有此学号' else N'导入数据中学号重复' end [问题]
	from xj_dataimp a
	where isnull(xh,'')='' or exists(select 1 from xj where xh=a.xh) or (select count(*) from xj_dataimp b where b.xh=a.xh)>1
	order by xh
if @lx='12'
	select xh [学号], kcbh [课程编号], termcode [学期], cj [成绩],
		case when not exists(select 1 from xj where xh=a.xh) then N'学籍中无此学号' when not exists(select 1 from py_kc where kcbh=a.kcbh) then N'课程库中无此课程' else N'成绩库中已有此成绩' end [问题]
	from py_cj_dataimp a
	where not exists(select 1 from xj where xh=a.xh) or not exists(select 1 from py_kc where kcbh=a.kcbh) or exists(select 1 from py_cj where xh=a.xh and kcbh=a.kcbh)
	order by xh, kcbh
if @lx='10'
	select zydm [专业], xsfl [学生分类], nd [年度], kcbh [课程编号],
		case when not exists(select 1 from py_kc where kcbh=a.kcbh) then N'课程库中无此课程' else N'培养方案中已有此课程' end [问题]
	from py_pyfa_dataimp a
	where not exists(select 1 from py_kc where kcbh=a.kcbh) or exists(select 1 from py_pyfa where zydm=a.zydm and xsfl=a.xsfl and nd=a.nd and kcbh=a.kcbh)
	order by zydm, kcbh
if @lx='11'
	select xh [学号], kcbh [课程编号],
		case when not exists(select 1 from xj where xh=a.xh) then N'学籍中无此学号' when not exists(select 1 from py_kc where kcbh=a.kcbh) then N'课程库中无此课程' else N'培养计划中已有此课程' end [问题]
	from py_pyjh_dataimp a
	where not exists(select 1 from xj where xh=a.xh) or not exists(select 1 from py_kc where kcbh=a.kcbh) or exists(select 1 from py_pyjh where xh=a.xh and kcbh=a.kcbh)
	order by xh, kcbh
if @lx='8'
	select jslbh [教室编号], dz [地址],
		case when isnull(jslbh,'')='' then N'教室编号为空' when exists(select 1 from py_jsjbxx where jslbh=a.jslbh) then N'教室库中已有此教室' else N'导入数据中教室编号重复' end [问题]
	from py_jsjbxx_dataimp a
	where isnull(jslbh,'')='' or exists(select 1 from py_jsjbxx where jslbh=a.jslbh) or (select count(*) from py_jsjbxx_dataimp b where b.jslbh=a.jslbh)>1
	order by jslbh
