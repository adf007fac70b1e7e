/*
 * Drives the scheduling pages through a logged-in browser session and checks the rendered HTML,
 * the redirects and the rows left in the database. A test usually seeds rows with Site.Sql, logs
 * in, confirms the page is linked from the left menu for ma=12, then posts form fields together
 * with the name of the control that triggers the postback, and asserts on the returned markup.
 * Where a result does not show in the HTML, the test queries the database itself and calls
 * raiserror, which makes Site.Sql fail the test. The helpers Timetable, AutoCourse, AutoSchedule,
 * DropPeriod and Period build shared fixtures and control names. The class is in the xUnit
 * collection "site", so its tests do not run in parallel with other tests of that collection that
 * share the same database.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>Scheduling pages (学生密码查询, 院系学生密码查询, 课程类别统计, 教师课程信息维护, 排课结果查询, 课程成绩录入情况查询, 课程开课设置, 公共课分班情况, 公共课分班查询, 院系课表查询, 院系总课表, 院系课表(分院), 教师个人课表, 开课目录查询 (its course opens in kcedit), 院系开课目录查询, 专业学位开课目录查询, 论文题目审核, 专业学位论文题目审核 (its 详细 opens ktbgshdetail), 开题结果审核, 课程授课计划 (py_kcskjhlist, py_kcskjhedit), 专业学位排课情况, 工作量系数设置, 新开课程维护, 课程教学工作量查询, 教学工作量汇总查询, 研究生指导工作量查询, 排课, 自动排课 (its 分组排课 opens pk_auto1) and the timetable print pages kbcx_*Print*, ...).</summary>
[Collection("site")]
public class Scheduling3Tests
{
	[Fact]
	public void StudentPasswordQueryShowsTheStudentOfTheNumber()
	{
		// Department SM1 supplies the name 密学院 in the result row's last cell. Both students belong
		// to it, so only the searched number decides which row appears.
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'SM1', N'密学院')");
		Site.Sql("insert into xj (xh, xm, yxsh, passwd) values ('SMX01', N'周一', 'SM1', 'spw1'), ('SMX02', N'吴二', 'SM1', 'spw2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		// The left menu for ma=12 must link the page into the main frame. Most of the tests below
		// repeat this check for their own page.
		Assert.Contains("<a href=\"Scheduling/mmcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/mmcx.aspx");
		// The .x suffix is how an ASP.NET image button reports its click, so posting btnSearch.x
		// runs the search with the number in txtxh.
		b.Post(new() { ["txtxh"] = "SMX01" }, "btnSearch.x");
		// The row shows the number, the name, the stored password and the department name in that
		// order. SMX02 is in the same department, so its absence shows that the number, not the
		// department, filters the list.
		Assert.Contains("<td>SMX01</td><td>周一</td><td>spw1</td><td>密学院</td>", b.Html);
		Assert.DoesNotContain("SMX02", b.Html);
	}

	[Fact]
	public void DepartmentStudentPasswordQueryShowsTheStudentElseSaysTheNumberIsWrong()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'SM2', N'码学院')");
		Site.Sql("insert into xj (xh, xm, yxsh, passwd) values ('SMY01', N'郑一', 'SM2', 'ypw1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/mmcx_yx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/mmcx_yx.aspx");
		b.Post(new() { ["txtxh"] = "SMY01" }, "btnSearch.x");
		Assert.Contains("<td>SMY01</td><td>郑一</td><td>ypw1</td><td>码学院</td>", b.Html);
		// SMY99 was never seeded, so the page gives the wrong-number message instead of a row.
		b.Post(new() { ["txtxh"] = "SMY99" }, "btnSearch.x");
		Assert.Contains("输入的学号不正确或该学生不在本院系", b.Html);
	}

	[Fact]
	public void CourseCategoryCountCountsTheCoursesOfTheDepartmentAndListsThem()
	{
		// Several inserts run in one batch: the department, the course category SL and a teacher
		// of that department.
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'SL1', N'类学院') insert into dm_kclb (kclbm, kclb) values ('SL', N'类别甲') insert into py_rkjs (jsbh, jsxm, yxsh) values ('SLJ1', N'冯老师', 'SL1')");
		// SLK1 and SLK2 are in department SL1 with category SL, so the count is 2. SLK3 has the
		// same category but department 999, so it must be neither counted nor listed.
		Site.Sql("insert into py_kc (kcbh, kcmc, kclbm, yxsh, kkjj, pybj, jsbh) values ('SLK1', N'课一', 'SL', 'SL1', '1', '1', 'SLJ1'), ('SLK2', N'课二', 'SL', 'SL1', '0', '0', null), ('SLK3', N'课三', 'SL', '999', '0', '1', null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/kclbtj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/kclbtj.aspx");
		b.Post(new() { ["drpyx"] = "SL1" }, "btnSearch.x");
		Assert.Contains("<td>SL</td><td>类别甲</td><td>2</td>", b.Html);
		// The grid numbers its rows ctlNN, so the UniqueID of the category-name link is read from
		// the rendered grid rather than written out. Posting it moves to kclbtj_mc.aspx.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkMc").Value);
		Assert.Contains("kclbtj_mc.aspx", b.Url.ToString());
		Assert.Contains("类别甲", b.Html);
		Assert.Contains("<td>SLK1</td><td>课一</td>", b.Html);
		// SLK1 has kkjj '1', pybj '1' and teacher SLJ1, which render as 秋季, 开课 and 冯老师. SLK2's
		// pybj '0' renders as 不开课.
		Assert.Contains("<td>秋季</td><td>开课</td><td>冯老师</td>", b.Html);
		Assert.Contains("<td>不开课</td>", b.Html);
		Assert.DoesNotContain("SLK3", b.Html);
	}

	[Fact]
	public void TeacherCourseInfoListsTheTeachersCoursesAndSavesTheirTexts()
	{
		// SCK1 belongs to admin, the logged-in user, and SCK2 to another teacher. syzxs 4 and
		// kczxs 36 appear together on the edit page as 4/36.
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf, kczxs, syzxs, kkjj, yxsh, jsbh) values ('SCK1', N'教师课一', 2, 36, 4, '2', '', 'admin'), ('SCK2', N'他人课', 2, 36, 0, '0', '', 'nobody')");
		// The finally block deletes both courses even when an assertion fails.
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Scheduling/kcxxwh_jslist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/kcxxwh_jslist.aspx");
			// Credit 2 renders with one decimal as 2.0, and kkjj '2' renders as 春秋季.
			Assert.Contains("<td>SCK1</td><td>教师课一</td><td>2.0</td><td>36</td><td>春秋季</td>", b.Html);
			Assert.DoesNotContain("SCK2", b.Html);
			b.Get("Scheduling/kcxxwh_jsedit.aspx?kcbh=SCK1");
			Assert.Contains("value=\"4/36\"", b.Html);
			// Saving redirects to the list. The edit page is then loaded again, and its three
			// textareas prove that the texts were stored.
			b.Post(new() { ["ObjectiveTextBox"] = "要求甲", ["ContentTextBox"] = "简介乙", ["ReferenceHoursTextBox"] = "文献丙" }, "$cmdAdd");
			Assert.Contains("kcxxwh_jslist.aspx", b.Url.ToString());
			b.Get("Scheduling/kcxxwh_jsedit.aspx?kcbh=SCK1");
			Assert.Contains("要求甲</textarea>", b.Html);
			Assert.Contains("简介乙</textarea>", b.Html);
			Assert.Contains("文献丙</textarea>", b.Html);
			b.Get("Scheduling/kcxxwh_jsedit.aspx?kcbh=SCK2");	// another teacher's course is not saved
			b.Post(new() { ["ObjectiveTextBox"] = "要求丁" }, "$cmdAdd");
			// raiserror at severity 16 makes Site.Sql throw, so the test fails if the other
			// teacher's course took the text.
			Site.Sql("if exists (select * from py_kc where kcbh = 'SCK2' and kcyq = N'要求丁') raiserror('saved', 16, 1)");
		}
		finally { Site.Sql("delete from py_kc where kcbh in ('SCK1', 'SCK2')"); }
	}

	[Fact]
	public void ScheduleQueryListsTheDepartmentsClassesOfTheTermAndExportsThem()
	{
		// Department SP1, teacher SPT1 and room SPR1 give the names that appear in the class row
		// below.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('SP1', N'排学院') insert into py_rkjs (jsbh, jsxm) values ('SPT1', N'褚老师') insert into py_jsjbxx (jslbh, dz) values ('SPR1', N'二教202')");
		// The two current classes use max(termCode), the term the page lists, as the count of 2
		// confirms. The old class takes min(termCode) and is inserted only when an earlier term
		// exists. SPK3 must not be listed in either case.
		Site.Sql(@"insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, jsbh, kkfs, rnrs, xkrs, sksj) select max(termCode), N'排1班', 'SPK1', N'排课一', 'SP1', 3, 54, 'SPT1', 'SPR1', '1', 40, 12, N'周二' from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kkfs) select max(termCode), N'排2班', 'SPK2', N'排课二', 'SP1', '0' from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) select min(termCode), N'旧班', 'SPK3', N'旧课', 'SP1' from py_tabterm where termCode < (select max(termCode) from py_tabterm)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/pkjlcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pkjlcx.aspx");
		b.Post(new() { ["drpyx"] = "SP1" }, "btnSearch.x");
		Assert.Contains("(共:2条记录)", b.Html);
		// kkfs '1' renders as 网上选课. zjjsbh gives the teacher name, jsbh gives the room address,
		// and the empty cell after the teacher renders as &nbsp;. The columns then follow with
		// capacity 40, enrolment 12 and the time text.
		Assert.Contains("<td>SPK1</td><td>排课一</td><td>排1班</td><td>3.0</td><td>54</td><td>网上选课</td><td>褚老师</td><td>&nbsp;</td><td>40</td><td>12</td><td>周二</td><td>二教202</td>", b.Html);
		// kkfs '0' on SPK2 renders as 人工安排.
		Assert.Contains("<td>人工安排</td>", b.Html);
		Assert.DoesNotContain("SPK3", b.Html);
		// Filtering by the course code SPK2 narrows the list to one row.
		Assert.Contains("(共:1条记录)", b.Post(new() { ["txtkcbh"] = "SPK2" }, "btnSearch.x"));
		// SPK2 is moved to another department directly in the database. The page can only see this
		// change by running its query again.
		Site.Sql("update py_kkbj set yx='SP0' where kcbh='SPK2'");
		// The course-code filter SPK2 is still in the form and SPK2 is no longer in SP1, so the
		// fresh query finds 0 rows.
		Assert.Contains("(共:0条记录)", b.Post(new(), "$cmdRefresh"));	// 刷新 queries again
		// The export opens a CSV file whose name carries the department name.
		Assert.Matches("window.open\\('[^']*排学院.csv", b.Post(new(), "$lnkToExcel"));
	}

	[Fact]
	public void GradeEntryQueryListsTheClassesWithoutGradesElseThoseWithGrades()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('SQ1', N'录学院')");
		// Only SQK1 gets a grade row. It is tied to its class through bjid, the class id. SQK2 has
		// no grade.
		Site.Sql(@"insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) select max(termCode), N'录1班', 'SQK1', N'已录课', 'SQ1' from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) select max(termCode), N'录2班', 'SQK2', N'未录课', 'SQ1' from py_tabterm
			insert into py_cj (xh, kcbh, bjid, cj) select 'SQX1', 'SQK1', id, 80 from py_kkbj where kcbh = 'SQK1'");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/kclrqkc.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/kclrqkc.aspx");
		b.Post(new() { ["drpyx"] = "SQ1" }, "btnSearch.x");
		// By default the list shows the classes without grades, so it holds only SQK2.
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("<td>SQK2</td><td>未录课</td><td>录2班</td>", b.Html);
		// Switching tl to rdoytl lists the classes that have grades instead.
		b.Post(new() { ["tl"] = "rdoytl" }, "btnSearch.x");
		Assert.Contains("<td>SQK1</td><td>已录课</td><td>录1班</td>", b.Html);
		Assert.DoesNotContain("SQK2", b.Html);
		Assert.Matches("window.open\\('[^']*录学院.csv", b.Post(new(), "$lnkToExcel"));
	}

	[Fact]
	public void CourseOpeningSettingTurnsACourseOffAndListsByState()
	{
		// SZK1 has kkjj '0' and pybj '1', which render as 春季 and 开课. SZK2 has kkjj '1' and pybj
		// '0'.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('SZ1', N'设学院') insert into py_kc (kcbh, kcmc, yxsh, kkjj, pybj) values ('SZK1', N'开课甲', 'SZ1', '0', '1'), ('SZK2', N'开课乙', 'SZ1', '1', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/kckksz.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/kckksz.aspx");
		b.Post(new() { ["drpyx"] = "SZ1" }, "btnSearch.x");
		Assert.Contains("(共:2条记录)", b.Html);
		Assert.Matches("SZK1</td>.*开课甲.*<td>春季</td><td>开课</td>", b.Html);
		// The first LinkButton1 in the grid toggles that row's opening state. The next assertion
		// shows that it hit SZK1, which now renders as 不开课.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.Matches("SZK1</td>.*开课甲.*<td>春季</td><td>不开课</td>", b.Html);
		// Both courses are now off, so rdoState '1' lists none and rdoState '0' lists both.
		Assert.Contains("(共:0条记录)", b.Post(new() { ["rdoState"] = "1" }, "$rdoState"));
		Assert.Contains("(共:2条记录)", b.Post(new() { ["rdoState"] = "0" }, "$rdoState"));
		Assert.Contains("window.open('/Scheduling/kcedit.aspx?id=SZK1&Action=view','','') >开课甲</a>", b.Html);	// the course name's link
		Assert.Matches("window.open\\('[^']*课程开课目录信息表.csv", b.Post(new(), "$lnkToExcel"));
		// The view link opens kcedit, which loads the course name into its text box.
		Assert.Contains("value=\"开课甲\"", b.Get("Scheduling/kcedit.aspx?id=SZK1&Action=view"));
	}

	[Fact]
	public void PublicCourseClassesListsTheClassesOfTheCourseInTheTerm()
	{
		// The public course uses the fixed code M1020001, and the finally block removes it with
		// its classes and enrolments.
		Site.Sql("insert into py_kc (kcbh, kcmc) values ('M1020001', N'公共英语一')");
		try
		{
			Site.Sql(@"insert into py_rkjs (jsbh, jsxm) values ('SGT1', N'卫老师')
				insert into py_kkbj (termcode, bjmc, kcbh, kcmc, zjjsbh, rnrs, sksj) select max(termCode), N'公英1班', 'M1020001', N'公共英语一', 'SGT1', 60, N'周三' from py_tabterm
				insert into py_kkbj_xkjg (xh, bjid, lb) select 'SGX1', id, '0' from py_kkbj where bjmc = N'公英1班'
				insert into py_kkbj_xkjg (xh, bjid, lb) select 'SGX2', id, '0' from py_kkbj where bjmc = N'公英1班'");
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Scheduling/py_ggkfb.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/py_ggkfb.aspx");
			// No course is chosen before the search, so the list starts empty.
			Assert.Contains("(共:0条记录)", b.Html);
			b.Post(new() { ["drpkcmc"] = "M1020001" }, "btnSearch.x");
			Assert.Contains("(共:1条记录)", b.Html);
			// The enrolment 2 comes from the two py_kkbj_xkjg rows with lb '0'. The room was never
			// set, so its cell renders as &nbsp;.
			Assert.Contains("<td>公英1班</td><td>公共英语一</td><td>卫老师</td><td>周三</td><td>&nbsp;</td><td>60</td><td>2</td>", b.Html);
		}
		finally { Site.Sql("delete from py_kkbj_xkjg where xh in ('SGX1', 'SGX2') delete from py_kkbj where kcbh = 'M1020001' delete from py_kc where kcbh = 'M1020001'"); }
	}

	[Fact]
	public void PublicCourseClassQueryListsTheClassesOfTheDepartment999CourseInTheTerm()
	{
		// The course belongs to department 999. The class has a capacity of 80 and one enrolled
		// student.
		Site.Sql(@"insert into py_kc (kcbh, kcmc, yxsh) values ('SGK9', N'公共政治', '999')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, rnrs) select max(termCode), N'公政1班', 'SGK9', N'公共政治', 80 from py_tabterm
			insert into py_kkbj_xkjg (xh, bjid, lb) select 'SGX9', id, '0' from py_kkbj where bjmc = N'公政1班'");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/py_ggkfb1.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/py_ggkfb1.aspx");
		// The term value is taken from the first option tag whose only attribute is a numeric
		// value, so the test does not depend on which term codes exist.
		var term = Regex.Match(b.Html, "<option value=\"(\\d+)\">").Groups[1].Value;
		b.Post(new() { ["drpxq"] = term, ["drpkcmc"] = "SGK9" }, "btnSearch.x");
		Assert.Contains("(共:1条记录)", b.Html);
		// No teacher, time or room was seeded, so those three cells render as &nbsp;. They are
		// followed by capacity 80 and enrolment 1.
		Assert.Contains("<td>公政1班</td><td>公共政治</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>80</td><td>1</td>", b.Html);
		// An empty term choice matches no class.
		Assert.Contains("(共:0条记录)", b.Post(new() { ["drpxq"] = "" }, "btnSearch.x"));
	}

	/// <summary>Department p's period p (of the current term 1), room, teacher p+"T" and two classes: p+"1班" on the period, p+"2班" unscheduled.</summary>
	static void Timetable(string p, string teacher = null)
	{
		// @p0 is p, and @p1 is the given teacher or p+"T". For example, Timetable("SKA") creates
		// department SKA named SKA院, room SKAR named SKA教室, a period named SKA, class SKA1班 of
		// course SKAC1 with one session on that period, and class SKA2班 of course SKAC2 with no
		// session. Both classes are in term 1 and taught by SKAT.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values (@p0, @p0 + N'院') insert into py_jsjbxx (jslbh, dz) values (@p0 + 'R', @p0 + N'教室')
			insert into py_kcjc (mc, sortid, sjbz, btime, etime) values (@p0, 1, '1', '08:00', '08:45')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, zjjsbh, jsbh, kkfs, sksj) values (1, @p0 + N'1班', @p0 + 'C1', @p0 + N'课一', @p0, 2, @p1, @p0 + 'R', '1', N'星期三1节')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, zjjsbh, kkfs) values (1, @p0 + N'2班', @p0 + 'C2', @p0 + N'课二', @p0, @p1, '0')
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, '2049-03-03', c.id, N'第一节' from py_kkbj k, py_kcjc c where k.kcbh = @p0 + 'C1' and c.mc = @p0", p, teacher ?? p + "T");
		// A caller that passes its own teacher inserts that teacher row itself, as the admin row
		// is inserted in TeacherOwnTimetable.
		if (teacher == null) Site.Sql("insert into py_rkjs (jsbh, jsxm) values (@p0 + 'T', @p0 + N'老师')", p);
	}

	/// <summary>
	/// Only the periods named p are deleted. The other rows a fixture inserts stay in the database.
	/// </summary>
	static void DropPeriod(string p) => Site.Sql("delete from py_kcjc where mc = @p0", p);	// CourseSectionsAddsEditsAndDeletesPeriods counts the periods

	[Fact]
	public void DepartmentTimetableShowsTheClassesAsTimetableAndListAndPrintsThem()
	{
		Timetable("SKA");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Scheduling/kbcx_yx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/kbcx_yx.aspx");
			// drpxq "1" matches termcode 1, the term the fixture's classes use.
			b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "SKA" }, "btnSearch.x");
			// The timetable cell lists the class, the room and the teacher in parentheses, and
			// then the session text 期三1节.
			Assert.Contains("<td>SKA1班<br>(SKA教室)(SKA老师)期三1节<br></td>", b.Html);
			// Rd2 switches from the grid to a list, which holds both the scheduled class and the
			// unscheduled one.
			b.Post(new() { ["view"] = "Rd2" }, "$Rd2");
			Assert.Contains("(共:2条记录)", b.Html);
			// The cells are course code, course name, class, credit 2.0, an empty cell, teacher,
			// room, sksj, and kkfs '1' rendered as 网上选课.
			Assert.Contains("<td>SKAC1</td><td>SKA课一</td><td>SKA1班</td><td>2.0</td><td>&nbsp;</td><td>SKA老师</td><td>SKA教室</td><td>星期三1节</td><td>网上选课</td>", b.Html);
			Assert.Contains("<td>SKAC2</td><td>SKA课二</td><td>SKA2班</td>", b.Html);
			// Linkbutton2 answers with a link to the report print page for pkqkReport. The report
			// page then shows the unscheduled class as well.
			Assert.Contains("/NsoftReport/doPrint.aspx?reportID=pkqkReport", b.Post(new(), "$Linkbutton2"));
			Assert.Contains("SKA2班", b.Get("NsoftReport/doPrint.aspx?reportID=pkqkReport"));
			b.Get("Scheduling/kbcx_yx.aspx");
			// Linkbutton1 opens the print page with the term code, the term name, the department
			// code and the department name in the query string.
			Assert.Contains("window.open('kbcx_yxPrint.aspx?xq=1&xqmc=2026-2027学年第一学期&yxsh=SKA&yxmc=SKA院')", b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "SKA" }, "$Linkbutton1"));
			b.Get("Scheduling/kbcx_yxPrint.aspx?xq=1&xqmc=2026-2027学年第一学期&yxsh=SKA&yxmc=SKA院");
			Assert.Contains("2026-2027学年第一学期SKA院总课表", b.Html);
			Assert.Contains("开学日期：2026-09-01", b.Html);
			Assert.Contains("<td>SKA1班<br>(SKA教室)(SKA老师)期三1节<br></td>", b.Html);
			// The unscheduled class is printed in a table below the timetable, with its course and
			// teacher.
			Assert.Contains("<td>SKA2班</td><td>SKA课二</td><td>SKA老师</td>", b.Html);	// 未排上课时间的班级
		}
		finally { DropPeriod("SKA"); }
	}

	[Fact]
	public void DepartmentWholeTimetablesShowTheDepartmentsClassesAndOpenTheirPrint()
	{
		Timetable("SKB");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			var menu = b.Get("leftmenu.aspx?ma=12");
			// Each pair is a query page and the print page its Linkbutton1 opens. kbcx_yx_fxls
			// shares kbcx_yxPrint with kbcx_yx.
			foreach (var (page, print) in new[] { ("kbcx_yx1", "kbcx_yxPrint1"), ("kbcx_yx_fxls", "kbcx_yxPrint") })
			{
				Assert.Contains("<a href=\"Scheduling/" + page + ".aspx\" target=\"main\">", menu);
				b.Get("Scheduling/" + page + ".aspx");
				b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "SKB" }, "btnSearch.x");
				Assert.Contains("<td>SKB1班<br>(SKB教室)(SKB老师)期三1节<br></td>", b.Html);
				Assert.Contains("<td>SKB2班</td><td>SKB课二</td><td>SKB老师</td>", b.Html);
				// Only the start of the window.open call is checked, because the term name follows
				// xqmc= in the query string.
				Assert.Contains("window.open('" + print + ".aspx?xq=1&xqmc=", b.Post(new(), "$Linkbutton1"));
			}
			// With xqmc T, the title is xqmc plus yxmc plus 总课表, so T and SKB院 give TSKB院总课表.
			b.Get("Scheduling/kbcx_yxPrint1.aspx?xq=1&xqmc=T&yxsh=SKB&yxmc=SKB院");
			Assert.Contains("TSKB院总课表", b.Html);
			Assert.Contains("<td>SKB1班<br>(SKB教室)(SKB老师)期三1节<br></td>", b.Html);
			Assert.Contains("<td>SKB2班</td><td>SKB课二</td>", b.Html);
		}
		finally { DropPeriod("SKB"); }
	}

	[Fact]
	public void TeacherOwnTimetableShowsTheLoginTeachersClassesAndPrintsThem()
	{
		// Passing "admin" makes the logged-in user the class teacher, so Timetable does not insert
		// SKCT. The next line inserts admin as the teacher named 管老师.
		Timetable("SKC", "admin");
		Site.Sql("insert into py_rkjs (jsbh, jsxm) values ('admin', N'管老师')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Scheduling/kbcx_rkjs_bjfw.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/kbcx_rkjs_bjfw.aspx");
			// No department is posted, because this page lists the classes of the logged-in
			// teacher.
			b.Post(new() { ["drpxq"] = "1" }, "btnSearch.x");
			// This page formats the cell differently from the department pages: course, class,
			// room with the label 教室:, and then the weekday and period.
			Assert.Contains("<td>课程:SKC课一<br>班级:SKC1班<br>(教室:SKC教室)<br>三1节<br></td>", b.Html);
			Assert.Contains("<td>SKC2班</td><td>SKC课二</td><td>管老师</td>", b.Html);
			Assert.Contains("window.open('kbcx_jsPrint.aspx?xq=1&xqmc=2026-2027学年第一学期')", b.Post(new(), "$Linkbutton1"));
			b.Get("Scheduling/kbcx_jsPrint.aspx?xq=1&xqmc=2026-2027学年第一学期");
			// The title is xqmc, the teacher's name and 老师课表, separated by spaces.
			Assert.Contains("2026-2027学年第一学期 管老师 老师课表", b.Html);
			Assert.Contains("<td>课程:SKC课一<br>班级:SKC1班<br>(教室:SKC教室)<br>三1节<br></td>", b.Html);
			Assert.Contains("<td>SKC2班</td><td>SKC课二</td><td>管老师</td>", b.Html);
		}
		finally { DropPeriod("SKC"); Site.Sql("delete from py_rkjs where jsbh = 'admin' delete from py_kkbj where zjjsbh = 'admin'"); }
	}

	[Fact]
	public void TimetablePrintsOfTeacherRoomAndMajorShowTheirClasses()
	{
		Timetable("SKD");
		// Student SKDX1 of major SKDZ is enrolled in class SKDC1, so the major print below has a
		// student of that major.
		Site.Sql("insert into xj (xh, xm, zydm) values ('SKDX1', N'课生', 'SKDZ') insert into py_kkbj_xkjg (xh, bjid, lb) select 'SKDX1', id, '0' from py_kkbj where kcbh = 'SKDC1'");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			// The teacher print selects by teacher code. The title puts xqmc and the teacher name
			// apart with spaces.
			b.Get("Scheduling/kbcx_rkjsPrint.aspx?xq=1&xqmc=T&jsbh=SKDT");
			Assert.Contains("T SKD老师 老师课表", b.Html);
			Assert.Contains("<td>SKD1班<br>(SKD教室)(SKD老师)期三1节<br></td>", b.Html);
			Assert.Contains("<td>SKD2班</td><td>SKD课二</td>", b.Html);
			b.Get("Scheduling/kbcx_rkjsPrint1.aspx?xq=1&xqmc=T&jsbh=SKDT");
			Assert.Contains("T SKD老师 老师研究生课程表", b.Html);
			Assert.Contains("<td>SKD1班<br>(SKD教室)(SKD老师)期三1节<br></td>", b.Html);
			// The room print takes the room code in the same jsbh parameter.
			b.Get("Scheduling/kbcx_jsapPrint.aspx?xq=1&xqmc=T&jsbh=SKDR");
			Assert.Contains("T SKD教室 教室使用情况表", b.Html);
			Assert.Contains("<td>SKD1班<br>(SKD教室)(SKD老师)期三1节<br></td>", b.Html);
			// The major print takes the department, the major code and the major name, and shows
			// them as xqmc plus zymc plus 专业课表.
			b.Get("Scheduling/kbcx_zyPrint.aspx?xq=1&xqmc=T&yxsh=SKD&zydm=SKDZ&zymc=Z");
			Assert.Contains("TZ专业课表", b.Html);
			Assert.Contains("<td>SKD1班<br>(SKD教室)(SKD老师)期三1节<br></td>", b.Html);
			Assert.Contains("<td>SKD2班</td><td>SKD课二</td>", b.Html);
		}
		finally { DropPeriod("SKD"); }
	}

	[Fact]
	public void CourseCatalogueListsTheDepartmentsOpenCoursesPrintsExportsAndOpensTheCourse()
	{
		// SKE1 is open (pybj '1') and has English name, teacher, teaching method and remark. SKE2
		// is closed.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('SKE', N'目录院') insert into py_rkjs (jsbh, jsxm) values ('SKET', N'孙老师')
			insert into py_kc (kcbh, kcmc, kcywmc, kcxf, kczxs, kkjj, yxsh, jsbh, jsml, pybj, bz) values ('SKE1', N'目录课', 'Catalogue', 2, 36, '1', 'SKE', 'SKET', N'讲授', '1', N'备注甲')
			insert into py_kc (kcbh, kcmc, yxsh, pybj) values ('SKE2', N'停开课', 'SKE', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/kckksearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/kckksearch.aspx");
		b.Post(new() { ["drpyx"] = "SKE" }, "btnSearch.x");
		// Only the open course SKE1 is counted.
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("onMouseOver=\"javascript:this.bgColor=", b.Html);	// the rows light up under the mouse
		// The teacher cell joins the teacher name and jsml with a space. kkjj '1' shows 秋季, credit
		// 2 shows 2.0, and the empty cell before the remark renders as &nbsp;.
		Assert.Contains("<td>SKE1</td><td><a href=# onclick=javascript:window.open('/Scheduling/kcedit.aspx?id=SKE1&Action=view','','') >目录课</a></td><td>Catalogue</td><td>孙老师 讲授</td><td>秋季</td><td>2.0</td><td>36</td><td>&nbsp;</td><td>备注甲</td>", b.Html);
		// SKE2 is closed, so searching its code returns nothing.
		Assert.Contains("(共:0条记录)", b.Post(new() { ["CourseCodeBox"] = "SKE2" }, "btnSearch.x"));
		// The course-code box is cleared before printing, so the report covers the department's
		// open courses again.
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=wjxstjReport", b.Post(new() { ["CourseCodeBox"] = "" }, "$Linkbutton1"));
		Assert.Contains("目录课", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
		// The page is loaded fresh before the export, and the department is posted again with it.
		b.Get("Scheduling/kckksearch.aspx");
		Assert.Matches("window.open\\('[^']*课程开课信息表.csv", b.Post(new() { ["drpyx"] = "SKE" }, "$lnkToExcel"));
		b.Get("Scheduling/kcedit.aspx?id=SKE1&Action=view");
		// In view mode the name box is read-only, and the department list has the course's
		// department selected.
		Assert.Contains("value=\"目录课\" readonly=\"ReadOnly\" name=\"CourseNameBox\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"SKE\">目录院</option>", b.Html);
	}

	[Fact]
	public void CourseCatalogueShowsAnAngleBracketInACourseName()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('SKW', N'模板院')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/kcedit.aspx");
		// kcedit without an id adds a new course. The name holds angle brackets.
		Assert.Contains("alert('保存成功！')", b.Post(new() { ["CourseCodeBox"] = "SKW1", ["CourseNameBox"] = "vector<T> 编程", ["txtYXSH"] = "SKW", ["CourseCreditBox"] = "2", ["CourseHoursBox"] = "36" }, "$cmdAdd"));
		b.Get("Scheduling/kckksearch.aspx");
		// The catalogue encodes the brackets as &lt; and &gt; inside the link text.
		Assert.Contains(">vector&lt;T&gt; 编程</a></td>", b.Post(new() { ["drpyx"] = "SKW" }, "btnSearch.x"));
	}

	[Fact]
	public void CourseEditAddsACourseWithItsStudentTypesChangesItAndRefusesATakenCode()
	{
		// Student type SKF has xsfl '20' and appears as a checkbox labelled 编辑类 on the edit page.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('SKF', N'编辑院') insert into dm_xslb (xslbm, xslb, xsfl) values ('SKF', N'编辑类', '20')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/kcedit.aspx");
		// The checkbox's index in StudentTypeList depends on the other student types, so its field
		// name is read from the label in the page.
		var type = Regex.Match(b.Html, "name=\"(StudentTypeList\\$\\d+)\" /><label for=\"StudentTypeList_\\d+\">编辑类").Groups[1].Value;
		b.Post(new() { ["CourseCodeBox"] = "SKF1", ["CourseNameBox"] = "新课程", ["txtYXSH"] = "SKF", ["CourseCreditBox"] = "3", ["CourseHoursBox"] = "54", [type] = "on" }, "$cmdAdd");
		Assert.Contains("alert('保存成功！')", b.Html);
		// Posting the same course code again is refused with 保存出错!.
		Assert.Contains("保存出错!", b.Post(new() { ["CourseCodeBox"] = "SKF1", ["CourseNameBox"] = "重复" }, "$cmdAdd"));
		b.Get("Scheduling/kcedit.aspx?id=SKF1");
		// With an id, the edit page loads the course: credit 3 shows 3.0 and the chosen student
		// type is checked.
		Assert.Contains("value=\"3.0\"", b.Html);
		Assert.Matches("checked=\"checked\" /><label for=\"StudentTypeList_\\d+\">编辑类", b.Html);
		// With an id in the URL, cmdAdd changes the loaded course, and the new name is read back.
		b.Post(new() { ["CourseNameBox"] = "改名课程" }, "$cmdAdd");
		Assert.Contains("value=\"改名课程\"", b.Get("Scheduling/kcedit.aspx?id=SKF1"));
	}

	[Fact]
	public void DepartmentAndProfessionalCourseCataloguesListTheOpenCourses()
	{
		// SKG1 is tied through py_kc_xslb to student type SKG of xsfl '20'. SKG2 is open but has
		// no type, and SKG3 is closed.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('SKG', N'院目录') insert into dm_xslb (xslbm, xslb, xsfl) values ('SKG', N'专学类', '20')
			insert into py_kc (kcbh, kcmc, kcxf, yxsh, pybj) values ('SKG1', N'专学课', 2, 'SKG', '1'), ('SKG2', N'学术课', 3, 'SKG', '1'), ('SKG3', N'停课', 1, 'SKG', '0')
			insert into py_kc_xslb (kcbh, xslb) values ('SKG1', 'SKG')");
		var b = new Browser();
		b.Login("admin", "admin123");
		var menu = b.Get("leftmenu.aspx?ma=12");
		Assert.Contains("<a href=\"Scheduling/kckksearch_yx.aspx\" target=\"main\">", menu);
		Assert.Contains("<a href=\"Scheduling/kckksearch_fxls.aspx\" target=\"main\">", menu);
		b.Get("Scheduling/kckksearch_yx.aspx");
		b.Post(new() { ["drpyx"] = "SKG" }, "btnSearch.x");
		// The department catalogue lists both open courses.
		Assert.Contains("(共:2条记录)", b.Html);
		Assert.Contains("<td>SKG1</td><td>专学课</td>", b.Html);
		// Filtering by SKG2 leaves one row.
		Assert.Contains("(共:1条记录)", b.Post(new() { ["CourseCodeBox"] = "SKG2" }, "btnSearch.x"));
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$Linkbutton1"));
		b.Get("Scheduling/kckksearch_fxls.aspx");
		b.Post(new() { ["drpyx"] = "SKG" }, "btnSearch.x");
		// The professional catalogue lists only SKG1, the course with the student-type row.
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("<td>SKG1</td><td>专学课</td>", b.Html);
		Assert.Matches("window.open\\('[^']*课程开课信息表.csv", b.Post(new(), "$lnkToExcel"));
	}

	[Fact]
	public void TopicReviewPassesOneAndAllAndSendsOneBack()
	{
		Site.Sql("delete from jsbh_dsbh where jsbh = 'admin'");
		// SKH1 and SKH2 are academic (xsfl 10 and 11) and SKH3 has xsfl 20. All three topics are
		// unreviewed (sftg '0').
		Site.Sql(@"insert into xj (xh, xm, xsfl, yxsh) values ('SKH1', N'审一', '10', 'SKH'), ('SKH2', N'审二', '11', 'SKH'), ('SKH3', N'审三', '20', 'SKH')
			insert into xw_lwktbgsqb (xh, lwtm, sqrq, sftg) values ('SKH1', N'题目一', '2034-03-01', '0'), ('SKH2', N'题目二', '2034-03-02', '0'), ('SKH3', N'题目三', '2034-03-03', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ktbgsh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/ktbgsh.aspx");
		// The number range SKH1 to SKH3 covers all three students. Image2.x is the image button
		// that runs the search.
		b.Post(new() { ["StudentIdFromBox"] = "SKH1", ["StudentIdToBox"] = "SKH3" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);	// 学术学位 (xsfl 10, 11) only
		Assert.Contains("<td>SKH1</td><td>审一</td>", b.Html);
		Assert.DoesNotContain("<td>SKH3</td>", b.Html);
		// ctl02 is the first data row of the grid. Its LinkButton1 passes that topic, which leaves
		// 1 unreviewed.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton1").Value);
		Assert.Contains("(共有1人)", b.Html);
		// Ticking OpenTopicCheckBox posts back and shows the warning that passing opens the topic
		// at once.
		Assert.Contains("审核通过后系统立即开题", b.Post(new() { ["OpenTopicCheckBox"] = "on" }, "$OpenTopicCheckBox"));
		b.Post(new(), "$ApproveAllButton");
		Assert.Contains("(共有0人)", b.Html);
		// drostatus 1 lists the passed topics, now both students.
		b.Post(new() { ["drostatus"] = "1" }, "$drostatus");
		Assert.Contains("(共有2人)", b.Html);
		// LinkButton3 of the first passed row sends that topic back.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton3").Value);
		Assert.Contains("(共有1人)", b.Html);
		// drostatus 0 again lists unreviewed topics, which now holds the one sent back.
		Assert.Contains("(共有1人)", b.Post(new() { ["drostatus"] = "0" }, "$drostatus"));
		// An opened topic shows today's date in the ksrq field of the degree edit page.
		var started = $"value=\"{DateTime.Now:yyyy-MM-dd}\" name=\"ksrq\"";
		Assert.Contains(started, b.Get("Degree/EditdbxxInfo.aspx?xh=SKH2&user=gly"));	// 审核通过即开题 opened the topic
		Assert.DoesNotContain(started, b.Get("Degree/EditdbxxInfo.aspx?xh=SKH1&user=gly"));
		try
		{
			Site.Sql("update syspara set xxdm='10462'");	// that school's list has the 详细 column
			b.Get("Scheduling/ktbgsh.aspx");
			// With this school code, the review page answers from ProposalApprovalPage.aspx.
			Assert.EndsWith("/Scheduling/ProposalApprovalPage.aspx", b.Url.AbsolutePath);
			Assert.Contains("<title>开题报告题目审核</title>", b.Html);
			// Either student matches, because the test does not fix which row was first in the
			// passed list.
			Assert.Matches("<td>SKH[12]</td><td>审[一二]</td>", b.Html);	// the one sent back
		}
		finally { Site.Sql("update syspara set xxdm='10000'"); }
	}

	[Fact]
	public void ProfessionalTopicReviewPassesTheTopicAndShowsItsDetail()
	{
		Site.Sql("delete from jsbh_dsbh where jsbh = 'admin'");
		// SKI1 has xsfl '20' with the opinion text 依据甲. SKI2 has xsfl '10'.
		Site.Sql(@"insert into xj (xh, xm, xsfl, yxsh) values ('SKI1', N'专一', '20', 'SKI'), ('SKI2', N'学二', '10', 'SKI')
			insert into xw_lwktbgsqb (xh, lwtm, sqrq, sftg, xtyj) values ('SKI1', N'专题目', '2034-03-01', '0', N'依据甲'), ('SKI2', N'学题目', '2034-03-01', '0', null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ktbgsh_fxls_dradatra.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/ktbgsh_fxls_dradatra.aspx");
		b.Post(new() { ["txtxh1"] = "SKI1", ["txtxh2"] = "SKI2" }, "Image2.x");
		// The professional page lists only the xsfl '20' student of the range.
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>SKI1</td><td>专一</td>", b.Html);
		// LinkButton2 (详细) answers with a script that opens ktbgshdetail for the row's student
		// number.
		Assert.Contains("window.open('ktbgshdetail.aspx?xh=SKI1'", b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton2").Value));
		// LinkButton1 passes the topic, which leaves no unreviewed student. drostatus 1 then lists
		// it.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton1").Value);
		Assert.Contains("(共有0人)", b.Html);
		Assert.Contains("(共有1人)", b.Post(new() { ["drostatus"] = "1" }, "$drostatus"));
		b.Get("Scheduling/ktbgshdetail.aspx?xh=SKI1");
		Assert.Contains("value=\"专题目\" name=\"txtlwtm\"", b.Html);
		// The detail page shows the topic title in txtlwtm and xtyj in a textarea.
		Assert.Contains("依据甲</textarea>", b.Html);
		// lnkExit answers with a script that closes the window.
		Assert.Contains("window.close()", b.Post(new(), "$lnkExit"));
	}

	[Fact]
	public void OpeningResultReviewOpensTheTopicAndSendsOneBack()
	{
		Site.Sql("delete from jsbh_dsbh where jsbh = 'admin'");
		// All three topics are passed (sftg '1'), but SKJ3 has status '0', so only two students
		// are listed.
		Site.Sql(@"insert into xj (xh, xm, xsfl, yxsh, status) values ('SKJ1', N'开一', '10', 'SKJ', '1'), ('SKJ2', N'开二', '11', 'SKJ', '1'), ('SKJ3', N'开三', '10', 'SKJ', '0')
			insert into xw_lwktbgsqb (xh, lwtm, sqrq, sftg, pyyj) values ('SKJ1', N'开题一', '2034-03-01', '1', N'评阅意见甲乙丙'), ('SKJ2', N'开题二', '2034-03-01', '1', null), ('SKJ3', N'开题三', '2034-03-01', '1', null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ktbgktjgsh_dradatra.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/ktbgktjgsh_dradatra.aspx");
		b.Post(new() { ["StudentIdFromBox"] = "SKJ1", ["StudentIdToBox"] = "SKJ3" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);	// students in school (status 1) only
		// The review opinion is cut to its first five characters plus "...". For example, the
		// seven-character 评阅意见甲乙丙 shows as 评阅意见甲....
		Assert.Contains("<td>评阅意见甲...</td>", b.Html);
		// The first row's LinkButton1 passes one student, and ApproveAllButton then passes the
		// other.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton1").Value);
		Assert.Contains("(共有1人)", b.Html);
		b.Post(new(), "$ApproveAllButton");
		Assert.Contains("(共有0人)", b.Html);
		// drostatus 2 lists the passed results, and LinkButton3 sends the first one back.
		b.Post(new() { ["drostatus"] = "2" }, "$drostatus");
		Assert.Contains("(共有2人)", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton3").Value);
		Assert.Contains("(共有1人)", b.Html);
		// Any py_ktbg rows for the two students are removed at the end.
		Site.Sql("delete from py_ktbg where xh in ('SKJ1', 'SKJ2')");
	}

	[Fact]
	public void TeachingPlanAddsEditsAndDeletesTheSessionsOfTheTeachersCourse()
	{
		// The course belongs to admin. Its ckwx text appears on the plan page, and the two dm_ksfs
		// rows give the teaching-method choices.
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf, kczxs, kkfs, jsbh, ckwx) values ('SKK1', N'计划课', 2, 36, N'考试', 'admin', N'教材甲') insert into dm_ksfs (ksfsm, ksfs) values ('SK1', N'讲授'), ('SK2', N'讨论')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Scheduling/py_kcskjhlist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/py_kcskjhlist.aspx");
			// cmdAdd on the list, with term 1 chosen, opens the plan edit page.
			b.Post(new() { ["drpxq"] = "1" }, "$cmdAdd");
			Assert.Contains("py_kcskjhedit.aspx", b.Url.ToString());
			// Choosing the course posts back and fills lblskjcjcks from the course's ckwx.
			b.Post(new() { ["drpkcmc"] = "SKK1" }, "$drpkcmc");
			Assert.Contains("<span id=\"lblskjcjcks\">教材甲</span>", b.Html);
			// The insert row is ctl02. Inserting with an empty 课次 is refused.
			Assert.Contains("alert('课次不可为空!')", b.Post(new() { ["txtkckc"] = "" }, "$dgData$ctl02$cmdInsert"));
			b.Post(new() { ["txtskdx"] = "硕士一年级", ["txtkckc"] = "1", ["txtss"] = "3", ["txtsknrzy"] = "绪论", ["drpskfs"] = "SK2", ["txtkwyq"] = "预习" }, "$dgData$ctl02$cmdInsert");
			// The new row shows the course name, 课次 1, an empty cell, 3 periods, the content, the
			// method name for SK2 and the requirement.
			Assert.Contains("<span id=\"dgData_ctl02_lblkcmc\">计划课</span></td><td>1</td><td></td><td>3</td><td>绪论</td><td><span id=\"dgData_ctl02_lblskfs\">讨论</span></td><td>预习</td>", b.Html);
			// cmdEdit switches the row to edit mode, where the fields carry a trailing 1 in their
			// names.
			b.Post(new(), "$dgData$ctl02$cmdEdit");
			Assert.Contains("value=\"硕士一年级\" name=\"txtskdx\"", b.Html);
			// The update changes 课次 to 2 and the method to SK1, which shows as 讲授.
			b.Post(new() { ["dgData$ctl02$txtkckc1"] = "2", ["dgData$ctl02$drpskfs1"] = "SK1" }, "$dgData$ctl02$cmdUpdate");
			Assert.Contains("<td>2</td>", b.Html);
			Assert.Contains("lblskfs\">讲授</span>", b.Html);
			b.Get("Scheduling/py_kcskjhlist.aspx");
			b.Post(new() { ["drpxq"] = "1" }, "cmdQuery.x");
			// The list links the course name to the edit page and shows hours 36, credit 2.0 and
			// kkfs 考试.
			Assert.Contains("<td>SKK1</td><td><a href=\"py_kcskjhedit.aspx?kcbh=SKK1\">计划课</a></td><td>36</td><td>2.0</td><td>考试</td>", b.Html);
			b.Get("Scheduling/py_kcskjhedit.aspx?kcbh=SKK1");
			// LinkButton1 of the first row deletes the session, so no row label remains.
			b.Post(new(), "$dgData$ctl02$LinkButton1");
			Assert.DoesNotContain("lblkcmc", b.Html);
		}
		finally { Site.Sql("delete from py_kcskjh where kcbh = 'SKK1' delete from py_kc where kcbh = 'SKK1'"); }
	}

	[Fact]
	public void ProfessionalScheduleListsTheDepartmentsProfessionalClassesAndPrintsThem()
	{
		// Course SKL2 is tied to a student type of xsfl '20'. SKL1 is not, so only the SKL2 class
		// counts as professional.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('SKL', N'专排院') insert into dm_xslb (xslbm, xslb, xsfl) values ('SKL', N'专排类', '20') insert into py_kc_xslb (kcbh, xslb) values ('SKL2', 'SKL')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kkfs) values (1, N'专排1班', 'SKL1', N'学术课', 'SKL', '1'), (1, N'专排2班', 'SKL2', N'专学课', 'SKL', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/pk_fxls1.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pk_fxls1.aspx");
		b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "SKL" }, "btnSearch.x");
		// Only the class of SKL2 is listed.
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("<td>SKL2</td><td>专学课</td><td>专排2班</td>", b.Html);
		// Linkbutton2 links to the fxlspkqkReport print, which then shows that class.
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=fxlspkqkReport", b.Post(new(), "$Linkbutton2"));
		Assert.Contains("专排2班", b.Get("NsoftReport/doPrint.aspx?reportID=fxlspkqkReport"));
	}

	[Fact]
	public void WorkloadCoefficientsAreSavedAndClassCoefficientsAddedEditedDeleted()
	{
		// The course level SKM and the two categories give the choices for the class coefficient
		// grid.
		Site.Sql("insert into dm_kcjb (kcjbm, kcjb) values ('SKM', N'量级') insert into dm_kclb (kclbm, kclb) values ('SKM1', N'量类甲'), ('SKM2', N'量类乙')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/py_gzl_bzbxs.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/py_gzl_bzbxs.aspx");
		// An empty jqxs2 is refused even though the other coefficients are filled.
		Assert.Contains("alert('新加权系数不可为空!')", b.Post(new() { ["bsxs"] = "1.5", ["ssxs"] = "1.2", ["zyxwxs"] = "1.1", ["jqxs1"] = "1", ["jqxs2"] = "" }, "$cmdAdd"));
		Assert.Contains("alert('保存成功！')", b.Post(new() { ["jqxs2"] = "1.3" }, "$cmdAdd"));
		// After saving, the coefficient reloads with two decimals, so 1.3 shows as 1.30.
		Assert.Contains("value=\"1.30\" name=\"jqxs2\"", b.Html);
		// Linkbutton6 saves the per-year coefficients in the same way. ss2 0.8 reloads as 0.80.
		b.Post(new() { ["bs1"] = "2", ["bs2"] = "1.5", ["bs3"] = "1", ["ss1"] = "1", ["ss2"] = "0.8", ["zyxw"] = "0.5" }, "$Linkbutton6");
		Assert.Contains("value=\"0.80\" name=\"ss2\"", b.Html);
		// Choosing level SKM posts back and fills the grid for that level. The insert row's
		// UniqueID is read from the page.
		b.Post(new() { ["drpkcjb"] = "SKM" }, "$drpkcjb");
		var insert = "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$cmdInsert").Value;
		// A lower student bound of 30 above an upper bound of 10 is refused.
		Assert.Contains("alert('人数下限不可大与人数上限!')", b.Post(new() { ["kclb"] = "SKM1", ["txtrsxx"] = "30", ["txtrssx"] = "10", ["txtbzxs"] = "1.2" }, insert));
		b.Post(new() { ["kclb"] = "SKM1", ["txtrsxx"] = "1", ["txtrssx"] = "30", ["txtbzxs"] = "1.2", ["txtbz"] = "小班" }, insert);
		// The row shows the level, the category name, the bounds 1 and 30, the coefficient 1.20
		// and the remark.
		Assert.Contains("<td>量级</td><td>量类甲</td><td>1</td><td>30</td><td>1.20</td><td>小班</td>", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$cmdEdit").Value);
		// This is the name prefix of the first grid control, which is the row now in edit mode.
		// The fields kclb1, txtbzxs1 and cmdUpdate are appended to it.
		var row = Regex.Match(b.Html, @"dgData\$ctl\d+\$").Value;
		Assert.Contains("selected=\"selected\" value=\"SKM1\">量类甲", b.Html);
		// The update changes the category to SKM2 and the coefficient to 1.5, shown as 1.50.
		b.Post(new() { [row + "kclb1"] = "SKM2", [row + "txtbzxs1"] = "1.5" }, "$" + row + "cmdUpdate");
		Assert.Contains("<td>量级</td><td>量类乙</td><td>1</td><td>30</td><td>1.50</td>", b.Html);
		// LinkButton1 deletes the row, so the count becomes 0.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.Contains("系数信息共有：(0)条", b.Html);
	}

	[Fact]
	public void NewCourseMaintenanceMarksAndUnmarksATeachersClassAsNew()
	{
		// 无师班 has an empty zjjsbh, so the list does not show it.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('SKN', N'新开院') insert into py_rkjs (jsbh, jsxm) values ('SKNT', N'新老师')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, zjjsbh) values (1, N'新开1班', 'SKN1', N'新课一', 'SKN', 'SKNT'), (1, N'无师班', 'SKN2', N'新课二', 'SKN', '')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/py_gzl_xkkcwh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/py_gzl_xkkcwh.aspx");
		b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "SKN" }, "btnSearch.x");
		Assert.Contains("(共:1条记录)", b.Html);	// classes with a teacher only
		// Button1 with no row ticked asks for a selection.
		Assert.Contains("alert('请选择新开课程信息!')", b.Post(new(), "Button1"));
		// Ticking the first row and pressing Button1 marks it as new, so the list of unmarked
		// classes becomes empty.
		b.Post(new() { ["dgData$ctl02$chkSel"] = "on" }, "Button1");
		Assert.Contains("(共:0条记录)", b.Html);
		// rdoyqd lists the marked classes, showing 新开课.
		b.Post(new() { ["qd"] = "rdoyqd" }, "$rdoyqd");
		Assert.Contains("<td>新开1班</td><td>SKN1</td><td>新课一</td><td>新老师</td><td>新开课</td>", b.Html);
		// The export writes a dbf file under /out/.
		Assert.Matches("window.open\\('[^']*/out/\\w+/xkkcxx.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		// Button2 unmarks the ticked class, so the marked list becomes empty again.
		b.Post(new() { ["dgData$ctl02$chkSel"] = "on" }, "Button2");
		Assert.Contains("(共:0条记录)", b.Html);
	}

	[Fact]
	public void TeachingWorkloadIsHoursTimesTheClassCourseAndWeightCoefficients()
	{
		// The rows build both workload results. SKO1 has kcjbm '10' and category SKO, with 40
		// hours. SKO2 has kcjbm '11', with 20 hours, and is marked new for SKOT. 量3班 has no
		// teacher. The class coefficient 1.5 applies to kcjb '10', category SKO and 1 to 30
		// students. The course coefficient table is replaced by a single row.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('SKO', N'量院') insert into py_rkjs (jsbh, jsxm) values ('SKOT', N'量老师')
			insert into py_kc (kcbh, kcmc, kcjbm, kclbm) values ('SKO1', N'量课一', '10', 'SKO'), ('SKO2', N'量课二', '11', '')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, zjjsbh, kczxs) values (1, N'量1班', 'SKO1', N'量课一', 'SKO', 'SKOT', 40), (1, N'量2班', 'SKO2', N'量课二', 'SKO', 'SKOT', 20), (1, N'量3班', 'SKO3', N'无师课', 'SKO', '', 10)
			insert into py_kkbj_xkjg (xh, bjid, lb) select 'SKOX' + bjmc, id, '0' from py_kkbj where kcbh in ('SKO1', 'SKO2')
			insert into py_gzl_bjbzb (xsfl, kcjb, kclx, rsxx, rssx, bzxs) values ('10', '10', 'SKO', 1, 30, 1.5)
			delete from py_gzl_kcxsbzb insert into py_gzl_kcxsbzb (bskcxs, sskcxs, zyxwkcxs, kcjqxs1, kcjqxs2) values (2, 1.2, 1, 1, 1.5)
			insert into py_gzl_kcjqb (termcode, jsbh, kcbh, xkbj) values (1, 'SKOT', 'SKO2', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		var menu = b.Get("leftmenu.aspx?ma=12");
		// Both pages get the same data and must give the same two rows.
		foreach (var page in new[] { "py_gzl_kcjxcx", "py_gzl_hzcx" })
		{
			Assert.Contains("<a href=\"Scheduling/" + page + ".aspx\" target=\"main\">", menu);
			b.Get("Scheduling/" + page + ".aspx");
			// Querying without a term is refused with an alert.
			Assert.Contains("alert('请选择", b.Post(new() { ["drpxq"] = "" }, "cmdQuery.x"));
			b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "SKO" }, "cmdQuery.x");
			// Two rows, because 量3班 has no teacher.
			Assert.Contains("信息列表（共：2条记录）", b.Html);
			// The cells are hours 40, 1 student, class coefficient 1.50, course coefficient 1.20
			// and weight 1.00. The workload is 40 × 1.5 × 1.2 × 1.0 = 72.
			Assert.Contains("<td>SKOT</td><td>量老师</td><td>2026-2027学年第一学期</td><td>SKO1</td><td>量课一</td><td>量1班</td><td>40</td><td>1</td><td>1.50</td><td>1.20</td><td>1.00</td><td>72.000000</td>", b.Html);
			// No class coefficient row matches SKO2, so its class coefficient is 1.00. Its level
			// gives 2.00 and the new-course weight gives 1.50, so the workload is 20 × 1 × 2 × 1.5
			// = 60.
			Assert.Contains("<td>SKO2</td><td>量课二</td><td>量2班</td><td>20</td><td>1</td><td>1.00</td><td>2.00</td><td>1.50</td><td>60.000000</td>", b.Html);	// 博士, 新开课
			Assert.Matches("window.open\\('[^']*/out/\\w+/kcjxks.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		}
	}

	[Fact]
	public void SupervisionWorkloadSumsTheCoefficientsOfTheSupervisorsStudentsByGrade()
	{
		// The supervisor has four students of different grades and types. The per-year coefficient
		// table is replaced by rows for xsfl 10, 11 and 20.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('SKP', N'导院') insert into xk_dsxx (dsbh, dsxm, yxsh) values ('SKPD', N'钱导师', 'SKP')
			insert into xj (xh, xm, dsbh, nj, xsfl) values ('SKP1', N'甲', 'SKPD', '2046', '10'), ('SKP2', N'乙', 'SKPD', '2045', '11'), ('SKP3', N'丙', 'SKPD', '2044', '20'), ('SKP4', N'丁', 'SKPD', '2040', '10')
			delete from py_gzl_yjszdbz insert into py_gzl_yjszdbz (xsfl, ynj, enj, snj) values ('10', 1, 0.8, 0.8), ('11', 2, 1.5, 1), ('20', 0.5, 0.5, 0.5)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/py_gzl_yjszdcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/py_gzl_yjszdcx.aspx");
		// A year that is not four digits is refused.
		Assert.Contains("alert('请输入正确的年度格式 如：2005')", b.Post(new() { ["txtnd"] = "20x6" }, "cmdQuery.x"));
		b.Post(new() { ["txtnd"] = "2046", ["drpyx"] = "SKP" }, "cmdQuery.x");
		Assert.Contains("信息列表（共：1条记录）", b.Html);
		// For year 2046 there is one student in each of the three grades: SKP1 first year under
		// xsfl 10 (1), SKP2 second year under xsfl 11 (1.5), and SKP3 third year under xsfl 20
		// (0.5). The total is 1 + 1.5 + 0.5 = 3.00. SKP4 falls outside the three grades and adds
		// nothing.
		Assert.Contains("<td>SKPD</td><td>钱导师</td><td>导院</td><td>1</td><td>1</td><td>1</td><td>3.00</td>", b.Html);
		Assert.Matches("window.open\\('[^']*/out/\\w+/kcjxks.dbf'\\)", b.Post(new(), "$lnkToExcel"));
	}

	[Fact]
	public void SchedulingListShowsTheTermsClassesByKindPrintsExportsAndDeletesAClass()
	{
		// 模板班 is marked by sfjzpk '1'. 排2班 has one enrolled student.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('SKQ', N'排院')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kczxs, kkfs, sfjzpk) values (1, N'排1班', 'SKQ1', N'排课一', 'SKQ', 40, '0', null), (1, N'排2班', 'SKQ2', N'排课二', 'SKQ', 20, '0', null), (1, N'模板班', 'SKQ3', N'排课三', 'SKQ', 10, '1', '1')
			insert into py_kkbj_xkjg (xh, bjid, lb) select 'SKQX', id, '0' from py_kkbj where kcbh = 'SKQ2'");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/pk.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pk.aspx");
		b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "SKQ" }, "btnSearch.x");
		// The default list shows the two ordinary classes and not the 模板班.
		Assert.Contains("(共:2条记录)", b.Html);
		// The cell after the class name is empty (&nbsp;), followed by hours 40.
		Assert.Contains("<td>SKQ1</td><td>排课一</td><td>排1班</td><td>&nbsp;</td><td>40</td>", b.Html);
		// Linkbutton2 links to the pkqkReport print, which shows the department's classes.
		Assert.Contains("/BelbedorReport/doPrint.aspx?reportID=pkqkReport", b.Post(new(), "$Linkbutton2"));
		Assert.Contains("排2班", b.Get("BelbedorReport/doPrint.aspx?reportID=pkqkReport"));
		// The page is loaded fresh before the export, so the term and department are posted again.
		b.Get("Scheduling/pk.aspx");
		Assert.Matches("window.open\\('[^']*排院.csv", b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "SKQ" }, "$lnkToExcel"));
		// ctl03 is the second data row. Its LinkButton1 deletes that class, which the next
		// assertion shows to be SKQ2.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl03\$LinkButton1").Value);
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.DoesNotContain("SKQ2", b.Html);
		// Rdjzpk switches the list to the 模板班 classes.
		b.Post(new() { ["pklx"] = "Rdjzpk" }, "$Rdjzpk");
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("<td>SKQ3</td><td>排课三</td><td>模板班</td>", b.Html);
	}

	[Fact]
	public void AutoSchedulingPutsACourseIntoAFreeRoomEveryWeekAndEnrolsItsStudents()
	{
		// The fixture gives a room of capacity 50 in SKS, two morning periods, and course SKS1 of
		// 8 hours taught by SKST. Its py_kc_pksz row asks for cs 1 and js 2 from a start date. One
		// student has the course in his plan for term 1.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('SKS', N'自排院') insert into py_rkjs (jsbh, jsxm) values ('SKST', N'自老师') insert into py_jsjbxx (jslbh, dz, yxsh, skrl) values ('SKSR', N'自教室', 'SKS', 50)
			insert into py_kcjc (mc, sortid, sjbz, btime, etime) values ('SKS', 1, '1', '08:00', '08:45'), ('SKS', 2, '1', '08:55', '09:40')
			insert into py_kc (kcbh, kcmc, yxsh, pybj, kkjj, jsbh, kczxs, kcxf, kkfs) values ('SKS1', N'自动课', 'SKS', '1', '1', 'SKST', 8, 2, '0')
			insert into py_kc_pksz (kcbh, cs, js, ksrq) values ('SKS1', 1, 2, '2026-09-07')
			insert into xj (xh, xm, dqxq) values ('SKSX1', N'自生', '1') insert into py_pyjh (xh, kcbh, xxxq) values ('SKSX1', 'SKS1', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Scheduling/pk_auto.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/pk_auto.aspx");
			// Button2 runs the query. There are no classes yet, and the course waits in the
			// pending list with hours 8, cs 1, js 2, the start date, an empty cell and 1 student.
			b.Post(new() { ["TermList"] = "1", ["drpyx"] = "SKS" }, "Button2");
			Assert.Contains("(共:0条记录)", b.Html);
			Assert.Contains("<td>SKS1</td><td>自动课</td><td>8</td><td>1</td><td>2</td><td>2026-09-07</td><td>&nbsp;</td><td>1</td>", b.Html);	// 待排课程, 1 student
			// Button1 runs the automatic scheduling, and Button2 queries again.
			b.Post(new(), "Button1");
			b.Post(new(), "Button2");
			Assert.Contains("(共:1条记录)", b.Html);
			// The new class is named after the course and gets the teacher, the free room and its
			// capacity 50. kkfs renders as 人工安排.
			Assert.Contains("<td>SKS1</td><td>自动课</td><td>自动课</td><td>8</td><td>自老师</td><td>自教室</td><td>50</td><td>人工安排</td>", b.Html);
			// Once scheduled, the course leaves the pending list, so its start date is no longer
			// shown.
			Assert.DoesNotContain("<td>2026-09-07</td>", b.Html);
			// Button3 without a department is refused.
			Assert.Contains("alert('请选择排课学院！')", b.Post(new() { ["drpyx"] = "" }, "Button3"));
			b.Get("Scheduling/kbcx_jsapPrint.aspx?xq=1&xqmc=T&jsbh=SKSR");
			// The room print shows the class booked into that room.
			Assert.Contains("自动课<br>(自教室)(自老师)", b.Html);
		}
		finally { DropPeriod("SKS"); }
	}

	[Fact]
	public void GroupAutoSchedulingSchedulesTheDepartmentsPlannedCoursesFromTheirStartDate()
	{
		// The py_pyfa row ties major SKUZ, xsfl '10', grade and department to course SKU1. The
		// student matches that major, type, grade and department, and is in school.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('SKU', N'组排院') insert into py_rkjs (jsbh, jsxm) values ('SKUT', N'组老师') insert into py_jsjbxx (jslbh, dz, yxsh, skrl) values ('SKUR', N'组教室', 'SKU', 50)
			insert into py_kcjc (mc, sortid, sjbz, btime, etime) values ('SKU', 1, '1', '08:00', '08:45'), ('SKU', 2, '1', '08:55', '09:40')
			insert into py_kc (kcbh, kcmc, yxsh, pybj, kkjj, jsbh, kczxs, kcxf, kkfs) values ('SKU1', N'分组课', 'SKU', '1', '1', 'SKUT', 8, 2, '0')
			insert into py_kc_pksz (kcbh, cs, js, ksrq) values ('SKU1', 1, 2, '2026-09-07')
			insert into xj (xh, xm, xsfl, zydm, nj, yxsh, status) values ('SKUX1', N'组生', '10', 'SKUZ', '2026', 'SKU', '1')
			insert into py_pyfa (zydm, xsfl, nd, yxsh, kcbh, kksj) values ('SKUZ', '10', '2026', 'SKU', 'SKU1', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Scheduling/pk_auto.aspx");
			// Button3 with MaxGroupsText 5 redirects to pk_auto1, carrying the group count,
			// department and term.
			b.Post(new() { ["TermList"] = "1", ["drpyx"] = "SKU", ["MaxGroupsText"] = "5" }, "Button3");
			Assert.Contains("pk_auto1.aspx?gs=5&yx=SKU&xq=1", b.Url.ToString());
			// Button1 on pk_auto1 runs the grouped scheduling and shows the result message on
			// QueryEchoPage.
			b.Post(new(), "Button1");
			Assert.Contains("QueryEchoPage.aspx", b.Url.ToString());
			Assert.Contains("value=\"SKU1分组课自动完成!\" name=\"TextBox1\"", b.Html);
			b.Get("Scheduling/pk.aspx");
			b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "SKU" }, "btnSearch.x");
			// The 8 hours at 2 periods a meeting, once a week, fill four weeks. The start date
			// falls in the term's second week, so the text runs from 第2周 to 第5周.
			Assert.Matches("<td>SKU1</td><td>分组课</td><td>分组课</td><td>2.0</td><td>8</td><td>组老师</td><td>组教室</td><td>第2周至第5周 星期一-上午[^<]*</td><td>1</td><td>网上选课</td>", b.Html);	// 8 hours, 2 a week from Monday 2026-09-07
		}
		finally { DropPeriod("SKU"); }
	}

	/// <summary>
	/// Returns the form field name of a period checkbox in a CheckBoxList. It finds the input whose
	/// id is cell plus "_" plus an index and whose label is the period name, then joins cell and
	/// that index with "$". For example, cell "chk15" with a checkbox "chk15_3" labelled 上午PFXP
	/// gives "chk15$3".
	/// </summary>
	static string Period(string html, string cell, string period) => cell + "$" + Regex.Match(html, "id=\"" + cell + "_(\\d+)\"[^>]*/><label for=\"" + cell + "_\\d+\">" + period + "</label>").Groups[1].Value;

	[Fact]
	public void PkFxlseditEditsAClassFromTheListItsSessionsStudentsAndRoomConflict()
	{
		// Course PFX1 is tied to a student type of xsfl '20'. There is one period PFXP and two
		// students of the department.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('PFX', N'非学院') insert into py_rkjs (jsbh, jsxm) values ('PFXT', N'非老师') insert into py_jsjbxx (jslbh, dz, yxsh, skrl) values ('PFXR', N'非教室', 'PFX', 50)
			insert into dm_xslb (xslbm, xslb, xsfl) values ('PFX', N'非学历X', '20') insert into py_kc_xslb (kcbh, xslb) values ('PFX1', 'PFX')
			insert into py_kcjc (mc, sortid, sjbz) values ('PFXP', 1, '1')
			insert into xj (xh, xm, yxsh, status) values ('PFXX1', N'非甲', 'PFX', '1'), ('PFXX2', N'非乙', 'PFX', '1')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, jsbh, kkfs, rnrs, xkrs, sksj) values (1, N'非表班', 'PFX1', N'非表课', 'PFX', 2, 32, 'PFXT', 'PFXR', '0', 30, 1, N'星期二'), (1, N'非他班', 'PFX2', N'非他课', 'PFX', 2, 32, 'PFXT', 'PFXR', '0', 30, 0, '')
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, case k.kcbh when 'PFX1' then '2026-09-01' else '2026-09-03' end, c.id, N'上午PFXP' from py_kkbj k, py_kcjc c where k.kcbh in ('PFX1', 'PFX2') and c.mc = 'PFXP'
			insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'PFXX1', id, '0', '2026-08-01' from py_kkbj where kcbh = 'PFX1'");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Scheduling/ClassScheduleListPage.aspx");
			b.Post(new() { ["TermDropDown"] = "1", ["drpyx"] = "PFX" }, "btnSearch.x");
			// The list renders __doPostBack calls with &#39; for the quotes. The group captures
			// the UniqueID of the first LinkButton2, which opens the class for editing.
			b.Post(new(), "$" + Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton2)&#39;").Groups[1].Value);
			Assert.Matches(@"pk_fxlsedit.aspx\?id=\d+$", b.Url.PathAndQuery);
			// The edit URL is kept so the class can be opened again after the save.
			var open = b.Url.PathAndQuery;
			Assert.Contains("value=\"非表班\" name=\"txtbjmc\"", b.Html);
			Assert.Contains("value=\"非教室\" name=\"txtjsmc\"", b.Html);
			// The student enrolled in the fixture appears in chklistrgap.
			Assert.Contains("<label for=\"chklistrgap_0\">PFXX1 非甲</label>", b.Html);
			// btnxh adds the student whose number is in BatchStartNoTextBox.
			b.Post(new() { ["BatchStartNoTextBox"] = "PFXX2" }, "btnxh");
			Assert.Contains("PFXX2 非乙</label>", b.Html);
			b.Post(new(), "$LinkButton8");	// the selected week 1: Tuesday 2026-09-01 is the term's first day
			// The week's dates appear in spans, including the Thursday on which 非他班 meets.
			Assert.Contains(">2026-09-03</span>", b.Html);
			// The chk12 cell has PFXP checked because PFX1 already meets on that Tuesday.
			Assert.Matches("name=\"chk12\\$\\d+\" checked=\"checked\" /><label for=\"chk12_\\d+\">上午PFXP</label>", b.Html);
			// Ticking PFXP in chk15 adds Friday. chksfyz asks for the room check, and txtsksjms
			// sets the time text. The save returns to the list.
			b.Post(new() { [Period(b.Html, "chk15", "上午PFXP")] = "on", ["chksfyz"] = "on", ["txtsksjms"] = "星期五" }, "$cmdAdd");
			Assert.EndsWith("/Scheduling/ClassScheduleListPage.aspx", b.Url.AbsolutePath);
			// Both the Tuesday and the Friday session must exist. sksj must read 星期五, xkrs must be
			// 2, and both students must be enrolled with lb '0'.
			Site.Sql(@"if (select count(*) from py_kkbj_sj s join py_kkbj k on k.id = s.bjid where k.kcbh = 'PFX1' and s.rq in ('2026-09-01', '2026-09-04') and k.sksj = N'星期五' and k.xkrs = 2) <> 2
				or (select count(*) from py_kkbj_xkjg x join py_kkbj k on k.id = x.bjid where k.kcbh = 'PFX1' and x.xh in ('PFXX1', 'PFXX2') and x.lb = '0') <> 2 raiserror('not saved', 16, 1)");
			b.Get(open);
			b.Post(new(), "$LinkButton8");
			// Thursday is taken in the same room by 非他班, so the save reports 教室冲突.
			Assert.Contains("教室冲突", b.Post(new() { [Period(b.Html, "chk14", "上午PFXP")] = "on", ["chksfyz"] = "on" }, "$cmdAdd"));	// 非他班 meets in the same room on Thursday
			// After the conflict, PFX1 must have no Thursday session and still exactly its two
			// earlier sessions.
			Site.Sql("if exists (select * from py_kkbj_sj s join py_kkbj k on k.id = s.bjid where k.kcbh = 'PFX1' and s.rq = '2026-09-03') or (select count(*) from py_kkbj_sj s join py_kkbj k on k.id = s.bjid where k.kcbh = 'PFX1') <> 2 raiserror('not rolled back', 16, 1)");
		}
		finally { DropPeriod("PFXP"); }
	}

	[Fact]
	public void PkFxlseditSaysAStudentNumberThatIsNotThereIsNot()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/ClassScheduleListPage.aspx");
		// cmdAdd with a term opens the edit page for a new class.
		b.Post(new() { ["TermDropDown"] = "1" }, "$cmdAdd");
		// PFZ0 matches no student, so both lookups answer with the same alert.
		Assert.Contains("alert('学号不存在!')", b.Post(new() { ["txtcxxsxh"] = "PFZ0" }, "btncxxs"));	// 插班生
		Assert.Contains("alert('学号不存在!')", b.Post(new() { ["txthkxsxh"] = "PFZ0" }, "btnhkxs"));	// 后补选
	}

	[Fact]
	public void PkFxlseditAddsAClassWithTheCourseAndRoomPickedFromTheirLists()
	{
		// Course PFN1 has credit 3, 48 hours, teacher PFNT and a student type of xsfl '20'. Room
		// PFNR seats 40.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('PFN', N'非新院') insert into py_rkjs (jsbh, jsxm) values ('PFNT', N'非新师') insert into py_jsjbxx (jslbh, dz, yxsh, skrl) values ('PFNR', N'非新室', 'PFN', 40)
			insert into py_kc (kcbh, kcmc, kcxf, kczxs, kkfs, jsbh, pybj, yxsh, kkjj) values ('PFN1', N'非新课', 3, 48, '0', 'PFNT', '1', 'PFN', '2')
			insert into dm_xslb (xslbm, xslb, xsfl) values ('PFN', N'专业PFN', '20') insert into py_kc_xslb (kcbh, xslb) values ('PFN1', 'PFN')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/ClassScheduleListPage.aspx");
		b.Post(new() { ["TermDropDown"] = "1" }, "$cmdAdd");	// the term the class is for
		Assert.EndsWith("/Scheduling/pk_fxlsedit.aspx", b.Url.AbsolutePath);
		// Saving before a course is picked is refused.
		Assert.Contains("alert('请选择课程！')", b.Post(new(), "$cmdAdd"));
		// cmdSeachEmp searches courses by department and text. lnkSel on the first result row then
		// picks PFN1.
		b.Post(new() { ["txtYXSH"] = "PFN", ["txtSeachkc"] = "PFN" }, "$cmdSeachEmp");
		b.Post(new(), "$dgDatakc$ctl02$lnkSel");
		// Picking a course fills the class name with the course name.
		Assert.Contains("value=\"非新课\" name=\"txtbjmc\"", b.Html);
		// Saving before a room is picked is refused.
		Assert.Contains("alert('请选择上课教室!')", b.Post(new(), "$cmdAdd"));
		// Linkbutton6 searches rooms. Picking the room copies its capacity 40 into txtrnrs.
		b.Post(new() { ["txtsearchjs"] = "PFNR" }, "$Linkbutton6");
		b.Post(new(), "$dgDataJs$ctl02$lnkSel");
		Assert.Contains("value=\"40\" name=\"txtrnrs\"", b.Html);
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("/Scheduling/ClassScheduleListPage.aspx", b.Url.AbsolutePath);
		// The new class must take the course's credit, hours and teacher, and the room and
		// capacity that were picked.
		Site.Sql("if not exists (select * from py_kkbj where kcbh = 'PFN1' and bjmc = N'非新课' and yx = 'PFN' and termcode = 1 and kcxf = 3 and kczxs = 48 and zjjsbh = 'PFNT' and jsbh = 'PFNR' and rnrs = 40) raiserror('not added', 16, 1)");
	}

	/// <summary>Department p with teacher p+"T", two morning periods named p, and course p+"1" (8 hours, 1 meeting of 2 periods a week from 2026-09-07) for the auto scheduling page.</summary>
	static void AutoCourse(string p)
	{
		// The department and the teacher are both named p. The two periods share the name p, so
		// DropPeriod removes them.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values (@p0, @p0) insert into py_rkjs (jsbh, jsxm) values (@p0 + 'T', @p0)
			insert into py_kcjc (mc, sortid, sjbz, btime, etime) values (@p0, 1, '1', '08:00', '08:45'), (@p0, 2, '1', '08:55', '09:40')
			insert into py_kc (kcbh, kcmc, yxsh, pybj, kkjj, jsbh, kczxs, kcxf, kkfs) values (@p0 + '1', @p0, @p0, '1', '1', @p0 + 'T', 8, 2, '0')
			insert into py_kc_pksz (kcbh, cs, js, ksrq) values (@p0 + '1', 1, 2, '2026-09-07')", p);
	}

	/// <summary>
	/// Logs in and presses Button1 on pk_auto for term 1 and department p, which runs the automatic
	/// scheduling. The page's answer is not checked, so callers inspect the database.
	/// </summary>
	static void AutoSchedule(string p)
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/pk_auto.aspx");
		b.Post(new() { ["TermList"] = "1", ["drpyx"] = p }, "Button1");
	}

	[Fact]
	public void AutoSchedulingBooksTheCoursesHoursOnly()
	{
		AutoCourse("SKX");
		// A single room of capacity 50 in SKX is free for the course.
		Site.Sql("insert into py_jsjbxx (jslbh, dz, yxsh, skrl) values ('SKXR', N'SKX室', 'SKX', 50)");
		try
		{
			AutoSchedule("SKX");
			// The course has 8 hours, so exactly 8 period rows must be booked for its class.
			Site.Sql("if (select count(*) from py_kkbj_sj s join py_kkbj k on k.id = s.bjid where k.kcbh = 'SKX1') <> 8 raiserror('not 8 periods', 16, 1)");
		}
		finally { DropPeriod("SKX"); }
	}

	[Fact]
	public void AutoSchedulingKeepsNoClassOfARoomThatCouldNotTakeTheCourse()
	{
		AutoCourse("SKY");
		// The small room seats 10 and the large one 50. The occupying class holds the small room
		// on the listed days.
		Site.Sql(@"insert into py_jsjbxx (jslbh, dz, yxsh, skrl) values ('SKYA', N'SKY小室', 'SKY', 10), ('SKYB', N'SKY大室', 'SKY', 50)
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, jsbh) values (1, N'SKY占', 'SKYX', N'SKY占', 'SKY', 'SKYA')
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, d.rq, c.id, c.mc from py_kkbj k, py_kcjc c, (select '2026-09-01' rq union select '2026-09-02' union select '2026-09-03' union select '2026-09-04' union select '2026-09-07') d
				where k.kcbh = 'SKYX' and not (c.mc = 'SKY' and c.sortid = 2)");	// the small room has one free period a morning in the first week
		try
		{
			AutoSchedule("SKY");
			// A class left behind in the small room would make the count 2. Exactly one class must
			// exist, and it must be in the large room.
			Site.Sql("if (select count(*) from py_kkbj where kcbh = 'SKY1') <> 1 or not exists (select * from py_kkbj where kcbh = 'SKY1' and jsbh = 'SKYB') raiserror('not one class in the big room', 16, 1)");
		}
		finally { DropPeriod("SKY"); }
	}

	[Fact]
	public void AutoSchedulingSkipsAWeekWhereTheTeacherHasAnotherClass()
	{
		AutoCourse("SKZ");
		// 他班 belongs to another department and room but is taught by SKZT, the course teacher. It
		// holds the first period on the day named in the comment.
		Site.Sql(@"insert into py_jsjbxx (jslbh, dz, yxsh, skrl) values ('SKZR', N'SKZ室', 'SKZ', 50)
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, jsbh, zjjsbh) values (1, N'SKZ他班', 'SKZX', N'SKZ他课', 'SKZO', 'SKZO', 'SKZT')
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, '2026-09-08', c.id, c.mc from py_kkbj k, py_kcjc c where k.kcbh = 'SKZX' and c.mc = 'SKZ' and c.sortid = 1");	// the second Tuesday
		try
		{
			AutoSchedule("SKZ");
			// The course still gets all 8 periods, and none of them on the teacher's busy day.
			Site.Sql("if (select count(*) from py_kkbj_sj s join py_kkbj k on k.id = s.bjid where k.kcbh = 'SKZ1') <> 8 or exists (select * from py_kkbj_sj s join py_kkbj k on k.id = s.bjid where k.kcbh = 'SKZ1' and s.rq = '2026-09-08') raiserror('teacher booked twice', 16, 1)");
		}
		finally { DropPeriod("SKZ"); }
	}

	[Fact]
	public void GroupAutoSchedulingRepeatsOnlyTheWeekdaysItBooked()
	{
		AutoCourse("SKV");
		// cs 2 asks for two meetings a week. The room is blocked on every listed day, leaving only
		// Tuesday free in the first week.
		Site.Sql(@"update py_kc_pksz set cs = 2 where kcbh = 'SKV1' insert into py_jsjbxx (jslbh, dz, yxsh, skrl) values ('SKVR', N'SKV室', 'SKV', 50)
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, jsbh) values (1, N'SKV占', 'SKVX', N'SKV占', 'SKV', 'SKVR')
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, d.rq, c.id, c.mc from py_kkbj k, py_kcjc c, (select '2026-09-07' rq union select '2026-09-09' union select '2026-09-10' union select '2026-09-11' union select '2026-09-14') d
				where k.kcbh = 'SKVX'");	// of the first week only Tuesday 2026-09-08 is free
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			// pk_auto1 is opened directly with 5 groups, department SKV and term 1.
			b.Get("Scheduling/pk_auto1.aspx?gs=5&yx=SKV&xq=1");
			b.Post(new(), "Button1");
			// datepart weekday 3 is Tuesday under SQL Server's default first day of week. All 8
			// periods fall on Tuesdays, that is both periods on each of four Tuesdays, so no other
			// weekday was repeated.
			Site.Sql("if (select count(*) from py_kkbj_sj s join py_kkbj k on k.id = s.bjid where k.kcbh = 'SKV1' and datepart(weekday, s.rq) = 3) <> 8 raiserror('not 4 Tuesdays', 16, 1)");
		}
		finally { DropPeriod("SKV"); }
	}

	[Fact]
	public void TimetablesShowAClassBetweenTwoPeriodsOfAnotherClass()
	{
		// Three periods on one day: 甲班 takes periods 1 and 3, and 乙班 takes period 2 in the same
		// room with the same teacher, admin.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S3A', N'S3A院') insert into py_jsjbxx (jslbh, dz) values ('S3AR', N'S3A室') insert into py_rkjs (jsbh, jsxm) values ('admin', N'S3A师')
			insert into py_kcjc (mc, sortid, sjbz, btime, etime) values ('S3A', 1, '1', '08:00', '08:45'), ('S3A', 2, '1', '08:55', '09:40'), ('S3A', 3, '1', '10:00', '10:45')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, zjjsbh, jsbh, kkfs, sksj) values (1, N'S3A甲班', 'S3A1', N'S3A课甲', 'S3A', 'admin', 'S3AR', '1', N'星期三1,3节'), (1, N'S3A乙班', 'S3A2', N'S3A课乙', 'S3A', 'admin', 'S3AR', '1', N'星期三2节')
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, '2049-03-03', c.id, c.mc from py_kkbj k, py_kcjc c where c.mc = 'S3A' and (k.kcbh = 'S3A1' and c.sortid <> 2 or k.kcbh = 'S3A2' and c.sortid = 2)
			insert into xj (xh, xm, zydm) values ('S3AX', N'S3A生', 'S3AZ') insert into py_kkbj_xkjg (xh, bjid, lb) select 'S3AX', id, '0' from py_kkbj where yx = 'S3A'");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			// Each print page, given the department, teacher, room or major of the fixture, must
			// render the middle class's cell.
			foreach (var page in new[] { "kbcx_yxPrint.aspx?xq=1&xqmc=T&yxsh=S3A&yxmc=M", "kbcx_yxPrint1.aspx?xq=1&xqmc=T&yxsh=S3A&yxmc=M", "kbcx_rkjsPrint.aspx?xq=1&xqmc=T&jsbh=admin",
				"kbcx_rkjsPrint1.aspx?xq=1&xqmc=T&jsbh=admin", "kbcx_jsapPrint.aspx?xq=1&xqmc=T&jsbh=S3AR", "kbcx_zyPrint.aspx?xq=1&xqmc=T&yxsh=S3A&zydm=S3AZ&zymc=Z", "kbcx_jsPrint.aspx?xq=1&xqmc=T" })
				Assert.True(b.Get("Scheduling/" + page).Contains("S3A乙班<br>"), page);
			// The query pages get the same check after a search for term 1 and department S3A.
			foreach (var page in new[] { "kbcx_yx", "kbcx_yx1", "kbcx_yx_fxls", "kbcx_rkjs_bjfw" })
			{
				b.Get("Scheduling/" + page + ".aspx");
				Assert.True(b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "S3A" }, "btnSearch.x").Contains("S3A乙班<br>"), page);
			}
		}
		finally { DropPeriod("S3A"); Site.Sql("delete from py_rkjs where jsbh = 'admin' delete from py_kkbj where zjjsbh = 'admin'"); }
	}

	[Fact]
	public void DepartmentTimetableListsItsClassesWithoutTimeUnderTheTimetable()
	{
		Timetable("S3B");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Scheduling/kbcx_yx.aspx");
			b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "S3B" }, "btnSearch.x");
			// The timetable view lists the class without a session under a 未排上课时间的班级 heading.
			Assert.Contains("未排上课时间的班级", b.Html);
			Assert.Contains("<td>S3B2班</td><td>S3B课二</td><td>S3B老师</td>", b.Html);
			Assert.DoesNotContain("未排上课时间的班级", b.Post(new() { ["view"] = "Rd2" }, "$Rd2"));	// the list holds them
			// %25 decodes to %, which the print page receives as yxsh.
			Assert.Contains("<td>S3B2班</td><td>S3B课二</td>", b.Get("Scheduling/kbcx_yxPrint.aspx?xq=1&xqmc=T&yxsh=%25&yxmc="));	// printed for all departments
		}
		finally { DropPeriod("S3B"); }
	}

	[Fact]
	public void DepartmentTimetablesShowAClassWithoutRoom()
	{
		Timetable("S3C");
		// With the room cleared, the room's parentheses render empty.
		Site.Sql("update py_kkbj set jsbh = null where kcbh = 'S3CC1'");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			// kbcx_yxPrint1 and the two query pages below all keep the empty parentheses.
			Assert.Contains("<td>S3C1班<br>()(S3C老师)期三1节<br></td>", b.Get("Scheduling/kbcx_yxPrint1.aspx?xq=1&xqmc=T&yxsh=S3C&yxmc=M"));
			foreach (var page in new[] { "kbcx_yx1", "kbcx_yx_fxls" })
			{
				b.Get("Scheduling/" + page + ".aspx");
				Assert.Contains("<td>S3C1班<br>()(S3C老师)期三1节<br></td>", b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "S3C" }, "btnSearch.x"));
			}
		}
		finally { DropPeriod("S3C"); }
	}

	[Fact]
	public void TimetablePrintsOpenForATeacherRoomOrTermThatIsNotThere()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		// An unknown teacher still renders the page, with an empty name between the two spaces.
		Assert.Contains("T  老师课表", b.Get("Scheduling/kbcx_rkjsPrint.aspx?xq=1&xqmc=T&jsbh=S3D0"));
		// An unknown term 99 still renders the start-date label.
		Assert.Contains("开学日期：", b.Get("Scheduling/kbcx_rkjsPrint.aspx?xq=99&xqmc=T&jsbh=S3D0"));
		Assert.Contains("T  老师研究生课程表", b.Get("Scheduling/kbcx_rkjsPrint1.aspx?xq=99&xqmc=T&jsbh=S3D0"));
		// The room print and the graduate print render in the same way for an unknown room and
		// term.
		Assert.Contains("T  教室使用情况表", b.Get("Scheduling/kbcx_jsapPrint.aspx?xq=99&xqmc=T&jsbh=S3D0"));
		Assert.Contains("T  老师课表", b.Get("Scheduling/kbcx_jsPrint.aspx?xq=99&xqmc=T"));	// admin teaches nothing
	}

	[Fact]
	public void TopicReviewPassesAllStudentsOfAllPages()
	{
		Site.Sql("delete from jsbh_dsbh where jsbh = 'admin'");
		// Six students, S3E1 to S3E6, are built by a cross join of the numbers, each with an
		// unreviewed topic.
		Site.Sql(@"insert into xj (xh, xm, xsfl, yxsh) select 'S3E' + n, N'全' + n, '10', 'S3E' from (select '1' n union select '2' union select '3' union select '4' union select '5' union select '6') t
			insert into xw_lwktbgsqb (xh, lwtm, sqrq, sftg) select 'S3E' + n, N'题' + n, '2034-03-01', '0' from (select '1' n union select '2' union select '3' union select '4' union select '5' union select '6') t");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/ktbgsh.aspx");
		Assert.Contains("(共有6人)", b.Post(new() { ["StudentIdFromBox"] = "S3E1", ["StudentIdToBox"] = "S3E6" }, "Image2.x"));	// 5 a page
		// Passing all approves all six, including the student on the second page.
		Assert.Contains("(共有0人)", b.Post(new(), "$ApproveAllButton"));
	}

	[Fact]
	public void OpeningResultReviewOpensTheTopicOnlyWhenTickedAndPassesAllPages()
	{
		Site.Sql("delete from jsbh_dsbh where jsbh = 'admin'");
		// Seven students in school, each with a topic already passed (sftg '1').
		Site.Sql(@"insert into xj (xh, xm, xsfl, yxsh, status) select 'S3F' + n, N'开' + n, '10', 'S3F', '1' from (select '1' n union select '2' union select '3' union select '4' union select '5' union select '6' union select '7') t
			insert into xw_lwktbgsqb (xh, lwtm, sqrq, sftg) select 'S3F' + n, N'题' + n, '2034-03-01', '1' from (select '1' n union select '2' union select '3' union select '4' union select '5' union select '6' union select '7') t");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/ktbgktjgsh_dradatra.aspx");
		Assert.Contains("(共有7人)", b.Post(new() { ["StudentIdFromBox"] = "S3F1", ["StudentIdToBox"] = "S3F7" }, "Image2.x"));
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton1").Value);	// 审核通过即开题 not ticked
		Assert.Contains("(共有6人)", b.Html);
		// With the box unticked, passing the first student opened no topic.
		Site.Sql("if exists (select * from py_ktbg where xh like 'S3F%') raiserror('topic opened', 16, 1)");
		b.Post(new() { ["OpenTopicCheckBox"] = "on" }, "$OpenTopicCheckBox");
		// Ticking the box and passing all approves the remaining six.
		Assert.Contains("(共有0人)", b.Post(new(), "$ApproveAllButton"));
		// Exactly six topics are opened: the first pass opened none, so all six come from the
		// pass-all.
		Site.Sql("if (select count(*) from py_ktbg where xh like 'S3F%') <> 6 raiserror('not 6 topics opened', 16, 1)");
	}

	[Fact]
	public void TopicDetailOpensForAStudentWhoseExamDatesAreEmpty()
	{
		// The student has xsfl '30' and a xj_tkxxb row with only the two names filled in.
		Site.Sql("insert into xj (xh, xm, xsfl) values ('S3G1', N'统考生', '30') insert into xj_tkxxb (xh, tkwymc, zhksmc) values ('S3G1', N'英语', N'综合')");
		var b = new Browser();
		b.Login("admin", "admin123");
		// The detail page renders and shows the 英语 value from that row.
		Assert.Contains("value=\"英语\"", b.Get("Scheduling/ktbgshdetail.aspx?xh=S3G1"));
	}

	[Fact]
	public void SchedulingListExportsTheTemplateClasses()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S3H', N'S3H院')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kkfs, sfjzpk) values (1, N'S3H模板班', 'S3H1', N'S3H课', 'S3H', '1', '1'), (1, N'S3H普通班', 'S3H2', N'S3H课二', 'S3H', '1', null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/pk.aspx");
		b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "S3H" }, "btnSearch.x");
		b.Post(new() { ["pklx"] = "Rdjzpk" }, "$Rdjzpk");
		// The regex takes the path after the leading slash in the window.open call and prefixes
		// Site.Root. The file is then downloaded and decoded as UTF-8.
		var csv = System.Text.Encoding.UTF8.GetString(b.Http.GetByteArrayAsync(Site.Root + Regex.Match(b.Post(new(), "$lnkToExcel"), @"window.open\('/([^']*)'").Groups[1].Value).Result);
		// After switching to Rdjzpk, the export holds only the 模板班 class.
		Assert.Contains("S3H模板班", csv);
		Assert.DoesNotContain("S3H普通班", csv);
	}

	[Fact]
	public void ScheduleQueryListsAllDepartmentsClassesAtFirst()
	{
		Site.Sql("insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) select max(termCode), N'S3I班', 'S3I1', N'S3I课', 'S3I' from py_tabterm");
		var b = new Browser();
		b.Login("admin", "admin123");
		// A plain GET with no search already lists the class, whose department S3I has no py_xs
		// row.
		Assert.Contains("<td>S3I1</td><td>S3I课</td><td>S3I班</td>", b.Get("Scheduling/pkjlcx.aspx"));
	}

	[Fact]
	public void WorkloadCoefficientsOpenWithOneRowAndAreKeptWhenASaveFails()
	{
		// Both coefficient tables are replaced by single known rows, so the loaded values can be
		// checked.
		Site.Sql(@"delete from py_gzl_yjszdbz insert into py_gzl_yjszdbz (xsfl, ynj, enj, snj) values ('10', 1.1, 0.9, 0.9)
			delete from py_gzl_kcxsbzb insert into py_gzl_kcxsbzb (bskcxs, sskcxs, zyxwkcxs, kcjqxs1, kcjqxs2) values (2, 1.2, 1, 1, 1.5)");
		var b = new Browser();
		b.Login("admin", "admin123");
		// ynj 1.1 of xsfl '10' loads into ss1 as 1.10.
		Assert.Contains("value=\"1.10\" name=\"ss1\"", b.Get("Scheduling/py_gzl_bzbxs.aspx"));
		// 2,5 is not taken as a number, so no success message appears.
		Assert.DoesNotContain("保存成功", b.Post(new() { ["bsxs"] = "2,5", ["ssxs"] = "1", ["zyxwxs"] = "1", ["jqxs1"] = "1", ["jqxs2"] = "1" }, "$cmdAdd"));
		// The course coefficient row must still hold its earlier values after the refused save.
		Site.Sql("if not exists (select * from py_gzl_kcxsbzb where bskcxs = 2 and kcjqxs2 = 1.5) raiserror('course coefficients lost', 16, 1)");
		// 0,8 likewise blocks the year save, and the year row must keep ynj 1.1.
		Assert.DoesNotContain("保存成功", b.Post(new() { ["bs1"] = "2", ["bs2"] = "1.5", ["bs3"] = "1", ["ss1"] = "1", ["ss2"] = "0,8", ["zyxw"] = "0.5" }, "$Linkbutton6"));
		Site.Sql("if not exists (select * from py_gzl_yjszdbz where xsfl = '10' and ynj = 1.1) raiserror('year coefficients lost', 16, 1)");
	}

	[Fact]
	public void TeachingPlanShowsTheDetailsOfTheCourseChosenInTheList()
	{
		// Both courses belong to admin and carry different ckwx texts.
		Site.Sql("insert into py_kc (kcbh, kcmc, kczxs, jsbh, ckwx) values ('S3J1', N'S3J课一', 36, 'admin', N'教材一'), ('S3J2', N'S3J课二', 18, 'admin', N'教材二')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Scheduling/py_kcskjhlist.aspx");
			b.Post(new() { ["drpxq"] = "1" }, "$cmdAdd");
			// Opening the edit page with kcbh S3J1 shows that course's text.
			Assert.Contains("<span id=\"lblskjcjcks\">教材一</span>", b.Get("Scheduling/py_kcskjhedit.aspx?kcbh=S3J1"));
			// Choosing S3J2 in the dropdown replaces it with that course's text.
			Assert.Contains("<span id=\"lblskjcjcks\">教材二</span>", b.Post(new() { ["drpkcmc"] = "S3J2" }, "$drpkcmc"));
		}
		finally { Site.Sql("delete from py_kc where kcbh in ('S3J1', 'S3J2')"); }
	}
}
