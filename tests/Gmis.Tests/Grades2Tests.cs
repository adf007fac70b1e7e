/*
 * Drives the grade pages of the web site end to end and checks what they render or store. Each
 * test seeds its own rows with Site.Sql, logs in through a Browser, loads a page, then posts form
 * fields together with the name of the button or event target that should fire, much as a user's
 * click would. Assertions read the returned HTML, the cWeb.SetCellString(column, row, sheet, text)
 * calls a print page writes, or the database through SQL that raises an error when a row is wrong.
 * The database is shared by the "site" collection, so tests that make admin a teacher or change
 * syspara.xxdm undo that in finally. A print page shows only the selection that its list page's
 * print postback stored in the session, so that postback has to come first.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>MajorDegreePrint (专业学位成绩单打印) and its print MasterTranscriptPrintPage,
/// cjlr_bj1 (开课班成绩单, the print of xls_cjlr_bj), cWeb_az (安装打印控件, from xls_cjlr_bj) and its install page cWeb_azym,
/// gghcjjs_popwin (规格化成绩计算窗口, ?ctermcode=), sscj_bscj (硕博连读生成绩转入), kcpjcjcx (课程平均成绩查询),
/// ReviewViewPage (中期筛选登记表, from zqsxsh_dssh), ReviewPrintPage (中期筛选考核表, the print of zqsxsh_shgc),
/// ReviewAuditPage (中期筛选考核查看, from zqsxsh_dssh for school 10856), akcjhlrcj_dsprint (按培养计划录入成绩的打印, from CourseScorePage),
/// akcxzcjdprint (选择成绩登记表, CourseScorePage's print for school 10344) and its print akcxzcjdprint1 (class CourseGradeSheetPage), akcjhlrcjprint (the print of CourseGradeEntryPage),
/// pjjdcx (class GpaQueryPage: 学位课平均绩点查询), TranscriptPrintPage (硕士研究生成绩单打印),
/// pjjdxswh (绩点系数维护), StudentAverageScores (学生平均成绩查询),
/// NormalizedGradeReportPage (规格化成绩查询), ScoreQueryPage (学生成绩查询(院系)),
/// ScoreQueryPage2 (英语免修成绩查询), StudentGradeSearch (学生成绩查询(学号)),
/// py_ktbg (开题报告管理) and py_ktbg_yx (开题报告管理(院系)),
/// ssscjdprint1, ssscjdprint1_qrz (全日制格式) and ssscjdprint11 (硕士研究生成绩单, the prints of TranscriptPrintPage),
/// bsscjdprint1 and bsscjdprint11 (博士研究生成绩单, the prints of GradeReportPrintPage),
/// TranscriptPrintPage2 and TranscriptPrintPage3 (同等学力研究生成绩单, the prints of tdxls_xscjdprint),
/// StudentScoreSummary (学生成绩汇总), StudentCourseScorePage (专业学位课程成绩排名),
/// cjlrsh_xls (成绩录入审核), qt_cjlr_kc (其他学生按开课班录入成绩), ScoreEntryByClassPage (教师按开课班录入成绩),
/// akcjhlrcj-yxcx (按培养计划成绩查询(院系)), akcjhlrcj_ds_xq (class CourseGradeEntryPage2: 新增第二学期成绩, from CourseScorePage),
/// ggkcjsc (class GradeImportPage: 公共课成绩上传), StudentScoreEditPage (学生成绩添加, ?exit=xls after xscjxg),
/// SpecialGradeEntryPage (专业学位实践课成绩录入).</summary>
[Collection("site")]
public class Grades2Tests
{
	/// <summary>
	/// Seeds two term-1 scores for C0003: a 3-credit degree course (xwk '1') at 90 and a 1-credit
	/// other course at 80. The list row shows 4.0 total credits (3 + 1) and 3.0 degree credits. The
	/// print shows the same split: 3.0 in cell (3,37), 1.0 in cell (7,37) and 4.0 in cell (3,40).
	/// </summary>
	[Fact]
	public void ListsCreditsAndPrintsTheChosenStudents()
	{
		// The college and major names asserted below are not inserted by this test, so these code
		// rows have to exist before any page is read.
		CoreTests.Codes();
		Site.Sql("insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('C0003', '1', 'MK01', 90, 3, '1'), ('C0003', '1', 'MK02', 80, 1, '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		// Menu 13 of the left frame has to list the page before the page is loaded, so each test
		// also checks that the menu entry exists.
		Assert.Contains("<a href=\"Grades/MajorDegreePrint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/MajorDegreePrint.aspx");
		// ".x" is the coordinate field of an image button, so posting it fires that button's click
		// the way a real click would.
		b.Post(new() { ["StudentIdFromBox"] = "C0003" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>测试一院</td><td>2024-09-01</td><td>4.0</td><td>3.0</td>", b.Html);
		// Posting print with no row checked has to return the alert and must not open the print
		// page.
		Assert.Contains("alert('请选择要打印的学生!')", b.Post(new(), "$linkPrint"));
		// Checking the single row and posting again stores the selection that
		// MasterTranscriptPrintPage reads when it is loaded next.
		b.Post(new() { ["chkSel"] = "on" }, "$linkPrint");
		Assert.Contains("window.open('MasterTranscriptPrintPage.aspx')", b.Html);
		b.Get("Grades/MasterTranscriptPrintPage.aspx");
		// The third argument of each cell call is the sheet, and it is 0 for this one student. The
		// blank name in (2,7) and the scores 90 and 80 in columns 5 and 9 place both courses on
		// the same row 7.
		foreach (var s in new[] { "(2,3,0,'学号：C0003    姓名：赵三')", "(9,3,0,'女')", "(6,3,0,'测试一院')", "(6,4,0,'一院工程硕士')", "(3,4,0,'专业：')", "(2,4,0,'入学年月：2024年09月')",
			"(2,7,0,'')", "(5,7,0,'90')", "(9,7,0,'80')", "(3,37,0,'3.0')", "(7,37,0,'1.0')", "(3,40,0,'4.0')", "(2,2,0,'硕士生学习成绩单')" })
			Assert.Contains("cWeb.SetCellString" + s, b.Html);
		// The degree course credit goes into the cell as a number through SetCellDouble, not as
		// text, unlike the other cells.
		Assert.Contains("cWeb.SetCellDouble(3,7,0,3.0);", b.Html);
	}

	/// <summary>
	/// Makes admin the teacher of class BJ2, with a professional title, so the class and teacher
	/// cells get filled. C0001 has a total of 84.6 made from a daily score of 90 and a final of 80
	/// under exam type '1'. C0002 has 50 under exam type '7'. The print is checked once without the
	/// daily-score columns and once with them.
	/// </summary>
	[Fact]
	public void PrintsTheClassScoresWithOrWithoutTheDailyScores()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kc (kcbh, kcmc, sj) values ('G2BK1', N'班级课', '0')
			insert into py_rkjs (jsbh, jsxm, zcbm) values ('admin', N'管老师', 'G2Z')
			insert into dm_zyjszw (zyjszwm, zyjszw) values ('G2Z', N'教授')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, zjjsbh, kcxf, kczxs, yx) values (2, 'BJ2', 'G2BK1', N'班级课', 'admin', 2, 36, 'C1')
			insert into py_pyjh (xh, kcbh, xklx) values ('C0001', 'G2BK1', '1')
			insert into py_cj (xh, termcode, kcbh, bjid, cj, pscj, qmcj, kslx) select 'C0001', '2', 'G2BK1', id, 84.6, 90, 80, '1' from py_kkbj where kcbh='G2BK1'
			insert into py_cj (xh, termcode, kcbh, bjid, cj, kslx) select 'C0002', '2', 'G2BK1', id, 50, '7' from py_kkbj where kcbh='G2BK1'");
		// The finally removes the class and the admin teacher row even if an assertion fails,
		// because later tests expect admin to teach nothing.
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Grades/xls_cjlr_bj.aspx");
			// The class id in the print link is generated when the row is inserted, so the regex
			// takes it from the window.open script and does not build the URL.
			var url = Regex.Match(b.Post(new(), "$linkPrint"), @"cjlr_bj1\.aspx\?bj=\d+&kcbh=G2BK1").Value;
			b.Get("Grades/" + url);
			// The total 84.6 prints as 85, so the print rounds the score to a whole number. The
			// two students take rows 8 and 9, with their exam kind in column 13 and status in
			// column 17.
			foreach (var s in new[] { "(3,4,0,'G2BK1')", "(7,4,0,'班级课')", "(15,4,0,'36')", "(3,5,0,'测试一院')", "(9,5,0,'管老师')", "(16,5,0,'教授')", "(3,6,0,'BJ2')",
				"(2,8,0,'一院专业')", "(6,8,0,'C0001')", "(8,8,0,'张一')", "(13,8,0,'考试')", "(15,8,0,'85')", "(17,8,0,'正常')", "(6,9,0,'C0002')", "(13,9,0,'考查')", "(17,9,0,'补考')" })
				Assert.Contains("cWeb.SetCellString" + s, b.Html);
			// Without the checkbox the print uses the bjcjddy.cll template.
			Assert.Contains("/celltemplate/bjcjddy.cll", b.Html);
			b.Get("Grades/xls_cjlr_bj.aspx");
			// The list page is loaded again so the checkbox post starts from fresh view state.
			b.Get("Grades/" + Regex.Match(b.Post(new() { ["DailyScoreCheckBox"] = "on" }, "$linkPrint"), @"cjlr_bj1\.aspx\?bj=\d+&kcbh=G2BK1").Value);
			Assert.Contains("/celltemplate/bjcjddy1.cll", b.Html);
			// With daily scores shown, the 90.0 daily and 80.0 final scores take columns 14 and 15
			// with one decimal. That moves the rounded total to column 16 and the status to column
			// 18.
			foreach (var s in new[] { "(14,8,0,'90.0')", "(15,8,0,'80.0')", "(16,8,0,'85')", "(18,8,0,'正常')" })
				Assert.Contains("cWeb.SetCellString" + s, b.Html);
		}
		finally { Site.Sql("delete from py_kkbj where kcbh='G2BK1' delete from py_rkjs where jsbh='admin'"); }	// admin teaches nothing for the other tests
	}

	/// <summary>
	/// BackToHomeButton on the class score page leads to the print-control install page. btnazdykj
	/// answers with a script that opens the install page. btnqx returns to the class score page.
	/// </summary>
	[Fact]
	public void PrintControlInstallOpensItsPageOrGoesBack()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/xls_cjlr_bj.aspx");
		b.Post(new(), "BackToHomeButton");
		Assert.EndsWith("Grades/cWeb_az.aspx", b.Url.ToString());
		// The window.open script has to be at the very start of the response, so StartsWith is
		// checked here and not just Contains.
		Assert.StartsWith("<script language=javascript>window.open('cWeb_azym.aspx')</script>", b.Post(new(), "btnazdykj"));
		Assert.Contains("打印控件安装完成后", b.Get("Grades/cWeb_azym.aspx"));
		b.Get("Grades/cWeb_az.aspx");
		b.Post(new(), "btnqx");
		Assert.EndsWith("Grades/xls_cjlr_bj.aspx", b.Url.ToString());
	}

	/// <summary>
	/// Term 8 holds only the two G2GK1 scores, 90 and 45, so the best score of the course is 90.
	/// </summary>
	[Fact]
	public void RecomputesTheNormalizedScoresOfTheTerm()
	{
		Site.Sql("insert into py_cj (xh, termcode, kcbh, cj, kcxf) values ('G2G01', '8', 'G2GK1', 90, 2), ('G2G02', '8', 'G2GK1', 45, 2)");
		var b = new Browser();
		b.Login("admin", "admin123");
		// With ?ctermcode=8 the popup recalculates and sets window.returnValue to '1' for the page
		// that opened it.
		Assert.Contains("window.returnValue = '1'", b.Get("Grades/gghcjjs_popwin.aspx?ctermcode=8"));
		Assert.Contains("正在重新计算学生规格化成绩", b.Html);
		// Worked value: 45 / 90 × 100 = 50. A stored gghcj other than 50 makes the SQL raise an
		// error.
		Site.Sql("if (select gghcj from py_cj where xh='G2G02' and kcbh='G2GK1')<>50 raiserror('gghcj', 16, 1)");	// 45 of the best 90
		// Without ctermcode the page cannot tell which term to use and answers only with the
		// term-setting alert.
		Assert.Contains("alert('当前学期设置错误,请与管理员联系解决这个问题!')", b.Get("Grades/gghcjjs_popwin.aspx"));
	}

	/// <summary>
	/// G2S01 is the master's number and G2D01 the doctoral number, both under major '012'. The
	/// doctoral number already has G2SK2 at 90. G2N01, under major '011', is the doctoral number
	/// the page rejects as not a successive student.
	/// </summary>
	[Fact]
	public void MovesTheMasterScoresOfASuccessiveStudentToTheDoctoralNumber()
	{
		Site.Sql(@"insert into xj (xh, xm, zydm) values ('G2S01', N'连读硕', '012'), ('G2D01', N'连读博', '012'), ('G2N01', N'普通生', '011')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf) values ('G2S01', '1', 'G2SK1', 81, 2), ('G2S01', '1', 'G2SK2', 70, 1), ('G2D01', '1', 'G2SK2', 90, 1)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/sscj_bscj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/sscj_bscj.aspx");
		// The image button btnSearch does the transfer, and the alert reports that it succeeded.
		Assert.Contains("alert('成绩转入成功！')", b.Post(new() { ["txtssxh"] = "G2S01", ["txtbsxh"] = "G2D01" }, "btnSearch.x"));
		// After the transfer G2D01 must have G2SK1 copied with 81 and 2 credits, while its own
		// G2SK2 keeps 90 and is not overwritten by the master's 70.
		Site.Sql("if (select count(*) from py_cj where xh='G2D01' and ((kcbh='G2SK1' and cj=81 and kcxf=2) or (kcbh='G2SK2' and cj=90)))<>2 raiserror('py_cj', 16, 1)");	// a course the doctoral number has stays
		// An unknown master's number, a blank doctoral number and a doctoral number that is not
		// successive each stop with their own alert. The numbers are checked in that order.
		Assert.Contains("alert('请输入正确的硕士生学号！')", b.Post(new() { ["txtssxh"] = "NONE", ["txtbsxh"] = "G2D01" }, "btnSearch.x"));
		Assert.Contains("alert('请输入正确的博士生学号！')", b.Post(new() { ["txtssxh"] = "G2S01", ["txtbsxh"] = "" }, "btnSearch.x"));
		Assert.Contains("alert('学号为G2N01的博士学生不是硕博连读生')", b.Post(new() { ["txtssxh"] = "G2S01", ["txtbsxh"] = "G2N01" }, "btnSearch.x"));
	}

	/// <summary>
	/// Three students under college G2Y have xsfl 10, 11 and 21. Scores for term 1 of course G2PJ1
	/// are 92, 75, 10 and 0. There is also a term-2 score of 20.
	/// </summary>
	[Fact]
	public void CourseAveragesOfTheAcademicStudents()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('G2Y', N'均分院')
			insert into py_kc (kcbh, kcmc, yxsh) values ('G2PJ1', N'均分课', 'G2Y')
			insert into xj (xh, xm, xsfl) values ('G2J01', N'学一', '10'), ('G2J02', N'学二', '11'), ('G2J03', N'专硕', '21')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf) values ('G2J01', '1', 'G2PJ1', 92, 2), ('G2J02', '1', 'G2PJ1', 75, 2), ('G2J03', '1', 'G2PJ1', 10, 2), ('G2J01', '2', 'G2PJ1', 20, 2), ('G2J02', '1', 'G2PJ1', 0, 2)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/kcpjcjcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/kcpjcjcx.aspx");
		// The field names carry the ids of the user controls that render the term and college
		// dropdowns.
		b.Post(new() { ["searchterm1$drpxq"] = "1", ["SearchYx1$drpyx"] = "G2Y" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		// Only 92 and 75 count, so the highest is 92, the lowest 75, and the average (92 + 75) / 2
		// = 83.5 prints as 84. The 10 belongs to xsfl 21, the 0 is excluded and the 20 is in term
		// 2.
		Assert.Contains("<td>G2PJ1</td><td>均分课</td><td>92</td><td>75</td><td>84</td>", b.Html);	// academic students of the term with a score above 0
	}

	/// <summary>
	/// G2R01 has an 85 in a 2-credit degree course and a 70 in a 1-credit other course. Its plan
	/// also holds G2RK3 (3 credits), which has no score. Its review row in zqsxdjb stores the texts
	/// that the view and print echo back.
	/// </summary>
	[Fact]
	public void ShowsAndPrintsTheMidtermReviewOfAStudent()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, xsfl, dsbh, yjfx) values ('G2R01', N'中期生', 'C1', 'C101', '10', 'CD1', N'方向甲')
			insert into zqsxdjb (xh, jlcf, zzsxbx, bxkccj, dsyj, ywkhzp, khdj, fwhjg, xwkpjjd) values ('G2R01', N'无处分', N'表现好', N'良好', N'同意', N'通过', N'优秀', '1', '0')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('G2R01', '1', 'G2RK1', 85, 2, '1'), ('G2R01', '1', 'G2RK2', 70, 1, '0')
			insert into py_pyjh (xh, kcbh, kcxf, xklx) values ('G2R01', 'G2RK1', 2, '1'), ('G2R01', 'G2RK3', 3, '1'), ('G2R01', 'G2RK2', 1, '0')
			insert into xw_lwktbgsqb (xh, lwtm, sftg) values ('G2R01', N'题目', '2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		// The view page takes the student from ?xh= and shows labels and read-only textareas.
		b.Get("Grades/ReviewViewPage.aspx?xh=G2R01");
		// Worked credits: 2.0 earned in degree courses, 3.0 earned in total (2 + 1), and 3.0 still
		// unearned, which is G2RK3's credit from the plan.
		foreach (var s in new[] { "<span id=\"lblxm\">中期生</span>", "<span id=\"lblds\">王导师</span>", "<span id=\"lblzy\">一院专业</span>", "<span id=\"lblyjfx\">方向甲</span>",
			"<span id=\"lblyxxwxf\">2.0</span>", "<span id=\"lblyxzxf\">3.0</span>", "<span id=\"lblwxxfzs\">3.0</span>", "无处分</textarea>", "通过</textarea>" })
			Assert.Contains(s, b.Html);
		// The close link answers with a window.close script and nothing else.
		Assert.Contains("<script>window.close();</script>", b.Post(new(), "$linkClose"));
		// The print is started from the audit page for the same ?xh=. ReviewPrintPage is then
		// loaded with no query and reads the stored choice.
		b.Get("Grades/zqsxsh_shgc.aspx?xh=G2R01");
		Assert.Contains("window.open('ReviewPrintPage.aspx')", b.Post(new(), "$linkPrint"));
		b.Get("Grades/ReviewPrintPage.aspx");
		// The degree-course grade point prints as 3.50 even though the row stores xwkpjjd '0'. So
		// the value is worked out from the single degree score of 85. The stored option texts come
		// out with a tick mark appended.
		foreach (var s in new[] { "(3,5,0,'G2R01')", "(7,5,0,'中期生')", "(10,5,0,'王导师')", "(3,6,0,'测试一院')", "(4,8,0,'表现好')", "(7,23,0,'优秀√')", "(6,24,0,'警告√')", "(2,27,0,'同意√')",
			"(4,12,0,'3.50')", "(4,11,0,'2.0')", "(6,11,0,'3.0')", "(8,11,0,'3.0')", "(10,11,0,'3.0')", "(5,21,0,'通过√')" })
			Assert.Contains("cWeb.SetCellString" + s, b.Html);
	}

	/// <summary>
	/// G2A01 has one degree course at 75 (2 credits), and its plan adds G2AK2 with 4 credits and no
	/// score. Its practice grade is 良 in py_sjhjxshdxf.
	/// </summary>
	[Fact]
	public void ShowsTheMidtermReviewAndItsCreditsReadOnly()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, xsfl, dsbh) values ('G2A01', N'查看生', 'C1', 'C101', '10', 'CD1')
			insert into zqsxdjb (xh, jlcf, ywkhzp, khdj, fwhjg, lwjkyxx) values ('G2A01', N'无', N'考核好', N'合格', '1', N'论文一篇')
			insert into py_sjhjxshdxf (xh, jxsjcj) values ('G2A01', N'良')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('G2A01', '1', 'G2AK1', 75, 2, '1')
			insert into py_pyjh (xh, kcbh, kcxf, xklx) values ('G2A01', 'G2AK1', 2, '1'), ('G2A01', 'G2AK2', 4, '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/ReviewAuditPage.aspx?xh=G2A01");
		// 2.50 is the grade point of the single 75. Both unearned figures are G2AK2's 4 credits.
		// The grade and the committee result come back as preselected options, and the audit state
		// shows 未审核.
		foreach (var s in new[] { "<span id=\"lblyx\">测试一院</span>", "<span id=\"lblds\">王导师</span>", "<span id=\"lblxwkcjd\">2.50</span>", "<span id=\"lblwxxwxf\">4.0</span>", "<span id=\"lblwxxfzs\">4.0</span>",
			"value=\"良\"", "value=\"未审核\"", "value=\"论文一篇\"", "<option selected=\"selected\" value=\"合格\">", "<option selected=\"selected\" value=\"1\">同意</option>" })
			Assert.Contains(s, b.Html);
		// LinkExit answers only with the close script.
		Assert.Contains("<script>window.close();</script>", b.Post(new(), "$LinkExit"));
	}

	/// <summary>
	/// Makes admin the teacher of course G2K05 through py_kc.jsbh and py_rkjs. C0001 is planned
	/// with xklx '1' and a score of 88; C0002 is planned with xklx '0' and no score.
	/// </summary>
	[Fact]
	public void PrintsTheTeachersPlannedCourseScores()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kc (kcbh, kcmc, kcxf, sj, jsbh) values ('G2K05', N'打印计划课', 2, '0', 'admin')
			insert into py_rkjs (jsbh, jsxm) values ('admin', N'管老师')
			insert into py_pyjh (xh, kcbh, kcxf, xklx) values ('C0001', 'G2K05', 2, '1'), ('C0002', 'G2K05', 2, '0')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf) values ('C0001', '1', 'G2K05', 88, 2)");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Grades/CourseScorePage.aspx");
			// The course is posted with the query first. The print post sends it again so the
			// selection stored for the print refers to the same course.
			b.Post(new() { ["drpkc"] = "G2K05" }, "cmdQuery.x");
			Assert.Contains("window.open('akcjhlrcj_dsprint.aspx')", b.Post(new() { ["drpkc"] = "G2K05" }, "$linkPrint"));
			b.Get("Grades/akcjhlrcj_dsprint.aspx");
			// Column 14 prints the raw xklx value, '1' or '0', for each planned student. The
			// student with no score still gets a row.
			foreach (var s in new[] { "(3,4,0,'G2K05')", "(13,4,0,'打印计划课')", "(3,5,0,'2')", "(13,5,0,'管老师')", "(2,7,0,'C0001')", "(6,7,0,'张一')", "(8,7,0,'2.0')", "(13,7,0,'88.0')", "(14,7,0,'1')", "(2,8,0,'C0002')", "(14,8,0,'0')" })
				Assert.Contains("cWeb.SetCellString" + s, b.Html);
			Assert.Contains("/celltemplate/akcjhlrcj_ds.cll", b.Html);
		}
		finally { Site.Sql("delete from py_kc where kcbh='G2K05' delete from py_rkjs where jsbh='admin'"); }	// admin teaches nothing for the other tests
	}

	/// <summary>
	/// With syspara.xxdm set to '10344', the print link on the course score page opens a page for
	/// choosing the kind of sheet, not the planned-score print. G2C01 (xslb '2') and G2C02 (xslb
	/// '9') are both planned for G2K06, but only G2C01 has a score.
	/// </summary>
	[Fact]
	public void PrintsTheCourseGradeSheetOfTheChosenKindForSchool10344()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('G2X', N'登记院')
			insert into py_kc (kcbh, kcmc, kcxf, sj, jsbh, yxsh) values ('G2K06', N'登记课', 3, '0', 'admin', 'G2X')
			insert into xj (xh, xm, nj, xslb, status) values ('G2C01', N'登一', '2031', '2', '1'), ('G2C02', N'登二', '2031', '9', '1')
			insert into py_pyjh (xh, kcbh, kcxf, xklx) values ('G2C01', 'G2K06', 3, '1'), ('G2C02', 'G2K06', 3, '1')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf) values ('G2C01', '1', 'G2K06', 91, 3)
			update syspara set xxdm='10344'");
		// The finally puts xxdm back to '10000' and drops the course, so later tests see the
		// default school code and admin teaches nothing.
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Grades/CourseScorePage.aspx");
			b.Post(new() { ["drpkc"] = "G2K06" }, "cmdQuery.x");
			Assert.Contains("window.open('akcxzcjdprint.aspx')", b.Post(new() { ["drpkc"] = "G2K06" }, "$linkPrint"));
			b.Get("Grades/akcxzcjdprint.aspx");
			// $ssxwk chooses the degree-course sheet and stores that kind for akcxzcjdprint1.
			Assert.Contains("window.open('akcxzcjdprint1.aspx')", b.Post(new(), "$ssxwk"));
			b.Get("Grades/akcxzcjdprint1.aspx");
			// Row 8 is the first student row. The '1' in column 2 is its running number, and no
			// row for G2C02 is asserted.
			foreach (var s in new[] { "(2,2,0,'示例大学硕士研究生课程成绩登记表')", "(2,3,0,'2026-2027学年第一学期')", "(4,6,0,'学位课')", "(9,6,0,'考试')", "(4,5,0,'登记院')", "(7,5,0,'登记课')", "(6,6,0,'3.0')", "(11,6,0,'1')",
				"(3,8,0,'G2C01')", "(5,8,0,'登一')", "(7,8,0,'91.0')", "(2,8,0,'1')" })	// the master's degree course students only
				Assert.Contains("cWeb.SetCellString" + s, b.Html);
		}
		finally { Site.Sql("update syspara set xxdm='10000' delete from py_kc where kcbh='G2K06'"); }
	}

	/// <summary>
	/// This is the course-entry page's own print. Its column 14 shows 是 or 否 for xklx '1' or '0',
	/// where the teacher's print shows the raw value.
	/// </summary>
	[Fact]
	public void PrintsTheCourseScoresOfTheTermFromTheCourseEntry()
	{
		Site.Sql(@"insert into py_kc (kcbh, kcmc, kcxf, sj) values ('G2K07', N'录入打印课', 2, '0')
			insert into xj (xh, xm, nj, status) values ('G2E01', N'录一', '2032', '1'), ('G2E02', N'录二', '2032', '1')
			insert into py_pyjh (xh, kcbh, kcxf, xklx) values ('G2E01', 'G2K07', 2, '1'), ('G2E02', 'G2K07', 2, '0')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf) values ('G2E01', '1', 'G2K07', 77, 2), ('G2E02', '1', 'G2K07', 66, 2)");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/CourseGradeEntryPage.aspx");
		// The course code field is posted again with the print, as on the teacher page, so the
		// stored selection names G2K07.
		b.Post(new() { ["CourseCodeBox"] = "G2K07" }, "cmdQuery.x");
		Assert.Contains("window.open('akcjhlrcjprint.aspx')", b.Post(new() { ["CourseCodeBox"] = "G2K07" }, "$linkPrint"));
		b.Get("Grades/akcjhlrcjprint.aspx");
		foreach (var s in new[] { "(3,4,0,'G2K07')", "(13,4,0,'录入打印课')", "(3,5,0,'2')", "(2,7,0,'G2E01')", "(6,7,0,'录一')", "(8,7,0,'2.0')", "(13,7,0,'77.0')", "(14,7,0,'是')", "(2,8,0,'G2E02')", "(14,8,0,'否')" })
			Assert.Contains("cWeb.SetCellString" + s, b.Html);
	}

	/// <summary>
	/// Both students are in grade 2061 under different colleges. G2P01 has two 2-credit degree
	/// courses at 90 and 55, plus a non-degree 99 that the average ignores. G2P02 has no scores.
	/// </summary>
	[Fact]
	public void DegreeCourseGradePointsOfTheChosenStudentsAndTheirExport()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('G2P01', N'绩点一', 'C1', 'C101', '2061', 'C', '11', '1'), ('G2P02', N'绩点二', 'C2', 'C201', '2061', 'C', '11', '1')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('G2P01', '1', 'G2PK1', 90, 2, '1'), ('G2P01', '1', 'G2PK2', 55, 2, '1'), ('G2P01', '1', 'G2PK3', 99, 2, '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/pjjdcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/pjjdcx.aspx");
		// Only the grade is set, so both students are listed.
		b.Post(new() { ["SearchNj1$drpnj"] = "2061" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);
		// Worked average: 90 maps to 4 points and 55 to 0, so (4×2 + 0×2) / 4 = 2.00.
		Assert.Contains("<td>G2P01</td><td>绩点一</td><td>测试一院</td><td>一院专业</td><td>2.00</td>", b.Html);	// (4*2 + 0*2) / 4 over the degree courses
		// Adding the student number narrows the list to G2P02 alone.
		b.Post(new() { ["SearchNj1$drpnj"] = "2061", ["StudentIdTextBox"] = "G2P02" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		// The export writes xwkcjd.dbf under a generated folder in /out/, and the page answers
		// with a script that opens it.
		Assert.Matches("/out/\\w+/xwkcjd.dbf'\\)", b.Post(new() { ["SearchNj1$drpnj"] = "2061" }, "$lnkToExcel"));
	}

	/// <summary>
	/// Both students are xsfl '10' in grade 2062 and have defence result msjg '1'. Only G2T01 has a
	/// score: a 3-credit degree course at 80. The row shows 3.0 credits and an average of 80.0.
	/// </summary>
	[Fact]
	public void MasterTranscriptPrintChecksCreditsBeforeTheDefenceReport()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('G2T01', N'成一', 'C1', 'C101', '2062', '10', '1'), ('G2T02', N'成二', 'C2', 'C201', '2062', '10', '1')
			insert into db_msxsxx (xh, msjg) values ('G2T01', '1'), ('G2T02', '1')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('G2T01', '1', 'G2TK1', 80, 3, '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/TranscriptPrintPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/TranscriptPrintPage.aspx");
		b.Post(new() { ["StudentTypeDropDown"] = "10", ["GradeDropDown"] = "2062" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>G2T01</td><td>成一</td><td>&nbsp;</td><td>2062</td><td>测试一院</td><td>一院专业</td><td>3.0</td><td>80.0</td><td>&nbsp;</td><td>3</td>", b.Html);
		Assert.Contains("alert('请选择要打印的学生!')", b.Post(new(), "$linkPrint"));
		// With report type 答辩, only G2T01's row (ctl02) checked passes the credit check and opens
		// ssscjdprint1.
		Assert.Contains("window.open('ssscjdprint1.aspx')", b.Post(new() { ["dgData$ctl02$chkSel"] = "on", ["ReportTypeDropDown"] = "答辩" }, "$linkPrint"));
		b.Post(new(), "cmdQuery.x");	// unchecks the rows
		// G2T02 has no credits, so checking its row (ctl03) under 答辩 stops the print with an alert
		// that names the student.
		Assert.Contains("alert('学号：G2T02的学生己修学分不够或未开题，成绩单不能打印')", b.Post(new() { ["dgData$ctl03$chkSel"] = "on" }, "$linkPrint"));
		// With report type 在校 and CheckBox1 on, the full-time layout page ssscjdprint1_qrz opens
		// instead.
		Assert.Contains("window.open('ssscjdprint1_qrz.aspx')", b.Post(new() { ["ReportTypeDropDown"] = "在校", ["CheckBox1"] = "on" }, "$linkPrint"));
		// Linkbutton1 exports the checked rows to xscjxxb.dbf. A later test uploads a file of this
		// kind.
		Assert.Matches("/out/\\w+/xscjxxb.dbf'\\)", b.Post(new() { ["dgData$ctl02$chkSel"] = "on" }, "$Linkbutton1"));
	}

	/// <summary>
	/// The table is emptied first so the count starts at 0. All edits go through the grid's first
	/// row, ctl01, which is the add row while the grid is empty and the data row afterwards.
	/// </summary>
	[Fact]
	public void GradePointBandsAreAddedEditedAndDeleted()
	{
		Site.Sql("delete from py_jdxs");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/pjjdxswh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/pjjdxswh.aspx");
		Assert.Contains("系数信息共有：(0)条", b.Html);
		// A blank upper bound (txtcjsx) is refused before anything else is checked.
		Assert.Contains("alert('成绩上限不可为空!')", b.Post(new() { ["dgData$ctl01$txtcjxx"] = "90" }, "$dgData$ctl01$btnAdd"));
		// A lower bound (txtcjxx) of 90 above an upper bound of 80 is refused.
		Assert.Contains("alert('成绩下限不可大与成绩上限!')", b.Post(new() { ["dgData$ctl01$txtcjxx"] = "90", ["dgData$ctl01$txtcjsx"] = "80", ["dgData$ctl01$txtjd"] = "4" }, "$dgData$ctl01$btnAdd"));
		// A valid band from 90 to 100 worth 4 points is added, and the count becomes 1.
		b.Post(new() { ["dgData$ctl01$txtcjxx"] = "90", ["dgData$ctl01$txtcjsx"] = "100", ["dgData$ctl01$txtjd"] = "4" }, "$dgData$ctl01$btnAdd");
		Assert.Contains("系数信息共有：(1)条", b.Html);
		// btnEdit turns the row into edit mode, whose grade-point box is txtjd1. btnUpdate then
		// writes 3.8 while both bounds stay the same.
		b.Post(new(), "$dgData$ctl01$btnEdit");
		b.Post(new() { ["dgData$ctl01$txtjd1"] = "3.8" }, "$dgData$ctl01$btnUpdate");
		Site.Sql("if not exists (select * from py_jdxs where cjxx=90 and cjsx=100 and jd=3.8) raiserror('py_jdxs', 16, 1)");
		// LinkButton1 deletes the only band, so the count goes back to 0.
		b.Post(new(), "$dgData$ctl01$LinkButton1");
		Assert.Contains("系数信息共有：(0)条", b.Html);
	}

	/// <summary>
	/// G2V01 (xsfl '11') has term-1 scores of 80, 85 and 0, and a term-2 score of 50. G2V02 (xsfl
	/// '21') has a term-1 score of 70.
	/// </summary>
	[Fact]
	public void AverageScoresOfTheDepartmentsStudentsAndTheirExport()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('G2V', N'平均院')
			insert into py_zy (zydm, mc) values ('G2Z1', N'平均专业')
			insert into py_xs_zy (xslb, xsbh, zydm) values ('0', 'G2V', 'G2Z1')
			insert into xj (xh, xm, yxsh, zydm, xsfl) values ('G2V01', N'均甲', 'G2V', 'G2Z1', '11'), ('G2V02', N'均乙', 'G2V', 'G2Z1', '21')
			insert into py_cj (xh, termcode, kcbh, cj) values ('G2V01', '1', 'G2VK1', 80), ('G2V01', '1', 'G2VK2', 85), ('G2V01', '1', 'G2VK3', 0), ('G2V01', '2', 'G2VK4', 50), ('G2V02', '1', 'G2VK1', 70)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/StudentAverageScores.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/StudentAverageScores.aspx");
		// Posting the department dropdown as its own event lets the page refill the lists that
		// depend on it before the query.
		b.Post(new() { ["DepartmentDropDown"] = "G2V" }, "$DepartmentDropDown");
		b.Post(new() { ["TermDropDown"] = "1" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);	// academic students only, scores above 0 of the term
		// Worked: the 0 and the term-2 score are left out, so the sum is 80 + 85 = 165 over 2
		// scores, and 165 / 2 = 82.50.
		Assert.Contains("<td>G2V01</td><td>均甲</td><td>82.50</td><td>165</td><td>2</td>", b.Html);
		// The export writes xspjcj.dbf for the list currently shown.
		Assert.Matches("/out/\\w+/xspjcj.dbf'\\)", b.Post(new(), "$lnkToExcel"));
	}

	/// <summary>
	/// Two students of one department score 90 and 70 in one course. Clicking the average column
	/// header twice gives ascending order and then descending order.
	/// </summary>
	[Fact]
	public void AverageScoresAreSortedByTheClickedColumn()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('G2VS', N'排序院')
			insert into xj (xh, xm, yxsh, xsfl) values ('G2VS01', N'排甲', 'G2VS', '11'), ('G2VS02', N'排乙', 'G2VS', '11')
			insert into py_cj (xh, termcode, kcbh, cj) values ('G2VS01', '1', 'G2VSK1', 90), ('G2VS02', '1', 'G2VSK1', 70)");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/StudentAverageScores.aspx");
		b.Post(new() { ["DepartmentDropDown"] = "G2VS" }, "$DepartmentDropDown");
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		// The header link's postback target is taken from the HTML-encoded __doPostBack call, so
		// the sort is fired by the exact control id the grid rendered.
		var sort = Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]+)&#39;,&#39;&#39;\)"">平均成绩<").Groups[1].Value;
		b.Post(new(), "$" + sort);
		Assert.True(b.Html.IndexOf("<td>G2VS02</td>") < b.Html.IndexOf("<td>G2VS01</td>"), "ascending by the average");
		b.Post(new(), "$" + sort);
		Assert.True(b.Html.IndexOf("<td>G2VS01</td>") < b.Html.IndexOf("<td>G2VS02</td>"), "descending by the average");
	}

	[Fact]
	public void NormalizedScoresOfTheYearsAcademicStudentsAndTheirExport()
	{
		CoreTests.Codes();
		// Three students of grade 2063 have normalized scores stored on xj. G2H02 is xsfl '21' and
		// G2H03 has status '0', so only G2H01 qualifies.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, gghcj) values ('G2H01', N'规一', 'C1', 'C101', '2063', 'C', '11', '1', 87.5), ('G2H02', N'规二', 'C1', 'C101', '2063', 'C', '21', '1', 70), ('G2H03', N'规三', 'C1', 'C101', '2063', 'C', '11', '0', 60)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/NormalizedGradeReportPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/NormalizedGradeReportPage.aspx");
		b.Post(new() { ["SearchNj1$drpnj"] = "2063" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);	// academic students at school only
		Assert.Contains("<td>G2H01</td><td>规一</td><td>&nbsp;</td><td>测试一院</td><td>一院专业</td><td>87.5</td>", b.Html);
		// The export writes gghcj.dbf.
		Assert.Matches("/out/\\w+/gghcj.dbf'\\)", b.Post(new() { ["SearchNj1$drpnj"] = "2063" }, "$lnkToExcel"));
	}

	/// <summary>
	/// Logs in as a college user whose sys_user.ssyx is G2Q, so the page limits itself to that
	/// college's students. It lists them on load, with no query posted.
	/// </summary>
	[Fact]
	public void ScoreQueryListsTheUsersDepartmentsStudentsWithCredits()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('G2Q', N'查询院')
			insert into py_zy (zydm, mc, zxf) values ('G2QZ', N'查询专业', 30)
			insert into sys_user (userid, username, passwd, ssyx, role, status) values ('g2qyx', N'查询秘书', 'pw', 'G2Q', '', '0') insert into t_comm_useringroup (userid, groupcode) values ('g2qyx', 'system')
			insert into xj (xh, xm, xb, yxsh, zydm, xsfl, status) values ('G2Q01', N'查甲', N'男', 'G2Q', 'G2QZ', '31', '1'), ('G2Q02', N'查乙', N'女', 'G2Q', 'G2QZ', '11', '1')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk, cjsx) values ('G2Q01', '1', 'G2QK1', 80, 3, '1', '1'), ('G2Q01', '1', 'G2QK2', 50, 2, '0', '0')");
		var b = new Browser();
		b.Login("g2qyx", "pw");
		Assert.Contains("<a href=\"Grades/ScoreQueryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/ScoreQueryPage.aspx");
		Assert.Contains("(共:1人)", b.Html);	// xsfl 1x and 2x are left out
		// The major's zxf of 30 shows as 30.0. 5.0 is 3 + 2, which counts both scores, the 50
		// included, and 3.0 is the degree course alone.
		Assert.Contains("<td>G2Q01</td><td>查甲</td><td>男</td><td>查询院</td><td>查询专业</td><td>&nbsp;</td><td>30.0</td><td>5.0</td><td>3.0</td><td>通过</td>", b.Html);
		// A name that matches no one gives an empty list.
		b.Post(new() { ["xm"] = "无此人" }, "cmdQuery.x");
		Assert.Contains("(共:0人)", b.Html);
		// The name filter is cleared, and Linkbutton1 answers with a link to the wjxstjReport
		// report, whose page then shows the major.
		Assert.Contains("doPrint.aspx?reportID=wjxstjReport", b.Post(new() { ["xm"] = "" }, "$Linkbutton1"));
		Assert.Contains("查询专业", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
	}

	/// <summary>
	/// G2M01 (xsfl '21') and G2M02 (xsfl '11') both have English exemption rows in yytk_bxcj for
	/// the current term, which is the py_tabterm row with currentxq '1'. G2M01 also has 75 in
	/// course S00021.
	/// </summary>
	[Fact]
	public void EnglishExemptionScoresOfADepartmentsProfessionalStudents()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('G2E', N'免修院')
			insert into xk_sbxwzy (xwzydm, xwzymc) values ('G2EZ', N'免修专业')
			insert into dm_rxqsf (rxqsfm, rxqsf) values ('G2', N'免修方式')
			insert into xj (xh, xm, yxsh, zydm, xsfl) values ('G2M01', N'免甲', 'G2E', 'G2EZ', '21'), ('G2M02', N'免乙', 'G2E', 'G2EZ', '11')
			insert into yytk_bxcj (kqbh, xh, xm, cs, rxfs, cxcj) select convert(varchar, termCode), 'G2M01', N'免甲', 2, 'G2', 66 from py_tabterm where currentxq = '1'
			insert into yytk_bxcj (kqbh, xh, xm, cs, rxfs, cxcj) select convert(varchar, termCode), 'G2M02', N'免乙', 1, 'G2', 70 from py_tabterm where currentxq = '1'
			insert into py_cj (xh, termcode, kcbh, cj) values ('G2M01', '1', 'S00021', 75)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/ScoreQueryPage2.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/ScoreQueryPage2.aspx");
		// A query with no condition at all is refused with an alert. The page is then loaded again
		// so the next post starts from a clean form.
		Assert.Contains("alert('请输入一样搜索条件')", b.Post(new(), "cmdQuery.x"));
		b.Get("Grades/ScoreQueryPage2.aspx");
		b.Post(new() { ["SearchYxZy11$drpyx"] = "G2E" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);	// professional students (xsfl 2x) only
		// The row joins the exemption's entry method name from dm_rxqsf, the major name from
		// xk_sbxwzy, the term name, cxcj 66, cs 2, and the S00021 score as 75.0.
		Assert.Contains("<td>G2M01</td><td>免甲</td><td>免修院</td><td>免修专业</td><td>免修方式</td><td>2026-2027学年第一学期</td><td>66</td><td>2</td><td>75.0</td>", b.Html);
	}

	/// <summary>
	/// The user's ssyx G2W matches py_xs.xwhbh of department G2W1, so that department's students
	/// are in reach, while G2W02 under G2WX is not. The plan credits come from the py_pyfa_m row
	/// matching the student's major, xsfl, grade and department.
	/// </summary>
	[Fact]
	public void StudentGradeSearchShowsAStudentOfTheUsersCollegeWithCredits()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc, xwhbh) values ('G2W1', N'搜索系', 'G2W')
			insert into sys_user (userid, username, passwd, ssyx, role, status) values ('g2wyx', N'搜索院长', 'pw', 'G2W', '', '0') insert into t_comm_useringroup (userid, groupcode) values ('g2wyx', 'system')
			insert into xj (xh, xm, yxsh, zydm, xsfl, nj) values ('G2W01', N'搜甲', 'G2W1', 'G2WZ', '11', '2026'), ('G2W02', N'搜乙', 'G2WX', 'G2WZ', '11', '2026')
			insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf) values ('G2WZ', '11', '2026', 'G2W1', 18, 32)
			insert into py_kc (kcbh, kcmc) values ('G2WK1', N'搜索课')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk, xxxq) values ('G2W01', '1', 'G2WK1', 79.6, 3, '1', '1'), ('G2W01', '1', 'G2WK2', 40, 2, '0', '1')");
		var b = new Browser();
		b.Login("g2wyx", "pw");
		Assert.Contains("<a href=\"Grades/StudentGradeSearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/StudentGradeSearch.aspx");
		// A student outside the user's departments gets the same message as an unknown number.
		Assert.Contains("输入的学号不正确或该学生不在本院系", b.Post(new() { ["StudentIdBox"] = "G2W02" }, "cmdQuery.x"));
		b.Post(new() { ["StudentIdBox"] = "G2W01" }, "cmdQuery.x");
		// Both score rows of G2W01 are listed. The score 79.6 shows as 80.
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>G2WK1</td><td>搜索课</td><td>3.0</td><td>80</td>", b.Html);
		// The 40 is below 60, so earned credits are only the 3 of G2WK1.
		Assert.Contains("已修总学分：<font color=red>3.0</font>", b.Html);	// scores of 60 and above only
		Assert.Contains("学位分:<font color=red>18.0</font> 总学分:<font color=red>32.0</font>", b.Html);
	}

	/// <summary>
	/// G2KT01's application is approved (sftg '2') and already has a proposal date, so the row
	/// shows 己开题. The date is changed, refused twice for bad input, and then deleted.
	/// </summary>
	[Fact]
	public void ChangesAndDeletesTheProposalDateOfAnApplicant()
	{
		Site.Sql(@"insert into xj (xh, xm, xsfl) values ('G2KT01', N'开题甲', '10')
			insert into xw_lwktbgsqb (xh, sftg) values ('G2KT01', '2') insert into py_ktbg (xh, ktrq) values ('G2KT01', '2025-01-02')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/py_ktbg.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/py_ktbg.aspx");
		b.Post(new() { ["txtxh"] = "G2KT01" }, "cmdQuery.x");
		Assert.Contains("<td>G2KT01</td><td>开题甲</td><td>己开题</td>", b.Html);
		// LinkButton2 saves the date typed in the row, and the box shows the new value afterwards.
		Assert.Contains("alert('修改成功!')", b.Post(new() { ["dgData$ctl01$txtktrq"] = "2025-03-04" }, "$dgData$ctl01$LinkButton2"));
		Assert.Contains("value=\"2025-03-04\"", b.Html);
		// The date has to be in the hyphenated year-month-day form. A date written with Chinese
		// characters is refused, and so is an empty box.
		Assert.Contains("alert('请输入正确的日期格式,如(2005-01-01)", b.Post(new() { ["dgData$ctl01$txtktrq"] = "2025年3月4日" }, "$dgData$ctl01$LinkButton2"));
		Assert.Contains("alert('开题日期不可以为空!')", b.Post(new() { ["dgData$ctl01$txtktrq"] = "" }, "$dgData$ctl01$LinkButton2"));
		// LinkButton1 removes the date, which turns the status back to 未开题.
		b.Post(new(), "$dgData$ctl01$LinkButton1");
		Assert.Contains("<td>G2KT01</td><td>开题甲</td><td>未开题</td>", b.Html);
	}

	/// <summary>
	/// G2KT02's application has sftg '0' and G2KT03's has '1'. The two numbers bound the range
	/// queried.
	/// </summary>
	[Fact]
	public void StartsTheProposalOfApprovedApplicantsOnly()
	{
		Site.Sql(@"insert into xj (xh, xm, xsfl) values ('G2KT02', N'开题乙', '10'), ('G2KT03', N'开题丙', '10')
			insert into xw_lwktbgsqb (xh, sftg) values ('G2KT02', '0'), ('G2KT03', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/py_ktbg_yx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/py_ktbg_yx.aspx");
		b.Post(new() { ["txtxh"] = "G2KT02", ["txtxh1"] = "G2KT03" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("alert('请选择学生!')", b.Post(new(), "$btnkt"));
		// One unapproved student in the selection stops the whole batch, and the alert names that
		// student.
		Assert.Contains("alert('学号为：G2KT02的学生，开题申请未审核通过，不可以开题!')", b.Post(new() { ["dgData$ctl01$chkSel"] = "on", ["dgData$ctl02$chkSel"] = "on" }, "$btnkt"));
		// The list is queried again so no row is still checked. This grid numbers its rows from
		// ctl01, so ctl02 is G2KT03.
		b.Post(new() { ["txtxh"] = "G2KT02", ["txtxh1"] = "G2KT03" }, "cmdQuery.x");
		b.Post(new() { ["dgData$ctl02$chkSel"] = "on" }, "$btnkt");
		// Starting the proposal stamps the current day, formatted with hyphens, as the proposal
		// date.
		Assert.Contains("<td>G2KT03</td><td>开题丙</td><td>己开题</td><td>&nbsp;</td><td>" + DateTime.Now.ToString("yyyy-MM-dd") + "</td>", b.Html);
	}

	/// <summary>
	/// Two xsfl '10' students of grade 2071 are seeded. G2SP01 has a defence result, an 88 in a
	/// 3-credit degree course and a 70.4 in a 2-credit elective, plus practice credits 1, 2 and 1
	/// with grades 合格 and 不合格. G2SP02 has no scores.
	/// </summary>
	[Fact]
	public void PrintsTheMasterTranscriptChosenOnTheTranscriptPage()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kc (kcbh, kcmc, kczxs) values ('G2SK1', N'学位课一', 40), ('G2SK2', N'选修课二', 20)
			insert into xj (xh, xm, xb, xz, yxsh, zydm, nj, xsfl, xslb, status, dsbh, rxrq) values ('G2SP01', N'硕一', N'男', '3', 'C1', 'C101', '2071', '10', 'C', '1', 'CD1', '2024-09-01'), ('G2SP02', N'硕二', N'女', '3', 'C1', 'C101', '2071', '10', 'C', '1', 'CD1', '2024-09-01')
			insert into db_msxsxx (xh, msjg) values ('G2SP01', '1')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk, xxxq, kslx) values ('G2SP01', '1', 'G2SK1', 88, 3, '1', '1', '1'), ('G2SP01', '1', 'G2SK2', 70.4, 2, '0', '2', '1')
			insert into py_sjhjxshdxf (xh, shsjxf, jxsjxf, xsbgxf, jxsjcj, xsbgcj) values ('G2SP01', 1, 2, 1, N'合格', N'不合格')");
		var b = new Browser();
		b.Login("admin", "admin123");
		// Print reloads and queries the list each time, always checks the first row, posts the
		// extra fields, checks which page the script opens, and loads that page or the one named
		// by open.
		void Print(Dictionary<string, string> f, string page, string open = null)
		{
			b.Get("Grades/TranscriptPrintPage.aspx");
			b.Post(new() { ["StudentTypeDropDown"] = "10", ["GradeDropDown"] = "2071" }, "cmdQuery.x");
			f["dgData$ctl02$chkSel"] = "on";
			Assert.Contains("window.open('" + page + "')", b.Post(f, "$linkPrint"));
			b.Get("Grades/" + (open ?? page));
		}
		Print(new() { ["dgData$ctl03$chkSel"] = "on" }, "ssscjdprint1.aspx");
		// Degree courses start at row 8 and electives at row 24. The 70.4 prints as 70, and the
		// program length '3' prints with 年 appended.
		foreach (var s in new[] { "(3,4,0,'G2SP01')", "(7,4,0,'硕一')", "(16,4,0,'3年')", "(3,5,0,'测试一院')", "(8,5,0,'一院专业')", "(5,6,0,'2024年09月')", "(9,6,0,'王导师')",
			"(3,8,0,'学位课一')", "(10,8,0,'88')", "(3,24,0,'选修课二')", "(10,24,0,'70')", "(9,40,0,'3.0')", "(11,40,0,'9.0')", "(5,40,0,'合格')", "(5,42,0,'不合格')" })
			Assert.Contains("cWeb.SetCellString" + s, b.Html);	// total credits: 5 earned + 1 + 2 + 1 practice
		Assert.Contains("cWeb.SetCurSheet(1); cWeb.SetRowHidden(12,23);", b.Html);	// the second student's unused rows are hidden on its own sheet
		Print(new() { ["CheckBox1"] = "on", ["dgData$ctl03$chkSel"] = "on" }, "ssscjdprint1_qrz.aspx");
		Assert.Contains("/celltemplate/cjd_ss_qrz.cll", b.Html);
		foreach (var s in new[] { "(3,4,0,'G2SP01')", "(3,8,0,'学位课一')", "(3,24,0,'选修课二')", "(11,40,0,'9.0')" })
			Assert.Contains("cWeb.SetCellString" + s, b.Html);
		Assert.Contains("cWeb.SetCurSheet(1); cWeb.SetRowHidden(12,23);", b.Html);	// the second student has no degree course
		// Only the first row is checked for 答辩. The list page still opens ssscjdprint1, but the
		// defence layout is read from ssscjdprint11.
		Print(new() { ["ReportTypeDropDown"] = "答辩" }, "ssscjdprint1.aspx", "ssscjdprint11.aspx");	// ssscjdprint11 reads the same choice
		// In the defence layout both courses share row 7. 3.0 is the degree credits, and 5.0 is
		// the earned credits without the practice credits.
		foreach (var s in new[] { "(2,2,0,'硕士研究生成绩单（答辩）')", "(2,3,0,'学号：G2SP01    姓名：硕一')", "(2,7,0,'学位课一')", "(6,7,0,'选修课二')", "(3,38,0,'3.0')", "(3,40,0,'5.0')" })
			Assert.Contains("cWeb.SetCellString" + s, b.Html);
		foreach (var page in new[] { "ssscjdprint1", "ssscjdprint1_qrz", "ssscjdprint11" })
			Assert.DoesNotContain("cWeb.OpenFile", b.Get("Grades/" + page + ".aspx"));	// reloaded: the selection was taken out of the session
	}

	/// <summary>
	/// Two students are seeded in grade 2073 with xsfl '11'. G2BP02's major G22 has its own name
	/// and program length in py_zy. G2BP01 has a 91 in a 3-credit degree course, a 75 in a 2-credit
	/// elective, and practice credits 1, 2 and 1 with grades 合格 and 优.
	/// </summary>
	[Fact]
	public void PrintsTheDoctoralTranscriptsChosenOnTheReportPage()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kc (kcbh, kcmc, kczxs) values ('G2DK1', N'博学位课', 40), ('G2DK2', N'博选修课', 20)
			insert into py_zy (zydm, mc, xzb) values ('G22', N'连读专业', '4')
			insert into xj (xh, xm, xb, xz, yxsh, zydm, nj, xsfl, xslb, status, dsbh, rxrq) values ('G2BP01', N'博一', N'女', '4', 'C1', 'C101', '2073', '11', 'C', '1', 'CD1', '2023-09-01'),
				('G2BP02', N'博二', N'男', '4', 'C1', 'G22', '2073', '11', 'C', '1', 'CD1', '2023-09-01')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk, xxxq, kslx) values ('G2BP01', '1', 'G2DK1', 91, 3, '1', '1', '1'), ('G2BP01', '1', 'G2DK2', 75, 2, '0', '2', '1'), ('G2BP02', '1', 'G2DK1', 60, 3, '1', '1', '1')
			insert into py_sjhjxshdxf (xh, shsjxf, jxsjxf, xsbgxf, jxsjcj, shsjcj) values ('G2BP01', 1, 2, 1, N'合格', N'优')");
		var b = new Browser();
		b.Login("admin", "admin123");
		// Both rows are checked each time. The list page always opens bsscjdprint1, and page
		// chooses which print is loaded.
		void Print(string page)
		{
			b.Get("Grades/GradeReportPrintPage.aspx");
			b.Post(new() { ["CollegeList"] = "11", ["YearList"] = "2073" }, "cmdQuery.x");
			Assert.Contains("window.open('bsscjdprint1.aspx')", b.Post(new() { ["dgData$ctl02$chkSel"] = "on", ["dgData$ctl03$chkSel"] = "on" }, "$linkPrint"));
			b.Get("Grades/" + page);
		}
		Print("bsscjdprint1.aspx");
		// The second student gets a copy of the first sheet, so its cells are written with sheet
		// index 1.
		Assert.Contains("cWeb.InsertSheet(1,1);cWeb.CopySheet(1,0);", b.Html);
		// G2BP02's single 60 gives it a total of 3.0, and its major name comes from py_zy.
		foreach (var s in new[] { "(3,4,0,'G2BP01')", "(16,4,0,'4年')", "(3,5,0,'测试一院')", "(9,6,0,'王导师')", "(3,8,0,'博学位课')", "(10,8,0,'91')", "(3,20,0,'博选修课')",
			"(9,35,0,'3.0')", "(11,35,0,'9.0')", "(5,35,0,'合格')", "(5,36,0,'优')", "(3,4,1,'G2BP02')", "(8,5,1,'连读专业')", "(11,35,1,'3.0')" })
			Assert.Contains("cWeb.SetCellString" + s, b.Html);	// total credits: 5 earned + 1 + 2 + 1 practice
		// School '10058' counts the reading-report credit wxydbgxf of 2 in place of the practice
		// credits, which gives 8.0 in cell (11,35). Its two grade rows print as 通过 or 未通过 instead
		// of the stored grade words.
		Site.Sql("update syspara set xxdm='10058' update py_sjhjxshdxf set wxydbgxf='2', wxydbgcj=N'合格', xsbgcj=N'不合格' where xh='G2BP01'");
		try
		{
			Print("bsscjdprint1.aspx");
			foreach (var s in new[] { "(11,35,0,'8.0')", "(5,35,0,'未通过')", "(5,36,0,'通过')" })
				Assert.Contains("cWeb.SetCellString" + s, b.Html);	// school 10058: 5 earned + 2 reading + 1 report credits
		}
		finally { Site.Sql("update syspara set xxdm='10000'"); }
		// Both archive templates are opened, one for each student. G2BP02 gets the
		// successive-study title.
		Print("bsscjdprint11.aspx");	// bsscjdprint11 reads the same choice
		Assert.Contains("cWeb.OpenFile('/celltemplate/cjd_bs.cll','');", b.Html);
		Assert.Contains("cWeb.OpenFile('/celltemplate/cjd_sbld.cll','');", b.Html);	// a major code of three ending in 2
		// The archive layout puts degree and elective courses side by side on row 7. The earned
		// total is 5.0 (3 + 2) on row 39 for G2BP01 and 3.0 on row 40 for G2BP02.
		foreach (var s in new[] { "(2,3,0,'学号：G2BP01    姓名：博一')", "(2,2,0,'博士研究生成绩单（存档）')", "(2,7,0,'博学位课')", "(6,7,0,'博选修课')", "(3,39,0,'5.0')",
			"(2,3,0,'学号：G2BP02    姓名：博二')", "(2,2,0,'硕博连读研究生成绩单（存档）')", "(9,4,0,'4年')", "(3,40,0,'3.0')" })
			Assert.Contains("cWeb.SetCellString" + s, b.Html);
		// Reloading the first print page after the archive print shows no template, so the stored
		// choice is used once.
		Assert.DoesNotContain("cWeb.OpenFile", b.Get("Grades/bsscjdprint1.aspx"));	// reloaded: the selection was taken out of the session
	}

	/// <summary>
	/// Two xsfl '30' students are queried as a number range. G2EQ01 has a 66 in a 2-credit degree
	/// course, an 80 in a 3-credit elective with kslx '3', and an 80 in course 1000 with cjsx '1'.
	/// </summary>
	[Fact]
	public void PrintsTheEquivalentEducationTranscriptsChosenOnTheirPage()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kc (kcbh, kcmc, kczxs) values ('G2EQK1', N'同学位课', 40), ('G2EQK2', N'同选修课', 20)
			insert into xk_sbxwzy (xwzydm, xwzymc, xz) values ('G2EQZ', N'同等专业', '3')
			insert into xj (xh, xm, xb, yxsh, zydm, nj, xsfl, xslb, status, dsbh, rxrq) values ('G2EQ01', N'同一', N'男', 'C1', 'G2EQZ', '2006', '30', 'C', '1', 'CD1', '2006-03-01'), ('G2EQ02', N'同二', N'女', 'C1', 'G2EQZ', '2006', '30', 'C', '1', 'CD1', '2006-03-01')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk, xxxq, kslx, cjsx) values ('G2EQ01', '1', 'G2EQK1', 66, 2, '1', '1', '1', '0'), ('G2EQ01', '1', 'G2EQK2', 80, 3, '0', '2', '3', '0'), ('G2EQ01', '1', '1000', 80, 0, '0', '2', '1', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		void Print(string page)
		{
			b.Get("Grades/tdxls_xscjdprint.aspx");
			b.Post(new() { ["txtbxh"] = "G2EQ01", ["txtexh"] = "G2EQ02" }, "cmdQuery.x");
			Assert.Contains("window.open('" + page + "')", b.Post(new() { ["txtbxh"] = "G2EQ01", ["txtexh"] = "G2EQ02", ["dgData$ctl02$chkSel"] = "on", ["dgData$ctl03$chkSel"] = "on" }, "$linkPrint"));
			b.Get("Grades/" + page);
		}
		Print("TranscriptPrintPage2.aspx");
		// The elective with kslx '3' prints as 免修. The program length 3年 comes from the major row
		// in xk_sbxwzy. Worked total: 2 + 3 + 2 = 7.0.
		foreach (var s in new[] { "(2,3,0,'学号：G2EQ01    姓名：同一')", "(2,2,0,'研究生成绩单（存档）')", "(6,3,0,'测试一院')", "(9,4,0,'3年')", "(2,4,0,'入学年月：2006年03月')",
			"(2,7,0,'同学位课')", "(5,7,0,'66')", "(6,7,0,'同选修课')", "(9,7,0,'免修')", "(3,38,0,'良(2学分)')", "(3,40,0,'7.0')" })
			Assert.Contains("cWeb.SetCellString" + s, b.Html);	// the passed grade of course 1000 adds its 2 credits
		// Under school '10058' the list page opens TranscriptPrintPage3 instead, which the Print
		// helper asserts.
		Site.Sql("update syspara set xxdm='10058'");
		try
		{
			Print("TranscriptPrintPage3.aspx");
			// In this layout degree courses start at row 8 and electives at row 25. 2.0 is the
			// degree credits and 5.0 is 2 + 3, which leaves out course 1000.
			foreach (var s in new[] { "(2,2,0,'示范大学同等学力研究生成绩单')", "(3,4,0,'G2EQ01')", "(9,6,0,'王导师')", "(3,8,0,'同学位课')", "(10,8,0,'66')", "(3,25,0,'同选修课')", "(5,40,0,'2.0')", "(9,40,0,'5.0')" })
				Assert.Contains("cWeb.SetCellString" + s, b.Html);
			Assert.Contains("cWeb.SetCurSheet(1); cWeb.SetRowHidden(12,23);", b.Html);	// the second student's unused rows are hidden on its own sheet
		}
		finally { Site.Sql("update syspara set xxdm='10000'"); }
		foreach (var page in new[] { "TranscriptPrintPage2", "TranscriptPrintPage3" })
			Assert.DoesNotContain("cWeb.OpenFile", b.Get("Grades/" + page + ".aspx"));	// reloaded: the selection was taken out of the session
	}

	/// <summary>
	/// Both students of grade 2075 take G2SUK1. G2SU01 scored 84.6 under exam type '1', and G2SU02
	/// scored 70 under kslx '3'.
	/// </summary>
	[Fact]
	public void SummarizesTheScoresOfAGradeAndExportsThem()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('G2SU', N'汇总院')
			insert into py_kc (kcbh, kcmc, sj) values ('G2SUK1', N'汇总课', '0')
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl) values ('G2SU01', N'汇一', 'G2SU', 'G2SUZ', '2075', '11'), ('G2SU02', N'汇二', 'G2SU', 'G2SUZ', '2075', '11')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, kslx) values ('G2SU01', '1', 'G2SUK1', 84.6, 2, '1'), ('G2SU02', '1', 'G2SUK1', 70, 2, '3')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/StudentScoreSummary.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/StudentScoreSummary.aspx");
		b.Post(new() { ["DepartmentDropDown"] = "G2SU", ["dronj"] = "2075" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		// 84.6 is shown as 85, and the kslx '3' score is shown as 免修 instead of 70.
		Assert.Contains("<td>G2SU01</td><td>汇一</td><td>G2SUK1</td><td>汇总课</td><td>85</td>", b.Html);
		Assert.Contains("<td>G2SU02</td><td>汇二</td><td>G2SUK1</td><td>汇总课</td><td>免修</td>", b.Html);
		// The export writes xscjhz.dbf and is opened through window.open.
		Assert.Matches("window.open\\('/out/\\w+/xscjhz.dbf'\\)", b.Post(new(), "$lnkToExcel"));
	}

	/// <summary>
	/// Three xsfl '21' students scored 75, 91 and 50 in G2PMK1, and an xsfl '11' student scored 99.
	/// The line and the top share are combined filters, and 刷新 re-reads both boxes.
	/// </summary>
	[Fact]
	public void RanksTheProfessionalStudentsOfACourseAboveTheLine()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('G2PM', N'排名院')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) values (1, N'排名班', 'G2PMK1', N'排名课', 'G2PM')
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl) values ('G2PM01', N'排一', 'G2PM', 'G2PMZ', '2075', '21'), ('G2PM02', N'排二', 'G2PM', 'G2PMZ', '2075', '21'), ('G2PM03', N'排三', 'G2PM', 'G2PMZ', '2075', '21'), ('G2PM04', N'学术', 'G2PM', 'G2PMZ', '2075', '11')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('G2PM01', '1', 'G2PMK1', 75, 2, '1'), ('G2PM02', '1', 'G2PMK1', 91, 2, '0'), ('G2PM03', '1', 'G2PMK1', 50, 2, '1'), ('G2PM04', '1', 'G2PMK1', 99, 2, '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/StudentCourseScorePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/StudentCourseScorePage.aspx");
		// The department has to be posted first so the course dropdown drok is filled.
		b.Post(new() { ["ddlDepartment"] = "G2PM" }, "$ddlDepartment");
		b.Post(new() { ["searchterm1$drpxq"] = "1", ["drokc"] = "G2PMK1", ["txtScoreLine"] = "60", ["txtTopPercent"] = "" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);	// professional students (xsfl 2x) at or above the line, best first
		// The degree flag prints as 否 for xwk '0' and 是 for xwk '1'.
		Assert.Contains("<td>G2PM02</td><td>排二</td><td>排名院</td><td>&nbsp;</td><td>否</td><td>91</td>", b.Html);
		// 91 has to come before 75.
		Assert.InRange(b.Html.IndexOf("<td>G2PM02</td>"), 0, b.Html.IndexOf("<td>G2PM01</td><td>排一</td><td>排名院</td><td>&nbsp;</td><td>是</td><td>75</td>"));
		b.Post(new() { ["searchterm1$drpxq"] = "1", ["drokc"] = "G2PMK1", ["txtScoreLine"] = "0", ["txtTopPercent"] = "70" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);	// 70% of the 3 professional scores of the course: 2.1 rounds to 2
		// With the line still 0, a share of 100% lists all three professional scores, 50 included.
		b.Post(new() { ["txtTopPercent"] = "100" }, "$cmdRefresh");
		Assert.Contains("(共:3人)", b.Html);	// 刷新 lists again
		b.Post(new() { ["txtScoreLine"] = "60", ["txtTopPercent"] = "" }, "$cmdRefresh");
		Assert.Contains("(共:2人)", b.Html);	// a cleared share is 100%, as 查询 takes it
		b.Post(new() { ["txtScoreLine"] = "" }, "$cmdRefresh");
		Assert.Contains("(共:3人)", b.Html);	// a cleared line is 0, as 查询 takes it
		// A line that is not a number is refused with an alert.
		Assert.Contains("alert('请输入正确数值!')", b.Post(new() { ["txtScoreLine"] = "abc" }, "cmdQuery.x"));
	}

	/// <summary>
	/// Class 审核班 has two students with exam type '1' and xwbj '1', scoring 88.6 and 50. The audit
	/// page lists the department's class scores as soon as the department is chosen.
	/// </summary>
	[Fact]
	public void AuditsAndRevokesTheScoresOfAClass()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('G2SH', N'审核院')
			insert into py_kc (kcbh, kcmc, sj) values ('G2SHK1', N'审核课', '0')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf) values (1, N'审核班', 'G2SHK1', N'审核课', 'G2SH', 2)
			insert into xj (xh, xm, yxsh, xsfl) values ('G2SH01', N'审一', 'G2SH', '11'), ('G2SH02', N'审二', 'G2SH', '11')
			insert into py_kkbj_xkjg (xh, bjid, lb) select xh, (select id from py_kkbj where kcbh='G2SHK1'), '0' from xj where xh like 'G2SH0_'
			insert into py_cj (xh, termcode, kcbh, bjid, cj, kcxf, xwbj, kslx) select xh, '1', 'G2SHK1', (select id from py_kkbj where kcbh='G2SHK1'), case xh when 'G2SH01' then 88.6 else 50 end, 2, '1', '1' from xj where xh like 'G2SH0_'");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/cjlrsh_xls.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/cjlrsh_xls.aspx");
		b.Post(new() { ["drpyx"] = "G2SH" }, "$drpyx");
		Assert.Contains("(共:2人)", b.Html);
		// Scores show rounded in editable text boxes, so 88.6 appears as 89.
		Assert.Matches("<td>G2SH01</td><td>审一</td><td>[^<]*</td><td><input type=\"text\" value=\"89\"", b.Html);
		Assert.Contains("background-color:Red", Regex.Match(b.Html, "<input[^>]*value=\"50\"[^>]*>").Value);	// below the pass mark
		// Linkbutton3 marks every listed score as audited, and Linkbutton4 takes that back. Each
		// time both rows change state.
		Assert.Contains("alert('审核通过！')", b.Post(new(), "$Linkbutton3"));
		Assert.Equal(2, Regex.Matches(b.Html, "<td>已审核</td>").Count);
		Assert.Contains("alert('撤消审核！')", b.Post(new(), "$Linkbutton4"));
		Assert.Equal(2, Regex.Matches(b.Html, "<td>未审核</td>").Count);
	}

	/// <summary>
	/// Three students are enrolled in one class: two with xsfl '30' and one with xsfl '11'. Only
	/// the two others are listed for entry.
	/// </summary>
	[Fact]
	public void EntersTheScoresOfOtherStudentsOfAClass()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('G2QT', N'其他院')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf) values (1, N'其他班', 'G2QTK1', N'其他课', 'G2QT', 2)
			insert into xj (xh, xm, yxsh, xsfl) values ('G2QT01', N'其一', 'G2QT', '30'), ('G2QT02', N'其二', 'G2QT', '30'), ('G2QT03', N'学术', 'G2QT', '11')
			insert into py_kkbj_xkjg (xh, bjid, lb) select xh, (select id from py_kkbj where kcbh='G2QTK1'), '1' from xj where xh like 'G2QT0_'");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/qt_cjlr_kc.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/qt_cjlr_kc.aspx");
		b.Post(new() { ["drpyx"] = "G2QT" }, "$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);	// students not of class 1x or 2x
		// 150 is out of range, so the check refuses it and marks it.
		Assert.Contains("alert('考核成绩出现非法数据(绿色标记部分)，请修正!')", b.Post(new() { ["dgData$ctl01$txtCJ"] = "150" }, "$Linkbutton1"));
		// Linkbutton1 only checks and sums. A blank counts as 0, so the total is 75 and the
		// average 75 / 2 = 37.5.
		Assert.Contains("学生总成绩:75分    平均成绩:37.5分", b.Post(new() { ["dgData$ctl01$txtCJ"] = "75", ["dgData$ctl02$txtCJ"] = "" }, "$Linkbutton1"));
		// A score for the unlisted xsfl '11' student is added just before saving, so the save can
		// be shown to leave it alone.
		Site.Sql("insert into py_cj (xh, termcode, kcbh, bjid, cj, kcxf) select 'G2QT03', '1', 'G2QTK1', id, 88, 2 from py_kkbj where kcbh='G2QTK1'");
		// Linkbutton2 saves: 75 gets the class's 2 credits and exam type '1', and the blank is
		// stored as 0 with no credit and kslx '3'.
		Assert.Contains("alert('保存成功')", b.Post(new() { ["dgData$ctl01$txtCJ"] = "75", ["dgData$ctl02$txtCJ"] = "" }, "$Linkbutton2"));
		Site.Sql("if (select count(*) from py_cj where kcbh='G2QTK1' and ((xh='G2QT01' and cj=75 and kcxf=2 and kslx='1') or (xh='G2QT02' and cj=0 and kcxf=0 and kslx='3')))<>2 raiserror('py_cj', 16, 1)");	// 0 is 旷考
		Site.Sql("if not exists (select * from py_cj where xh='G2QT03' and kcbh='G2QTK1' and cj=88) raiserror('py_cj G2QT03', 16, 1)");	// the score of a student not listed here stays
	}

	/// <summary>
	/// admin is made the teacher of class 教师班 through py_kkbj.jsbh. Its two students have xsfl '30'
	/// and '40'.
	/// </summary>
	[Fact]
	public void TheTeacherEntersTheScoresOfHisClass()
	{
		Site.Sql(@"insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, jsbh) values (1, N'教师班', 'G2SEK1', N'教师课', 'G2SE', 2, 'admin')
			insert into xj (xh, xm, xsfl) values ('G2SE01', N'教一', '30'), ('G2SE02', N'教二', '40')
			insert into py_kkbj_xkjg (xh, bjid, lb) select xh, (select id from py_kkbj where kcbh='G2SEK1'), '1' from xj where xh like 'G2SE0_'");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Grades/ScoreEntryByClassPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
			b.Get("Grades/ScoreEntryByClassPage.aspx");
			// The class id is generated, so it is read from the option of the class dropdown.
			b.Post(new() { ["drobj"] = Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">教师班").Groups[1].Value }, "cmdQuery.x");
			Assert.Contains("(共:2人)", b.Html);
			// 8.5 is refused as invalid on this page.
			Assert.Contains("alert('考核成绩出现非法数据(绿色标记部分)，请修正!')", b.Post(new() { ["dgData$ctl01$txtCJ"] = "8.5" }, "$Linkbutton1"));
			Assert.Contains("alert('保存成功')", b.Post(new() { ["dgData$ctl01$txtCJ"] = "81", ["dgData$ctl02$txtCJ"] = "40" }, "$Linkbutton2"));
			Assert.DoesNotContain(">教师班<", b.Html);	// a class with scores is done
			// 81 earns the class's 2 credits, and 40 is saved with 0 credits.
			Site.Sql("if (select count(*) from py_cj where kcbh='G2SEK1' and ((xh='G2SE01' and cj=81 and kcxf=2) or (xh='G2SE02' and cj=40 and kcxf=0)))<>2 raiserror('py_cj', 16, 1)");
		}
		finally { Site.Sql("delete from py_kkbj where kcbh='G2SEK1'"); }
	}

	/// <summary>
	/// The course G2YXK belongs to teacher G2YXT of department G2YX. Its plan holds three students:
	/// G2YX01 with xklx '1' and a score of 77, G2YX02 (xsfl '21'), and G2YX03 with status '0'.
	/// </summary>
	[Fact]
	public void ListsThePlannedScoresOfATeachersCourse()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('G2YX', N'计划院')
			insert into py_rkjs (jsbh, jsxm, yxsh) values ('G2YXT', N'任老师', 'G2YX')
			insert into py_kc (kcbh, kcmc, sj, kcxf, jsbh) values ('G2YXK', N'计划课', '0', 3, 'G2YXT')
			insert into xj (xh, xm, xsfl, status) values ('G2YX01', N'计一', '11', '1'), ('G2YX02', N'计二', '21', '1'), ('G2YX03', N'计三', '11', '0')
			insert into py_pyjh (xh, kcbh, xklx, kcxf) values ('G2YX01', 'G2YXK', '1', 3), ('G2YX02', 'G2YXK', '0', 3), ('G2YX03', 'G2YXK', '0', 3)
			insert into py_cj (xh, termcode, kcbh, cj, kcxf) values ('G2YX01', '1', 'G2YXK', 77, 3)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/akcjhlrcj-yxcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/akcjhlrcj-yxcx.aspx");
		b.Post(new() { ["drpyx"] = "G2YX" }, "$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("(共:2条)", b.Html);	// students at school only
		Assert.Contains("<span id=\"lblkcm\">计划课</span>", b.Html);
		// The course's 3 credits print as 3.0, and xklx '1' prints as 是. The term name and the
		// score 77.0 follow on the same row.
		Assert.Contains("<td>G2YX01</td><td>计一</td><td>G2YXK</td><td>计划课</td><td>3.0</td><td>是</td>", b.Html);
		Assert.Contains("<td>2026-2027学年第一学期</td><td>77.0</td>", b.Html);
	}

	/// <summary>
	/// Course G2DX1, taught by admin, runs over two terms (jlcs 2) and passes degree students at 70
	/// (xwkjgcj). Both planned students already have a first-term score.
	/// </summary>
	[Fact]
	public void EntersTheOtherTermScoreOfACourseOverTwoTerms()
	{
		Site.Sql(@"insert into py_kc (kcbh, kcmc, sj, kcxf, jsbh, jlcs, xwkjgcj) values ('G2DX1', N'两期课', '0', 2, 'admin', 2, 70)
			insert into xj (xh, xm, status) values ('G2DX01', N'两一', '1'), ('G2DX02', N'两二', '1')
			insert into py_pyjh (xh, kcbh, xklx, kcxf) values ('G2DX01', 'G2DX1', '1', 2), ('G2DX02', 'G2DX1', '0', 2)
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, kslx, xxxq) values ('G2DX01', '1', 'G2DX1', 77, 2, '1', '1'), ('G2DX02', '1', 'G2DX1', 66, 2, '1', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Grades/CourseScorePage.aspx");
			b.Post(new() { ["drpkc"] = "G2DX1" }, "cmdQuery.x");
			// Linkbutton3 on the course score page leads to the second-term entry page for the
			// chosen course.
			b.Post(new(), "$Linkbutton3");
			Assert.EndsWith("Grades/akcjhlrcj_ds_xq.aspx", b.Url.ToString());
			Assert.Contains("(共:2条)", b.Html);
			Assert.Contains("<span id=\"lblkc\">两期课</span>", b.Html);
			// 150 is refused as out of range.
			Assert.Contains("alert('考核成绩出现非法数据(绿色标记部分)，请修正!')", b.Post(new() { ["dgData$ctl01$txtcj"] = "150" }, "$Linkbutton2"));
			b.Post(new() { ["dgData$ctl01$txtcj"] = "65", ["dgData$ctl02$txtcj"] = "" }, "$Linkbutton2");
			Site.Sql("if (select count(*) from py_cj where kcbh='G2DX1' and ((xh='G2DX01' and cj=65 and kcxf=0 and xwk='1') or (xh='G2DX02' and cj=66)))<>2 raiserror('py_cj', 16, 1)");	// a degree course passes at 70; a blank score is kept
		}
		finally { Site.Sql("delete from py_kc where kcbh='G2DX1'"); }	// admin teaches nothing for the other tests
	}

	/// <summary>
	/// Only G2DY01 has a first-term score. G2DY02 is planned but has no score yet, and still gets a
	/// row to enter.
	/// </summary>
	[Fact]
	public void EntersTheOtherTermScoreOfAStudentWithoutAScoreYet()
	{
		Site.Sql(@"insert into py_kc (kcbh, kcmc, sj, kcxf, jsbh, jlcs) values ('G2DY1', N'两期课二', '0', 2, 'admin', 2)
			insert into xj (xh, xm, status) values ('G2DY01', N'两甲', '1'), ('G2DY02', N'两乙', '1')
			insert into py_pyjh (xh, kcbh, xklx, kcxf) values ('G2DY01', 'G2DY1', '1', 2), ('G2DY02', 'G2DY1', '0', 2)
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, kslx, xxxq) values ('G2DY01', '1', 'G2DY1', 77, 2, '1', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Grades/CourseScorePage.aspx");
			b.Post(new() { ["drpkc"] = "G2DY1" }, "cmdQuery.x");
			b.Post(new(), "$Linkbutton3");
			Assert.Contains("(共:2条)", b.Html);	// the student of the plan without a score is listed too
			// Only the second row is filled, and that row is G2DY02's.
			b.Post(new() { ["dgData$ctl02$txtcj"] = "75" }, "$Linkbutton2");
			Site.Sql("if not exists (select * from py_cj a join v_current_term t on a.termcode=t.termcode where a.xh='G2DY02' and a.kcbh='G2DY1' and a.cj=75) raiserror('py_cj', 16, 1)");	// the last row's term is the current one
		}
		finally { Site.Sql("delete from py_kc where kcbh='G2DY1'"); }	// admin teaches nothing for the other tests
	}

	/// <summary>
	/// A dBASE file is first produced by exporting two grade-2098 students from the doctoral list.
	/// G2IM01 has 77 in a 2-credit degree course, and G2IM02 has 58 with 0 credits. The file is
	/// then uploaded to the public-course import page.
	/// </summary>
	[Fact]
	public void ImportsScoresFromADbfFileChecksAndTransfersThem()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('G2IM01', N'导一', 'C1', 'C101', '2098', '11', '1'), ('G2IM02', N'导二', 'C1', 'C101', '2098', '11', '1')
			insert into py_kc (kcbh, kcmc, sj) values ('G2IMK', N'导入课', '0')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk, kslx) values ('G2IM01', '1', 'G2IMK', 77, 2, '1', '1'), ('G2IM02', '1', 'G2IMK', 58, 0, '0', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/GradeReportPrintPage.aspx");	// a dBASE file of these scores, as the program exports it
		b.Post(new() { ["CollegeList"] = "11", ["YearList"] = "2098" }, "cmdQuery.x");
		var dir = Regex.Match(b.Post(new() { ["dgData$ctl02$chkSel"] = "on", ["dgData$ctl03$chkSel"] = "on" }, "$Linkbutton1"), "/out/(\\w+)/xscjxxb.dbf'\\)").Groups[1].Value;
		Assert.NotEmpty(dir);
		// The export link points under /out/, so the file is fetched as bytes with the browser's
		// HTTP client from the site root.
		var dbf = b.Http.GetByteArrayAsync(Site.Root + "out/" + dir + "/xscjxxb.dbf").Result;
		Assert.Contains("<a href=\"Grades/ggkcjsc.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/ggkcjsc.aspx");
		// The upload is refused by its .txt name even though the bytes are the same DBF.
		Assert.Contains("alert('请选择正确的DBF文件!')", Grades1Tests.Upload(b, new() { ["TermDropDown"] = "1" }, "file1", "cj.txt", dbf, "ImportButton"));
		Assert.Contains("alert('导入成功!')", Grades1Tests.Upload(b, new() { ["TermDropDown"] = "1" }, "file1", "cj.dbf", dbf, "ImportButton"));
		// After the import the staging grid shows G2IM01's row with its course, score 77.0 and 2.0
		// credits.
		Assert.Contains("<td>G2IM01</td><td>1</td><td>1</td><td>G2IMK</td><td>0</td><td>77.0</td><td>2.0</td><td>1</td>", b.Html);
		// ShowPendingButton lists rows that clash with scores already in py_cj, and G2IM02's 58 is
		// marked that way.
		Assert.Contains("<td>G2IM02</td><td>G2IMK</td><td>1</td><td>58.0</td><td>成绩库中已有此成绩</td>", b.Post(new(), "ShowPendingButton"));
		// While such clashes exist, the transfer button is rendered disabled.
		Assert.Contains("disabled", Regex.Match(b.Html, "<input[^>]*TransferButton[^>]*>").Value);
		Site.Sql("delete from py_cj where kcbh='G2IMK'");
		// Once the course's scores are deleted, the clash list is rebuilt and the transfer button
		// is enabled.
		Assert.DoesNotContain("disabled", Regex.Match(b.Post(new(), "ShowPendingButton"), "<input[^>]*TransferButton[^>]*>").Value);
		Assert.Contains("alert('转入成绩库成功！')", b.Post(new(), "TransferButton"));
		// The transfer writes both scores into term 1, keeping the imported credits, degree flag
		// and scores.
		Site.Sql("if (select count(*) from py_cj where kcbh='G2IMK' and termcode='1' and ((xh='G2IM01' and cj=77 and kcxf=2 and xwk='1') or (xh='G2IM02' and cj=58 and kcxf=0)))<>2 raiserror('py_cj', 16, 1)");
		// btnClear empties the staging table, so the grid count shows 0.
		Assert.Contains("alert('临时数据清除成功！')", b.Post(new(), "btnClear.x"));
		Assert.Contains("(共:0条记录)", b.Html);
	}

	/// <summary>
	/// The student is chosen on the score change page xscjxg first. StudentScoreEditPage?exit=xls
	/// then reads that choice and shows the student's name.
	/// </summary>
	[Fact]
	public void AddsAScoreOfTheStudentChosenOnTheScoreChangePage()
	{
		Site.Sql(@"insert into xj (xh, xm) values ('G2SX01', N'添一')
			insert into py_kc (kcbh, kcmc, sj, kcxf, xwkjgcj) values ('G2SXK', N'添加课', '0', 2, 70)");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/xscjxg.aspx");
		b.Post(new() { ["txtxm"] = "G2SX01" }, "cmdQuery.x");
		b.Get("Grades/StudentScoreEditPage.aspx?exit=xls");
		Assert.Contains("value=\"添一\"", b.Html);
		// Posting the course code box as its own event looks the course up. An unknown code gives
		// an alert, and a known code fills the course name.
		Assert.Contains("alert('请输入正确的课程编号！')", b.Post(new() { ["txtCourseCode"] = "NONE" }, "$txtCourseCode"));
		Assert.Contains("value=\"添加课\"", b.Post(new() { ["txtCourseCode"] = "G2SXK" }, "$txtCourseCode"));
		// The score 66 is added as a degree course in study term 2 with a remark. After saving,
		// the page returns to xscjxg.
		b.Post(new() { ["txtScore"] = "66", ["chkIsDegreeCourse"] = "on", ["ddlStudyTerm"] = "2", ["txtRemark"] = "补录" }, "$cmdAdd");
		Assert.EndsWith("Grades/xscjxg.aspx", b.Url.ToString());
		// 66 is below the degree pass mark of 70, so it is stored with 0 credits. A plan row with
		// xklx '1' is also created.
		Site.Sql("if not exists (select * from py_cj where xh='G2SX01' and kcbh='G2SXK' and cj=66 and kcxf=0 and xwk='1' and xxxq='2' and bz=N'补录') or not exists (select * from py_pyjh where xh='G2SX01' and kcbh='G2SXK' and xklx='1') raiserror('py_cj', 16, 1)");	// a degree course passes at 70
		// With exit=jxs the page finds no student and only alerts.
		Assert.Contains("alert('没有该学生信息!,请联系管理员!')", b.Get("Grades/StudentScoreEditPage.aspx?exit=jxs"));
	}

	/// <summary>
	/// The department and course 1000 are inserted only when missing, so they can already exist.
	/// G2SJ01 is a professional student (xsfl '21') currently in term 2.
	/// </summary>
	[Fact]
	public void SpecialGradeEntrySavesAProfessionalStudentsPracticeGrade()
	{
		CoreTests.Codes();
		Site.Sql(@"if not exists (select * from py_xs where xsbh='G2PY') insert into py_xs (xsbh, xsmc) values ('G2PY', N'实践二院')
			if not exists (select * from py_kc where kcbh='1000') insert into py_kc (kcbh, kcmc, kcxf, sj) values ('1000', N'实践环节', 2, '0')
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status, dqxq) values ('G2SJ01', N'专实甲', 'G2PY', 'C185', '2093', '21', '1', '2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/SpecialGradeEntryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/SpecialGradeEntryPage.aspx");
		b.Post(new() { ["StudentIdBox"] = "G2SJ01" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		// The practice grade is picked from the row's dropdown by its option value 70.0, together
		// with a remark.
		b.Post(new() { ["dgData$ctl01$drosjhj"] = "70.0", ["dgData$ctl01$txtBZ"] = "补交" }, "$Linkbutton2");
		Assert.Contains("alert('保存成功')", b.Html);
		// The saved score takes course 1000's 2 credits and the student's current term dqxq '2' as
		// xxxq.
		Site.Sql("if not exists (select * from py_cj where xh='G2SJ01' and kcbh='1000' and cj=70 and kcxf=2 and xxxq='2' and bz=N'补交') raiserror('py_cj', 16, 1)");
		Assert.Contains("<td>1000</td><td>实践环节</td><td>2.0</td><td>2</td><td>70</td>", b.Get("Grades/zyxws_cjcx_mx.aspx?studentid=G2SJ01"));
	}

	/// <summary>
	/// Grade 2079 students take substitute courses that combine into the total course G2BY0. Each
	/// substitute course belongs to a group (bj), and xkfa1 and xkfa2 list the groups a method
	/// needs.
	/// </summary>
	[Fact]
	public void BsyycjjsComputesTheDoctoralEnglishScoresOfAGradeFromTheSubstituteCourses()
	{
		// Plans exist for grades 2079 and 2078, but only grade 2079 has students.
		Site.Sql(@"insert into py_pyfa (zydm, xsfl, nd) values ('G2BYZ', '11', '2079'), ('G2BYZ', '11', '2078')
			insert into py_zy (zydm, mc, zxf) values ('G2BYZ', N'博英专业', 10)
			insert into py_kc (kcbh, kcmc, kcxf, sj) values ('G2BY0', N'博英总评', 4, '0'), ('G2BY1', N'博英写作', 2, '0'), ('G2BY2', N'博英交流', 1, '0'), ('G2BY3', N'博英口语', 1, '0')
			insert into py_bsyyxk (sbhkcbh, bsyykcbh, sfmx, bj, xkfa1, xkfa2) values ('G2BY1', 'G2BY0', '0', 'A', 'AB', 'B'), ('G2BY2', 'G2BY0', '0', 'B', 'AB', 'B'), ('G2BY3', 'G2BY0', '1', 'C', 'C', '')
			insert into xj (xh, xm, zydm, nj, xsfl, status) values ('G2BY01', N'博英一', 'G2BYZ', '2079', '11', '1'), ('G2BY02', N'博英二', 'G2BYZ', '2079', '11', '1'), ('G2BY03', N'博英三', 'G2BYZ', '2079', '11', '1'), ('G2BY04', N'博英四', 'G2BYZ', '2079', '11', '1')
			insert into py_xsyymxmd values ('G2BY04', 'G2BY0', null)
			insert into py_pyjh (xh, kcbh, xklx, kcxf) values ('G2BY01', 'G2BY0', '1', 4), ('G2BY01', 'G2BY1', '1', 2), ('G2BY01', 'G2BY2', '1', 1), ('G2BY02', 'G2BY1', '1', 2), ('G2BY03', 'G2BY1', '1', 2), ('G2BY03', 'G2BY2', '1', 1), ('G2BY04', 'G2BY3', '1', 1)
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk, kslx) values ('G2BY01', '3', 'G2BY1', 90, 2, '1', '1'), ('G2BY01', '4', 'G2BY2', 60, 1, '1', '1'), ('G2BY01', '1', 'G2BY0', 10, 4, '1', '1'),
				('G2BY02', '3', 'G2BY1', 80, 2, '1', '1'), ('G2BY03', '3', 'G2BY1', 80, 2, '1', '1'), ('G2BY04', '3', 'G2BY3', 75, 1, '1', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/bsyycjjs.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/bsyycjjs.aspx");
		// The button works out the grade's G2BY0 scores and alerts on success. Worked for G2BY01:
		// (90×2 + 60×1) / 3 = 240 / 3 = 80.
		Assert.Contains("alert('计算成功!')", b.Post(new() { ["drpnj"] = "2079" }, "$btnjs"));
		// 01: methods AB, credit-weighted (90*2+60*1)/3, over the old row; 04 (exempt): method C
		Assert.Contains("<td>G2BY0</td><td>博英总评</td><td>4.0</td><td>&nbsp;</td><td>80</td><td>正常</td>", b.Get("Grades/xls_cjcx_mx.aspx?studentid=G2BY01"));
		Assert.Contains("<td>G2BY0</td><td>博英总评</td><td>4.0</td><td>&nbsp;</td><td>75</td><td>正常</td>", b.Get("Grades/xls_cjcx_mx.aspx?studentid=G2BY04"));
		// 02 chose A, which is no method; 03 has no score for G2BY2
		Grades1Tests.Check("(select count(*) from py_cj where kcbh='G2BY0')=2 and (select count(*) from py_cj where kcbh='G2BY0' and xh='G2BY01' and termcode='4' and xwk='1')=1");
		b.Get("Grades/bsyycjjs.aspx");
		Assert.Contains("alert('计算失败!')", b.Post(new() { ["drpnj"] = "2078" }, "$btnjs"));	// no doctoral student of that grade chose the courses
	}
}
