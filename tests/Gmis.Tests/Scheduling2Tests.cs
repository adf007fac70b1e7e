/*
 * Drives the site's Scheduling pages end to end. Each test seeds rows with Site.Sql, logs in with
 * a Browser, opens a page, posts form fields and postback targets, and asserts on the returned
 * HTML. Some tests also check the database with a raiserror query, which fails the call when a row
 * is missing or left behind. Codes and student numbers carry per-test prefixes, so a query
 * narrowed to one department, number range or term finds only that test's rows. A few seeded rows
 * are removed afterwards, mostly in finally blocks: period rows in py_kcjc, admin's jsbh_dsbh
 * mapping and syspara's English exemption course. Because the class is in the "site" xUnit
 * collection, its tests don't run in parallel with other tests in that collection.
 */
using Xunit;

namespace Gmis.Tests;

/// <summary>Scheduling pages (英语归档成绩查询, 教师密码查询, 教学实践院系审核 jxsjshlist/jxsjsh, 教学实践导师审核 jxsjshlist_dssh/jxsjsh_ds, 任课教师排课冲突 TeacherTimetablePage2/TeacherTimetableEditPage, 任课教师信息 StaffEntryPage, 导师所带学生信息 dssdXsInfor, 教师任务书 jsrws/jsrwsprint, 培养计划学生(30类) TrainingPlanCategory30Page, 培养计划学生(20类) TrainingPlanCategory20Page, 培养计划学生(12、13类) TrainingPlanCategory12Page, 未提交培养计划查询 UntrainingPlanQuery, 培养计划课程统计 TrainingPlanStatisticsPage/TrainingPlanDetailPage, 学生培养计划 TrainingPlanPage, 导师指导学生汇总 SupervisorSummaryPage, 教师课表分析 TeacherTimetableAnalysis, 教师课表查询 TeacherTimetableQuery, 教室课表查询 TeacherTimetablePage, 开题报告审核(20类) ThesisProposalReviewPage, 教师个人信息 TeacherInfoPage, 英语免修管理 englishNoStudy, 计算机免修管理 jsjNoStudy, 学位英语免修学分生成 englishCreditGen, 计算机免修学分生成 jsjCreditGen, 英语四六级报名管理 cet46Manage/cet46Print/cert46photo, 学位英语准考证打印 applyPrint_zkz, 学位英语分班设置 englishClassSet, 学位英语分班名单 englisClassList, 学位英语成绩导入 englishMarkImp, 英语档案成绩 englistArchiveMarkInput, 集中授课排课 jzsk_pkedit_fxls, 集中授课排课 jzsk_pkedit, 省学位英语统考报名 englishExamReport, ...).</summary>
[Collection("site")]
public class Scheduling2Tests
{
	/// <summary>
	/// Only the menu link and the page title are checked here; no query is posted to the page.
	/// </summary>
	[Fact]
	public void EnglishArchiveMarkQueryOpensFromTheMenu()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		// The menu page opened with ma=12 is where every test in this class looks for its page
		// link, and each link must target the main frame.
		Assert.Contains("<a href=\"Scheduling/englishArchiveMarkQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		Assert.Contains("<title>英语归档成绩查询</title>", b.Get("Scheduling/englishArchiveMarkQuery.aspx"));
	}

	[Fact]
	public void TeacherPasswordQueryListsTheTeachersByCodeAndName()
	{
		// Three teachers share the department, and the search matches only the first. MMJ01 passes
		// the code prefix and the surname. MMJ02 fails the surname. MMJ03 passes both filters but
		// has no sys_user row, so its absence shows the list needs a user row to show a password.
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2MM', N'密码学院')");
		Site.Sql("insert into py_rkjs (jsbh, jsxm, yxsh) values ('MMJ01', N'钱一', 'S2MM'), ('MMJ02', N'孙二', 'S2MM'), ('MMJ03', N'钱三', 'S2MM')");
		Site.Sql("insert into sys_user (userid, username, passwd) values ('MMJ01', N'钱一', 'pw1'), ('MMJ02', N'孙二', 'pw2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/jsmmcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/jsmmcx.aspx");
		// An image button is posted through its .x coordinate field, as a browser sends an
		// ImageButton click; the code box value MMJ equals no teacher code, so it works as a
		// prefix here.
		b.Post(new() { ["txtxh"] = "MMJ", ["txtjsxm"] = "钱" }, "btnSearch.x");
		Assert.Contains("<td>MMJ01</td><td>钱一</td><td>pw1</td><td>密码学院</td>", b.Html);
		Assert.DoesNotContain("孙二", b.Html);
		Assert.DoesNotContain("MMJ03", b.Html);
	}

	[Fact]
	public void DepartmentReviewsATeachingPracticeWithItsGrade()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2SJ', N'实践学院')");
		Site.Sql("insert into xj (xh, xm, yxsh) values (N'SJY01', N'周一', N'S2SJ'), (N'SJY02', N'吴二', N'S2SJ')");
		// SJY01 is pending (status '0') and SJY02 is already reviewed (status '1'). The list's
		// default filter shows pending rows only, so the query over the range SJY01 to SJY02 finds
		// SJY01 and not SJY02.
		Site.Sql("insert into py_sjhjdjb (xh, sjlb, sjxs, sjzxs, zdjsyj, status) values (N'SJY01', '20', N'助教', '32', N'认真', '0'), (N'SJY02', '20', N'辅导', '16', '', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/jxsjshlist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/jxsjshlist.aspx");
		b.Post(new() { ["txtbxh"] = "SJY01", ["txtexh"] = "SJY02" }, "cmdQuery.x");
		Assert.Contains("<td>SJY01</td><td>周一</td><td>实践学院</td><td>助教</td><td>未审</td>", b.Html);
		Assert.DoesNotContain("<td>SJY02<", b.Html);
		// The export answers with script naming a .dbf under /out/ in a generated folder; only
		// that shape is checked, not the file's contents.
		Assert.Matches("/out/\\w+/jxsjxx.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		// dgData$ctl02 is the first data row of the grid. Its review link opens the review form
		// for SJY01, which repeats the number and name and shows the supervisor opinion seeded
		// above.
		b.Post(new() { ["txtbxh"] = "SJY01", ["txtexh"] = "" }, "$dgData$ctl02$lnkSh");
		Assert.Contains("SJY01 周一", b.Html);
		Assert.Contains("认真", b.Html);
		// Saving the grade and the department opinion returns to the list. The form is then opened
		// directly by xh to confirm both values were stored. The list with the rdoys filter then
		// shows the row with the reviewed status text.
		b.Post(new() { ["drpsjcj"] = "良好", ["txtsjxzyj"] = "同意" }, "$cmdAdd");
		Assert.EndsWith("jxsjshlist.aspx", b.Url.AbsolutePath);
		b.Get("Scheduling/jxsjsh.aspx?xh=SJY01");
		Assert.Contains("<option selected=\"selected\" value=\"良好\">", b.Html);
		Assert.Contains("同意</textarea>", b.Html);
		b.Get("Scheduling/jxsjshlist.aspx");
		b.Post(new() { ["txtbxh"] = "SJY01", ["sh"] = "rdoys" }, "cmdQuery.x");
		Assert.Contains("<td>助教</td><td>己审</td>", b.Html);
	}

	[Fact]
	public void SupervisorReviewsOnlyTheTeachingPracticesOfHisStudents()
	{
		// Mapping admin to DSSJ1 makes the logged-in admin that supervisor, so only SJD01 (dsbh
		// DSSJ1) is listed and SJD02 of DSSJ2 is not. The finally removes the mapping, because the
		// dssdXsInfor test expects admin to have no students until it adds its own.
		Site.Sql("insert into jsbh_dsbh (jsbh, dsbh) values ('admin', 'DSSJ1')");
		try
		{
			Site.Sql("insert into xj (xh, xm, dsbh) values (N'SJD01', N'郑一', 'DSSJ1'), (N'SJD02', N'王二', 'DSSJ2')");
			Site.Sql("insert into py_sjhjdjb (xh, sjlb, sjxs, status) values (N'SJD01', '20', N'讲课', '0'), (N'SJD02', '20', N'讲课', '0')");
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Scheduling/jxsjshlist_dssh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/jxsjshlist_dssh.aspx");
			Assert.Contains("<td>SJD01</td><td>郑一</td>", b.Html);
			Assert.DoesNotContain("<td>SJD02<", b.Html);
			b.Post(new() { ["txtbxh"] = "SJD01" }, "$dgData$ctl02$lnkSh");
			// Once the supervisor grade is saved, the row leaves the pending list. The rdoys
			// postback lists it again with a 修改 link, and editing it shows the saved opinion and
			// grade.
			b.Post(new() { ["drpsjcj"] = "不合格", ["txtzdjsyj"] = "欠缺" }, "$cmdAdd");
			Assert.EndsWith("jxsjshlist_dssh.aspx", b.Url.AbsolutePath);
			Assert.DoesNotContain("<td>SJD01<", b.Html);
			b.Post(new() { ["sh"] = "rdoys" }, "$rdoys");
			Assert.Contains("<td>SJD01</td><td>郑一</td>", b.Html);
			Assert.Contains(">修改</a>", b.Html);
			b.Post(new() { }, "$dgData$ctl02$lnkXg");
			Assert.Contains("欠缺</textarea>", b.Html);
			Assert.Contains("<option selected=\"selected\" value=\"不合格\">", b.Html);
		}
		finally { Site.Sql("delete from jsbh_dsbh where jsbh = 'admin'"); }
	}

	[Fact]
	public void TeacherTimetableStoresTheTeachersBlockedPeriodsAndMarksTheConflict()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2PC', N'冲突学院')");
		Site.Sql("insert into py_rkjs (jsbh, jsxm, xbm, yxsh) values ('PCJ01', N'冯一', '1', 'S2PC'), ('PCJ02', N'陈二', '2', 'S2PC')");
		// Both periods have sjbz '1', which the edit page labels with 上午 before the period name;
		// that label is how the regex below finds the second period's checkbox.
		Site.Sql("insert into py_kcjc (mc, sortid, sjbz) values (N'PC第一节', 901, '1'), (N'PC第二节', 902, '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Scheduling/TeacherTimetablePage2.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/TeacherTimetablePage2.aspx");
			b.Post(new() { ["SearchYx1$drpyx"] = "S2PC" }, "Image2.x");
			Assert.Contains("(共:2人)", b.Html);
			Assert.Contains("<td>PCJ01</td><td>冯一</td><td>1</td><td>冲突学院</td><td>&nbsp;</td><td></td><td><a href=\"TeacherTimetableEditPage.aspx?jsbh=PCJ01\">设置</a></td>", b.Html);
			b.Get("Scheduling/TeacherTimetableEditPage.aspx?jsbh=PCJ01");
			Assert.Contains("value=\"冯一\"", b.Html);
			// The checkbox index depends on how many periods exist, including rows other tests may
			// have added, so it is read from the label rather than fixed. The same index is reused
			// for both slot lists below.
			var i = System.Text.RegularExpressions.Regex.Match(b.Html, "WeekdaySlots2_(\\d+)\">上午PC第二节<").Groups[1].Value;
			// Ticking that one slot and saving returns to the list. There only PCJ01 is marked
			// 有冲突; PCJ02 has no blocked slot and its cell stays empty.
			b.Post(new() { ["WeekdaySlots2$" + i] = "on" }, "$cmdRefresh");
			Assert.EndsWith("TeacherTimetablePage2.aspx", b.Url.AbsolutePath);
			Assert.Contains("<td>PCJ01</td><td>冯一</td><td>1</td><td>冲突学院</td><td>&nbsp;</td><td>有冲突</td>", b.Html);
			Assert.Contains("<td>PCJ02</td><td>陈二</td><td>2</td><td>冲突学院</td><td>&nbsp;</td><td></td>", b.Html);
			b.Get("Scheduling/TeacherTimetableEditPage.aspx?jsbh=PCJ01");
			// Re-opening the edit page shows the slot stored in the WeekdaySlots2 list only: the
			// checkbox with the same index in WeekdaySlots1 is not checked.
			Assert.Matches("id=\"WeekdaySlots2_" + i + "\" type=\"checkbox\" name=\"WeekdaySlots2\\$" + i + "\" checked", b.Html);
			Assert.DoesNotMatch("id=\"WeekdaySlots1_" + i + "\" type=\"checkbox\" name=\"WeekdaySlots1\\$" + i + "\" checked", b.Html);
		}
		finally { Site.Sql("delete from py_kcjc where sortid in (901, 902)"); }
	}

	[Fact]
	public void StaffEntryPageQueriesExportsAndDeletesTeachers()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2SE', N'师资学院')");
		Site.Sql("insert into dm_gbzwmc (gbzwm, gbzw) values (N'S2G9', N'系主任')");
		Site.Sql("insert into dm_zyjszw (zyjszwm, zyjszw) values ('S2Z8', N'副教授')");
		// SEJ01 has every lookup filled, so its row shows the department, post and title names,
		// the e-mail and the tutor code from jsbh_dsbh. SEJ02 has nulls and is looked for only
		// after the delete. The birth date is rendered with slashes.
		Site.Sql("insert into py_rkjs (jsbh, jsxm, xbm, csrq, yxsh, zwbm, zcbm, email) values ('SEJ01', N'蒋一', '1', '1970-02-03', 'S2SE', 'S2G9', 'S2Z8', 'j@a.b'), ('SEJ02', N'沈二', '2', null, 'S2SE', null, null, null)");
		Site.Sql("insert into jsbh_dsbh (jsbh, dsbh) values ('SEJ01', 'SED01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/StaffEntryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/StaffEntryPage.aspx");
		b.Post(new() { ["SearchYx1$drpyx"] = "S2SE", ["txtSearch"] = "蒋" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>SEJ01</td><td>蒋一</td><td>1</td><td>1970/02/03</td><td>师资学院</td><td>系主任</td><td>副教授</td><td>j@a.b</td><td>SED01</td><td><a href=\"rkjsedit.aspx?jsbh=SEJ01\">修改</a></td>", b.Html);
		// The delete link carries a confirm prompt in its markup. The test posts the link's target
		// directly, so the prompt plays no part in it.
		Assert.Contains("return confirm(&#39;确定要删除该记录吗?&#39;)", b.Html);
		Assert.Matches("/out/\\w+/jsxxb.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		// The delete button's grid name is read from the page so the row index isn't hard-coded.
		// Deleting the only match gives a count of 0. Clearing the name filter then finds SEJ02 as
		// the department's one remaining teacher.
		Assert.Contains("(共:0人)", b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value));
		b.Post(new() { ["txtSearch"] = "" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>SEJ02</td><td>沈二</td>", b.Html);
	}

	[Fact]
	public void SupervisorStudentInfoListsTheSupervisorsStudentsByStatus()
	{
		Site.Sql("insert into py_zy (zydm, mc) values (N'SDZ1', N'导师专业')");
		// SDX01 and SDX02 belong to DSSD1 with status 1 and 2; SDX03 belongs to DSSD2. Only SDX02
		// has a graduation number, an employer and a thesis title, which the expected row shows in
		// that order with an empty cell between.
		Site.Sql("insert into xj (xh, xm, xsfl, zydm, dsbh, status, byzh, fpdw) values (N'SDX01', N'韩一', N'1', N'SDZ1', 'DSSD1', '1', null, null), (N'SDX02', N'杨二', N'1', N'SDZ1', 'DSSD1', '2', N'BY9', N'某厂'), (N'SDX03', N'朱三', N'1', N'SDZ1', 'DSSD2', '1', null, null)");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm) values (N'SDX02', N'论文甲')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/dssdXsInfor.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		// Before the mapping exists admin supervises no one, so the list is empty. After admin is
		// mapped to DSSD1, both of DSSD1's students show, and the status radio with value 2
		// narrows the list to one.
		Assert.Contains("(共:0人)", b.Get("Scheduling/dssdXsInfor.aspx"));
		Site.Sql("insert into jsbh_dsbh (jsbh, dsbh) values ('admin', 'DSSD1')");
		try
		{
			b.Get("Scheduling/dssdXsInfor.aspx");
			Assert.Contains("(共:2人)", b.Html);
			Assert.Contains("student_info1.aspx?studentid=SDX02&Action=view','','toolbar=yes,scrollbar=yes;status=yes,resizable=yes') >杨二</a></td><td>导师专业</td><td>BY9</td><td>&nbsp;</td><td>某厂</td><td>论文甲</td>", b.Html);
			Assert.DoesNotContain("SDX03", b.Html);
			b.Post(new() { ["StatusRadioList"] = "2" }, "$StatusRadioList");
			Assert.Contains("(共:1人)", b.Html);
			Assert.DoesNotContain("<td>SDX01</td>", b.Html);
		}
		finally { Site.Sql("delete from jsbh_dsbh where jsbh = 'admin'"); }
	}

	[Fact]
	public void TeacherTaskListListsTheTermsLecturersAndPrintsTheChosenOnes()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2RW', N'任务学院')");
		Site.Sql("insert into py_rkjs (jsbh, jsxm, yxsh) values ('RWJ01', N'秦一', 'S2RW'), ('RWJ02', N'尤二', 'S2RW'), ('RWJ03', N'许三', 'S2RW')");
		// The classes of RWJ01 and RWJ02 are in term 1 and RWJ03's is in term 99, so the term-1
		// query counts 2 and never shows RWJ03.
		Site.Sql("insert into py_kkbj (termcode, bjmc, kcmc, zjjsbh, xkrs, kczxs, kcxf) values (1, N'RW班1', N'课一', 'RWJ01', 5, 30, 2), (1, N'RW班2', N'课二', 'RWJ02', 12, 40, 2.5), (99, N'RW班3', N'课三', 'RWJ03', 1, 1, 1)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/jsrws.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/jsrws.aspx");
		b.Post(new() { ["dlistxq"] = "1", ["drpyx"] = "S2RW" }, "BtnCancel.x");
		Assert.Contains("记录数共有：(2)条", b.Html);
		Assert.Contains("<td>RWJ01</td><td>秦一</td>", b.Html);
		Assert.DoesNotContain("RWJ03", b.Html);
		// Printing with no row ticked is refused by an alert before any print page opens.
		Assert.Contains("alert('请选择要打印的项!')", b.Post(new(), "$linkPrint"));
		// Finds the checkbox in RWJ02's row. Singleline lets .*? cross line breaks, and because it
		// is lazy it stops at the first chkSel after that row's teacher cell.
		var chk = System.Text.RegularExpressions.Regex.Match(b.Html, @"RWJ02</td>.*?name=""(dgData\$ctl\d+\$chkSel)""", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;
		// With a row ticked, the print link opens jsrwsprint for the term. That page renders
		// cWeb.SetCellString calls, and the expected calls carry RWJ02's name, course, class with
		// its enrolment count of 12, hours of 40 and credits of 2.5. RWJ01's course is absent
		// because only RWJ02 was chosen.
		Assert.Contains("window.open('jsrwsprint.aspx?xq=1')", b.Post(new() { [chk] = "on" }, "$linkPrint"));
		b.Get("Scheduling/jsrwsprint.aspx?xq=1");
		foreach (var c in new[] { "(3,'4',0,'尤二')", "(4,'6',0,'2026')", "(6,'6',0,'2027')", "(8,'6',0,'1')", "(3,10,0,'课二')", "(5,10,0,'RW班2  12')", "(10,10,0,'40')", "(13,10,0,'2.5')" })
			Assert.Contains("cWeb.SetCellString" + c, b.Html);
		Assert.DoesNotContain("课一", b.Html);
	}

	[Fact]
	public void TeacherTaskPrintGivesEachClassOfADuplicateNameItsOwnRow()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2RD', N'重名学院')");
		Site.Sql("insert into py_rkjs (jsbh, jsxm, yxsh) values ('RDJ01', N'钱四', 'S2RD')");
		// The teacher has two classes with the same name RD重班. The print must keep both courses,
		// each in its own call: the second argument is 10 for the first and 12 for the second.
		Site.Sql("insert into py_kkbj (termcode, bjmc, kcmc, zjjsbh, xkrs, kczxs, kcxf) values (1, N'RD重班', N'重课甲', 'RDJ01', 3, 16, 1), (1, N'RD重班', N'重课乙', 'RDJ01', 4, 16, 1)");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/jsrws.aspx");
		b.Post(new() { ["dlistxq"] = "1", ["drpyx"] = "S2RD" }, "BtnCancel.x");
		var chk = System.Text.RegularExpressions.Regex.Match(b.Html, @"RDJ01</td>.*?name=""(dgData\$ctl\d+\$chkSel)""", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;
		b.Post(new() { [chk] = "on" }, "$linkPrint");
		b.Get("Scheduling/jsrwsprint.aspx?xq=1");
		Assert.Contains("cWeb.SetCellString(3,10,0,'重课甲')", b.Html);
		Assert.Contains("cWeb.SetCellString(3,12,0,'重课乙')", b.Html);
	}

	[Fact]
	public void TrainingPlanCategory30ListsTheDepartmentsStudentsOfCategory30InSchool()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2TP', N'三十学院')");
		// Only TPX01 is category 30 with status '1'. TPX02 has status '2' and TPX03 is category
		// 11, so the department's list counts 1. The entry date is shown with slashes.
		Site.Sql("insert into xj (xh, xm, xb, xsfl, yxsh, status, rxrq) values (N'TPX01', N'甲三十', N'男', '30', N'S2TP', '1', '2030-09-01'), (N'TPX02', N'乙三十', N'女', '30', N'S2TP', '2', null), (N'TPX03', N'丙十一', N'男', '11', N'S2TP', '1', null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/TrainingPlanCategory30Page.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/TrainingPlanCategory30Page.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "S2TP" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("studentid=TPX01&Action=view','','toolbar=yes,scrollbar=yes;status=yes,resizable=yes') >甲三十</a></td><td>男</td><td>&nbsp;</td><td>2030/09/01</td>", b.Html);
		Assert.DoesNotContain("TPX02", b.Html);
		Assert.DoesNotContain("TPX03", b.Html);
	}

	[Fact]
	public void TrainingPlanCategory20ListsStudentsByPlanAndExportsTheChosenPlans()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2TQ', N'二十学院')");
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh, status) values (N'TQX01', N'甲二十', '20', N'S2TQ', '1'), (N'TQX02', N'乙二十', '20', N'S2TQ', '1')");
		// Only TQX01 has a plan row, so the planned and not-planned radios each leave one of the
		// two category-20 students.
		Site.Sql("insert into py_pyjh (xh, kcbh, xklx, kcxf) values (N'TQX01', 'TQK1', '1', 2)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/TrainingPlanCategory20Page.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/TrainingPlanCategory20Page.aspx");
		b.Post(new() { ["SearchYxZy11$drpyx"] = "S2TQ" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		b.Post(new() { ["tj"] = "RadioNotPlanned" }, "$RadioNotPlanned");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>TQX02</td>", b.Html);
		b.Post(new() { ["tj"] = "RadioPlanned" }, "$RadioPlanned");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>TQX01</td>", b.Html);
		// Export with no ticked row is refused by an alert; ticking the first row gives the .dbf
		// link.
		Assert.Contains("alert('请选择导出学生！')", b.Post(new(), "$Linkbutton1"));
		Assert.Matches("/out/\\w+/pyjhxxb.dbf'\\)", b.Post(new() { ["dgData$ctl02$chkSel"] = "on" }, "$Linkbutton1"));
	}

	[Fact]
	public void TrainingPlanCategory12ListsCategory12And13StudentsWithoutAPlan()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2TR', N'十二学院')");
		// TRX01 (category 12) and TRX02 (category 13) are listed and TRX03 (category 20) is not.
		// TRX01 has a plan, so the not-planned radio leaves TRX02.
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh, status) values (N'TRX01', N'甲十二', '12', N'S2TR', '1'), (N'TRX02', N'乙十三', '13', N'S2TR', '1'), (N'TRX03', N'丙二十', '20', N'S2TR', '1')");
		Site.Sql("insert into py_pyjh (xh, kcbh, xklx, kcxf) values (N'TRX01', 'TRK1', '1', 2)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/TrainingPlanCategory12Page.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/TrainingPlanCategory12Page.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "S2TR" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.DoesNotContain("TRX03", b.Html);
		b.Post(new() { ["tj"] = "RadioNotPlanned" }, "$RadioNotPlanned");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>TRX02</td>", b.Html);
	}

	[Fact]
	public void UntrainingPlanQueryListsTheStudentsWithoutOrWithAPlan()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2UP', N'未交学院')");
		// UPX01 has no plan and status '1', shown as 在校. UPX02 has a plan and status '0', shown as
		// 存档. The default query lists students without a plan; the SubmittedRadio lists those with
		// one.
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh, nj, status, sjhm) values (N'UPX01', N'甲未交', '11', N'S2UP', '2031', '1', '139'), (N'UPX02', N'乙已交', '11', N'S2UP', '2031', '0', null)");
		Site.Sql("insert into py_pyjh (xh, kcbh, xklx, kcxf) values (N'UPX02', 'UPK1', '1', 2)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/UntrainingPlanQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/UntrainingPlanQuery.aspx");
		b.Post(new() { ["CollegeDrop"] = "S2UP", ["GradeDrop"] = "2031", ["CategoryDrop"] = "11" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>UPX01</td><td>甲未交</td><td>未交学院</td><td>&nbsp;</td><td>139</td><td>在校</td>", b.Html);
		Assert.Matches("/out/\\w+/wtjrs.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		// UPX0 matches both numbers, so the number box works as a prefix; the submitted filter
		// then leaves UPX02 alone. UPX02's empty phone number shows as &nbsp;.
		b.Post(new() { ["StudentNoBox"] = "UPX0", ["tj"] = "SubmittedRadio" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>UPX02</td><td>乙已交</td><td>未交学院</td><td>&nbsp;</td><td>&nbsp;</td><td>存档</td>", b.Html);
	}

	[Fact]
	public void TrainingPlanStatisticsCountsCoursesAndListsTheirStudents()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2PT', N'统计学院')");
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf) values (N'PTK1', N'统计甲课', 2), (N'PTK2', N'统计乙课', 1)");
		Site.Sql("insert into xj (xh, xm, yxsh, nj) values (N'PTX01', N'甲统计', N'S2PT', '2041'), (N'PTX02', N'乙统计', N'S2PT', '2041')");
		// PTK1 is in both students' plans with xklx '1'; PTK2 is only in PTX02's plan, with xklx
		// '0'. The first search lists both courses, with PTK1 at credit 2.0 and a student count of
		// 2.
		Site.Sql("insert into py_pyjh (xh, kcbh, xklx, kcxf) values (N'PTX01', N'PTK1', '1', 2), (N'PTX02', N'PTK1', '1', 2), (N'PTX02', N'PTK2', '0', 1)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/TrainingPlanStatisticsPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/TrainingPlanStatisticsPage.aspx");
		b.Post(new() { ["DepartmentDropDown"] = "S2PT", ["GradeDropDown"] = "2041" }, "btnSearch.x");
		Assert.Contains("课程列表共：2条记录", b.Html);
		Assert.Contains("<td>PTK1</td><td>统计甲课</td><td>2.0</td><td>2</td>", b.Html);
		// With the course-type box ticked and a row count of 2, one course is left. The export
		// names a CSV file, and the detail link on that row lists the course's two students.
		b.Post(new() { ["CourseTypeCheckBox"] = "on", ["RowCountTextBox"] = "2" }, "btnSearch.x");
		Assert.Contains("课程列表共：1条记录", b.Html);
		Assert.Contains("&filename=教学任务统计.csv')", b.Post(new(), "$lnkToExcel"));
		b.Post(new(), "$dgData$ctl02$lnkDetail");
		Assert.Contains("课程列表共：2条记录", b.Html);
		Assert.Contains("<td>PTX02</td><td>乙统计</td><td>统计学院</td><td>2041</td>", b.Html);
	}

	[Fact]
	public void TrainingPlanPageChoosesSavesAndDeletesAStudentsCourses()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2PP', N'计划学院')");
		// PPK1 is the degree course (xwk '1', kksj '2') in the scheme for major PPZ, category 21
		// and grade 2042. The scheme head sets degree credits 3 and total credits 5, which the
		// page shows as its minimums with no maximum.
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf, kczxs, pybj, yxsh) values (N'PPK1', N'计划甲课', 3, 48, '1', N'S2PP'), (N'PPK2', N'计划乙课', 2, 32, '1', N'S2PP')");
		Site.Sql("insert into py_kc_xslb (kcbh, xslb) values ('PPK1', 'PP'), ('PPK2', 'PP')");
		Site.Sql("insert into xj (xh, xm, xsfl, xslb, yxsh, zydm, nj) values (N'PPX01', N'甲计划', '21', 'PP', N'S2PP', N'PPZ', '2042')");
		Site.Sql("insert into py_pyfa (zydm, xsfl, nd, yxsh, kcbh, xwk, kksj) values (N'PPZ', '21', '2042', N'S2PP', N'PPK1', '1', '2')");
		Site.Sql("insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf) values (N'PPZ', '21', '2042', N'S2PP', 3, 5)");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/TrainingPlanPage.aspx?id=PPX01&returnUrl=x.aspx");
		Assert.Contains("本专业最低要求(学位分:3.0 总学分:5.0 最高学分:无限制)", b.Html);
		b.Post(new(), "$choosekc");
		Assert.Contains("<td>PPK2</td><td>计划乙课</td>", b.Html);
		// The first row of the course list is PPK1, the only 3-credit course. Choosing it gives
		// totals of one course at 3.0 and one degree course at 3.0, and the term list preselects 2
		// from the scheme's kksj.
		b.Post(new(), "$dgDatakc$ctl02$lnkChoose");
		Assert.Contains("(共:1门,3.0分; 学位课:1门,3.0分)", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"2\">2</option>", b.Html);
		// Setting the row's type to 0 and saving makes it a non-degree course: the total stays at
		// 3.0 while the degree count drops to 0. Deleting the row then zeroes both.
		b.Post(new() { ["dgData$ctl01$droxklx"] = "0", ["dgData$ctl01$txtbz"] = "改选" }, "$cmdAdd");
		Assert.Contains("alert('保存成功')", b.Html);
		Assert.Contains("(共:1门,3.0分; 学位课:0门,0分)", b.Html);
		b.Post(new(), "$dgData$ctl01$LinkButton1");
		Assert.Contains("(共:0门,0分; 学位课:0门,0分)", b.Html);
	}

	[Fact]
	public void SupervisorSummaryCountsEachSupervisorsStudentsByYearAndExports()
	{
		// Entry dates are built from the current year (this year, last year and three years back),
		// so the expected counts hold whenever the test runs. SSX04 has status '2' and shares the
		// oldest date.
		var y = DateTime.Now.Year;
		Site.Sql("insert into py_zy (zydm, mc) values (N'SSZ1', N'汇总专业')");
		Site.Sql("insert into xk_dsxx (dsbh, dsxm, cszym) values (N'SSD1', N'汇总导师', N'SSZ1')");
		Site.Sql("insert into xj (xh, xm, dsbh, status, rxrq) values (N'SSX01', N'甲', N'SSD1', '1', @p0), (N'SSX02', N'乙', N'SSD1', '1', @p1), (N'SSX03', N'丙', N'SSD1', '1', @p2), (N'SSX04', N'丁', N'SSD1', '2', @p2)",
			new DateTime(y, 9, 1), new DateTime(y - 1, 9, 1), new DateTime(y - 3, 9, 1));
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/SupervisorSummaryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/SupervisorSummaryPage.aspx");
		// The export's response contains the same row followed by one empty cell; the test checks
		// that text rather than a file link.
		Assert.Contains("<td>汇总专业</td><td>汇总导师</td><td>2</td><td>0</td><td>1</td><td>3</td>", b.Html);
		Assert.Contains("<td>汇总专业</td><td>汇总导师</td><td>2</td><td>0</td><td>1</td><td>3</td><td>&nbsp;</td>", b.Post(new(), "$lnkToExcel"));
	}

	[Fact]
	public void TeacherTimetableAnalysisShowsTheTeachersWeekAndUnscheduledClasses()
	{
		Site.Sql("insert into py_rkjs (jsbh, jsxm) values ('TAJ01', N'课表师')");
		Site.Sql("insert into py_jsjbxx (jslbh, dz) values ('TAR1', N'一号楼101')");
		Site.Sql("insert into py_kcjc (mc, sortid, sjbz) values (N'TA第一节', 911, '1')");
		// The second statement attaches one session to class ZTA1 by joining it with period 911.
		// ZTA2 has no room, sksj 待定 and no session, so it appears in the unscheduled list below
		// the week.
		Site.Sql(@"insert into py_kkbj (termcode, bjmc, kcbh, kcmc, zjjsbh, jsbh, sksj) values (1, N'TA甲班', 'ZTA1', N'分析甲课', 'TAJ01', 'TAR1', N'星期一第一节'), (1, N'TA乙班', 'ZTA2', N'分析乙课', 'TAJ01', null, N'待定');
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, '2049-03-01', c.id, N'TA第一节' from py_kkbj k, py_kcjc c where k.kcbh = 'ZTA1' and c.sortid = 911");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Scheduling/TeacherTimetableAnalysis.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/TeacherTimetableAnalysis.aspx");
			// Searching without a teacher code is refused by an alert.
			Assert.Contains("alert('请选择教师!')", b.Post(new(), "btnSearch.x"));
			b.Post(new() { ["TermDropDown"] = "1", ["TeacherCodeBox"] = "TAJ01" }, "btnSearch.x");
			Assert.Contains("<td>星期一</td>", b.Html);
			// The week cell holds the class name, the room's address from py_jsjbxx in parentheses
			// and time text, each part followed by <br>.
			Assert.Contains("TA第一节</td><td>TA甲班<br>(一号楼101)<br>期一第一节<br></td>", b.Html);
			Assert.Contains("<td>TA乙班</td><td>分析乙课</td><td>课表师</td><td>&nbsp;</td><td>待定</td>", b.Html);
			Assert.Contains("kbcx_rkjsPrint.aspx?xq=1&", b.Post(new(), "$Linkbutton1"));
		}
		finally { Site.Sql("delete from py_kcjc where sortid = 911"); }
	}

	[Fact]
	public void TeacherTimetableQueryShowsTheWeekAndTheTermListAndPrintsIt()
	{
		Site.Sql("insert into py_rkjs (jsbh, jsxm) values ('TQJ01', N'查询师')");
		// This period has sjbz '2', which the page labels 下午. TQC1 is kkfs '1' with one session;
		// TQC2 is kkfs '0' with sksj 待定 and no session.
		Site.Sql("insert into py_kcjc (mc, sortid, sjbz) values (N'TQ第一节', 921, '2')");
		Site.Sql(@"insert into py_kkbj (termcode, bjmc, kcbh, kcmc, zjjsbh, kkfs, sksj, sfjzpk) values (1, N'TQ甲班', 'TQC1', N'查询甲课', 'TQJ01', '1', N'星期二', null), (1, N'TQ乙班', 'TQC2', N'查询乙课', 'TQJ01', '0', N'待定', null);
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, '2049-03-02', c.id, N'TQ第一节' from py_kkbj k, py_kcjc c where k.kcbh = 'TQC1' and c.sortid = 921");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Scheduling/TeacherTimetableQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/TeacherTimetableQuery.aspx");
			Assert.Contains("alert('请选择教师!')", b.Post(new(), "btnSearch.x"));
			b.Post(new() { ["TermDropDown"] = "1", ["TeacherCodeBox"] = "TQJ01" }, "btnSearch.x");
			// The teacher page shows empty parentheses where TQ甲班 has no room, followed by the
			// teacher's name in parentheses.
			Assert.Contains("下午</td><td align=\"center\" style=\"width:20px;\">TQ第一节</td><td>TQ甲班<br>()(查询师)期二<br></td>", b.Html);
			Assert.Contains("<td>TQ乙班</td><td>查询乙课</td><td>查询师</td><td>&nbsp;</td><td>待定</td>", b.Html);
			// The term view lists the classes as rows; TQ乙班, with kkfs '0', shows 人工安排 next to its
			// 待定 time. The print link opens a report by its reportID.
			b.Post(new() { ["kb"] = "TermViewRadio" }, "$TermViewRadio");
			Assert.Contains("<td>TQ甲班</td><td>TQC1</td><td>查询甲课</td>", b.Html);
			Assert.Contains("<td>待定</td><td>人工安排</td>", b.Html);
			Assert.Contains("doPrint.aspx?reportID=pkqkReport')", b.Post(new(), "$Linkbutton2"));
		}
		finally { Site.Sql("delete from py_kcjc where sortid = 921"); }
	}

	[Fact]
	public void TeacherTimetableQueryMergesNoCellOverAnotherClassBetween()
	{
		Site.Sql("insert into py_rkjs (jsbh, jsxm) values ('TMJ01', N'合并师')");
		Site.Sql("insert into py_kcjc (mc, sortid, sjbz) values (N'TM一', 922, '1'), (N'TM二', 923, '1'), (N'TM三', 924, '1')");
		// One insert…select gives TMC1 sessions at periods 922 and 924 and TMC2 a session at 923.
		// Because and binds tighter than or, the where clause reads as (TMC1 and 922 or 924) or
		// (TMC2 and 923).
		Site.Sql(@"insert into py_kkbj (termcode, bjmc, kcbh, kcmc, zjjsbh, sksj) values (1, N'TM甲班', 'TMC1', N'合并甲课', 'TMJ01', N'星期二'), (1, N'TM乙班', 'TMC2', N'合并乙课', 'TMJ01', N'星期二');
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, '2049-03-02', c.id, c.mc from py_kkbj k, py_kcjc c where k.kcbh = 'TMC1' and c.sortid in (922, 924) or k.kcbh = 'TMC2' and c.sortid = 923");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Scheduling/TeacherTimetableQuery.aspx");
			b.Post(new() { ["TermDropDown"] = "1", ["TeacherCodeBox"] = "TMJ01" }, "btnSearch.x");
			Assert.Contains("TM二</td><td>TM乙班<br>", b.Html);	// the class between the two periods of 甲班 stays in its cell
		}
		finally { Site.Sql("delete from py_kcjc where sortid in (922, 923, 924)"); }
	}

	[Fact]
	public void ClassroomTimetableShowsTheRoomsWeekAndItsClassList()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2CR', N'教室学院')");
		Site.Sql("insert into py_jsjbxx (jslbh, dz, yxsh) values ('CRR1', N'教室楼201', N'S2CR')");
		// This period has sjbz '3', labelled 晚上 on this page. The room belongs to S2CR, so it is
		// the only option left in ClassroomDropDown after the department postback.
		Site.Sql("insert into py_kcjc (mc, sortid, sjbz) values (N'CR第一节', 931, '3')");
		Site.Sql(@"insert into py_kkbj (termcode, bjmc, kcbh, kcmc, jsbh, kkfs, sksj) values (1, N'CR甲班', 'CRC1', N'教室甲课', 'CRR1', '1', N'星期三'), (1, N'CR乙班', 'CRC2', N'教室乙课', 'CRR1', '0', N'待定');
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, '2049-03-03', c.id, N'CR第一节' from py_kkbj k, py_kcjc c where k.kcbh = 'CRC1' and c.sortid = 931");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Scheduling/TeacherTimetablePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/TeacherTimetablePage.aspx");
			// Changing the department posts back through the drop-down's own event target and
			// refills the classroom list; the search then uses the room left selected.
			b.Post(new() { ["DepartmentDropDown"] = "S2CR" }, "$DepartmentDropDown");
			Assert.Matches("<select name=\"ClassroomDropDown\" id=\"ClassroomDropDown\">\\s*<option value=\"CRR1\">教室楼201</option>\\s*</select>", b.Html);
			b.Post(new() { ["TermDropDown"] = "1" }, "btnSearch.x");
			// For a room, the first parentheses hold the room address and the second pair is
			// empty; the teacher page reverses this.
			Assert.Contains("晚上</td><td align=\"center\" style=\"width:20px;\">CR第一节</td><td>CR甲班<br>(教室楼201)()期三<br></td>", b.Html);
			Assert.Contains("<td>CR乙班</td><td>教室乙课</td><td>&nbsp;</td><td>教室楼201</td><td>待定</td>", b.Html);
			b.Post(new() { ["kb"] = "ListViewRadio" }, "$ListViewRadio");
			Assert.Contains("<td>CR甲班</td><td>CRC1</td><td>教室甲课</td>", b.Html);
			Assert.Contains("doPrint.aspx?reportID=pkqkReport')", b.Post(new(), "$Linkbutton2"));
		}
		finally { Site.Sql("delete from py_kcjc where sortid = 931"); }
	}

	[Fact]
	public void ClassroomTimetableMergesNoCellOverAnotherClassBetween()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2CM', N'合并学院')");
		Site.Sql("insert into py_jsjbxx (jslbh, dz, yxsh) values ('CMR1', N'合并楼101', N'S2CM')");
		Site.Sql("insert into py_kcjc (mc, sortid, sjbz) values (N'CM一', 932, '1'), (N'CM二', 933, '1'), (N'CM三', 934, '1')");
		// Same layout as the teacher merge test: CMC1 has the first and third periods and CMC2 the
		// one between them, all in the same room.
		Site.Sql(@"insert into py_kkbj (termcode, bjmc, kcbh, kcmc, jsbh, sksj) values (1, N'CM甲班', 'CMC1', N'合并甲课', 'CMR1', N'星期三'), (1, N'CM乙班', 'CMC2', N'合并乙课', 'CMR1', N'星期三');
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, '2049-03-03', c.id, c.mc from py_kkbj k, py_kcjc c where k.kcbh = 'CMC1' and c.sortid in (932, 934) or k.kcbh = 'CMC2' and c.sortid = 933");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Scheduling/TeacherTimetablePage.aspx");
			b.Post(new() { ["DepartmentDropDown"] = "S2CM" }, "$DepartmentDropDown");
			b.Post(new() { ["TermDropDown"] = "1" }, "btnSearch.x");
			Assert.Contains("CM二</td><td>CM乙班<br>", b.Html);
		}
		finally { Site.Sql("delete from py_kcjc where sortid in (932, 933, 934)"); }
	}

	[Fact]
	public void ThesisProposalReviewPassesAndWithdrawsTheSupervisorsCategory20Topics()
	{
		// The mapping is inserted only when admin has none, and each student takes admin's
		// supervisor code from jsbh_dsbh. The students therefore belong to admin whatever mapping
		// is in place. xsfl '20' and sftg '0' make them pending category-20 topics.
		Site.Sql("insert into jsbh_dsbh (jsbh, dsbh) select 'admin', 'DS9' where not exists (select * from jsbh_dsbh where jsbh = 'admin')");
		foreach (var xh in new[] { "TPR01", "TPR02", "TPR03" })
		{
			Site.Sql("insert into xj (xh, xm, xsfl, status, dsbh) select @p0, @p1, '20', '1', dsbh from jsbh_dsbh where jsbh = 'admin'", xh, "审" + xh);
			Site.Sql("insert into xw_lwktbgsqb (xh, lwtm, sqrq, sftg) values (@p0, @p1, '2035-03-01', '0')", xh, "题" + xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ThesisProposalReviewPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/ThesisProposalReviewPage.aspx");
		// The number range TPR01 to TPR09 limits the list to this test's three rows.
		b.Post(new() { ["StudentIdFrom"] = "TPR01", ["StudentIdTo"] = "TPR09" }, "Image2.x");
		Assert.Contains("(共有3人)", b.Html);
		Assert.Contains("<td>TPR01</td><td>审TPR01</td>", b.Html);
		// LinkButton1 on the first row passes one topic, leaving two pending. ApproveAllCheck is
		// posted first as its own postback, then ApproveAllButton passes the rest. Switching
		// drostatus to 1 lists the three passed topics, and LinkButton2 on the first of them
		// withdraws one.
		b.Post(new(), "$dgData$ctl02$LinkButton1");
		Assert.Contains("(共有2人)", b.Html);
		b.Post(new() { ["ApproveAllCheck"] = "on" }, "$ApproveAllCheck");
		b.Post(new(), "$ApproveAllButton");
		Assert.Contains("(共有0人)", b.Html);
		b.Post(new() { ["drostatus"] = "1" }, "$drostatus");
		Assert.Contains("(共有3人)", b.Html);
		b.Post(new(), "$dgData$ctl02$LinkButton2");
		Assert.Contains("(共有2人)", b.Html);
	}

	[Fact]
	public void ThesisProposalReviewApprovesAllPendingTopicsOfEveryPage()
	{
		Site.Sql("insert into jsbh_dsbh (jsbh, dsbh) select 'admin', 'DS9' where not exists (select * from jsbh_dsbh where jsbh = 'admin')");
		foreach (var xh in new[] { "TPA01", "TPA02", "TPA03", "TPA04", "TPA05", "TPA06" })
		{
			Site.Sql("insert into xj (xh, xm, xsfl, status, dsbh) select @p0, @p1, '20', '1', dsbh from jsbh_dsbh where jsbh = 'admin'", xh, "审" + xh);
			Site.Sql("insert into xw_lwktbgsqb (xh, lwtm, sqrq, sftg) values (@p0, @p1, '2035-03-01', '0')", xh, "题" + xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/ThesisProposalReviewPage.aspx");
		b.Post(new() { ["StudentIdFrom"] = "TPA01", ["StudentIdTo"] = "TPA09" }, "Image2.x");
		Assert.Contains("(共有6人)", b.Html);	// 5 a page
		// Approving all must reach the sixth topic on the second page as well: none stay pending,
		// and all six show as passed.
		b.Post(new(), "$ApproveAllButton");
		Assert.Contains("(共有0人)", b.Html);
		b.Post(new() { ["drostatus"] = "1" }, "$drostatus");
		Assert.Contains("(共有6人)", b.Html);
	}

	[Fact]
	public void TeacherInfoPageShowsAndSavesTheLoggedInTeachersOwnRecord()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2TI', N'教师学院')");
		// The teacher gets a sys_user account in the system group, so the menu link is shown and
		// the page loads the logged-in user's own py_rkjs row. Both statements go in one batch.
		Site.Sql("insert into sys_user (userid, username, passwd, ssyx, role, status) values ('TIJ01', N'信息师', 'pw', '', '', '0') insert into t_comm_useringroup (userid, groupcode) values ('TIJ01', 'system')");
		Site.Sql("insert into py_rkjs (jsbh, jsxm, xbm, csrq, yxsh, sjhm) values ('TIJ01', N'信息师', '2', '1980-05-06', N'S2TI', '135')");
		var b = new Browser();
		b.Login("TIJ01", "pw");
		Assert.Contains("<a href=\"Scheduling/TeacherInfoPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/TeacherInfoPage.aspx");
		Assert.Contains("value=\"信息师\"", b.Html);
		Assert.Contains("value=\"1980-05-06\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"2\">女</option>", b.Html);
		// Saving the mobile, e-mail, tutor code and major is checked by reloading the page; the
		// birth date, which the test doesn't post, keeps its value.
		b.Post(new() { ["MobileBox"] = "13900001111", ["EmailBox"] = "ti@x.cn", ["TutorCodeBox"] = "TID1", ["GraduateMajorBox"] = "数学" }, "$cmdAdd");
		Assert.Contains("alert('保存成功!')", b.Html);
		b.Get("Scheduling/TeacherInfoPage.aspx");
		Assert.Contains("value=\"13900001111\"", b.Html);
		Assert.Contains("value=\"ti@x.cn\"", b.Html);
		Assert.Contains("value=\"数学\"", b.Html);
		Assert.Contains("value=\"TID1\"", b.Html);
		Assert.Contains("value=\"1980-05-06\"", b.Html);
		// Removes the teacher's jsbh_dsbh row at the end; the other rows this test made stay.
		Site.Sql("delete from jsbh_dsbh where jsbh = 'TIJ01'");
	}

	[Fact]
	public void EnglishNoStudyListsGrantsAndWithdrawsExemptions()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2EN', N'免修学院')");
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh, nj) values (N'ENX01', N'甲免', '11', N'S2EN', '2043'), (N'ENX02', N'乙免', '20', N'S2EN', '2043')");
		// The exemption course in syspara is cleared first, so granting an exemption is refused
		// with a message naming that setting. The finally resets it to null for the tests that
		// follow.
		Site.Sql("update syspara set yymxkcbh = null");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/englishNoStudy.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/englishNoStudy.aspx");
		b.Post(new() { ["drpnj"] = "2043", ["SearchYx1$drpyx"] = "S2EN" }, "btnSearch.x");
		Assert.Contains("记录数共有：(2)条", b.Html);
		Assert.Contains("系统参数设置里的英语免修课程编号不可为空", b.Post(new(), "$dgData$ctl02$LinkButton1"));
		Site.Sql("update syspara set yymxkcbh = 'ENK1'");
		try
		{
			// With the course set, granting the first row with one term (drpxqs 1) removes that
			// student from the candidates, leaving one.
			b.Post(new() { ["dgData$ctl02$drpxqs"] = "1" }, "$dgData$ctl02$LinkButton1");
			Assert.Contains("记录数共有：(1)条", b.Html);
			// Adding by number rejects an unknown number and saves ENX02. The rdoyymxmd radio
			// switches to the exemption list, where both exempt students appear with term 1
			// selected. rdoxls narrows that list to one, and LinkButton2 withdraws it.
			Assert.Contains("该学号不正确", b.Post(new() { ["txtxh1"] = "ENX99" }, "btnInsert.x"));
			Assert.Contains("alert('保存成功!')", b.Post(new() { ["txtxh1"] = "ENX02" }, "btnInsert.x"));
			b.Post(new() { ["md"] = "rdoyymxmd" }, "$rdoyymxmd");
			Assert.Contains("记录数共有：(2)条", b.Html);
			Assert.Contains("<option selected=\"selected\" value=\"1\">1</option>", b.Html);
			b.Post(new() { ["xl"] = "rdoxls" }, "btnSearch.x");
			Assert.Contains("记录数共有：(1)条", b.Html);
			b.Post(new(), "$dgData$ctl02$LinkButton2");
			Assert.Contains("记录数共有：(0)条", b.Html);
		}
		finally { Site.Sql("update syspara set yymxkcbh = null"); }
	}

	[Fact]
	public void JsjNoStudyGrantsAndWithdrawsComputerExemptions()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2JN', N'计免学院')");
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh, nj) values (N'JNX01', N'甲计', '11', N'S2JN', '2044'), (N'JNX02', N'乙计', '11', N'S2JN', '2044')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/jsjNoStudy.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/jsjNoStudy.aspx");
		b.Post(new() { ["drpnj"] = "2044", ["SearchYx1$drpyx"] = "S2JN" }, "btnSearch.x");
		Assert.Contains("记录数共有：(2)条", b.Html);
		// LinkButton1 grants JNX01's exemption, leaving one candidate. Adding JNX02 by number
		// saves it, so with dlistmxzt 0 both exempt students are listed. Withdrawing the first row
		// leaves JNX02.
		b.Post(new(), "$dgData$ctl02$LinkButton1");
		Assert.Contains("记录数共有：(1)条", b.Html);
		Assert.Contains("该学号不正确", b.Post(new() { ["txtxh1"] = "JNX99" }, "btnInsert.x"));
		Assert.Contains("alert('保存成功!')", b.Post(new() { ["txtxh1"] = "JNX02" }, "btnInsert.x"));
		b.Post(new() { ["dlistmxzt"] = "0" }, "btnSearch.x");
		Assert.Contains("记录数共有：(2)条", b.Html);
		b.Post(new(), "$dgData$ctl02$LinkButton2");
		Assert.Contains("记录数共有：(1)条", b.Html);
		Assert.Contains(">JNX02</span>", b.Html);
	}

	[Fact]
	public void EnglishCreditGenGivesTheGradesExemptStudentsTheirCredit()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2EC', N'英分学院')");
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh, nj) values (N'ECX01', N'甲英', '11', N'S2EC', '2045'), (N'ECX02', N'乙英', '11', N'S2EC', '2045')");
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf) values (N'ECK1', N'学位英语', 3)");
		// Both students are on the exemption list for ECK1, a 3-credit course. Generating without
		// a grade is refused by an alert.
		Site.Sql("insert into py_xsyymxmd values (N'ECX01', N'ECK1', '2'), (N'ECX02', N'ECK1', '2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/englishCreditGen.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/englishCreditGen.aspx");
		Assert.Contains("alert('请选择年级')", b.Post(new(), "button1"));
		b.Post(new() { ["drpnj"] = "2045" }, "btnSearch.x");
		Assert.Contains("记录数共有：(2)条", b.Html);
		Site.Sql("update syspara set yymxkcbh = 'ECK1'");
		try
		{
			// Generation runs only after syspara names ECK1. The SQL check expects exactly two
			// py_cj rows with the course's 3 credits and remark 免修. Deleting the first row then
			// removes ECX01 from both the list and py_cj.
			Assert.Contains("学位英语免修学分生成完毕！", b.Post(new(), "button1"));
			Site.Sql("if (select count(*) from py_cj where kcbh = 'ECK1' and kcxf = 3 and bz = N'免修' and xh in ('ECX01', 'ECX02')) <> 2 raiserror('no credit', 16, 1)");
			b.Post(new(), "$dgData$ctl02$LinkButton1");
			Assert.Contains("记录数共有：(1)条", b.Html);
			Site.Sql("if exists (select * from py_cj where xh = 'ECX01') raiserror('credit left', 16, 1)");
		}
		finally { Site.Sql("update syspara set yymxkcbh = null"); }
	}

	[Fact]
	public void JsjCreditGenGivesTheGradesExemptStudentsTheirCredit()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2JC', N'计分学院')");
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh, nj) values (N'JCX01', N'甲算', '11', N'S2JC', '2046')");
		// The course code has no test prefix, so the course is added only when it is missing.
		// After generation, the check expects a py_cj row with its 2 credits.
		Site.Sql("insert into py_jsjmxmd values (N'JCX01', 'c99900011', null)");
		Site.Sql("if not exists (select * from py_kc where kcbh = 'c99900011') insert into py_kc (kcbh, kcmc, kcxf) values ('c99900011', N'计算机基础', 2)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/jsjCreditGen.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/jsjCreditGen.aspx");
		b.Post(new() { ["GradeDropDown"] = "2046" }, "btnSearch.x");
		Assert.Contains("记录数共有：(1)条", b.Html);
		Assert.Contains("<td>甲算</td><td>计分学院</td>", b.Html);
		Assert.Contains("计算机免修学分生成完毕！", b.Post(new(), "button1"));
		Site.Sql("if not exists (select * from py_cj where xh = 'JCX01' and kcbh = 'c99900011' and kcxf = 2) raiserror('no credit', 16, 1)");
		b.Post(new(), "$dgData$ctl02$LinkButton1");
		Assert.Contains("记录数共有：(0)条", b.Html);
	}

	[Fact]
	public void Cet46ManageListsExportsPrintsAndDeletesTheTermsRegistrations()
	{
		// Codes 10 and 14 are shared lookup rows and are added only when missing; 1CT and 2CT are
		// this test's levels. The py_cet46 rows are inserted by column order, with term '1' first,
		// matching the dlistxq posted below.
		Site.Sql("if not exists (select * from dm_yzdmb where dm = '10') insert into dm_yzdmb (dm, dmmc) values ('10', N'英语四级') if not exists (select * from dm_yzdmb where dm = '14') insert into dm_yzdmb (dm, dmmc) values ('14', N'英语六级')");
		Site.Sql("insert into dm_yzjb (yzjbbm, yzjb) values ('1CT', N'四级CT'), ('2CT', N'六级CT')");
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2CT', N'四六学院')");
		Site.Sql("insert into xj (xh, xm, xb, yxsh, nj, sfzh) values (N'CTX01', N'甲四', N'男', N'S2CT', '2047', '110101'), (N'CTX02', N'乙六', N'女', N'S2CT', '2047', null)");
		Site.Sql("insert into py_cet46 select '1', N'CTX01', '10', '1CT', '2047-03-01', null insert into py_cet46 select '1', N'CTX02', '14', '2CT', '2047-03-02', null");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/cet46Manage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/cet46Manage.aspx");
		b.Post(new() { ["dlistxq"] = "1", ["SearchYx1$drpyx"] = "S2CT" }, "BtnCancel.x");
		Assert.Contains("记录数共有：(2)条", b.Html);
		Assert.Contains("/Scheduling/cert46photo.aspx?xh=CTX01&Action=view", b.Html);
		// The LanguageList postback filters the list to code 10. That leaves CTX01 with its ID
		// number, language and level names and registration date.
		b.Post(new() { ["LanguageList"] = "10" }, "$LanguageList");
		Assert.Contains("记录数共有：(1)条", b.Html);
		Assert.Contains("<td>110101</td><td>英语四级</td><td>四级CT</td><td>2047-03-01</td>", b.Html);
		Assert.Matches("/out/\\w+/En46.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		// The print link opens cet46Print, whose cell calls start with CTX01. The photo page for
		// CTX01 reports it as registered with level 1CT preselected.
		Assert.Contains("window.open('cet46Print.aspx')", b.Post(new(), "$linkPrint"));
		Assert.Contains("cWeb.SetCellString(2,6,0,'CTX01');", b.Get("Scheduling/cet46Print.aspx"));
		Assert.Contains("已经报名", b.Get("Scheduling/cert46photo.aspx?xh=CTX01&Action=view"));
		Assert.Contains("<option selected=\"selected\" value=\"1CT\">四级CT</option>", b.Html);
		// The list is opened and queried again before the delete, because the print and photo
		// pages replaced the browser's current page. Deleting the first row leaves CTX02.
		b.Get("Scheduling/cet46Manage.aspx");
		b.Post(new() { ["dlistxq"] = "1", ["SearchYx1$drpyx"] = "S2CT" }, "BtnCancel.x");
		b.Post(new(), "$dgData$ctl02$LinkButton1");
		Assert.Contains("记录数共有：(1)条", b.Html);
		Assert.Contains("<td>CTX02</td>", b.Html);
	}

	[Fact]
	public void Cert46PhotoRegistersAndCancelsTheStudentForTheCurrentTerm()
	{
		// The student has no department. Registering stores the row under the current term from
		// v_current_term, which the SQL check reads back, and cancelling leaves no py_cet46 row
		// for the student.
		Site.Sql("insert into dm_yzdmb (dm, dmmc) values ('CR', N'日语CR') insert into xj (xh, xm) values (N'CRX01', N'报日')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("未报名", b.Get("Scheduling/cert46photo.aspx?xh=CRX01&Action=view"));
		Assert.Contains("报名成功!", b.Post(new() { ["QualificationDropDown"] = "CR" }, "btnok.x"));
		Site.Sql("if not exists (select * from py_cet46 where xh = 'CRX01' and yzdm = 'CR' and xqbh = (select termcode from v_current_term)) raiserror('not registered', 16, 1)");
		Assert.Contains("取消成功!", b.Post(new(), "btnCan.x"));
		Site.Sql("if exists (select * from py_cet46 where xh = 'CRX01') raiserror('not cancelled', 16, 1)");
	}

	[Fact]
	public void Cet46ManageShowsAnAmpersandInAName()
	{
		// The name contains &, which must come out HTML-encoded inside the link.
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2CA', N'四六甲院') insert into xj (xh, xm, yxsh) values (N'CTA01', N'Anne&Marie', N'S2CA') insert into py_cet46 select '1', N'CTA01', '10', null, '2047-03-01', null");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/cet46Manage.aspx");
		Assert.Contains(">Anne&amp;Marie</a>", b.Post(new() { ["dlistxq"] = "1", ["SearchYx1$drpyx"] = "S2CA" }, "BtnCancel.x"));
	}

	[Fact]
	public void ApplyPrintZkzFillsTheChosenCandidatesTicketsFromTheCardList()
	{
		// Seeds one exam session with a date and start time, a college, a room, a student with an
		// ID number, the student's ticket number, and a seat record with that room and kch '07'.
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc, ksrq, kssj) values ('S2ZK', N'准考证考期', '2048-06-12', '09:00') insert into py_xs (xsbh, xsmc) values ('S2Z1', N'准考学院') insert into py_jsjbxx (jslbh, dz) values ('S2ZR1', N'六教601')
			insert into xj (xh, xm, xb, nj, yxsh, sfzh) values (N'S2ZB01', N'准一', N'男', '2048', 'S2Z1', '4401')
			insert into yytk_bxcj (kqbh, zkzh, xh, xm) values ('S2ZK', '203156001', N'S2ZB01', N'准一')
			insert into py_xwyykcap (kqbh, xh, zkzh, jsbh, kch) values ('S2ZK', N'S2ZB01', '203156001', 'S2ZR1', '07')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/DegreeEnglishCardListPage.aspx");
		b.Post(new() { ["ExamSessionList"] = "S2ZK", ["CollegeList"] = "S2Z1" }, "BtnCancel.x");
		// Takes the first checkbox on the card list; for this session and college only the one
		// candidate is listed.
		var chk = System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"([^\"]*chkSel)\"").Groups[1].Value;
		Assert.Contains("window.open('applyPrint_zkz.aspx?xq=S2ZK')", b.Post(new() { [chk] = "on" }, "$linkPrint"));
		b.Get("Scheduling/applyPrint_zkz.aspx?xq=S2ZK");
		// The ticket cells hold the college, number, ticket number, ID number, name, and the
		// session date and start time in 年月日 form; the room and kch go in their own cells.
		Assert.Contains("cWeb.SetCellString(4,6,0,'准考学院'); cWeb.SetCellString(4,8,0,'S2ZB01'); cWeb.SetCellString(4,10,0,'203156001'); cWeb.SetCellString(4,12,0,'4401'); cWeb.SetCellString(4,14,0,'准一'); cWeb.SetCellString(4,16,0,'2048年06月12日 09:00');", b.Html);
		Assert.Contains("cWeb.SetCellString(4,20,0,'六教601'); ", b.Html);
		Assert.Contains("cWeb.SetCellString(7,20,0,'07'); ", b.Html);
	}

	// the grade comes from the first two digits of the student number (CONVERT(DATETIME,'49-01-01')): a number without them fails the lists' query, as on SQL Server
	static void EnglishPlacementData()
	{
		Site.Sql("delete from py_ssrxyycj where left(xh, 1) not between '0' and '9' or substring(xh, 2, 1) not between '0' and '9'");
		// Seeding is skipped when S2YF exists, so the two tests that call this share three
		// students with scores 85, 62 and 40; the 49 prefix puts them in grade 2049.
		Site.Sql(@"if not exists (select * from py_xs where xsbh = 'S2YF') begin insert into py_xs (xsbh, xsmc) values (N'S2YF', N'分班学院')
			insert into xj (xh, xm, yxsh) values (N'49YF01', N'甲分', N'S2YF'), (N'49YF02', N'乙分', N'S2YF'), (N'49YF03', N'丙分', N'S2YF')
			insert into py_ssrxyycj (xh, xm, cj) values (N'49YF01', N'甲分', '85'), (N'49YF02', N'乙分', '62'), (N'49YF03', N'丙分', '40') end");
	}

	[Fact]
	public void EnglishClassSetEditsTheBandsAndCountsTheGradeInEach()
	{
		EnglishPlacementData();
		// py_yyfbsz is emptied and refilled with two bands: 快班 from 80 to 100 and 普通班 from 50 to
		// 79.
		Site.Sql("delete from py_yyfbsz insert into py_yyfbsz (bjlb, zgf, zdf, bfb, kcbh) values (N'快班', 100, 80, 30, 'YFK1'), (N'普通班', 79, 50, 70, 'YFK2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/englishClassSet.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/englishClassSet.aspx");
		Assert.Contains("记录数 共有：(2)条", b.Html);
		b.Post(new(), "$dgData$ctl02$lnkEdit");
		// An update with an empty band name is refused by an alert.
		Assert.Contains("alert('班级类别不可为空!')", b.Post(new() { ["dgData$ctl02$txtbjlb1"] = "" }, "$dgData$ctl02$lnkUpdate"));
		// Lowering 普通班's minimum to 30 brings the score of 40 into it. Counting grade 2049 then
		// gives 快班 one student (85) and 普通班 two (62 and 40), 3 in total. The shares are 1 of 3 =
		// 33.3 and 2 of 3 = 66.7 percent.
		b.Post(new() { ["dgData$ctl02$txtbjlb1"] = "普通班", ["dgData$ctl02$txtzdf1"] = "30" }, "$dgData$ctl02$lnkUpdate");
		Assert.Contains("<td>普通班</td><td>79.0</td><td>30.0</td>", b.Html);
		b.Post(new() { ["drpnj"] = "2049" }, "btnfb");
		Assert.Contains("<td>合计</td><td>&nbsp;</td><td>&nbsp;</td><td>3</td>", b.Html);
		Assert.Contains("<td>快班</td><td>80.0</td><td>100.0</td><td>1</td><td>33.3</td>", b.Html);
		Assert.Contains("<td>普通班</td><td>30.0</td><td>79.0</td><td>2</td><td>66.7</td>", b.Html);
	}

	[Fact]
	public void EnglishClassListListsTheGradesStudentsInABand()
	{
		EnglishPlacementData();
		Site.Sql("delete from py_yyfbsz insert into py_yyfbsz (bjlb, zgf, zdf, bfb, kcbh) values (N'快班', 100, 80, 30, 'YFK1'), (N'普通班', 79, 50, 70, 'YFK2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/englisClassList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/englisClassList.aspx");
		// The band's option value is an id read from the page. With the bands reset to 50–79, only
		// the score of 62 falls in 普通班, so one student is listed.
		var band = System.Text.RegularExpressions.Regex.Match(b.Html, "<option value=\"(\\d+)\">普通班</option>").Groups[1].Value;
		b.Post(new() { ["dlistnj"] = "2049", ["SearchYx1$drpyx"] = "S2YF", ["drpfblb"] = band }, "btnSearch.x");
		Assert.Contains("记录数共有：(1)条", b.Html);
		Assert.Contains("<td>49YF02</td><td>乙分</td><td>分班学院</td><td>62.0</td><td>普通班</td>", b.Html);
	}

	[Fact]
	public void EnglishMarkImpUpdatesTheSessionsScoresFromAnUploadedFile()
	{
		// Two registrations in session S2MI receive the imported scores; no score is set
		// beforehand.
		Site.Sql("insert into yytk_bxcj (kqbh, zkzh, xh, xm) values ('S2MI', '301', N'MIX01', N'甲导'), ('S2MI', '302', N'MIX02', N'乙导')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/englishMarkImp.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/englishMarkImp.aspx");
		// An empty file name, sent the way a browser sends an empty file input, gets the
		// choose-a-file alert; a .txt file gets the wrong-type alert.
		Assert.Contains("alert('请选择上传的ACCESS/EXCEL/DBF/XML文件')", UploadMarks(b, "", ""));
		Assert.Contains("alert('请选择正确的ACCESS/EXCEL/DBF/XML文件')", UploadMarks(b, "cj.txt", "MIX01,80"));
		// Each r element is one row. {0} is the number, {1} the score written to both kscj and
		// cxcj, and {2} the rank written to both dwpm and qspm. For MIX02 with 66 and rank 2 the
		// grid shows 66, 0, 66, 2, 2, 1 and 导入.
		var row = "<r><KQBH>S2MI</KQBH><xh>{0}</xh><kscj>{1}</kscj><ptcj>0</ptcj><cxcj>{1}</cxcj><dwpm>{2}</dwpm><qspm>{2}</qspm><flag>1</flag><bz>导入</bz></r>";
		UploadMarks(b, "PY_YYTK_BXCJ.xml", "<NewDataSet>" + string.Format(row, "MIX01", "81", "1") + string.Format(row, "MIX02", "66", "2") + "</NewDataSet>");
		Assert.Contains("alert('上传成功！')", b.Html);
		Assert.Contains("<td>MIX02</td><td>66</td><td>0</td><td>66</td><td>2</td><td>2</td><td>1</td><td>导入</td>", b.Html);
		Assert.Contains("合计：2条", b.Html);
		// The database check requires both rows updated: MIX01 with kscj 81 and dwpm 1, and MIX02
		// with cxcj 66 and remark 导入.
		Site.Sql("if (select count(*) from yytk_bxcj where kqbh = 'S2MI' and (xh = 'MIX01' and kscj = 81 and dwpm = 1 or xh = 'MIX02' and cxcj = 66 and bz = N'导入')) <> 2 raiserror('not imported', 16, 1)");
	}

	static string UploadMarks(Browser b, string name, string text)
	{
		// Builds the multipart post a browser would send from the current page. Every hidden
		// input, such as the view state, is copied with its value HTML-decoded, followed by the
		// submit button's name and caption and then the file part.
		var form = new MultipartFormDataContent();
		foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(b.Html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
			form.Add(new StringContent(System.Net.WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
		form.Add(new StringContent("上传导入"), "Button1");
		var file = new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(text));
		file.Headers.ContentDisposition = new("form-data") { Name = "\"upFile\"", FileName = "\"" + name + "\"" };	// an empty name as a browser sends it without a file
		form.Add(file);
		// Posts to the page's own URL and stores the reply in b.Html, so later assertions read it;
		// a non-success status fails the test with the page as its message.
		var resp = b.Http.PostAsync(b.Url, form).Result;
		b.Html = resp.Content.ReadAsStringAsync().Result;
		Assert.True(resp.IsSuccessStatusCode, b.Html);
		return b.Html;
	}

	[Fact]
	public void EnglishArchiveMarkInputListsTheEnglishScores()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'S2EA', N'档案学院')");
		Site.Sql("insert into xj (xh, xm, yxsh) values (N'EAX01', N'甲档', N'S2EA')");
		// The row shows the department name, an empty cell, the ticket number, both scores and the
		// remark for the seeded session.
		Site.Sql("insert into yytk_bxcj (kqbh, zkzh, xh, xm, kscj, cxcj, bz) values ('00EA', '401', N'EAX01', N'甲档', 77, 77, N'档案')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/englistArchiveMarkInput.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/englistArchiveMarkInput.aspx");
		Assert.Contains("<td>EAX01</td><td>甲档</td><td>档案学院</td><td>&nbsp;</td><td>401</td><td>77</td><td>77</td><td>档案</td>", b.Html);
	}

	[Fact]
	public void JzskPkeditFxlsShowsAndSavesACentrallyScheduledClass()
	{
		// Seeds a centrally scheduled class (sfjzpk '1') with room capacity 60, one session on
		// period 941, and one student placed with lb '0'.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values (N'S2JZ', N'集中学院') insert into py_rkjs (jsbh, jsxm) values ('JZJ01', N'集中师') insert into py_jsjbxx (jslbh, dz, skrl) values ('JZR1', N'七教701', 60)
			insert into py_kc (kcbh, kcmc, kcxf, kczxs, pybj, yxsh, kkjj) values (N'JZC1', N'集中课', 2, 32, '1', N'S2JZ', '2')
			insert into dm_xslb (xslbm, xslb, xsfl) values ('S2J', N'专业学位J', '20') insert into py_kc_xslb (kcbh, xslb) values ('JZC1', 'S2J')
			insert into xj (xh, xm, yxsh, status) values (N'JZX01', N'甲集', N'S2JZ', '1')
			insert into py_kcjc (mc, sortid, sjbz) values (N'JZ第一节', 941, '1')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, jsbh, kkfs, rnrs, rnbxrs, rnxxrs, xkrs, sksj, sfjzpk) values (1, N'集中班', 'JZC1', N'集中课', 'S2JZ', 2, 32, 'JZJ01', 'JZR1', '0', 30, 30, 30, 1, N'星期一', '1')
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, '2049-03-01', c.id, N'JZ第一节' from py_kkbj k, py_kcjc c where k.kcbh = 'JZC1' and c.sortid = 941
			insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'JZX01', id, '0', '2049-02-01' from py_kkbj where kcbh = 'JZC1'");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Scheduling/ClassScheduleListPage.aspx");
			b.Post(new() { ["TermDropDown"] = "1", ["drpyx"] = "S2JZ", ["pk"] = "RadioCentralized" }, "btnSearch.x");
			// The edit link's postback target is read from its __doPostBack call, whose quotes are
			// HTML-encoded as &#39;.
			b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton2)&#39;").Groups[1].Value);
			Assert.Matches(@"jzsk_pkedit_fxls.aspx\?id=\d+$", b.Url.PathAndQuery);
			Assert.Contains("value=\"集中班\" name=\"txtbjmc\"", b.Html);
			Assert.Contains("value=\"60\" name=\"txtjsrnrs\"", b.Html);
			Assert.Contains("<label for=\"chklistrgap_0\">JZX01 甲集</label>", b.Html);
			// An empty capacity is refused. Saving with 40 returns to the list, and the SQL check
			// then requires rnrs 40 with the session and the student still attached.
			Assert.Contains("alert('请输入容纳人数!')", b.Post(new() { ["txtrnrs"] = "" }, "$cmdAdd"));
			b.Post(new() { ["txtrnrs"] = "40" }, "$cmdAdd");
			Assert.EndsWith("/Scheduling/ClassScheduleListPage.aspx", b.Url.AbsolutePath);
			Site.Sql("if not exists (select * from py_kkbj k join py_kkbj_sj s on s.bjid = k.id join py_kkbj_xkjg x on x.bjid = k.id where k.kcbh = 'JZC1' and k.rnrs = 40 and s.rq = '2049-03-01' and x.xh = 'JZX01') raiserror('not saved', 16, 1)");
			// Linkbutton5 on the list opens the edit page with no class chosen, and saving there
			// asks for a course.
			b.Post(new(), "$Linkbutton5");
			Assert.EndsWith("/Scheduling/jzsk_pkedit_fxls.aspx", b.Url.AbsolutePath);
			Assert.Contains("alert('请选择课程！')", b.Post(new(), "$cmdAdd"));
		}
		finally { Site.Sql("delete from py_kcjc where sortid = 941"); }
	}

	[Fact]
	public void JzskPkeditShowsAndSavesACentrallyScheduledClass()
	{
		// Same fixture as the fxls test, with room capacity 80 and period 951; this page uses
		// different field names.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values (N'S2JK', N'排课学院') insert into py_rkjs (jsbh, jsxm) values ('JKJ01', N'排课师') insert into py_jsjbxx (jslbh, dz, skrl) values ('JKR1', N'八教801', 80)
			insert into py_kc (kcbh, kcmc, kcxf, kczxs, pybj, yxsh, kkjj) values (N'JKC1', N'排课课', 2, 32, '1', N'S2JK', '2')
			insert into dm_xslb (xslbm, xslb, xsfl) values ('S2K', N'专业学位K', '20') insert into py_kc_xslb (kcbh, xslb) values ('JKC1', 'S2K')
			insert into xj (xh, xm, yxsh, status) values (N'JKX01', N'甲排', N'S2JK', '1')
			insert into py_kcjc (mc, sortid, sjbz) values (N'JK第一节', 951, '1')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, jsbh, kkfs, rnrs, rnbxrs, rnxxrs, xkrs, sksj, sfjzpk) values (1, N'排课班', 'JKC1', N'排课课', 'S2JK', 2, 32, 'JKJ01', 'JKR1', '0', 30, 30, 30, 1, N'星期二', '1')
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, '2049-03-02', c.id, N'JK第一节' from py_kkbj k, py_kcjc c where k.kcbh = 'JKC1' and c.sortid = 951
			insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'JKX01', id, '0', '2049-02-01' from py_kkbj where kcbh = 'JKC1'");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Scheduling/ClassScheduleListPage.aspx");
			b.Post(new() { ["TermDropDown"] = "1", ["drpyx"] = "S2JK", ["pk"] = "RadioCentralized" }, "btnSearch.x");
			b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton2)&#39;").Groups[1].Value);
			b.Get("Scheduling/jzsk_pkedit.aspx" + b.Url.Query);	// pk.aspx, the list that opens it, is scheduling-3's
			Assert.Contains("value=\"排课班\" name=\"ClassNameTextBox\"", b.Html);
			Assert.Contains("value=\"80\" name=\"ClassroomCapacityTextBox\"", b.Html);
			Assert.Contains("<label for=\"chklistrgap_0\">JKX01 甲排</label>", b.Html);
			Assert.Contains("alert('请输入容纳人数!')", b.Post(new() { ["CapacityTextBox"] = "" }, "$cmdAdd"));
			try { b.Post(new() { ["CapacityTextBox"] = "45" }, "$cmdAdd"); } catch (Xunit.Sdk.XunitException) { }	// goes back to pk.aspx
			Site.Sql("if not exists (select * from py_kkbj k join py_kkbj_sj s on s.bjid = k.id join py_kkbj_xkjg x on x.bjid = k.id where k.kcbh = 'JKC1' and k.rnrs = 45 and s.rq = '2049-03-02' and x.xh = 'JKX01') raiserror('not saved', 16, 1)");
		}
		finally { Site.Sql("delete from py_kcjc where sortid = 951"); }
	}

	// a centrally scheduled class of department k with one staff-placed student and its sessions on the given dates (period sortid s); opened from the list
	static Browser OpenCentralClass(string k, int s, params string[] dates)
	{
		// k fills every code and name, so one argument keeps this fixture apart from the others.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values (@p0, @p0) insert into py_rkjs (jsbh, jsxm) values (@p0, @p0) insert into py_jsjbxx (jslbh, dz, skrl) values (@p0, @p0, 60)
			insert into py_kc (kcbh, kcmc, kcxf, kczxs, pybj, yxsh, kkjj) values (@p0, @p0, 2, 32, '1', @p0, '2')
			insert into dm_xslb (xslbm, xslb, xsfl) values (@p0, @p0, '20') insert into py_kc_xslb (kcbh, xslb) values (@p0, @p0)
			insert into xj (xh, xm, yxsh, status) values (@p0, @p0, @p0, '1')
			insert into py_kcjc (mc, sortid, sjbz) values (@p0, @p1, '1')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, jsbh, kkfs, rnrs, rnbxrs, rnxxrs, xkrs, sksj, sfjzpk) values (1, @p0, @p0, @p0, @p0, 2, 32, @p0, @p0, '0', 30, 30, 30, 1, N'星期一', '1')
			insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select @p0, id, '0', '2049-02-01' from py_kkbj where kcbh = @p0", k, s);
		// Each date becomes one session on period s; with no dates, the class has no sessions.
		foreach (var d in dates)
			Site.Sql("insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, @p2, c.id, @p0 from py_kkbj k, py_kcjc c where k.kcbh = @p0 and c.sortid = @p1", k, s, d);
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/ClassScheduleListPage.aspx");
		// These are the list query and edit-link postback used by the jzsk tests, so the returned
		// browser is on the fxls edit page with the class id in its query.
		b.Post(new() { ["TermDropDown"] = "1", ["drpyx"] = k, ["pk"] = "RadioCentralized" }, "btnSearch.x");
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton2)&#39;").Groups[1].Value);
		return b;
	}

	[Fact]
	public void JzskPkeditFxlsKeepsTheSessionsOfARangeStartingOnASunday()
	{
		try
		{
			var b = OpenCentralClass("S2JA", 942, "2049-03-07", "2049-03-08");	// a Sunday and the Monday after it
			// Saving without changes must keep both sessions; the check counts 2 rows on those
			// dates.
			b.Post(new(), "$cmdAdd");
			Assert.EndsWith("/Scheduling/ClassScheduleListPage.aspx", b.Url.AbsolutePath);
			Site.Sql("if (select count(*) from py_kkbj_sj s join py_kkbj k on s.bjid = k.id where k.kcbh = 'S2JA' and s.rq in ('2049-03-07', '2049-03-08')) <> 2 raiserror('session lost', 16, 1)");
		}
		finally { Site.Sql("delete from py_kcjc where sortid = 942"); }
	}

	[Fact]
	public void JzskPkeditFxlsSavesWithTheClashCheckAndAStaffPlacedStudent()
	{
		try
		{
			var b = OpenCentralClass("S2JB", 943, "2049-03-01");
			// The staff-placed student is listed as "k k", since both its number and name are k.
			// Saving with chksfyz ticked returns to the list.
			Assert.Contains("<label for=\"chklistrgap_0\">S2JB S2JB</label>", b.Html);
			b.Post(new() { ["chksfyz"] = "on" }, "$cmdAdd");
			Assert.EndsWith("/Scheduling/ClassScheduleListPage.aspx", b.Url.AbsolutePath);
		}
		finally { Site.Sql("delete from py_kcjc where sortid = 943"); }
	}

	[Fact]
	public void JzskPkeditKeepsTheSessionsOfARangeStartingOnASunday()
	{
		try
		{
			var b = OpenCentralClass("S2JD", 952, "2049-03-07", "2049-03-08");
			// The same query string opens jzsk_pkedit for the class.
			b.Get("Scheduling/jzsk_pkedit.aspx" + b.Url.Query);
			try { b.Post(new(), "$cmdAdd"); } catch (Xunit.Sdk.XunitException) { }	// goes back to pk.aspx
			Site.Sql("if (select count(*) from py_kkbj_sj s join py_kkbj k on s.bjid = k.id where k.kcbh = 'S2JD' and s.rq in ('2049-03-07', '2049-03-08')) <> 2 raiserror('session lost', 16, 1)");
		}
		finally { Site.Sql("delete from py_kcjc where sortid = 952"); }
	}

	[Fact]
	public void JzskPkeditAddsAllFoundStudentsToAClassWithMoreOnlineThanStaffPlacedStudents()
	{
		try
		{
			var b = OpenCentralClass("S2JE", 953);
			// S2JE1 and S2JE2 join the class with lb '1'; S2JE3 exists only in xj. Searching by
			// type and number must add S2JE3 as the second checkbox, after the student placed in
			// the fixture.
			Site.Sql(@"insert into xj (xh, xm, yxsh, xslb, status) values ('S2JE1', N'网甲', 'S2JE', 'S2JE', '1'), ('S2JE2', N'网乙', 'S2JE', 'S2JE', '1'), ('S2JE3', N'补丙', 'S2JE', 'S2JE', '1')
				insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'S2JE1', id, '1', '2049-02-01' from py_kkbj where kcbh = 'S2JE'
				insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'S2JE2', id, '1', '2049-02-01' from py_kkbj where kcbh = 'S2JE'");
			b.Get("Scheduling/jzsk_pkedit.aspx" + b.Url.Query);
			b.Post(new() { ["StudentTypeDropDown"] = "S2JE", ["StudentNoFromTextBox"] = "S2JE3" }, "$Linkbutton15");	// two online-selected students, one staff-placed
			Assert.Contains("<label for=\"chklistrgap_1\">S2JE3 补丙</label>", b.Html);
		}
		finally { Site.Sql("delete from py_kcjc where sortid = 953"); }
	}

	// 省学位英语统考报名 (englishExamReport): the student's 加强班 flag, 招生科类 and 入学考类 are on xj (jqbbj, rxqsfm, rxklm); EER05 has none of them
	static void EnglishExamData()
	{
		// Runs once per database, guarded by S2EE's existence. Each test registers its own student
		// from EER01 to EER05, so their registrations don't collide.
		Site.Sql(@"if not exists (select * from py_xs where xsbh = 'S2EE') begin insert into py_xs (xsbh, xsmc) values (N'S2EE', N'英考学院')
			insert into py_zy (zydm, mc) values (N'EEZ1', N'英考专业') insert into dm_rxqsf (rxqsfm, rxqsf) values ('Q', N'英考统招') insert into dm_rxkl (rxklm, rxkl) values ('K', N'英考统考')
			insert into xj (xh, xm, sfzh, yxsh, zydm, xsfl, jqbbj, rxqsfm, rxklm) values (N'EER01', N'英考甲', '110101200001010011', N'S2EE', N'EEZ1', '10', '0', 'Q', 'K'),
				(N'EER02', N'英考乙', '110101200001010022', N'S2EE', N'EEZ1', '10', '1', 'Q', 'K'), (N'EER03', N'英考丙', '110101200001010033', N'S2EE', N'EEZ1', '10', '1', 'Q', 'K'),
				(N'EER04', N'英考丁', '110101200001010044', N'S2EE', N'EEZ1', '10', '1', 'Q', 'K'), (N'EER05', N'英考戊', '110101200001010055', N'S2EE', N'EEZ1', '10', null, null, null) end");
	}

	// opens the page from the menu with the registration form shown, on term 2 (CoreTests.Codes) and the list narrowed to the student xh
	static Browser EnglishExamReport(string xh)
	{
		CoreTests.Codes();
		EnglishExamData();
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/englishExamReport.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/englishExamReport.aspx");
		// Posting the term and the number through cmdAdd shows the registration form, and the list
		// below it is filtered to that number.
		b.Post(new() { ["dlistxq"] = "2", ["txtstudentCode"] = xh }, "$cmdAdd");
		return b;
	}

	static void RegisterForEnglishExam(Browser b, string xh, string cs, string bz)
	{
		// The number box posts back on change and fills the form from xj; the save then stores the
		// exam count and remark.
		b.Post(new() { ["txtxh"] = xh }, "$txtxh");
		b.Post(new() { ["dlistcs"] = cs, ["txtbz"] = bz }, "BtnSave2.x");
	}

	[Fact]
	public void EnglishExamReportFillsTheStudentsFormAndListsTheRegistration()
	{
		var b = EnglishExamReport("EER01");
		// The filled form shows the name, the major as [code name], the 招生科类 and 入学考类 codes
		// preselected, and the 加强班 note. After saving, the check confirms the major and both codes
		// were copied into yytk_bxcj.
		b.Post(new() { ["txtxh"] = "EER01" }, "$txtxh");
		Assert.Contains("value=\"英考甲\"", b.Html);
		Assert.Contains("value=\"[EEZ1 英考专业]\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"Q\">英考统招</option>", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"K\">英考统考</option>", b.Html);
		Assert.Contains("该生为加强班学生!", b.Html);
		b.Post(new() { ["dlistcs"] = "1", ["txtbz"] = "首考" }, "BtnSave2.x");
		Assert.Contains("<td>2</td><td>EER01</td><td>英考甲</td><td>110101200001010011</td><td>英考学院</td><td>英考专业</td><td>1</td><td>首考</td>", b.Html);
		Site.Sql("if not exists (select * from yytk_bxcj where kqbh = '2' and xh = 'EER01' and zydm = 'EEZ1' and rxfs = 'Q' and rxkl = 'K') raiserror('not saved', 16, 1)");
	}

	[Fact]
	public void EnglishExamReportExportsTheTermsRegistrations()
	{
		var b = EnglishExamReport("EER02");
		RegisterForEnglishExam(b, "EER02", "2", "导出");
		// The export returns an exportfile link to a CSV in a generated temp folder, named after
		// the term. The file is fetched and decoded as UTF-8.
		Assert.Matches("/exportfile.aspx\\?url=/Gmis/zs/uploadfiles/temp/\\w+/2025-2026学年第二学期省学位英语统考报名表.csv", b.Post(new(), "$Linkbutton3"));
		var csv = System.Text.Encoding.UTF8.GetString(b.Http.GetByteArrayAsync(Site.Root + System.Text.RegularExpressions.Regex.Match(b.Html, @"Gmis/zs/uploadfiles/temp/\w+/2025-2026学年第二学期省学位英语统考报名表.csv").Value).Result);
		Assert.Contains("考期,学号,姓名,身份证号,院系,专业,考试次数,备注,", csv);
		Assert.Contains("2,EER02,英考乙,110101200001010022,英考学院,英考专业,2,导出,", csv);
	}

	[Fact]
	public void EnglishExamReportSecondSaveOfTheStudentAndTermUpdatesTheRow()
	{
		var b = EnglishExamReport("EER03");
		RegisterForEnglishExam(b, "EER03", "1", "首考");
		// Editing the first row loads its saved count and remark back into the form; the values
		// posted with the edit don't replace them. Saving again with a new ID number ending in X,
		// count 2 and a new remark updates that row, so the list still counts 1.
		b.Post(new() { ["txtbz"] = "", ["dlistcs"] = "3" }, "$dgData$ctl01$lnkEdit");
		Assert.Matches("id=\"dlistcs\">\\s*<option selected=\"selected\" value=\"1\">", b.Html);
		Assert.Contains("value=\"首考\"", b.Html);
		b.Post(new() { ["txtsfzh"] = "11010120000101003X", ["dlistcs"] = "2", ["txtbz"] = "补考" }, "BtnSave2.x");
		Assert.Contains("记录数共有：(1)条", b.Html);
		Assert.Contains("<td>2</td><td>EER03</td><td>英考丙</td><td>11010120000101003X</td><td>英考学院</td><td>英考专业</td><td>2</td><td>补考</td>", b.Html);
	}

	[Fact]
	public void EnglishExamReportDeletesARegistration()
	{
		var b = EnglishExamReport("EER04");
		RegisterForEnglishExam(b, "EER04", "1", "删除");
		Assert.Contains("<td>EER04</td>", b.Html);
		// Deleting the only registration empties the list for this student.
		b.Post(new(), "$dgData$ctl01$LinkButton1");
		Assert.Contains("记录数共有：(0)条", b.Html);
		Assert.DoesNotContain("<td>EER04</td>", b.Html);
	}

	[Fact]
	public void EnglishExamReportFillsNothingForAnUnknownNumberAndRefusesAWrongIdNumber()
	{
		var b = EnglishExamReport("EER05");
		// An unknown number fills nothing, and saving with the empty ID number is refused for its
		// length. A 10-character ID number is refused as well, and the SQL check confirms neither
		// number was stored.
		b.Post(new() { ["txtxh"] = "EENONE" }, "$txtxh");
		Assert.DoesNotContain("value=\"英考", b.Html);
		Assert.Contains("alert('身份证号长度不对，请重新输入!')", b.Post(new(), "BtnSave2.x"));
		// no 加强班 flag nor codes on xj: not 加强班, the lists stay blank
		b.Post(new() { ["txtxh"] = "EER05" }, "$txtxh");
		Assert.Contains("value=\"英考戊\"", b.Html);
		Assert.DoesNotContain("加强班", b.Html);
		Assert.DoesNotContain("selected=\"selected\" value=\"Q\"", b.Html);
		Assert.DoesNotContain("selected=\"selected\" value=\"K\"", b.Html);
		Assert.Contains("alert('身份证号长度不对，请重新输入!')", b.Post(new() { ["txtsfzh"] = "1101012000" }, "BtnSave2.x"));
		Site.Sql("if exists (select * from yytk_bxcj where xh in ('EENONE', 'EER05')) raiserror('saved', 16, 1)");
	}
}
