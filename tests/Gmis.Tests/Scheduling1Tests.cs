/*
 * Runs the Scheduling pages end to end. Each test seeds rows with Site.Sql, logs in as admin
 * through a Browser, then gets or posts pages and checks the returned HTML, the URL it lands on,
 * or the written rows through raiserror checks. All tests share one database, so each keys its
 * rows with its own prefix (S1K, PKL, ...) and its counts see only its own data. Tests that change
 * syspara or py_kcjc restore them in finally blocks. The 'site' collection makes xUnit run these
 * tests one at a time. A post names the clicked control as a '$'-prefixed id, an image button's
 * 'name.x', or a bare button name.
 */
using Xunit;

namespace Gmis.Tests;

/// <summary>Scheduling pages (实践审核, ...).</summary>
[Collection("site")]
public class Scheduling1Tests
{
	[Fact]
	public void PracticeAuditOpensFromTheMenu()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		// leftmenu.aspx?ma=12 renders the Scheduling menu group. Matching the whole anchor pins
		// both the page's relative URL and its target frame, a check most tests below repeat
		// before opening their page.
		Assert.Contains("<a href=\"Scheduling/PracticeAudit.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		Assert.Contains("<title>实践审核</title>", b.Get("Scheduling/PracticeAudit.aspx"));
	}

	[Fact]
	public void QueryEchoPageShowsTheCcValueElseKeepsItsText()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/QueryEchoPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		// %20 decodes to a space, so the cc value 'ab 1' has to come back whole as the text box's
		// value attribute.
		Assert.Contains("value=\"ab 1\"", b.Get("Scheduling/QueryEchoPage.aspx?cc=ab%201"));
		// Without cc, the regex cuts out the TextBox1 input tag alone and requires it to have no
		// value attribute at all, not even an empty one. Searching the whole page would also hit
		// the value attributes of other inputs.
		Assert.DoesNotContain("value=", System.Text.RegularExpressions.Regex.Match(b.Get("Scheduling/QueryEchoPage.aspx"), "<input[^>]*TextBox1[^>]*>").Value);
		// This post goes back to the page last loaded, the one without cc, and the typed text must
		// survive the round trip.
		Assert.Contains("value=\"typed\"", b.Post(new() { ["TextBox1"] = "typed" }));
	}

	[Fact]
	public void GradeRecordListListsTheActivitiesOfTheStudent()
	{
		// Gives GR01 two activity rows and GR02 one. The first GR01 row holds a time of day, which
		// the list must drop, and fills every column so the whole rendered row can be compared.
		Site.Sql("insert into py_xscjxshddjb (xh, sj, xshdnr, cjry, xshdlx, zjr, bz) values (N'GR01', '2030-04-05 10:00', N'报告一', N'全体', N'讲座', N'张三', N'无'), (N'GR01', '2030-05-06', N'报告二', '', '', '', ''), (N'GR02', '2030-05-06', N'报告三', '', '', '', '')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/GradeRecordList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		// With no xh the page lists nobody, although rows exist in the table.
		Assert.Contains("(共:0人)", b.Get("Scheduling/GradeRecordList.aspx"));
		b.Get("Scheduling/GradeRecordList.aspx?xh=GR01");
		// The label says 人 but counts GR01's activity rows: two.
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>2030-04-05</td><td>报告一</td><td>全体</td><td>讲座</td><td>张三</td><td>无</td>", b.Html);
		Assert.DoesNotContain("报告三", b.Html);
		// The xh value decodes to GR01' or '1'='1. The page takes it as one literal student
		// number, which matches no row, so the count is 0 rather than every row in the table.
		Assert.Contains("(共:0人)", b.Get("Scheduling/GradeRecordList.aspx?xh=GR01%27%20or%20%271%27=%271"));
	}

	[Fact]
	public void ReportStatusPrintFillsTheCellReportWithTheStudentsReport()
	{
		Site.Sql("insert into xj (xh, xm) values (N'BG01', N'李四')");
		// @p0 carries a CR LF, double quotes and a single quote inside the report body, so the
		// page's script output can be checked for how it writes them.
		Site.Sql("insert into py_zxsbgdjb (xh, sj, dd, cjry, bgtm, bgnr, zdjsyj, yxyj, status) values (N'BG01', '2030-03-04', N'一楼', N'同组', N'题目', @p0, N'好', N'同意', '1')", "第一行\r\n\"第二'行\"");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ReportStatusPrint.aspx?xh=\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		// An empty xh yields no cell-filling calls at all.
		Assert.DoesNotContain("SetCellString", b.Get("Scheduling/ReportStatusPrint.aspx?xh="));
		b.Get("Scheduling/ReportStatusPrint.aspx?xh=BG01");
		// Each tuple gives two cell coordinates, a 0 and the text as a single-quoted script
		// string. The name comes from xj and the rest from py_zxsbgdjb; date and place share the
		// second coordinate 3. The body reaches the sheet as '第一行 第二行 ': neither the line break
		// nor the quote characters pass through, so the single-quoted string stays whole.
		foreach (var s in new[] { "(3,2,0,'李四')", "(7,2,0,'BG01')", "(3,3,0,'2030-03-04')", "(7,3,0,'一楼')", "(3,5,0,'题目')", "(2,7,0,'第一行 第二行 ')", "(2,21,0,'同意')" })
			Assert.Contains("cWeb.SetCellString" + s, b.Html);
		// Filling the cells ends with a print preview call.
		Assert.Contains("cWeb.PrintPreview(0,0);", b.Html);
	}

	[Fact]
	public void ReportStatusPrintKeepsAQuoteInTheReportsTitle()
	{
		// Only the title is set here, and it holds an apostrophe.
		Site.Sql("insert into py_zxsbgdjb (xh, sj, dd, cjry, bgtm, status) values (N'BG02', '2030-03-04', N'一楼', N'同组', @p0, '1')", "Students' day");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("cWeb.SetCellString(3,5,0,'Students\\u0027 day')", b.Get("Scheduling/ReportStatusPrint.aspx?xh=BG02"));
	}

	[Fact]
	public void ActivityContentReviewListsTheStudentsActivitiesNotYetReviewed()
	{
		Site.Sql("insert into xj (xh, xm) values (N'HD01', N'王五')");
		// Uses statuses null, '0' and '1'. The first two count as not yet reviewed and are listed;
		// the '1' row is reviewed and must not appear.
		Site.Sql("insert into py_xscjxshddjb (xh, sj, xshdnr, cjry, xshdlx, zjr, status) values (N'HD01', '2030-01-02', N'活动甲', N'甲组', N'研讨', N'赵', null), (N'HD01', '2030-01-03', N'活动乙', '', '', '', '0'), (N'HD01', '2030-01-04', N'活动丙', '', '', '', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ActivityContentReview.aspx?rule=system&xh=\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		// An empty xh lists no rows, so no approve link is rendered.
		Assert.DoesNotContain("审核通过</a>", b.Get("Scheduling/ActivityContentReview.aspx?rule=system&xh="));
		b.Get("Scheduling/ActivityContentReview.aspx?rule=system&xh=HD01");
		// The name column is joined in from xj by student number.
		Assert.Contains("<td>HD01</td><td>王五</td><td>2030-01-02</td><td>活动甲</td><td>甲组</td><td>研讨</td><td>赵</td>", b.Html);
		Assert.Contains("活动乙", b.Html);
		Assert.DoesNotContain("活动丙", b.Html);
		// The confirm runs only in a real browser. The &#39; entities are how the rendered onclick
		// attribute encodes its single quotes.
		Assert.Contains("onclick=\"return confirm(&#39;是否确定审核通过，确定吗？&#39;)", b.Html);
	}

	[Fact]
	public void JournalMaintenanceQueriesExportsAndDeletesJournals()
	{
		// Emptying py_qkk first makes the totals exact whatever journals earlier tests left
		// behind. The two categories supply the names the list shows in place of the codes.
		Site.Sql("delete from py_qkk insert into dm_qklbm (dm, dmmc) values ('1', N'核心'), ('2', N'普通')");
		// Inserts 22 journals. QK01–QK03 are in category 1 and the rest in category 2; only QK02
		// has the sponsor 科学院, and all others have 大学.
		for (int i = 1; i <= 22; i++)
			Site.Sql("insert into py_qkk (qkdm, qkmc, qklb, zbdw, dz, email) values (@p0, @p1, @p2, @p3, N'北京', 'a@b.c')", $"QK{i:00}", $"期刊{i:00}", i <= 3 ? "1" : "2", i == 2 ? "科学院" : "大学");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/JournalMaintenancePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/JournalMaintenancePage.aspx");
		Assert.Contains("(共:22条)", b.Html);
		Assert.Contains("<td>QK01</td><td>期刊01</td><td>核心</td><td>大学</td><td>北京</td><td>a@b.c</td>", b.Html);
		// All 22 are counted, yet QK21 is not on the first page and a page-2 link exists, so one
		// page holds fewer than 21 rows.
		Assert.DoesNotContain("QK21", b.Html);
		Assert.Contains(">2</a></td>", b.Html);
		// Category 1 narrows the list to QK01–QK03. The sponsor text 科学 matches 科学院 but not 大学,
		// which leaves QK02 alone.
		b.Post(new() { ["JournalCategoryList"] = "1", ["SponsorBox"] = "科学" }, "cmdQuery.x");
		Assert.Contains("(共:1条)", b.Html);
		Assert.Contains("<td>QK02</td>", b.Html);
		// Export answers with a script that opens exportfile.aspx for a CSV named 期刊信息表.
		Assert.Matches("window.open\\('[^']*exportfile.aspx\\?url=[^']*期刊信息表.csv", b.Post(new(), "$lnkToExcel"));
		// An empty sponsor drops that filter, so category 1 alone gives 3.
		b.Post(new() { ["JournalCategoryList"] = "1", ["SponsorBox"] = "" }, "cmdQuery.x");
		Assert.Contains("(共:3条)", b.Html);
		Assert.Contains("return confirm(&#39;确定要删除该记录吗?&#39;)", b.Html);
		// The first LinkButton1 in the grid deletes the first listed row, QK01. The confirm prompt
		// exists only in the browser, so posting the target deletes at once.
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton1)&#39;").Groups[1].Value);
		Assert.Contains("(共:2条)", b.Html);
		Assert.DoesNotContain("QK01", b.Html);
		// The remaining rows link to the edit page by their code.
		Assert.Contains("href=\"JournalEditPage.aspx?qkdm=QK02\"", b.Html);
	}

	[Fact]
	public void JournalEditAddsAJournalRefusesATakenCodeAndEditsIt()
	{
		Site.Sql("insert into dm_qklbm (dm, dmmc) values ('E1', N'甲类'), ('E2', N'乙类')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/JournalEditPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/JournalEditPage.aspx");
		// The title holds an apostrophe, which must be stored and shown unchanged. The category is
		// sent as the code E2 and listed as its name 乙类.
		var add = new Dictionary<string, string> { ["JournalCodeBox"] = "ED01", ["JournalTitleBox"] = "新刊'一", ["JournalCategoryList"] = "E2", ["SponsorBox"] = "出版社", ["SponsorAddressBox"] = "上海", ["txtmail"] = "x@y.z", ["JournalIntroBox"] = "简介", ["RemarksBox"] = "备" };
		b.Post(add, "$cmdAdd");
		// A successful add redirects to the maintenance list, and the followed redirect's answer
		// becomes b.Html.
		Assert.EndsWith("/Scheduling/JournalMaintenancePage.aspx", b.Url.AbsolutePath);
		Assert.Contains("<td>ED01</td><td>新刊'一</td><td>乙类</td><td>出版社</td><td>上海</td><td>x@y.z</td>", b.Html);
		b.Get("Scheduling/JournalEditPage.aspx");
		b.Post(add, "$cmdAdd");
		// Adding the same code again is refused with an alert.
		Assert.Contains("alert('此期刊号已存在!')", b.Html);
		b.Get("Scheduling/JournalEditPage.aspx?qkdm=ED01");
		// With qkdm the page loads the journal for editing and makes the code box read-only. The
		// two regex branches accept readonly on either side of value.
		Assert.Matches("<input[^>]*readonly[^>]*value=\"ED01\"|<input[^>]*value=\"ED01\"[^>]*readonly", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"E2\">乙类</option>", b.Html);
		Assert.Contains("简介</textarea>", b.Html);
		// Only title and category are sent, yet the saved row keeps 出版社 from the loaded form. The
		// same cmdAdd now updates ED01 instead of raising the duplicate-code alert.
		b.Post(new() { ["JournalTitleBox"] = "改名", ["JournalCategoryList"] = "E1" }, "$cmdAdd");
		Assert.Contains("<td>ED01</td><td>改名</td><td>甲类</td><td>出版社</td>", b.Html);
	}

	[Fact]
	public void OpenClassPageListsTheTermsSchoolWideClassesTheDepartmentsStudentsChose()
	{
		// Creates two departments with one student each, so a department's list depends only on
		// what its own student chose.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('S1K1', N'数学院'), ('S1K2', N'物理院') insert into xj (xh, xm, yxsh) values (N'KK01', N'甲', 'S1K1'), (N'KK02', N'乙', 'S1K2')");
		Site.Sql("insert into py_rkjs (jsbh, jsxm) values ('KT1', N'钱老师') insert into py_jsjbxx (jslbh, dz) values ('KR1', N'一教101')");
		// Adds three classes in the smallest term. KC1 and KC2 have yx '999', and KC3 has yx S1K1.
		// KK01 chose all three. KK02's choice names KC9, which has no class, so that insert-select
		// adds no row.
		Site.Sql(@"insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, jsbh, kkfs, xkrs, sksj) select min(termCode), N'英语1班', 'KC2', N'英语', '999', 2, 36, 'KT1', 'KR1', '1', 30, N'周一' from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kkfs) select min(termCode), N'政治1班', 'KC1', N'政治', '999', 1, '0' from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) select min(termCode), N'院系课', 'KC3', N'专业课', 'S1K1' from py_tabterm
			insert into py_kkbj_xkjg (xh, bjid, lb) select 'KK01', id, '0' from py_kkbj where kcbh in ('KC1', 'KC2', 'KC3')
			insert into py_kkbj_xkjg (xh, bjid, lb) select 'KK02', id, '0' from py_kkbj where kcbh = 'KC9'");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/OpenClassPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/OpenClassPage.aspx");
		// The term option's value is read from the rendered list rather than assumed.
		var term = System.Text.RegularExpressions.Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">2026-2027学年第一学期").Groups[1].Value;
		b.Post(new() { ["TermList"] = term, ["drpyx"] = "S1K1" }, "btnSearch.x");
		// S1K1's student reaches KC1 and KC2, two records. KC3, whose yx is S1K1 rather than
		// '999', is left out, as the DoesNotContain below confirms.
		Assert.Contains("(共:2条记录)", b.Html);
		// In the KC2 row the credit 2 shows as 2.0. The teacher and room codes become the
		// teacher's name and the room's address, and kkfs '1' shows as 网上选课. KC1's kkfs '0' shows
		// as 人工安排.
		Assert.Matches("<td>KC1</td>[\\s\\S]*<td>KC2</td><td>英语</td><td>英语1班</td><td>&nbsp;</td><td>2.0</td><td>36</td><td>钱老师</td><td>周一</td><td>一教101</td><td>网上选课</td><td>30</td>", b.Html);
		Assert.Contains("<td>人工安排</td>", b.Html);
		Assert.DoesNotContain("KC3", b.Html);
		Assert.Contains("该课程的学生选课记录将同时被删除", b.Html);
		// The form still holds term and department from the last post, so only the course code
		// needs sending to narrow the list to KC2.
		b.Post(new() { ["CourseCodeBox"] = "KC2" }, "btnSearch.x");
		Assert.Contains("(共:1条记录)", b.Html);
		// The course code box is cleared explicitly, because otherwise it keeps KC2. S1K2's
		// student chose nothing that exists, so the count is 0.
		Assert.Contains("(共:0条记录)", b.Post(new() { ["drpyx"] = "S1K2", ["CourseCodeBox"] = "" }, "btnSearch.x"));
		// The export's CSV is named after the selected department.
		Assert.Matches("window.open\\('[^']*物理院.csv", b.Post(new(), "$lnkToExcel"));
	}

	[Fact]
	public void OpenClassPageListsEveryDepartmentsClassesWhenNoneIsChosen()
	{
		Site.Sql("insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) select min(termCode), N'全校班', 'S1KA1', N'全校课', '999' from py_tabterm");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/OpenClassPage.aspx");
		var term = System.Text.RegularExpressions.Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">2026-2027学年第一学期").Groups[1].Value;
		// With drpyx empty there is no department filter, and the yx '999' class is found by its
		// code alone.
		Assert.Contains("(共:1条记录)", b.Post(new() { ["TermList"] = term, ["drpyx"] = "", ["CourseCodeBox"] = "S1KA1" }, "btnSearch.x"));
	}

	[Fact]
	public void PracticeReportListListsTeachingPracticesByStatusAndPages()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('S1P1', N'化学院')");
		// Inserts 18 students, all of department S1P1. SJ16 has practice type '10' instead of
		// '20', and SJ15 has status '1' (reviewed) while the others have '0'.
		for (int i = 1; i <= 18; i++)
			Site.Sql("insert into xj (xh, xm, yxsh, nj) values (@p0, @p1, 'S1P1', '2030') insert into py_sjhjdjb (xh, sjlb, sjxs, status) values (@p0, @p2, N'支教', @p3)",
				$"SJ{i:00}", $"实{i:00}", i == 16 ? "10" : "20", i == 15 ? "1" : "0");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/PracticeReportList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/PracticeReportList.aspx");
		b.Post(new() { ["drpyx"] = "S1P1" }, "cmdQuery.x");
		// The default unreviewed view counts 18 minus the reviewed SJ15 minus SJ16 of the other
		// type, which gives 16.
		Assert.Contains("(共:16人)", b.Html);
		Assert.Contains("<td>SJ01</td><td>实01</td><td>化学院</td><td>支教</td><td>未审</td>", b.Html);
		b.Post(new() { ["txtbxh"] = "SJ03", ["txtexh"] = "SJ15" }, "cmdQuery.x");
		// The range SJ03–SJ15 holds SJ03–SJ14 among the unreviewed rows: 12.
		Assert.Contains("(共:12人)", b.Html);
		// With the end box empty, only the start number SJ03 itself matches.
		Assert.Contains("(共:1人)", b.Post(new() { ["txtexh"] = "" }, "cmdQuery.x"));
		// The rdoys radio switches to reviewed rows; the start box is cleared so the range no
		// longer limits them.
		b.Post(new() { ["sh"] = "rdoys", ["txtbxh"] = "" }, "$rdoys");
		Assert.Contains("(共:1人)", b.Html);
		// Reviewed rows show 己审 where unreviewed rows show 未审.
		Assert.Contains("<td>SJ15</td><td>实15</td><td>化学院</td><td>支教</td><td>己审</td>", b.Html);
		b.Post(new() { ["sh"] = "rdows" }, "$rdows");
		Assert.Contains("(共:16人)", b.Html);
		// Back on the unreviewed view SJ16 is still absent, because its type is '10'.
		Assert.DoesNotContain("SJ16", b.Html);
		b.Post(new() { ["sh"] = "rdows", ["txtbxh"] = "SJ01", ["txtexh"] = "SJ99" }, "cmdQuery.x");
		Assert.Contains("当前页：<font color='red'><b>1</b></font>", b.Html);
		// The unreviewed rows in order are SJ01–SJ14, SJ17 and SJ18. Page 1 stops before SJ17, and
		// page 2 below holds SJ17 without SJ13.
		Assert.DoesNotContain("SJ17", b.Html);
		// The pager is posted with its page number as __EVENTARGUMENT.
		b.Post(new() { ["__EVENTARGUMENT"] = "2" }, "$pager");
		Assert.Contains("<td>SJ17</td>", b.Html);
		Assert.DoesNotContain("SJ13", b.Html);
	}

	[Fact]
	public void PracticeGradingAuditListsTheSupervisorsStudentsPractices()
	{
		// Makes the admin login supervisor DS9. The not-exists guard keeps a single row however
		// many tests run this insert.
		Site.Sql("insert into jsbh_dsbh (jsbh, dsbh) select 'admin', 'DS9' where not exists (select * from jsbh_dsbh where jsbh = 'admin') insert into py_xs (xsbh, xsmc) values ('S1G1', N'地理院')");
		// GA01 and GA02 are DS9's students, one unreviewed and one reviewed; GA03 belongs to DS8
		// and must never appear.
		Site.Sql(@"insert into xj (xh, xm, yxsh, nj, dsbh) values (N'GA01', N'导生一', 'S1G1', '2031', 'DS9'), (N'GA02', N'导生二', 'S1G1', '2032', 'DS9'), (N'GA03', N'他生', 'S1G1', '2031', 'DS8')
			insert into py_sjhjdjb (xh, sjlb, sjxs, status) values (N'GA01', '20', N'助教', '0'), (N'GA02', '20', N'助教', '1'), (N'GA03', '20', N'助教', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/PracticeGradingAudit.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/PracticeGradingAudit.aspx");
		// Opening the page alone already lists the supervisor's unreviewed practices.
		Assert.Contains("<td>GA01</td>", b.Html);
		b.Post(new() { ["txtbxh"] = "GA00", ["txtexh"] = "GA99" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		// The unreviewed row's action link reads 审核.
		Assert.Contains("<td>GA01</td><td>导生一</td><td>地理院</td><td>助教</td><td>未审</td><td><a", b.Html);
		Assert.Contains(">审核</a>", b.Html);
		b.Post(new() { ["sh"] = "rdoys" }, "$rdoys");
		// Reviewed rows change the action link to 修改.
		Assert.Contains("<td>GA02</td><td>导生二</td><td>地理院</td><td>助教</td><td>己审</td><td><a", b.Html);
		Assert.Contains(">修改</a>", b.Html);
		Assert.DoesNotContain(">审核</a>", b.Html);
		// The view is still reviewed, and GA02's grade is 2032, so grade 2031 finds nobody.
		Assert.Contains("(共:0人)", b.Post(new() { ["drpnj"] = "2031" }, "cmdQuery.x"));
	}

	[Fact]
	public void PracticeGradingGradesATeachingPracticeFromTheAuditList()
	{
		Site.Sql("insert into jsbh_dsbh (jsbh, dsbh) select 'admin', 'DS9' where not exists (select * from jsbh_dsbh where jsbh = 'admin')");
		// PG01 has every practice field filled. PG02 has blanks, but it already has a row in
		// py_sjhjxshdxf, so its grading updates that row.
		Site.Sql(@"insert into xj (xh, xm, dsbh) values (N'PG01', N'考核生', 'DS9'), (N'PG02', N'考核生二', 'DS9')
			insert into py_sjhjdjb (xh, sjlb, sjxs, sjzxs, sjqzsj, sjjzsj, sjnr, grsjxj, zdjsyj, status) values (N'PG01', '20', N'助课', '40', '2031-03-01', '2031-06-30', N'讲习题', N'有收获', N'认真', '0'), (N'PG02', '20', N'助课', '', '', '', '', '', '', '0')
			insert into py_sjhjxshdxf (xh, xsbgcj) values (N'PG02', N'合格')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/PracticeGrading.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/PracticeGradingAudit.aspx");
		// The lazy .*? takes the first postback target after PG01's number cell, which is that
		// row's 审核 link.
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"<td>PG01</td>.*?__doPostBack\(&#39;([^&]*)&#39;").Groups[1].Value);
		Assert.EndsWith("/Scheduling/PracticeGrading.aspx", b.Url.AbsolutePath);
		Assert.Contains("value=\"助课\"", b.Html);
		Assert.Contains("value=\"2031-06-30\"", b.Html);
		Assert.Contains("讲习题</textarea>", b.Html);
		// A practice never graded shows 未审核 selected.
		Assert.Contains("<option selected=\"selected\" value=\"未审核\">", b.Html);
		b.Post(new() { ["GradeDropDown"] = "良好", ["OpinionTextBox"] = "同意" }, "$cmdAdd");
		Assert.EndsWith("/Scheduling/PracticeGradingAudit.aspx", b.Url.AbsolutePath);
		// Once graded, PG01 leaves the unreviewed audit list the page returns to.
		Assert.DoesNotContain("PG01", b.Html);
		b.Get("Scheduling/PracticeGrading.aspx?xh=PG01");
		Assert.Contains("<option selected=\"selected\" value=\"良好\">", b.Html);
		Assert.Contains("同意</textarea>", b.Html);
		b.Post(new() { ["GradeDropDown"] = "未审核" }, "$cmdAdd");
		// Setting the grade back to 未审核 puts PG01 on the list again.
		Assert.Contains("PG01", b.Html);
		b.Get("Scheduling/PracticeGrading.aspx?xh=PG02");
		b.Post(new() { ["GradeDropDown"] = "不合格" }, "$cmdAdd");
		b.Get("Scheduling/PracticeGrading.aspx?xh=PG02");
		// Reloading shows that the update to PG02's existing row took effect.
		Assert.Contains("<option selected=\"selected\" value=\"不合格\">", b.Html);
	}

	[Fact]
	public void CourseSectionsAddsEditsAndDeletesPeriods()
	{
		// Finds the postback target whose id ends with the given id. Later calls pass
		// 'ctl03\\$cmdEdit' so that the regex fixes the grid row as well.
		string Target(Browser b, string id) => "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*" + id + ")&#39;").Groups[1].Value;
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/CourseSections.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/CourseSections.aspx");
		// The period count starts at 0, which holds only because tests inserting py_kcjc rows
		// delete them afterwards.
		Assert.Contains("课程节次共有：(0)条", b.Html);
		b.Post(new() { ["txtxh"] = "1" }, Target(b, "cmdNew"));
		// Without a name the add is refused with an alert.
		Assert.Contains("alert('名称不可为空!')", b.Html);
		b.Post(new() { ["txtmc"] = "1", ["txtxh"] = "1", ["txtsjbz"] = "1", ["txtbtime"] = "08:00", ["txtetime"] = "08:45" }, Target(b, "cmdNew"));
		b.Post(new() { ["txtmc"] = "2", ["txtxh"] = "2", ["txtsjbz"] = "1", ["txtbtime"] = "08:55", ["txtetime"] = "09:40" }, Target(b, "cmdNew"));
		Assert.Contains("课程节次共有：(2)条", b.Html);
		// The first cell is an id label, followed by name 2, order 2, sjbz 1, start and end.
		Assert.Matches(@"<td><span id=""[^""]*lblid"">\d+</span></td><td>2</td><td>2</td><td>1</td><td>08:55</td><td>09:40</td>", b.Html);
		Assert.Contains("return confirm(&#39;确定要删除该记录吗?&#39;)", b.Html);
		// ctl03 is the grid's second row, since data rows start at ctl02; the later delete of
		// ctl02 removing 08:45 bears this out.
		b.Post(new(), Target(b, "ctl03\\$cmdEdit"));
		// In edit mode the row's boxes carry the suffix 1 (txtmc1, txtetime1). Boxes that are not
		// sent keep their loaded values, as the order 2 and start 08:55 in the result show.
		b.Post(new() { ["txtmc1"] = "二", ["txtetime1"] = "09:45" }, Target(b, "cmdSave"));
		Assert.Matches(@"<td>二</td><td>2</td><td>1</td><td>08:55</td><td>09:45</td>", b.Html);
		b.Post(new(), Target(b, "ctl02\\$LinkButton1"));
		Assert.Contains("课程节次共有：(1)条", b.Html);
		Assert.DoesNotContain("08:45", b.Html);
	}

	[Fact]
	public void ProposalReportListListsReadingReportsByStatus()
	{
		// Gives S1W1 three students: WX01 and WX03 unreviewed, WX02 reviewed, and WX03 in grade
		// 2034.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1W1', N'文学院') insert into xj (xh, xm, yxsh, nj) values (N'WX01', N'读一', 'S1W1', '2033'), (N'WX02', N'读二', 'S1W1', '2033'), (N'WX03', N'读三', 'S1W1', '2034')
			insert into py_wxydbgjlb (xh, yjkt, status) values (N'WX01', N'课题一', '0'), (N'WX02', N'课题二', '1'), (N'WX03', N'课题三', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ProposalReportList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/ProposalReportList.aspx");
		b.Post(new() { ["drpyx"] = "S1W1" }, "cmdQuery.x");
		// The unreviewed view of S1W1 lists WX01 and WX03.
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>WX01</td><td>读一</td><td>文学院</td><td>课题一</td><td>未审</td><td><a", b.Html);
		Assert.Contains(">审核</a>", b.Html);
		Assert.Contains("(共:1人)", b.Post(new() { ["drpnj"] = "2034" }, "cmdQuery.x"));
		// This list bounds numbers with StartNoBox and txtexh. WX01–WX02 among the unreviewed
		// gives WX01 only, once the grade filter is cleared.
		Assert.Contains("(共:1人)", b.Post(new() { ["drpnj"] = "", ["StartNoBox"] = "WX01", ["txtexh"] = "WX02" }, "cmdQuery.x"));
		b.Post(new() { ["sh"] = "rdoys" }, "$rdoys");
		Assert.Contains("<td>WX02</td><td>读二</td><td>文学院</td><td>课题二</td><td>己审</td><td><a", b.Html);
		Assert.Contains(">修改</a>", b.Html);
		Assert.DoesNotContain(">审核</a>", b.Html);
	}

	[Fact]
	public void ProposalSupervisorListListsTheSupervisorsStudentsReadingReports()
	{
		Site.Sql("insert into jsbh_dsbh (jsbh, dsbh) select 'admin', 'DS9' where not exists (select * from jsbh_dsbh where jsbh = 'admin')");
		// WD01 and WD02 are DS9's students; WD03 belongs to DS7.
		Site.Sql(@"insert into xj (xh, xm, nj, dsbh) values (N'WD01', N'导读一', '2035', 'DS9'), (N'WD02', N'导读二', '2035', 'DS9'), (N'WD03', N'别读', '2035', 'DS7')
			insert into py_wxydbgjlb (xh, yjkt, status) values (N'WD01', N'甲题', '0'), (N'WD02', N'乙题', '1'), (N'WD03', N'丙题', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ProposalSupervisorList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/ProposalSupervisorList.aspx");
		// Grade 2035 covers all three, so only the supervisor filter keeps WD03 out.
		b.Post(new() { ["drpnj"] = "2035" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		// The department cell is &nbsp; because these students have no yxsh.
		Assert.Contains("<td>WD01</td><td>导读一</td><td>&nbsp;</td><td>甲题</td><td>未审</td><td><a", b.Html);
		b.Post(new() { ["sh"] = "rdoys" }, "$rdoys");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>WD02</td><td>导读二</td><td>&nbsp;</td><td>乙题</td><td>己审</td><td><a", b.Html);
		Assert.DoesNotContain("WD03", b.Html);
	}

	[Fact]
	public void ReportReviewPageReviewsAReadingReportFromTheList()
	{
		// The department and supervisor codes are resolved to 哲学院 and 孙导 on the review page.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1R1', N'哲学院') insert into xk_dsxx (dsbh, dsxm) values ('RD1', N'孙导')
			insert into xj (xh, xm, yxsh, dsbh, yjfx, nj) values (N'RR01', N'审读', 'S1R1', 'RD1', N'逻辑', '2036')
			insert into py_wxydbgjlb (xh, yjkt, wxydqk, wwwxydml, dsyj, status) values (N'RR01', N'悖论', N'读了十篇', N'目录甲', N'好', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ReportReviewPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/ProposalReportList.aspx");
		b.Post(new() { ["StartNoBox"] = "RR01" }, "cmdQuery.x");
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"<td>RR01</td>.*?__doPostBack\(&#39;([^&]*)&#39;").Groups[1].Value);
		// The 审核 link of an unreviewed row goes to ReportReviewPage with the student number and
		// n=0.
		Assert.Equal("/Scheduling/ReportReviewPage.aspx?xh=RR01&n=0", b.Url.PathAndQuery);
		foreach (var s in new[] { ">RR01</span>", ">审读</span>", ">哲学院</span>", ">孙导</span>", ">逻辑</span>", ">悖论</span>", "读了十篇</textarea>", "目录甲</textarea>" })
			Assert.Contains(s, b.Html);
		// An unreviewed report preselects ConclusionOption7.
		Assert.Matches("<input[^>]*ConclusionOption7[^>]*checked", b.Html);
		b.Post(new() { ["ReviewOpinionText"] = "通过了", ["jl"] = "ConclusionOption2" }, "$cmdAdd");
		// Saving returns to the list page.
		Assert.EndsWith("/Scheduling/ProposalReportList.aspx", b.Url.AbsolutePath);
		// n=1 reopens the reviewed report, showing the saved conclusion and opinion.
		b.Get("Scheduling/ReportReviewPage.aspx?xh=RR01&n=1");
		Assert.Matches("<input[^>]*ConclusionOption2[^>]*checked", b.Html);
		Assert.Contains("通过了</textarea>", b.Html);
		// Choosing ConclusionOption6 and saving puts the report back among the 未审 rows.
		b.Post(new() { ["jl"] = "ConclusionOption6" }, "$cmdAdd");
		b.Post(new() { ["StartNoBox"] = "RR01" }, "cmdQuery.x");
		Assert.Contains("<td>RR01</td><td>审读</td><td>哲学院</td><td>悖论</td><td>未审</td>", b.Html);
	}

	[Fact]
	public void ReportSecondReviewPageLetsTheSupervisorReviewFromTheList()
	{
		Site.Sql("insert into jsbh_dsbh (jsbh, dsbh) select 'admin', 'DS9' where not exists (select * from jsbh_dsbh where jsbh = 'admin')");
		// RS01 already has the reading-report grade 良好 in py_sjhjxshdxf.
		Site.Sql(@"insert into xj (xh, xm, dsbh, nj) values (N'RS01', N'导审', 'DS9', '2037') insert into py_wxydbgjlb (xh, yjkt, status) values (N'RS01', N'题目乙', '0')
			insert into py_sjhjxshdxf (xh, wxydbgcj) values (N'RS01', N'良好')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ReportSecondReviewPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/ProposalSupervisorList.aspx");
		b.Post(new() { ["drpnj"] = "2037" }, "cmdQuery.x");
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"<td>RS01</td>.*?__doPostBack\(&#39;([^&]*)&#39;").Groups[1].Value);
		// The supervisor list links to the second-review page with n=0, just as the department
		// list links to the first.
		Assert.Equal("/Scheduling/ReportSecondReviewPage.aspx?xh=RS01&n=0", b.Url.PathAndQuery);
		Assert.Contains(">题目乙</span>", b.Html);
		// For this student the page preselects ConclusionOption6.
		Assert.Matches("<input[^>]*ConclusionOption6[^>]*checked", b.Html);
		b.Post(new() { ["SupervisorOpinionText"] = "导师同意", ["jl"] = "ConclusionOption1" }, "$cmdAdd");
		Assert.EndsWith("/Scheduling/ProposalSupervisorList.aspx", b.Url.AbsolutePath);
		b.Get("Scheduling/ReportSecondReviewPage.aspx?xh=RS01&n=1");
		Assert.Matches("<input[^>]*ConclusionOption1[^>]*checked", b.Html);
		Assert.Contains("导师同意</textarea>", b.Html);
	}

	/// <summary>开题报告审核 lists of the supervisor's students (admin made supervisor DS9; another supervisor's student not listed): ProposalReviewPage/OpenReportPendingPage (专业学位, xsfl 20; the latter with 评阅意见) and OpenReportReviewPage (学术学位, xsfl 1x) pass proposals (sftg 1 → 2, opening the topic: py_ktbg, read back as EditdbxxInfo's start date), ProposalApprovalPage passes topics (xsfl 10/11, sftg 0 → 1); 通过 passes one, 全部通过 all (opening the topics when asked; OpenReportReviewPage's 全部通过 always), 退回 sends one back.</summary>
	[Theory]
	[InlineData("ProposalReviewPage", "S1KV", "20", "OpenAtOnceCheckBox", "ApproveAllButton", "1", "2", true)]
	[InlineData("OpenReportPendingPage", "S1KP", "20", "OpenTopicCheck", "ApproveAllButton", "1", "2", true)]
	[InlineData("OpenReportReviewPage", "S1KO", "11", "OpenTopicCheck", "ApproveAllButton", "1", "2", true)]
	[InlineData("ProposalApprovalPage", "S1KA", "10", "chkkt", "btnqbshtg", "0", "1", true)]
	public void ProposalListsPassAndSendBackTheSupervisorsStudents(string page, string k, string xsfl, string check, string all, string from, string to, bool opens)
	{
		// Parks every existing proposal at sftg '9' so that the counts see only these rows. The
		// insert makes the admin login supervisor DS9 unless it already is.
		Site.Sql("update xw_lwktbgsqb set sftg='9' insert into jsbh_dsbh (jsbh, dsbh) select 'admin', 'DS9' where not exists (select * from jsbh_dsbh where jsbh = 'admin')");
		foreach (var xh in new[] { k + "01", k + "02", k + "03", k + "09" })
		{
			// The student ending in 9 gets supervisor DS8 and must stay off every list.
			Site.Sql("insert into xj (xh, xm, xsfl, status, dsbh) values (@p0, @p1, @p2, '1', @p3)", xh, "开题" + xh, xsfl, xh.EndsWith("9") ? "DS8" : "DS9");
			// Every proposal gets the same long opinion, which one page shortens.
			Site.Sql("insert into xw_lwktbgsqb (xh, lwtm, sqrq, sftg, pyyj) values (@p0, @p1, '2034-03-01', @p2, N'选题有意义很好')", xh, "题目" + xh, from);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains($"<a href=\"Scheduling/{page}.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get($"Scheduling/{page}.aspx");
		Assert.Contains("(共有3人)", b.Html);
		Assert.Contains($"<td>{k}01</td><td>开题{k}01</td>", b.Html);
		Assert.Contains($"<td>题目{k}01</td>", b.Html);
		Assert.DoesNotContain($"{k}09", b.Html);
		// OpenReportPendingPage alone shows the opinion column, cut to its first five characters
		// plus '...'.
		if (page == "OpenReportPendingPage") Assert.Contains("<td>选题有意义...</td>", b.Html);
		// The escaped $ signs make the regex match the literal name of the first data row's
		// LinkButton1, which is 通过 for that student.
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton1").Value);
		Assert.Contains("(共有2人)", b.Html);
		// Ticking the box is itself a postback, and it answers with a warning that approval opens
		// the topic at once.
		Assert.Contains("审核通过后系统立即开题", b.Post(new() { [check] = "on" }, "$" + check));
		// 全部通过 passes the two remaining students while the box is ticked.
		b.Post(new(), "$" + all);
		Assert.Contains("(共有0人)", b.Html);
		// Switching drostatus to the passed status lists all three.
		b.Post(new() { ["drostatus"] = to }, "$drostatus");
		Assert.Contains("(共有3人)", b.Html);
		// The first row's LinkButton3 is 退回.
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton3").Value);
		Assert.Contains("(共有2人)", b.Html);
		b.Post(new() { ["drostatus"] = from }, "$drostatus");
		// Under the starting status only the first student is back, so the first row sent back was
		// that student.
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains($"<td>{k}01</td>", b.Html);
		// An opened topic shows on EditdbxxInfo as a ksrq input holding today's date.
		var started = $"value=\"{DateTime.Now:yyyy-MM-dd}\" name=\"ksrq\"";
		// The second student was passed by 全部通过 with the box ticked and so was opened today. The
		// first was passed before the box was ticked and then sent back, so it has no opening
		// date.
		foreach (var xh in new[] { k + "01", k + "02" })
			if (opens && xh == k + "02") Assert.Contains(started, b.Get($"Degree/EditdbxxInfo.aspx?xh={xh}&user=gly"));
			else Assert.DoesNotContain(started, b.Get($"Degree/EditdbxxInfo.aspx?xh={xh}&user=gly"));
		if (page != "ProposalReviewPage") return;
		// Only ProposalReviewPage reacts to this school code. The finally block restores the
		// default so later tests see the usual page.
		try
		{
			Site.Sql("update syspara set xxdm='10462'");	// that school reviews with 评阅意见
			b.Get("Scheduling/ProposalReviewPage.aspx");
			// ProposalReviewPage sends the browser on to OpenReportPendingPage, the list with the
			// opinion column.
			Assert.EndsWith("/Scheduling/OpenReportPendingPage.aspx", b.Url.AbsolutePath);
			Assert.Contains($"<td>{k}01</td><td>开题{k}01</td>", b.Html);
			Assert.Contains("<td>选题有意义...</td>", b.Html);
		}
		finally { Site.Sql("update syspara set xxdm='10000'"); }
	}

	[Theory]
	[InlineData("ProposalReviewPage", "S1KW", "20", "ApproveAllButton", "1")]
	[InlineData("OpenReportPendingPage", "S1KQ", "20", "ApproveAllButton", "1")]
	[InlineData("OpenReportReviewPage", "S1KR", "11", "ApproveAllButton", "1")]
	[InlineData("ProposalApprovalPage", "S1KB", "10", "btnqbshtg", "0")]
	public void ProposalListsPassAllPagesOfTheList(string page, string k, string xsfl, string all, string from)
	{
		// Six of DS9's students wait at the starting status.
		Site.Sql("update xw_lwktbgsqb set sftg='9' insert into jsbh_dsbh (jsbh, dsbh) select 'admin', 'DS9' where not exists (select * from jsbh_dsbh where jsbh = 'admin')");
		for (int i = 1; i <= 6; i++)
		{
			Site.Sql("insert into xj (xh, xm, xsfl, status, dsbh) values (@p0, @p1, @p2, '1', 'DS9')", k + "0" + i, "全过" + i, xsfl);
			Site.Sql("insert into xw_lwktbgsqb (xh, lwtm, sqrq, sftg) values (@p0, N'题目', '2034-03-01', @p1)", k + "0" + i, from);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("(共有6人)", b.Get($"Scheduling/{page}.aspx"));
		// A single 全部通过 leaves none waiting, so the button passes all six rows.
		Assert.Contains("(共有0人)", b.Post(new(), "$" + all));
	}

	// saving goes back to a list (xsbglist.aspx, ...): the redirect is followed, its answer not required
	static void PostToList(Browser b, Dictionary<string, string> fields, string click)
	{
		// Only xUnit's assertion exceptions are swallowed, and other errors still fail the test.
		// Callers check b.Url afterwards to confirm the list page was reached.
		try { b.Post(fields, click); } catch (Xunit.Sdk.XunitException) { }
	}

	[Fact]
	public void ReportReviewPage2GradesAStudentsAcademicReport()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1B1', N'经济院') insert into xj (xh, xm, yxsh) values (N'S1RB01', N'报告生', 'S1B1')
			insert into py_zxsbgdjb (xh, sj, dd, cjry, bgtm, bgnr, zdjsyj, status) values (N'S1RB01', '2031-05-06', N'二楼', N'课题组', N'报告题', N'报告内容', N'导师好', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/ReportReviewPage2.aspx?xh=S1RB01");
		// Number and name share one label, separated by a space.
		Assert.Contains(">S1RB01 报告生</span>", b.Html);
		Assert.Contains(">经济院</span>", b.Html);
		Assert.Contains(">2031-05-06</span>", b.Html);
		Assert.Contains("导师好</textarea>", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"未审核\">", b.Html);
		// Linkbutton2 answers with a script that opens the print page for this student.
		Assert.Contains("window.open('ReportStatusPrint.aspx?xh=S1RB01')", b.Post(new(), "$Linkbutton2"));
		PostToList(b, new() { ["ResultDropDown"] = "良好", ["DeptOpinionBox"] = "院系同意" }, "$cmdAdd");
		// Saving the department's grade lands on xsbglist.aspx.
		Assert.EndsWith("/Scheduling/xsbglist.aspx", b.Url.AbsolutePath);
		b.Get("Scheduling/ReportReviewPage2.aspx?xh=S1RB01");
		Assert.Contains("<option selected=\"selected\" value=\"良好\">", b.Html);
		Assert.Contains("院系同意</textarea>", b.Html);
	}

	[Fact]
	public void ReportReviewDsPageGradesAStudentsAcademicReportWithTheSupervisorsOpinion()
	{
		// S1RD01 already has the grade 及格, which the page preselects.
		Site.Sql(@"insert into xj (xh, xm) values (N'S1RD01', N'导审生') insert into py_sjhjxshdxf (xh, xsbgcj) values (N'S1RD01', N'及格')
			insert into py_zxsbgdjb (xh, sj, dd, bgtm, bgnr, status) values (N'S1RD01', '2031-06-07', N'三楼', N'导审题', N'内容', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/ReportReviewDsPage.aspx?xh=S1RD01");
		Assert.Contains(">导审题</span>", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"及格\">", b.Html);
		// The supervisor and department opinions are saved together with the grade.
		PostToList(b, new() { ["ResultDropDown"] = "优秀", ["LeaderOpinionBox"] = "导师同意", ["DeptOpinionBox"] = "院系也同意" }, "$cmdAdd");
		// This page returns to xsbglist_dssh.aspx instead of xsbglist.aspx.
		Assert.EndsWith("/Scheduling/xsbglist_dssh.aspx", b.Url.AbsolutePath);
		b.Get("Scheduling/ReportReviewDsPage.aspx?xh=S1RD01");
		Assert.Contains("<option selected=\"selected\" value=\"优秀\">", b.Html);
		Assert.Contains("导师同意</textarea>", b.Html);
		Assert.Contains("院系也同意</textarea>", b.Html);
	}

	[Fact]
	public void InternshipReviewPageGradesAStudentsSocialPractice()
	{
		// The student has two practices, sjlb '10' and '20'. The fields checked below are those of
		// the '10' row.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1I1', N'社科院') insert into xj (xh, xm, yxsh) values (N'S1IR01', N'实践生', 'S1I1')
			insert into py_sjhjdjb (xh, sjlb, sjxs, sjzxs, sjqzsj, sjjzsj, sjnr, grsjxj, zdjsyj, status) values (N'S1IR01', '10', N'调研', '80', '2031-07-01', '2031-08-31', N'农村调研', N'收获大', N'导师认可', '0'), (N'S1IR01', '20', N'助课', '', '', '', N'教学', '', '', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/InternshipReviewPage.aspx?xh=S1IR01");
		Assert.Contains(">S1IR01 实践生</span>", b.Html);
		Assert.Contains(">社科院</span>", b.Html);
		Assert.Contains("value=\"调研\"", b.Html);
		Assert.Contains("value=\"2031-08-31\"", b.Html);
		Assert.Contains("农村调研</textarea>", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"未审核\">", b.Html);
		// Linkbutton2 opens sjhdkhPrint.aspx for the student.
		Assert.Contains("window.open('sjhdkhPrint.aspx?xh=S1IR01", b.Post(new(), "$Linkbutton2"));
		PostToList(b, new() { ["practiceGradeDrop"] = "良好", ["reviewOpinionBox"] = "院系认可" }, "$cmdAdd");
		Assert.EndsWith("/Scheduling/shsjshlist.aspx", b.Url.AbsolutePath);
		b.Get("Scheduling/InternshipReviewPage.aspx?xh=S1IR01");
		Assert.Contains("<option selected=\"selected\" value=\"良好\">", b.Html);
		Assert.Contains("院系认可</textarea>", b.Html);
		// Regrading sends only the grade, and reloading shows the new value replaced the earlier
		// one.
		PostToList(b, new() { ["practiceGradeDrop"] = "不合格" }, "$cmdAdd");
		Assert.Contains("<option selected=\"selected\" value=\"不合格\">", b.Get("Scheduling/InternshipReviewPage.aspx?xh=S1IR01"));
	}

	[Fact]
	public void EnglishExemptionAuditExemptsStudentsAndTakesItBack()
	{
		// Four students of grade 2041 differ in xsfl and zydm; only S1EX03 is expected to stay off
		// the list.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1E1', N'外语院')
			insert into xj (xh, xm, xsfl, zydm, nj, yxsh) values (N'S1EX01', N'免修一', '11', '0501', '2041', 'S1E1'), (N'S1EX02', N'免修二', '31', '0502', '2041', 'S1E1'), (N'S1EX03', N'不免修', '10', '0812', '2041', 'S1E1'), (N'S1EX04', N'免修四', '10', '082', '2041', 'S1E1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/EnglishExemptionAudit.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/EnglishExemptionAudit.aspx");
		b.Post(new() { ["GradeDropDown"] = "2041" }, "btnSearch.x");
		// Grade 2041 lists S1EX01, S1EX02 and S1EX04: three.
		Assert.Contains("记录数共有：(3)条", b.Html);
		Assert.Contains(">S1EX01</span></td><td>免修一</td><td>外语院</td>", b.Html);
		Assert.DoesNotContain("S1EX03", b.Html);
		// Singleline lets .*? cross line breaks between S1EX01's number and its own LinkButton1,
		// the exempt link.
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"S1EX01</span>.*?__doPostBack\(&#39;([^&]*LinkButton1)&#39;", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value);
		Assert.Contains("记录数共有：(2)条", b.Html);
		// The rdotg radio shows the exempted students.
		b.Post(new() { ["tg"] = "rdotg" }, "$rdotg");
		Assert.Contains("记录数共有：(1)条", b.Html);
		Assert.Contains(">S1EX01</span>", b.Html);
		// LinkButton2 takes the exemption back, emptying the exempted view.
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton2)&#39;").Groups[1].Value);
		Assert.Contains("记录数共有：(0)条", b.Html);
	}

	[Fact]
	public void OpenClassListPageListsTheTermsProfessionalDegreeClassesAndDeletesOne()
	{
		// Only S1LC1 and S1LC2 are tied, through py_kc_xslb, to a student type of xsfl '20'. S1LC3
		// has no such tie, and 他院班 belongs to S1L2.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1L1', N'文学院'), ('S1L2', N'史学院') insert into dm_xslb (xslbm, xslb, xsfl) values ('S1L', N'专业学位', '20')
			insert into py_kc_xslb (kcbh, xslb) values ('S1LC1', 'S1L'), ('S1LC2', 'S1L') insert into py_rkjs (jsbh, jsxm) values ('S1LT', N'孙老师') insert into py_jsjbxx (jslbh, dz) values ('S1LR', N'二教202')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, jsbh, kkfs, xkrs, sksj) select min(termCode), N'写作1班', 'S1LC1', N'写作', 'S1L1', 2, 32, 'S1LT', 'S1LR', '1', 30, N'周二' from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kkfs, xkrs) select min(termCode), N'小班', 'S1LC2', N'评论', 'S1L1', '0', 3 from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) select min(termCode), N'学术课', 'S1LC3', N'学术', 'S1L1' from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) select min(termCode), N'他院班', 'S1LC1', N'写作', 'S1L2' from py_tabterm");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/OpenClassListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/OpenClassListPage.aspx");
		var term = System.Text.RegularExpressions.Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">2026-2027学年第一学期").Groups[1].Value;
		b.Post(new() { ["TermDropDown"] = term, ["drpyx"] = "S1L1" }, "btnSearch.x");
		// S1L1 lists 写作1班 and 小班: two.
		Assert.Contains("(共:2条记录)", b.Html);
		Assert.Contains("<td>S1LC1</td><td>写作</td><td>写作1班</td><td>2.0</td><td>32</td><td>孙老师</td><td>二教202</td><td>周二</td><td>网上选课</td><td>30</td>", b.Html);
		Assert.DoesNotContain("S1LC3", b.Html);
		Assert.Contains("该课程的学生选课记录将同时被删除", b.Html);
		// LinkButton2 opens the editor for that class's id, and cmdAdd below opens it with no id
		// for a new class.
		Assert.Matches(@"window.open\('xsms_pk_fxlsedit.aspx\?id=\d+'\)", b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton2)&#39;").Groups[1].Value));
		Assert.Contains("window.open('xsms_pk_fxlsedit.aspx')", b.Post(new(), "$cmdAdd"));
		// LimitCheckBox narrows the two to 小班, the class with kkfs '0' and xkrs 3.
		b.Post(new() { ["LimitCheckBox"] = "on" }, "$LimitCheckBox");
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("<td>人工安排</td>", b.Html);
		// Deleting 小班 empties the narrowed list.
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton1)&#39;").Groups[1].Value);
		Assert.Contains("(共:0条记录)", b.Html);
		// Unticking the box brings back the one remaining class, 写作1班.
		b.Post(new() { ["LimitCheckBox"] = "" }, "btnSearch.x");
		Assert.Contains("(共:1条记录)", b.Html);
	}

	[Fact]
	public void CourseScheduleListListsTheTermsClassesOfADepartmentAndDeletesOne()
	{
		// 解剖1班 has no room code, and 小班 has kkfs '0' with xkrs 2.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1M1', N'医学院') insert into py_rkjs (jsbh, jsxm) values ('S1MT', N'周老师')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, kkfs, xkrs, sksj) select min(termCode), N'解剖1班', 'S1MC1', N'解剖', 'S1M1', 3, 48, 'S1MT', '1', 40, N'周三' from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kkfs, xkrs) select min(termCode), N'小班', 'S1MC2', N'病理', 'S1M1', '0', 2 from py_tabterm");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/CourseScheduleList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/CourseScheduleList.aspx");
		var term = System.Text.RegularExpressions.Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">2026-2027学年第一学期").Groups[1].Value;
		b.Post(new() { ["TermDropDown"] = term, ["drpyx"] = "S1M1" }, "btnSearch.x");
		Assert.Contains("(共:2条记录)", b.Html);
		// The room cell is &nbsp; because 解剖1班 has no jsbh.
		Assert.Contains("<td>S1MC1</td><td>解剖</td><td>解剖1班</td><td>3.0</td><td>48</td><td>周老师</td><td>&nbsp;</td><td>周三</td><td>网上选课</td><td>40</td>", b.Html);
		// LinkButton2 opens xsms_pkedit.aspx for the class, where the professional list opened
		// xsms_pk_fxlsedit.aspx.
		Assert.Matches(@"window.open\('xsms_pkedit.aspx\?id=\d+'\)", b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton2)&#39;").Groups[1].Value));
		// LowEnrollmentCheckBox leaves only 小班.
		b.Post(new() { ["LowEnrollmentCheckBox"] = "on" }, "$LowEnrollmentCheckBox");
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("return confirm(&#39;该课程的学生选课记录将同时被删除", b.Html);
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton1)&#39;").Groups[1].Value);
		Assert.Contains("(共:0条记录)", b.Html);
		// After deleting 小班, unticking shows 解剖1班 alone.
		Assert.Contains("(共:1条记录)", b.Post(new() { ["LowEnrollmentCheckBox"] = "" }, "btnSearch.x"));
	}

	[Fact]
	public void ComputerExamScoreEntryRecordsWhoPassedAndTheirCertificates()
	{
		// Only S1CJ01 and S1CJ02 have course s00046 in their plans.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1C1', N'计算机院')
			insert into xj (xh, xm, yxsh, nj) values (N'S1CJ01', N'机考一', 'S1C1', '2042'), (N'S1CJ02', N'机考二', 'S1C1', '2042'), (N'S1CJ03', N'未修', 'S1C1', '2042')
			insert into py_pyjh (xh, kcbh) values (N'S1CJ01', 's00046'), (N'S1CJ02', 's00046')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ComputerExamScoreEntryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/ComputerExamScoreEntryPage.aspx");
		b.Post(new() { ["drpyx"] = "S1C1", ["drpnj"] = "2042" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		// The cell after the department is &nbsp; because these students have no major.
		Assert.Contains("<td>计算机院</td><td>&nbsp;</td><td>S1CJ01</td><td>机考一</td>", b.Html);
		Assert.DoesNotContain("S1CJ03", b.Html);
		// Collects every row's drosftg dropdown name in page order, so rows[0] is S1CJ01's.
		var rows = System.Text.RegularExpressions.Regex.Matches(b.Html, "name=\"([^\"]*drosftg)\"").Select(m => m.Groups[1].Value).ToList();
		// 通过 without a certificate name is refused with a prompt naming the student.
		b.Post(new() { [rows[0]] = "1" }, "$Linkbutton2");
		Assert.Contains("机考一 通过,请输入证书名称", b.Html);
		// The certificate box shares the row's name prefix, so it is found by swapping the suffix.
		b.Post(new() { [rows[0]] = "1", [rows[0].Replace("drosftg", "txtZSMC")] = "二级证书" }, "$Linkbutton2");
		Assert.Contains("保存成功", b.Html);
		Assert.Contains("value=\"二级证书\"", b.Html);
		// S1CJ01 now shows 通过 while S1CJ02 keeps 未通过.
		Assert.Matches("<option selected=\"selected\" value=\"1\">通过</option>[\\s\\S]*<option selected=\"selected\" value=\"0\">未通过</option>", b.Html);
	}

	static void SelectionData(string k)	// a student (k + "X01") of 数科院 who chose two classes of the current term, one of a 学位课 (k + "K1"), and the major's minimum credits
	{
		// @p0 is the prefix k, joined in SQL so that one call yields distinct codes. Both classes
		// belong to the term whose currentxq is '1', and the py_pyjh row with xklx '1' makes K1
		// the student's degree course.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values (@p0 + '1', N'数科院') insert into py_kc (kcbh, kcmc) values (@p0 + 'K1', N'数学分析'), (@p0 + 'K2', N'英语写作')
			insert into xj (xh, xm, zydm, xsfl, nj, yxsh) values (@p0 + 'X01', N'选课生', @p0 + 'Z', '10', '2043', @p0 + '1')
			insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf) values (@p0 + 'Z', '10', '2043', @p0 + '1', 20, 30)
			insert into py_pyjh (xh, kcbh, xklx) values (@p0 + 'X01', @p0 + 'K1', '1')
			insert into py_kkbj (termcode, bjmc, kcbh, yx, kcxf, kczxs, jsbh) select termCode, N'分析1班', @p0 + 'K1', @p0 + '1', 3, 48, @p0 + 'R' from py_tabterm where currentxq = '1'
			insert into py_kkbj (termcode, bjmc, kcbh, yx, kcxf) select termCode, N'写作1班', @p0 + 'K2', @p0 + '1', 2 from py_tabterm where currentxq = '1'
			insert into py_kkbj_xkjg (xh, bjid, lb) select @p0 + 'X01', id, '0' from py_kkbj where kcbh in (@p0 + 'K1', @p0 + 'K2')", k);
	}

	[Fact]
	public void CourseSelectionQueryListsAStudentsClassesWithCreditsAndDeletesOne()
	{
		SelectionData("S1Q");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/CourseSelectionQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/CourseSelectionQuery.aspx");
		b.Post(new() { ["txtxh"] = "S1QX01" }, "btnSearch.x");
		Assert.Contains(">选课生</span>", b.Html);
		Assert.Contains("(共:2门)", b.Html);
		// K1 gives 3 credits as a degree course and K2 gives 2 as a non-degree one, so the total
		// is 5.0.
		Assert.Contains("总学分:5.0 学位课:1门,3.0学分 非学位课:1门,2.0学分", b.Html);
		// The minimums are read from py_pyfa_m for the student's major, type, grade and
		// department.
		Assert.Contains("本专业最低要求(学位分:20.0 总学分:30.0)", b.Html);
		// The 是 cell marks 分析1班 as a degree course.
		Assert.Matches("<td>分析1班</td><td>数学分析</td><td>数科院</td><td>S1QK1</td>.*<td>3.0</td><td>48</td><td>是</td><td>S1QX01</td>", b.Html);
		Assert.Contains("return confirm(&#39;确定要删除该记录吗?&#39;)", b.Html);
		// Deleting 写作1班 leaves only K1's 3.0 credits.
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"写作1班.*?__doPostBack\(&#39;([^&]*LinkButton1)&#39;").Groups[1].Value);
		Assert.Contains("(共:1门)", b.Html);
		Assert.Contains("总学分:3.0", b.Html);
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton2)&#39;").Groups[1].Value);
		Assert.EndsWith("/Scheduling/CourseSelectionEdit.aspx", b.Url.AbsolutePath);
		// LinkButton2 carries the student, course and class id to the edit page.
		Assert.Contains("xh=S1QX01&kcbh=S1QK1&bjid=", b.Url.Query);
		b.Get("Scheduling/CourseSelectionQuery.aspx");
		// An unknown number gives a message and an empty list.
		Assert.Contains("没有该学生的信息,请输入正确的学生编号!", b.Post(new() { ["txtxh"] = "S1QX99" }, "btnSearch.x"));
		Assert.Contains("(共:0门)", b.Html);
	}

	[Fact]
	public void CourseSelectionEditMovesAStudentToAnotherClassUnlessItsRoomIsTaken()
	{
		SelectionData("S1H");
		// 分析2班 has no room. 分析3班 and 同室课 share room S1HR, and both meet at the same date and
		// period.
		Site.Sql(@"insert into py_kkbj (termcode, bjmc, kcbh, kcxf) select termCode, N'分析2班', 'S1HK1', 3 from py_tabterm where currentxq = '1'
			insert into py_kkbj (termcode, bjmc, kcbh, kcxf, jsbh) select termCode, N'分析3班', 'S1HK1', 3, 'S1HR' from py_tabterm where currentxq = '1'
			insert into py_kkbj (termcode, bjmc, kcbh, jsbh) select termCode, N'同室课', 'S1HK9', 'S1HR' from py_tabterm where currentxq = '1'
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select id, '2043-03-01', 1, N'第一节' from py_kkbj where bjmc in (N'分析3班', N'同室课') and kcbh like 'S1H%'");
		var b = new Browser();
		b.Login("admin", "admin123");
		// The URL's bjid is 0, yet the page still lists the student's current class of the course.
		b.Get("Scheduling/CourseSelectionEdit.aspx?xh=S1HX01&kcbh=S1HK1&bjid=0");
		Assert.Contains("(共:1门)", b.Html);
		Assert.Contains("<td>分析1班</td>", b.Html);
		Assert.Contains("return confirm(&#39;确定更换学生的班级吗？&#39;)", b.Html);
		// Finds a class's option value by its visible name in dropbj.
		string Option(string bj) => System.Text.RegularExpressions.Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">" + bj + "</option>").Groups[1].Value;
		b.Post(new() { ["dropbj"] = Option("分析3班") }, "ImageButton1.x");
		// The message names the clashing date and period, and the student stays in 分析1班.
		Assert.Contains("2043年03月01日 第一节教室冲突!", b.Html);
		Assert.Contains("<td>分析1班</td>", b.Html);
		// 分析2班 has no room, so the move goes through.
		b.Post(new() { ["dropbj"] = Option("分析2班") }, "ImageButton1.x");
		Assert.Contains("<td>分析2班</td>", b.Html);
		Assert.Contains("(共:1门)", b.Html);
	}

	/// <summary>培养方案 lists (DualDegreePlanPage 硕博连读 xsfl 12, DoctoralPlanPage 学历博士 11 of doctoral majors, EquivalentDegreePlanPage 同等学力硕士 30, EquivalentDoctoratePlans 同等学力博士 31): a valid year creates the department's missing plans from its majors and lists them; credits are saved; 课程设置 goes to pyfa_editkc.aspx.</summary>
	[Theory]
	[InlineData("DualDegreePlanPage", "S1FA")]
	[InlineData("DoctoralPlanPage", "S1FB")]
	[InlineData("EquivalentDegreePlanPage", "S1FC")]
	[InlineData("EquivalentDoctoratePlans", "S1FD")]
	public void PlanPagesCreateTheDepartmentsPlansOfAYearAndSaveTheirCredits(string page, string k)
	{
		// Three majors are inserted, but only 1 and 2 are tied to department k in py_xs_zy; major
		// 9 must not appear.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values (@p0, N'方案院')
			insert into py_zy (zydm, mc, jwzydm, xwxf, zxf, sfbszy) values (@p0 + '1', N'方案一', '070101', 18, 32, '1'), (@p0 + '2', N'方案二', '070102', 16, 30, '1'), (@p0 + '9', N'他院专业', '', 0, 0, '1')
			insert into py_xs_zy (xslb, xsbh, zydm) values ('0', @p0, @p0 + '1'), ('0', @p0, @p0 + '2')", k);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains($"<a href=\"Scheduling/{page}.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get($"Scheduling/{page}.aspx");
		Assert.Contains("alert('年度不可为空!')", b.Post(new() { ["drpyx"] = k, ["YearTextBox"] = "" }, "btnSearch.x"));
		// A year with a letter in it is refused as invalid.
		Assert.Contains("alert('请输入合法年度!')", b.Post(new() { ["YearTextBox"] = "20a4" }, "btnSearch.x"));
		b.Post(new() { ["drpyx"] = k, ["YearTextBox"] = "2044" }, "btnSearch.x");
		// Year 2044 creates plans for the department's two majors and lists them.
		Assert.Contains("(共:2条记录)", b.Html);
		Assert.Contains($"<td>{k}1</td><td>方案一</td><td>070101</td>", b.Html);
		// The new plan takes the major's degree credits, 18, shown as 18.0.
		Assert.Contains("value=\"18.0\"", b.Html);
		var xwxf = System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"([^\"]*xwxf)\"").Groups[1].Value;
		// The zgxf box shares the row's name prefix with xwxf. Linkbutton3 saves every row's
		// credits.
		b.Post(new() { [xwxf] = "20", [xwxf.Replace("xwxf", "zgxf")] = "40" }, "$Linkbutton3");
		Assert.Contains("保存成功", b.Html);
		Assert.Contains("value=\"20.0\"", b.Html);
		Assert.Contains("value=\"40.0\"", b.Html);
		// Querying the same year again still counts two, so the existing plans are reused.
		Assert.Contains("(共:2条记录)", b.Post(new() { ["drpyx"] = k, ["YearTextBox"] = "2044" }, "btnSearch.x"));
		// LinkButton2 goes to pyfa_editkc.aspx for the first major.
		PostToList(b, new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton2)&#39;").Groups[1].Value);
		Assert.EndsWith("/Scheduling/pyfa_editkc.aspx", b.Url.AbsolutePath);
		Assert.Contains($"zydm={k}1", b.Url.Query);
	}

	[Theory]
	[InlineData("DualDegreePlanPage", "S1FE")]
	[InlineData("DoctoralPlanPage", "S1FF")]
	[InlineData("EquivalentDegreePlanPage", "S1FG")]
	[InlineData("EquivalentDoctoratePlans", "S1FH")]
	public void PlanPagesSaveTheCreditsOfTheListedYearWhateverTheYearBoxHolds(string page, string k)
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values (@p0, N'年度院')
			insert into py_zy (zydm, mc, jwzydm, xwxf, zxf, sfbszy) values (@p0 + '1', N'年度一', '070103', 18, 32, '1')
			insert into py_xs_zy (xslb, xsbh, zydm) values ('0', @p0, @p0 + '1')", k);
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get($"Scheduling/{page}.aspx");
		b.Post(new() { ["drpyx"] = k, ["YearTextBox"] = "2044" }, "btnSearch.x");
		Assert.Contains("(共:1条记录)", b.Html);
		var xwxf = System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"([^\"]*xwxf)\"").Groups[1].Value;
		// The year box is changed to 2045 before saving. The listed 2044 plan still receives the
		// 20 credits, and its box then reads 20.0.
		b.Post(new() { ["YearTextBox"] = "2045", [xwxf] = "20" }, "$Linkbutton3");
		Assert.Contains("value=\"20.0\"", b.Html);
	}

	[Fact]
	public void DegreeEnglishCardAssignPageAssignsCardNumbersOneByOneOrAllAndTakesThemBack()
	{
		// S1YE01 and S1YE02 sign up for S1YK; S1YE03 signs up for another session and must stay
		// off its list.
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc) values ('S1YK', N'英语考期') insert into py_zy (zydm, mc) values ('S1YZ', N'英语专业')
			insert into xj (xh, xm, nj) values (N'S1YE01', N'英考一', '2045'), (N'S1YE02', N'英考二', '2045'), (N'S1YE03', N'别期', '2045')
			insert into yytk_bxcj (kqbh, xh, xm, zydm, sfzh) values ('S1YK', N'S1YE01', N'英考一', 'S1YZ', '1'), ('S1YK', N'S1YE02', N'英考二', 'S1YZ', '2'), ('S1YJ', N'S1YE03', N'别期', 'S1YZ', '3')");
		// Finds the postback target with the given id that follows a row's text; Singleline lets
		// the search cross line breaks.
		string Target(Browser b, string row, string id) => "$" + System.Text.RegularExpressions.Regex.Match(b.Html, row + @".*?__doPostBack\(&#39;([^&]*" + id + ")&#39;", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/DegreeEnglishCardAssignPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/DegreeEnglishCardAssignPage.aspx");
		b.Post(new() { ["dlistxq"] = "S1YK" }, "Image2.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>S1YE01</td><td>英考一</td><td>&nbsp;</td><td>英语专业</td><td>2045</td>", b.Html);
		// The card box offers 103150001 as the number to assign.
		Assert.Contains("value=\"103150001\"", b.Html);
		// Assigning S1YE01 with the offered number removes that student from the unassigned list.
		b.Post(new(), Target(b, "S1YE01", "LinkButton1"));
		Assert.Contains("(共:1人)", b.Html);
		b.Post(new() { ["CardNumberText"] = "103150001" }, Target(b, "S1YE02", "LinkButton1"));
		// Giving S1YE02 the number S1YE01 already holds is refused as a duplicate.
		Assert.Contains("学号分配重复，请核对后重新分配", b.Html);
		b.Get("Scheduling/DegreeEnglishCardAssignPage.aspx");
		// After a reload the offered number moves on to 103150002.
		Assert.Contains("value=\"103150002\"", b.Post(new() { ["dlistxq"] = "S1YK" }, "Image2.x"));
		// AutoAssignButton is posted by its bare name, and it assigns the rest.
		b.Post(new(), "AutoAssignButton");
		Assert.Contains("(共:0人)", b.Html);
		b.Post(new() { ["fp"] = "rdoyp" }, "$rdoyp");
		// The assigned view shows each student's card number.
		Assert.Contains("<td>S1YE01</td><td>英考一</td><td>103150001</td>", b.Html);
		Assert.Contains("<td>S1YE02</td><td>英考二</td><td>103150002</td>", b.Html);
		// Taking cards back with no row ticked is refused with an alert.
		Assert.Contains("alert('请选择学生!')", b.Post(new(), "DeleteCardButton"));
		var chk = System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"([^\"]*chkSel)\"").Groups[1].Value;
		// Ticking the first box takes back S1YE01's card only.
		b.Post(new() { [chk] = "on" }, "DeleteCardButton");
		Assert.Contains("(共:1人)", b.Html);
		Assert.DoesNotContain("S1YE01", b.Html);
	}

	[Fact]
	public void DegreeEnglishCardAssignPageDeletesTheListedStudentsOneOrTicked()
	{
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc) values ('S1QK', N'删除考期')
			insert into xj (xh, xm, nj) values (N'S1QE01', N'删一', '2045'), (N'S1QE02', N'删二', '2045'), (N'S1QE03', N'删三', '2045')
			insert into yytk_bxcj (kqbh, xh, xm, sfzh) values ('S1QK', N'S1QE01', N'删一', '1'), ('S1QK', N'S1QE02', N'删二', '2'), ('S1QK', N'S1QE03', N'删三', '3')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/DegreeEnglishCardAssignPage.aspx");
		Assert.Contains("(共:3人)", b.Post(new() { ["dlistxq"] = "S1QK" }, "Image2.x"));
		// Linkbutton2 on S1QE01's row deletes that student from the session.
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"S1QE01.*?__doPostBack\(&#39;([^&]*Linkbutton2)&#39;", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value);
		Assert.Contains("(共:2人)", b.Html);
		Assert.DoesNotContain("S1QE01", b.Html);
		// Deleting by the first tick box and the image button btnDelXs removes one more.
		b.Post(new() { [System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"([^\"]*chkSel)\"").Groups[1].Value] = "on" }, "btnDelXs.x");
		Assert.Contains("(共:1人)", b.Html);
	}

	[Fact]
	public void DegreeEnglishCardAssignPageTakesBackTheCardsOfTheChosenSessionOnly()
	{
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc) values ('S1PK', N'本期'), ('S1PJ', N'前期') insert into py_jsjbxx (jslbh, dz) values ('S1PR', N'九教901')
			insert into xj (xh, xm, nj) values (N'S1PE01', N'两期', '2045')
			insert into yytk_bxcj (kqbh, zkzh, xh, xm, sfzh) values ('S1PK', '103156001', N'S1PE01', N'两期', '1'), ('S1PJ', '103156901', N'S1PE01', N'两期', '1')
			insert into py_xwyykcap (kqbh, xh, zkzh, jsbh, kch) values ('S1PK', N'S1PE01', '103156001', 'S1PR', '01'), ('S1PJ', N'S1PE01', '103156901', 'S1PR', '09')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/DegreeEnglishCardAssignPage.aspx");
		b.Post(new() { ["dlistxq"] = "S1PK" }, "Image2.x");
		b.Post(new() { ["fp"] = "rdoyp" }, "$rdoyp");
		b.Post(new() { [System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"([^\"]*chkSel)\"").Groups[1].Value] = "on" }, "DeleteCardButton");
		// Taking back the S1PK card empties that session's assigned view.
		Assert.Contains("(共:0人)", b.Html);
		// The S1PJ card is untouched.
		Assert.Contains("<td>S1PE01</td><td>两期</td><td>103156901</td>", b.Post(new() { ["dlistxq"] = "S1PJ" }, "Image2.x"));
		b.Get("Scheduling/DegreeEnglishRegistrationPage.aspx");
		// The S1PJ room seat also survives, with its room and seat number, on the registration
		// page.
		Assert.Contains("<td>103156901</td><td>前期</td><td>九教901</td><td>09</td>", b.Post(new() { ["dlistxq"] = "S1PJ", ["StudentIdBox"] = "S1PE01" }, "BtnCancel.x"));
	}

	[Fact]
	public void ExamRoomAssignmentListsASessionsRoomsAndPrintsTheLabelsOfTheTickedOnes()
	{
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc, ksrq, kssj) values ('S1XK', N'英语考期X', '2045-06-01', '09:00') insert into dm_xq (dm, dmmc) values ('S1X', N'东校区'), ('S1W', N'西校区')
			insert into py_jsjbxx (jslbh, dz, xqdm) values ('S1XR1', N'三教301', 'S1X'), ('S1XR2', N'三教302', 'S1X'), ('S1XR3', N'西楼', 'S1W') insert into dm_jkry (xm) values (N'监考甲')
			insert into py_xwyykcap (kqbh, xh, zkzh, jsbh, kch, zkls) select 'S1XK', N'S1XA01', '103159001', 'S1XR1', '01', id from dm_jkry where xm = N'监考甲'
			insert into py_xwyykcap (kqbh, xh, zkzh, jsbh, kch) values ('S1XK', N'S1XA02', '103159002', 'S1XR1', '01'), ('S1XK', N'S1XA03', '103159003', 'S1XR2', '02'), ('S1XK', N'S1XA04', '103159004', 'S1XR3', '03')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ExamRoomAssignmentPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/ExamRoomAssignmentPage.aspx");
		b.Post(new() { ["dlistxq"] = "S1XK", ["CampusFilter"] = "S1X" }, "BtnCancel.x");
		Assert.Contains("记录数共有：(2)条", b.Html);
		// The S1XR1 row shows two candidates, their two card numbers and the invigilator.
		Assert.Matches("<td>S1XR1</td><td>.*</td><td>英语考期X</td><td>东校区</td><td>01</td><td>三教301</td><td>2</td><td>103159001</td><td>103159002</td><td>监考甲</td>", b.Html);
		Assert.DoesNotContain("S1XR3", b.Html);
		// Printing with nothing ticked is refused.
		Assert.Contains("alert('请选择要打印的项!')", b.Post(new(), "$linkPrint"));
		var chk = System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"([^\"]*chkSel)\"").Groups[1].Value;
		Assert.Contains("window.open('ExamRoomPrintPage.aspx?xq=S1XK')", b.Post(new() { [chk] = "on" }, "$linkPrint"));
		b.Get("Scheduling/ExamRoomPrintPage.aspx?xq=S1XK");
		// The label sheet receives campus, room address, seat number and the two card numbers.
		foreach (var c in new[] { "(1,5,0,'东校区')", "(5,6,0,'三教301')", "(11,6,0,'01')", "(5,8,0,'103159001')", "(9,8,0,'103159002')" })
			Assert.Contains("cWeb.SetCellString" + c, b.Html);
		Assert.Contains("cWeb.PrintPreview(0,0);", b.Html);
	}

	[Fact]
	public void ExamRoomAssignmentCountsTheCandidatesOfTheChosenSession()
	{
		// The room has one candidate in S1EK and two in S1EJ.
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc) values ('S1EK', N'计数考期'), ('S1EJ', N'他期') insert into dm_xq (dm, dmmc) values ('S1E', N'计数校区') insert into py_jsjbxx (jslbh, dz, xqdm) values ('S1ER1', N'计数楼', 'S1E')
			insert into py_xwyykcap (kqbh, xh, zkzh, jsbh, kch) values ('S1EK', N'S1EA01', '103154001', 'S1ER1', '04'), ('S1EJ', N'S1EA02', '103154901', 'S1ER1', '08'), ('S1EJ', N'S1EA03', '103154902', 'S1ER1', '08')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/ExamRoomAssignmentPage.aspx");
		b.Post(new() { ["dlistxq"] = "S1EK", ["CampusFilter"] = "S1E" }, "BtnCancel.x");
		// The count column reads 1, so only the chosen session is counted.
		Assert.Matches("<td>S1ER1</td><td>.*</td><td>计数考期</td><td>计数校区</td><td>04</td><td>计数楼</td><td>1</td>", b.Html);
	}

	[Fact]
	public void InvigilatorAssignmentPicksInvigilatorsForARoomSavesExportsAndClearsThem()
	{
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc) values ('S1VK', N'监考考期') insert into dm_xq (dm, dmmc) values ('S1V', N'南校区') insert into py_jsjbxx (jslbh, dz, xqdm) values ('S1VR1', N'四教401', 'S1V')
			insert into py_xwyykcap (kqbh, xh, zkzh, jsbh, kch) values ('S1VK', N'S1VA01', '103158001', 'S1VR1', '07') insert into dm_xndw (dm, dmmc) values ('S1VD', N'外语学院')
			insert into dm_jkry (xndm, xm) values ('S1VD', N'监考乙'), ('S1VD', N'监考丙')");
		// Same row-then-id finder as in the card assignment test.
		string Target(Browser b, string row, string id) => "$" + System.Text.RegularExpressions.Regex.Match(b.Html, row + @".*?__doPostBack\(&#39;([^&]*" + id + ")&#39;", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/InvigilatorAssignmentPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/InvigilatorAssignmentPage.aspx");
		b.Post(new() { ["dlistxq"] = "S1VK", ["campusList"] = "S1V" }, "BtnCancel.x");
		Assert.Contains("共有：(1)个考场", b.Html);
		Assert.Contains("<td>S1VR1</td><td>监考考期</td><td>南校区</td><td>07</td><td>四教401</td><td>1</td><td>103158001</td>", b.Html);
		// LinkButton2 picks the room for which invigilators are chosen.
		b.Post(new(), Target(b, "S1VR1", "LinkButton2"));
		// Linkbutton4 searches invigilators by department name text.
		b.Post(new() { ["invigilatorSearchBox"] = "外语" }, "$Linkbutton4");
		b.Post(new(), Target(b, "监考乙", "LinkButton6"));
		// Picking 监考乙 fills the jkls1 box; the two regex branches accept the attributes in either
		// order.
		Assert.Matches("<input[^>]*jkls1[^>]*value=\"监考乙\"|<input[^>]*value=\"监考乙\"[^>]*jkls1", b.Html);
		b.Post(new(), Target(b, "S1VR1", "LinkButton3"));
		// After the room row's LinkButton3, 监考乙 is no longer shown as a plain cell.
		Assert.DoesNotContain("<td>监考乙</td>", b.Html);
		b.Post(new(), Target(b, "监考丙", "LinkButton6"));
		Assert.Contains("保存成功!", b.Post(new(), "$btnSave"));
		b.Post(new() { ["dlistxq"] = "S1VK", ["campusList"] = "S1V" }, "BtnCancel.x");
		// Re-querying shows both saved invigilators, 监考乙 before 监考丙.
		Assert.Matches("value=\"监考乙\"[\\s\\S]*value=\"监考丙\"", b.Html);
		// Export answers with a path under /out/ to jsapb.dbf.
		Assert.Matches("/out/\\w+/jsapb.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		Assert.Contains("return confirm(&#39;确定取消吗?&#39;)", b.Html);
		// LinkButton1 cancels the room's invigilators after a confirm that only a browser would
		// show.
		Assert.Contains("取消成功!", b.Post(new(), Target(b, "S1VR1", "LinkButton1")));
		Assert.DoesNotContain("value=\"监考乙\"", b.Post(new() { ["dlistxq"] = "S1VK", ["campusList"] = "S1V" }, "BtnCancel.x"));
	}

	[Fact]
	public void InvigilatorAssignmentFindsInvigilatorsOfEveryDepartmentTheSearchBegins()
	{
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc) values ('S1IK', N'前缀考期') insert into dm_xq (dm, dmmc) values ('S1I', N'前缀校区') insert into py_jsjbxx (jslbh, dz, xqdm) values ('S1IR1', N'前缀楼', 'S1I')
			insert into py_xwyykcap (kqbh, xh, zkzh, jsbh, kch) values ('S1IK', N'S1IA01', '103153001', 'S1IR1', '06') insert into dm_xndw (dm, dmmc) values ('S1ID1', N'S1前缀一院'), ('S1ID2', N'S1前缀二院')
			insert into dm_jkry (xndm, xm) values ('S1ID1', N'前缀甲'), ('S1ID2', N'前缀乙')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/InvigilatorAssignmentPage.aspx");
		b.Post(new() { ["dlistxq"] = "S1IK", ["campusList"] = "S1I" }, "BtnCancel.x");
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"S1IR1.*?__doPostBack\(&#39;([^&]*LinkButton2)&#39;", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value);
		// The search text begins both department names, and both of their invigilators are listed.
		b.Post(new() { ["invigilatorSearchBox"] = "S1前缀" }, "$Linkbutton4");
		Assert.Contains("前缀甲", b.Html);
		Assert.Contains("前缀乙", b.Html);
	}

	[Fact]
	public void EnglishExamSignUpRegistersAStudentOnceAndCancels()
	{
		// The sign-up window runs from 2000 to 2099, so any test day falls inside it.
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc, ksbkrq, jsbkrq) values ('S1GK', N'报名考期', '2000-01-01', '2099-12-31') insert into dm_xq (dm, dmmc) values ('S1G', N'北校区')
			insert into py_zy (zydm, mc) values ('S1GZ', N'报名专业') insert into py_xs_zy (xslb, xsbh, zydm) values ('0', 'S1G1', 'S1GZ')
			insert into xj (xh, xm, xsfl, zydm, sfzh) values (N'S1GS01', N'报名生', '11', 'S1GZ', '110101200001010011')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/EnglishExamSignUpPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/EnglishExamSignUpPage.aspx");
		// An unknown student number is answered with a message.
		Assert.Contains("此学号不存在！", b.Post(new() { ["StudentNoBox"] = "S1GS99" }, "$StudentNoBox"));
		b.Post(new() { ["StudentNoBox"] = "S1GS01" }, "$StudentNoBox");
		Assert.Contains("value=\"报名生\"", b.Html);
		Assert.Contains("value=\"110101200001010011\"", b.Html);
		// The major is preselected from the student's zydm.
		Assert.Contains("<option selected=\"selected\" value=\"S1GZ\">报名专业</option>", b.Html);
		// A sign-up without a campus is refused.
		Assert.Contains("请选择校区", b.Post(new() { ["ExamList"] = "S1GK", ["CampusList"] = "" }, "Button1"));
		b.Post(new() { ["ExamList"] = "S1GK", ["CampusList"] = "S1G" }, "Button1");
		Assert.Contains("报名成功！", b.Html);
		// After success the page closes its window by script.
		Assert.Contains("window.close();", b.Html);
		// A second sign-up for the same session is refused.
		Assert.Contains("此学生已报过名！", b.Post(new() { ["ExamList"] = "S1GK", ["CampusList"] = "S1G" }, "Button1"));
		b.Post(new(), "btnDel");
		Assert.Contains("取消成功！", b.Html);
		// Cancelling removes the sign-up, and the student shows as not registered.
		Assert.Contains("未报名!", b.Html);
		Assert.Contains("报名成功！", b.Post(new() { ["ExamList"] = "S1GK", ["CampusList"] = "S1G" }, "Button1"));
	}

	[Fact]
	public void EnglishExamSignUpQueryListsASessionsCandidatesExportsAndDeletesOne()
	{
		// Two candidates sign up for S1UK, one of them with a card. S1UB01 also signs up for S1UJ.
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc) values ('S1UK', N'查询考期'), ('S1UJ', N'别的考期') insert into dm_xq (dm, dmmc) values ('S1U', N'中校区') insert into py_xs (xsbh, xsmc) values ('S1U1', N'文院')
			insert into xj (xh, xm, xb, nj, yxsh, sfzh) values (N'S1UB01', N'查询一', N'男', '2046', 'S1U1', '1101'), (N'S1UB02', N'查询二', N'女', '2046', 'S1U1', '1102')
			insert into yytk_bxcj (kqbh, zkzh, xh, xm, ksdd) values ('S1UK', '103157001', N'S1UB01', N'查询一', 'S1U'), ('S1UK', null, N'S1UB02', N'查询二', 'S1U'), ('S1UJ', null, N'S1UB01', N'查询一', 'S1U')
			insert into py_xwyykcap (kqbh, xh, zkzh) values ('S1UK', N'S1UB01', '103157001')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/EnglishExamSignUpQueryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/EnglishExamSignUpQueryPage.aspx");
		b.Post(new() { ["dlistxq"] = "S1UK", ["CampusFilterList"] = "S1U" }, "BtnCancel.x");
		Assert.Contains("记录数共有：(2)条", b.Html);
		// The card number and the campus name are joined into the row.
		Assert.Contains("<td>S1UB01</td><td>查询一</td><td>男</td><td>2046</td><td>文院</td><td>&nbsp;</td><td>1101</td><td>103157001</td><td>查询考期</td><td>中校区</td>", b.Html);
		Assert.Contains("记录数共有：(1)条", b.Post(new() { ["StudentNoFilter"] = "S1UB02" }, "BtnCancel.x"));
		// PhotoCheckButton lists the same two candidates under its own count label.
		Assert.Contains("(共:2人)", b.Post(new() { ["StudentNoFilter"] = "" }, "PhotoCheckButton"));
		// Export answers with a path under /out/ to 学位英语.dbf.
		Assert.Matches("/out/\\w+/学位英语.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		// cmdAdd opens the sign-up page.
		Assert.Contains("window.open('EnglishExamSignUpPage.aspx')", b.Post(new(), "$cmdAdd"));
		Assert.Contains("return confirm(&#39;确定要删除该记录吗?&#39;)", b.Html);
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"S1UB01</td>.*?__doPostBack\(&#39;([^&]*LinkButton1)&#39;", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value);
		Assert.Contains("记录数共有：(1)条", b.Html);
		Assert.DoesNotContain("S1UB01", b.Html);
		// S1UB01's S1UJ sign-up is still there, so the delete touched one session only.
		b.Post(new() { ["dlistxq"] = "S1UJ" }, "BtnCancel.x");
		Assert.Contains("记录数共有：(1)条", b.Html);
	}

	[Fact]
	public void DegreeEnglishCardListPageListsCardsByRangePrintsExportsAndDeletes()
	{
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc) values ('S1ZK', N'准考考期') insert into py_xs (xsbh, xsmc) values ('S1Z1', N'理院')
			insert into xj (xh, xm, xb, nj, yxsh, sfzh) values (N'S1ZB01', N'准考一', N'男', '2047', 'S1Z1', '2201'), (N'S1ZB02', N'准考二', N'女', '2047', 'S1Z1', '2202'), (N'S1ZB03', N'准考三', N'女', '2047', 'S1Z1', '2203')
			insert into yytk_bxcj (kqbh, zkzh, xh, xm) values ('S1ZK', '103156001', N'S1ZB01', N'准考一'), ('S1ZK', '103156002', N'S1ZB02', N'准考二'), ('S1ZK', '103156003', N'S1ZB03', N'准考三')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/DegreeEnglishCardListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/DegreeEnglishCardListPage.aspx");
		b.Post(new() { ["ExamSessionList"] = "S1ZK", ["CollegeList"] = "S1Z1" }, "BtnCancel.x");
		Assert.Contains("记录数共有：(3)条", b.Html);
		Assert.Matches("<td>S1ZB01</td><td>.*</td><td>准考一</td><td>男</td><td>2047</td><td>理院</td><td>&nbsp;</td><td>2201</td><td>103156001</td>", b.Html);
		// StartCardText and EndCardText bound the card numbers inclusively, so 103156002–103156003
		// keeps two rows.
		Assert.Contains("记录数共有：(2)条", b.Post(new() { ["StartCardText"] = "103156002", ["EndCardText"] = "103156003" }, "BtnCancel.x"));
		Assert.DoesNotContain("S1ZB01", b.Html);
		// Printing with nothing ticked is refused.
		Assert.Contains("alert('请选择学生!')", b.Post(new(), "$linkPrint"));
		var chk = System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"([^\"]*chkSel)\"").Groups[1].Value;
		// With a row ticked, the print page opens for the session.
		Assert.Contains("window.open('applyPrint_zkz.aspx?xq=S1ZK')", b.Post(new() { [chk] = "on" }, "$linkPrint"));
		Assert.Matches("/out/\\w+/学位英语.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		Assert.Contains("return confirm(&#39;确定要删除该记录吗?&#39;)", b.Html);
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"S1ZB02</td>.*?__doPostBack\(&#39;([^&]*LinkButton1)&#39;", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value);
		Assert.Contains("记录数共有：(1)条", b.Html);
		Assert.DoesNotContain("S1ZB02", b.Html);
	}

	[Fact]
	public void DegreeEnglishRegistrationPageListsCandidatesWithTheirRoomsPrintsExportsAndDeletes()
	{
		// Only S1RG01 has a room seat.
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc) values ('S1RK', N'考场考期') insert into py_xs (xsbh, xsmc) values ('S1J1', N'工院') insert into py_jsjbxx (jslbh, dz) values ('S1RR1', N'五教501')
			insert into xj (xh, xm, xb, nj, yxsh, sfzh) values (N'S1RG01', N'考场一', N'男', '2048', 'S1J1', '3301'), (N'S1RG02', N'考场二', N'女', '2048', 'S1J1', '3302')
			insert into yytk_bxcj (kqbh, zkzh, xh, xm) values ('S1RK', '103155001', N'S1RG01', N'考场一'), ('S1RK', '103155002', N'S1RG02', N'考场二')
			insert into py_xwyykcap (kqbh, xh, zkzh, jsbh, kch) values ('S1RK', N'S1RG01', '103155001', 'S1RR1', '05')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/DegreeEnglishRegistrationPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/DegreeEnglishRegistrationPage.aspx");
		b.Post(new() { ["dlistxq"] = "S1RK", ["FacultyList"] = "S1J1" }, "BtnCancel.x");
		Assert.Contains("记录数共有：(2)条", b.Html);
		// The session name, room address and seat number come from the seat row.
		Assert.Contains("<td>S1RG01</td><td>考场一</td><td>男</td><td>2048</td><td>工院</td><td>&nbsp;</td><td>3301</td><td>103155001</td><td>考场考期</td><td>五教501</td><td>05</td>", b.Html);
		// S1RG02 is listed without a seat.
		Assert.Contains("记录数共有：(1)条", b.Post(new() { ["StudentIdBox"] = "S1RG02" }, "BtnCancel.x"));
		Assert.Contains("window.open('../DegreeEnglish/applyPrint_zmb.aspx')", b.Post(new(), "$linkPrint"));
		Assert.Matches("/out/\\w+/bkxxjg.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		// Deleting the only listed row, S1RG02, empties the filtered list.
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton1)&#39;").Groups[1].Value);
		Assert.Contains("记录数共有：(0)条", b.Html);
		// Clearing the filter shows the remaining S1RG01.
		Assert.Contains("记录数共有：(1)条", b.Post(new() { ["StudentIdBox"] = "" }, "BtnCancel.x"));
	}

	[Fact]
	public void DegreeEnglishRegistrationPageShowsTheRoomOfTheChosenSession()
	{
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc) values ('S1HK', N'两场本期'), ('S1HJ', N'两场前期') insert into py_jsjbxx (jslbh, dz) values ('S1HR1', N'甲楼'), ('S1HR2', N'乙楼')
			insert into xj (xh, xm) values (N'S1HG01', N'两场')
			insert into yytk_bxcj (kqbh, zkzh, xh, xm) values ('S1HK', '103152001', N'S1HG01', N'两场'), ('S1HJ', '103152901', N'S1HG01', N'两场')
			insert into py_xwyykcap (kqbh, xh, zkzh, jsbh, kch) values ('S1HK', N'S1HG01', '103152001', 'S1HR1', '02'), ('S1HJ', N'S1HG01', '103152901', 'S1HR2', '12')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/DegreeEnglishRegistrationPage.aspx");
		// The student holds seats in two sessions in different rooms. Choosing S1HK shows that
		// session's room and seat only.
		Assert.Contains("<td>103152001</td><td>两场本期</td><td>甲楼</td><td>02</td>", b.Post(new() { ["dlistxq"] = "S1HK", ["StudentIdBox"] = "S1HG01" }, "BtnCancel.x"));
	}

	[Fact]
	public void ClassroomAllocationSeatsTheTickedCandidatesRoomByRoomAndRemovesSeatings()
	{
		// Room S1AR1 seats 2 and S1AR2 seats 30. Three candidates sign up for campus S1A.
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc) values ('S1AK', N'编排考期') insert into dm_xq (dm, dmmc) values ('S1A', N'编排校区') insert into dm_jxl (dm, dmmc, xqdm) values ('S1AL', N'一号楼', 'S1A')
			insert into py_jsjbxx (jslbh, dz, xqdm, jxldm, ksrl) values ('S1AR1', N'六教601', 'S1A', 'S1AL', 2), ('S1AR2', N'六教602', 'S1A', 'S1AL', 30)
			insert into yytk_bxcj (kqbh, zkzh, xh, xm, ksdd) values ('S1AK', '102860001', N'S1AC01', N'编排一', 'S1A'), ('S1AK', '102860002', N'S1AC02', N'编排二', 'S1A'), ('S1AK', '102860003', N'S1AC03', N'编排三', 'S1A')");
		// Joins the names of all fields whose id follows a '$'. The [$] keeps 'chkSel' from
		// matching the room boxes named JSchkSel.
		string Names(Browser b, string id) => string.Join(",", System.Text.RegularExpressions.Regex.Matches(b.Html, "name=\"([^\"]*[$]" + id + ")\"").Select(m => m.Groups[1].Value));
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ClassroomAllocationPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/ClassroomAllocationPage.aspx");
		// Choosing the campus is its own postback before the list is queried.
		b.Post(new() { ["dlistxq"] = "S1AK", ["CampusList"] = "S1A" }, "$CampusList");
		b.Post(new() { ["dlistxq"] = "S1AK" }, "Image2.x");
		Assert.Contains("(共:3人)", b.Html);
		Assert.Contains("(共:2教室)", b.Html);
		// The S1AR1 row shows its capacity 2 and 0 seated.
		Assert.Contains("<td>S1AR1</td><td>&nbsp;</td><td>编排校区</td><td>一号楼</td><td>六教601</td><td>2</td><td>0</td>", b.Html);
		Assert.Contains("alert('请选择学生!')", b.Post(new(), "AutoArrangeButton"));
		// Ticks every candidate box and every room box.
		var f = Names(b, "chkSel").Split(',').Concat(Names(b, "JSchkSel").Split(',')).ToDictionary(n => n, n => "on");
		// Ticking candidates but no room is refused.
		Assert.Contains("alert('请选择教室!')", b.Post(Names(b, "chkSel").Split(',').ToDictionary(n => n, n => "on"), "AutoArrangeButton"));
		b.Post(f, "AutoArrangeButton");
		Assert.Contains("(共:0人)", b.Html);
		b.Post(new() { ["ap"] = "rdoyp" }, "$rdoyp");
		Assert.Contains("(共:3人)", b.Html);
		// Rooms fill in order up to their capacity. The first two candidates take S1AR1, numbered
		// 1 in the last cell.
		Assert.Contains("<td>S1AC01</td><td>编排一</td><td>102860001</td><td>S1AR1</td><td>1</td>", b.Html);
		Assert.Contains("<td>S1AC02</td><td>编排二</td><td>102860002</td><td>S1AR1</td><td>1</td>", b.Html);
		// The third overflows to S1AR2, numbered 2.
		Assert.Contains("<td>S1AC03</td><td>编排三</td><td>102860003</td><td>S1AR2</td><td>2</td>", b.Html);
		// The third tick box belongs to S1AC03, whose seating is removed.
		b.Post(new() { [Names(b, "chkSel").Split(',')[2]] = "on" }, "RemoveSeatingButton");
		Assert.Contains("(共:2人)", b.Html);
		Assert.DoesNotContain("S1AC03", b.Html);
	}

	[Fact]
	public void ClassroomAllocationDeletesTheTickedCandidates()
	{
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc) values ('S1LK', N'删编考期') insert into dm_xq (dm, dmmc) values ('S1L', N'删编校区')
			insert into yytk_bxcj (kqbh, zkzh, xh, xm, ksdd) values ('S1LK', '102869001', N'S1LC01', N'删编一', 'S1L'), ('S1LK', '102869002', N'S1LC02', N'删编二', 'S1L')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/ClassroomAllocationPage.aspx");
		b.Post(new() { ["dlistxq"] = "S1LK", ["CampusList"] = "S1L" }, "$CampusList");
		Assert.Contains("(共:2人)", b.Post(new() { ["dlistxq"] = "S1LK" }, "Image2.x"));
		// btnDelXs deletes the ticked candidate, the first row.
		b.Post(new() { [System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"([^\"]*chkSel)\"").Groups[1].Value] = "on" }, "btnDelXs.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.DoesNotContain("S1LC01", b.Html);
	}

	[Fact]
	public void CourseSchedulePageListsADepartmentsClassesOfATermAndPrintsThem()
	{
		// 药化1班 has kkfs '0' and no teacher.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1N1', N'药学院') insert into py_rkjs (jsbh, jsxm) values ('S1NT', N'吴老师')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, kkfs, xkrs, sksj) select min(termCode), N'药理1班', 'S1NC1', N'药理', 'S1N1', 2, 32, 'S1NT', '1', 25, N'周四' from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kkfs) select min(termCode), N'药化1班', 'S1NC2', N'药化', 'S1N1', '0' from py_tabterm");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/CourseSchedulePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/CourseSchedulePage.aspx");
		var term = System.Text.RegularExpressions.Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">2026-2027学年第一学期").Groups[1].Value;
		b.Post(new() { ["TermDropDown"] = term, ["drpyx"] = "S1N1" }, "btnSearch.x");
		Assert.Contains("(共:2条记录)", b.Html);
		// The room cell is &nbsp; because 药理1班 has no room.
		Assert.Contains("<td>S1NC1</td><td>药理</td><td>药理1班</td><td>2.0</td><td>32</td><td>吴老师</td><td>&nbsp;</td><td>周四</td><td>网上选课</td><td>25</td>", b.Html);
		Assert.Contains("(共:1条记录)", b.Post(new() { ["CourseCodeBox"] = "S1NC2" }, "btnSearch.x"));
		Assert.Contains("<td>人工安排</td>", b.Html);
		// Linkbutton2 answers with the report URL.
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=pkqkReport", b.Post(new(), "$Linkbutton2"));
		// The report prints the list as filtered last, which holds 药化1班.
		Assert.Contains("药化1班", b.Get("NsoftReport/doPrint.aspx?reportID=pkqkReport"));
	}

	[Fact]
	public void CourseSchedulePageExportsTheListedClasses()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1X1', N'导出院') insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) select min(termCode), N'导出班', 'S1XC1', N'导出课', 'S1X1' from py_tabterm");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/CourseSchedulePage.aspx");
		var term = System.Text.RegularExpressions.Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">2026-2027学年第一学期").Groups[1].Value;
		Assert.Contains("(共:1条记录)", b.Post(new() { ["TermDropDown"] = term, ["drpyx"] = "S1X1", ["CourseCodeBox"] = "" }, "btnSearch.x"));
		// The export's CSV is named after the department.
		Assert.Matches("window.open\\('[^']*导出院.csv", b.Post(new(), "$lnkToExcel"));
	}

	[Fact]
	public void ClassScheduleListPageListsManualAndCentralizedClassesPrintsAndDeletes()
	{
		// S1TC1 and S1TC2 are tied to a student type of xsfl '20', and S1TC3 is not. 集中班 has
		// sfjzpk '1'.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1T1', N'排课院') insert into dm_xslb (xslbm, xslb, xsfl) values ('S1T', N'专业学位T', '20') insert into py_kc_xslb (kcbh, xslb) values ('S1TC1', 'S1T'), ('S1TC2', 'S1T')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kkfs, xkrs) select min(termCode), N'分散班', 'S1TC1', N'分散课', 'S1T1', 2, '1', 12 from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kkfs, sfjzpk) select min(termCode), N'集中班', 'S1TC2', N'集中课', 'S1T1', 1, '0', '1' from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) select min(termCode), N'学术班', 'S1TC3', N'学术课', 'S1T1' from py_tabterm");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/ClassScheduleListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/ClassScheduleListPage.aspx");
		var term = System.Text.RegularExpressions.Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">2026-2027学年第一学期").Groups[1].Value;
		b.Post(new() { ["TermDropDown"] = term, ["drpyx"] = "S1T1" }, "btnSearch.x");
		Assert.Contains("(共:1条记录)", b.Html);
		// The default view lists 分散班 only. Its teacher, room and time cells are empty, and kkfs
		// '1' shows as 网上选课.
		Assert.Contains("<td>S1TC1</td><td>分散课</td><td>分散班</td><td>2.0</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>网上选课</td><td>12</td>", b.Html);
		// Linkbutton6 opens the selection-limit page for the class id.
		Assert.Matches(@"window.open\('xkxzsz.aspx\?bjid=\d+'\)", b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*Linkbutton6)&#39;").Groups[1].Value));
		// The RadioCentralized view lists 集中班 instead.
		b.Post(new() { ["pk"] = "RadioCentralized" }, "$RadioCentralized");
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("<td>S1TC2</td><td>集中课</td><td>集中班</td>", b.Html);
		// Printing in this view uses fxlspkqkReport.
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=fxlspkqkReport", b.Post(new(), "$Linkbutton2"));
		Assert.Contains("集中班", b.Get("NsoftReport/doPrint.aspx?reportID=fxlspkqkReport"));
		b.Get("Scheduling/ClassScheduleListPage.aspx");
		b.Post(new() { ["TermDropDown"] = term, ["drpyx"] = "S1T1", ["pk"] = "RadioCentralized" }, "btnSearch.x");
		// The page is reloaded and queried again in the centralized view before deleting.
		Assert.Contains("该课程的学生选课记录将同时被删除", b.Html);
		b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton1)&#39;").Groups[1].Value);
		Assert.Contains("(共:0条记录)", b.Html);
		// Linkbutton5 goes to jzsk_pkedit_fxls.aspx.
		PostToList(b, new(), "$Linkbutton5");
		Assert.EndsWith("/Scheduling/jzsk_pkedit_fxls.aspx", b.Url.AbsolutePath);
	}

	[Fact]
	public void CourseScheduleSettingSetsACoursesTeacherSessionsStartAndRoom()
	{
		// S1SK2 has pybj '2'. ZS1SK has pybj '1', but its code begins with Z.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1S1', N'课程院') insert into py_rkjs (jsbh, jsxm, yxsh) values ('S1ST1', N'郑老师', 'S1S1') insert into py_jsjbxx (jslbh, dz, yxsh) values ('S1SR1', N'七教701', 'S1S1')
			insert into py_kc (kcbh, kcmc, yxsh, pybj) values ('S1SK1', N'课甲', 'S1S1', '1'), ('S1SK2', N'停用课', 'S1S1', '2'), ('ZS1SK', N'Z课', 'S1S1', '1')");
		// Finds a field's full name by its id after a '$'.
		string Field(Browser b, string id) => System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"([^\"]*[$]" + id + ")\"").Groups[1].Value;
		string Target(Browser b, string id) => "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*" + id + ")&#39;").Groups[1].Value;
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/CourseScheduleSetting.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/CourseScheduleSetting.aspx");
		b.Post(new() { ["drpyx"] = "S1S1" }, "Image2.x");
		Assert.Contains(">S1SK1</span></td><td>课甲</td>", b.Html);
		Assert.DoesNotContain("S1SK2", b.Html);
		// Both S1SK2 and ZS1SK are left off the department's course list.
		Assert.DoesNotContain("ZS1SK", b.Html);
		b.Post(new(), Target(b, "cmdEdit"));
		// Edit mode offers the department's teachers and rooms as options.
		Assert.Contains("<option value=\"S1ST1\">郑老师</option>", b.Html);
		Assert.Contains("<option value=\"S1SR1\">七教701</option>", b.Html);
		// A session count written as 三 is refused with an alert.
		Assert.Contains("alert(", b.Post(new() { [Field(b, "txtcs")] = "三", [Field(b, "txtjs")] = "2" }, Target(b, "cmdSave")));
		b.Post(new() { [Field(b, "drpjsbh")] = "S1ST1", [Field(b, "txtcs")] = "3", [Field(b, "txtjs")] = "2", [Field(b, "txtksrq")] = "2049-03-01", [Field(b, "drpskjsbh")] = "S1SR1" }, Target(b, "cmdSave"));
		// The saved row shows teacher, count 3, 2, start date and room in display spans.
		Assert.Matches(">S1SK1</span></td><td>课甲</td><td><span[^>]*>郑老师</span></td><td>3</td><td>2</td><td><span[^>]*>2049-03-01</span></td><td><span[^>]*>七教701</span></td>", b.Html);
		b.Post(new(), Target(b, "cmdEdit"));
		Assert.Contains("<option selected=\"selected\" value=\"S1ST1\">郑老师</option>", b.Html);
		Assert.Contains("value=\"2049-03-01\"", b.Html);
		// Cancel returns the row to display mode.
		Assert.Contains(">郑老师</span>", b.Post(new(), Target(b, "cmdCancel")));
	}

	[Fact]
	public void MajorCoursePlanPageChecksGroupsAndCreditsAndSavesThePlanWithACatalogueCourse()
	{
		// The minimums are degree 4 and total 6. K1 and K2 are degree courses of 2 credits each;
		// K3 and K4 are 1-credit electives in group 1, choose 1. K5 is only in the catalogue.
		Site.Sql(@"insert into xk_sbxwzy (xwzydm, xwzymc) values ('S1MZ', N'工程管理') insert into xj (xh, xm, xsfl, nj, zydm) values (N'S1MP01', N'计划生', '20', '2049', 'S1MZ')
			insert into py_pyfa_m (zydm, xsfl, nd, xwxf, zxf) values ('S1MZ', '20', '2049', 4, 6)
			insert into py_kc (kcbh, kcmc, kcxf, kczxs, pybj, kkjj) values ('S1MK1', N'学位课甲', 2, 32, '1', '1'), ('S1MK2', N'学位课乙', 2, 32, '1', '1'), ('S1MK3', N'选修丙', 1, 16, '1', '1'), ('S1MK4', N'选修丁', 1, 16, '1', '1'), ('S1MK5', N'库中课', 2, 32, '1', '0')
			insert into py_pyfa (zydm, xsfl, nd, kcbh, xwk, kcxf, kcxs, kksj, zu, zunum1, zunum2, sm) values ('S1MZ', '20', '2049', 'S1MK1', '1', 2, 32, '1', '', 0, 0, ''), ('S1MZ', '20', '2049', 'S1MK2', '1', 2, 32, '9', '', 0, 0, ''),
				('S1MZ', '20', '2049', 'S1MK3', '0', 1, 16, '2', '1', 1, 0, ''), ('S1MZ', '20', '2049', 'S1MK4', '0', 1, 16, '2', '1', 1, 0, '')");
		// Finds the chkSel box of the row whose fifth following cell holds the course code.
		string Box(Browser b, string row) => System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"([^\"]*[$]chkSel)\"[^>]*/></td>(<td>[^<]*</td>){4}<td>" + row + "</td>").Groups[1].Value;
		string Target(Browser b, string row, string id) => "$" + System.Text.RegularExpressions.Regex.Match(b.Html, row + @"</td>.*?__doPostBack\(&#39;([^&]*" + id + ")&#39;", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/MajorCoursePlanPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/MajorCoursePlanPage.aspx");
		b.Post(new() { ["GradeDropDown"] = "2049" }, "$GradeDropDown");
		b.Post(new() { ["MajorDropDown"] = "S1MZ" }, "cmdQuery.x");
		// Degree courses give 2 + 2 = 4.0 credits and electives give 1 + 1 = 2.0.
		Assert.Contains("当前学位课:2门,4.0学分 非学位课:2门,2.0学分", b.Html);
		Assert.Contains("本专业最低要求(学位分:4.0 总学分:6.0)", b.Html);
		Assert.Contains("<td>第1组，选1门</td><td>1</td><td>1</td><td>0</td><td>S1MK3</td><td>选修丙</td><td>非学位课</td><td>1.0</td><td>16</td>", b.Html);
		// Saving with no elective ticked breaks group 1's rule.
		Assert.Contains("第1组，选1门,你选择了0门", b.Post(new(), "$cmdAdd"));
		// With K3 ticked the total is 4 + 1 = 5, below the minimum of 6.
		Assert.Contains("总学分5.0分小于本专业最低要求总学分6.0分", b.Post(new() { [Box(b, "S1MK3")] = "on" }, "$cmdAdd"));
		b.Post(new(), "$choosekc");
		// An empty txtYXSH searches the catalogue by course code alone.
		b.Post(new() { ["txtYXSH"] = "", ["txtSeachkc"] = "S1MK5" }, "$cmdSeachEmp");
		Assert.Contains("<td>S1MK5</td><td>库中课</td><td>2.0</td><td>32</td><td>春季</td>", b.Html);
		// Adding K5 from the catalogue enters it as a non-degree course; the K3 tick is resent.
		b.Post(new() { [Box(b, "S1MK3")] = "on" }, Target(b, "S1MK5", "LinkButton2"));
		Assert.Contains("<td>S1MK5</td><td>库中课</td><td>非学位课</td>", b.Html);
		// With K3 ticked, 4 + 1 + 2 = 7 reaches 6, so saving succeeds.
		b.Post(new() { [Box(b, "S1MK3")] = "on" }, "$cmdAdd");
		Assert.Contains("保存成功!", b.Html);
		b.Get("Scheduling/MajorCoursePlanPage.aspx");
		b.Post(new() { ["GradeDropDown"] = "2049" }, "$GradeDropDown");
		b.Post(new() { ["MajorDropDown"] = "S1MZ" }, "cmdQuery.x");
		// On reload K3 is checked and K4 is not.
		Assert.Matches("checked=\"checked\" /></td><td>第1组，选1门</td><td>1</td><td>1</td><td>0</td><td>S1MK3</td>", b.Html);
		Assert.Matches("chkSel\" /></td><td>第1组，选1门</td><td>1</td><td>1</td><td>0</td><td>S1MK4</td>", b.Html);
		Assert.Contains("return confirm(&#39;确定要删除该记录吗?&#39;)", b.Html);
		// Deleting the K5 row removes it from the plan.
		b.Post(new(), Target(b, "S1MK5", "LinkButton1"));
		Assert.DoesNotContain("S1MK5", b.Html);
	}

	[Fact]
	public void MajorCoursePlanPageListsThePlanOfTheNewlyChosenYear()
	{
		// Only S1MA's 2050 plan has minimums in py_pyfa_m.
		Site.Sql(@"insert into xk_sbxwzy (xwzydm, xwzymc) values ('S1MA', N'甲年专业'), ('S1MB', N'乙年专业') insert into xj (xh, xm, xsfl, nj, zydm) values (N'S1MQ01', N'甲年生', '20', '2050', 'S1MA'), (N'S1MQ02', N'乙年生', '20', '2051', 'S1MB')
			insert into py_kc (kcbh, kcmc, kcxf, kczxs, pybj) values ('S1MKA', N'甲年课', 2, 32, '1'), ('S1MKB', N'乙年课', 2, 32, '1') insert into py_pyfa_m (zydm, xsfl, nd, xwxf, zxf) values ('S1MA', '20', '2050', 9, 12)
			insert into py_pyfa (zydm, xsfl, nd, kcbh, xwk, kcxf, kcxs, kksj, zu, zunum1, zunum2, sm) values ('S1MA', '20', '2050', 'S1MKA', '1', 2, 32, '1', '', 0, 0, ''), ('S1MB', '20', '2051', 'S1MKB', '1', 2, 32, '1', '', 0, 0, '')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/MajorCoursePlanPage.aspx");
		b.Post(new() { ["GradeDropDown"] = "2050" }, "$GradeDropDown");
		Assert.Contains("<td>S1MKA</td>", b.Post(new() { ["MajorDropDown"] = "S1MA" }, "cmdQuery.x"));
		// Changing the grade after a query reloads the plan for the new grade without a further
		// query click.
		b.Post(new() { ["GradeDropDown"] = "2051" }, "$GradeDropDown");
		Assert.Contains("<td>S1MKB</td>", b.Html);
		Assert.DoesNotContain("S1MKA", b.Html);
		// With no py_pyfa_m row the minimums show as 0.
		Assert.Contains("本专业最低要求(学位分:0 总学分:0)", b.Html);
		// Zero minimums let the plan save.
		Assert.Contains("保存成功!", b.Post(new(), "$cmdAdd"));
	}

	[Fact]
	public void CourseQueryByMajorListsAndTimetablesTheClassesAMajorsStudentsChose()
	{
		// One student of 历史学 chose 史学1班, which meets once in period S1O, and 史料班, which has no
		// meeting.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1O1', N'史院') insert into py_zy (zydm, mc) values ('S1OZ', N'历史学') insert into py_xs_zy (xslb, xsbh, zydm) values ('0', 'S1O1', 'S1OZ')
			insert into xj (xh, xm, zydm) values (N'S1OX01', N'史生', 'S1OZ') insert into py_rkjs (jsbh, jsxm) values ('S1OT', N'冯老师') insert into py_jsjbxx (jslbh, dz) values ('S1OR', N'八教801')
			insert into py_kcjc (mc, sortid, sjbz, btime, etime) values ('S1O', 1, '1', '08:00', '08:45')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, zjjsbh, jsbh, kkfs, sksj) select min(termCode), N'史学1班', 'S1OC1', N'史学概论', 'S1O1', 2, 'S1OT', 'S1OR', '1', N'星期三1节' from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kkfs) select min(termCode), N'史料班', 'S1OC2', N'史料', 'S1O1', '0' from py_tabterm
			insert into py_kkbj_xkjg (xh, bjid, lb) select N'S1OX01', id, '0' from py_kkbj where kcbh in ('S1OC1', 'S1OC2')
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, '2049-03-03', c.id, N'第一节' from py_kkbj k, py_kcjc c where k.kcbh = 'S1OC1' and c.mc = 'S1O'");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/CourseQueryByMajor.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/CourseQueryByMajor.aspx");
		var term = System.Text.RegularExpressions.Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">2026-2027学年第一学期").Groups[1].Value;
		// A query without a department is refused.
		Assert.Contains("请选择院系！", b.Post(new() { ["TermDropDown"] = term, ["drpyx"] = "" }, "btnSearch.x"));
		// Choosing the department is a postback that fills the major list.
		b.Post(new() { ["drpyx"] = "S1O1" }, "$drpyx");
		b.Post(new() { ["drpzy"] = "S1OZ" }, "btnSearch.x");
		Assert.Contains("<td>S1OC1</td><td>史学概论</td><td>史学1班</td><td>2.0</td><td>&nbsp;</td><td>冯老师</td><td>八教801</td><td>星期三1节</td><td>网上选课</td>", b.Html);
		Assert.Contains("<td>S1OC2</td><td>史料</td><td>史料班</td>", b.Html);
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=pkqkReport", b.Post(new(), "$Linkbutton2"));
		// The report prints the classes the query listed.
		Assert.Contains("史料班", b.Get("NsoftReport/doPrint.aspx?reportID=pkqkReport"));
		b.Get("Scheduling/CourseQueryByMajor.aspx");
		b.Post(new() { ["TermDropDown"] = term, ["drpyx"] = "S1O1" }, "$drpyx");
		// The timetable view places 史学1班 in its period cell, with room and teacher.
		b.Post(new() { ["drpzy"] = "S1OZ", ["view"] = "GridViewRadio" }, "$GridViewRadio");
		Assert.Contains("史学1班<br>(八教801)(冯老师)期三1节<br>", b.Html);
		// 史料班 has no meeting time, so it is listed apart.
		Assert.Contains("未排上课时间的班级", b.Html);
		Assert.Contains("<td>史料班</td><td>史料</td>", b.Html);
		// Linkbutton1 opens kbcx_zyPrint.aspx for the term.
		Assert.Contains("window.open('kbcx_zyPrint.aspx?xq=" + term, b.Post(new(), "$Linkbutton1"));
		Site.Sql("delete from py_kcjc where mc = 'S1O'");	// CourseSectionsAddsEditsAndDeletesPeriods counts the periods
	}

	[Fact]
	public void CourseQueryByMajorMergesOnlyAdjacentEqualCells()
	{
		// Three evening periods in order; 甲班 meets in periods 1 and 3, 乙班 in period 2 between
		// them.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S1A1', N'并格院') insert into py_zy (zydm, mc) values ('S1AZ', N'并格学') insert into py_xs_zy (xslb, xsbh, zydm) values ('0', 'S1A1', 'S1AZ')
			insert into xj (xh, xm, zydm) values (N'S1AX01', N'并格生', 'S1AZ')
			insert into py_kcjc (mc, sortid, sjbz, btime, etime) values ('S1A1', 1, '3', '18:00', '18:45'), ('S1A2', 2, '3', '18:50', '19:35'), ('S1A3', 3, '3', '19:40', '20:25')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kkfs) select min(termCode), N'并格甲班', 'S1AC1', N'并格甲', 'S1A1', '1' from py_tabterm
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kkfs) select min(termCode), N'并格乙班', 'S1AC2', N'并格乙', 'S1A1', '1' from py_tabterm
			insert into py_kkbj_xkjg (xh, bjid, lb) select N'S1AX01', id, '0' from py_kkbj where kcbh in ('S1AC1', 'S1AC2')
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, '2049-03-03', c.id, c.mc from py_kkbj k, py_kcjc c where k.kcbh = 'S1AC1' and c.mc in ('S1A1', 'S1A3') or k.kcbh = 'S1AC2' and c.mc = 'S1A2'");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Scheduling/CourseQueryByMajor.aspx");
			var term = System.Text.RegularExpressions.Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">2026-2027学年第一学期").Groups[1].Value;
			b.Post(new() { ["TermDropDown"] = term, ["drpyx"] = "S1A1" }, "$drpyx");
			b.Post(new() { ["drpzy"] = "S1AZ", ["view"] = "GridViewRadio" }, "$GridViewRadio");
			Assert.Contains("并格乙班", b.Html);
			// 甲班 appears twice because its two periods are not adjacent and so are not merged into
			// one cell.
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(b.Html, "并格甲班").Count);
		}
		finally { Site.Sql("delete from py_kcjc where mc like 'S1A_'"); }
	}

	/// <summary>
	/// Builds a CheckBoxList item's posted name, cell + '$' + index, by finding the item whose
	/// label is the period.
	/// </summary>
	static string Period(string html, string cell, string period) => cell + "$" + System.Text.RegularExpressions.Regex.Match(html, "id=\"" + cell + "_(\\d+)\"[^>]*/><label for=\"" + cell + "_\\d+\">" + period + "</label>").Groups[1].Value;

	[Fact]
	public void PkList1EditsAClassFromAutoSchedulingItsSessionsStudentsAndRoomConflict()
	{
		// 排表班 meets on Tuesday of week 1 and 他班 on Thursday, both in room PKLR. PKLX1 already
		// chose 排表班.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('PKL', N'排表院') insert into py_rkjs (jsbh, jsxm) values ('PKLT', N'排老师') insert into py_jsjbxx (jslbh, dz, yxsh, skrl) values ('PKLR', N'排教室', 'PKL', 50)
			insert into py_kcjc (mc, sortid, sjbz) values ('PKLP', 1, '1')
			insert into xj (xh, xm, yxsh, status) values ('PKLX1', N'排甲', 'PKL', '1'), ('PKLX2', N'排乙', 'PKL', '1')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, jsbh, kkfs, rnrs, xkrs, sksj) values (1, N'排表班', 'PKL1', N'排表课', 'PKL', 2, 32, 'PKLT', 'PKLR', '0', 30, 1, N'星期二'), (1, N'他班', 'PKL2', N'他课', 'PKL', 2, 32, 'PKLT', 'PKLR', '0', 30, 0, '')
			insert into py_kkbj_sj (bjid, rq, jcid, jcmc) select k.id, case k.kcbh when 'PKL1' then '2026-09-01' else '2026-09-03' end, c.id, N'上午PKLP' from py_kkbj k, py_kcjc c where k.kcbh in ('PKL1', 'PKL2') and c.mc = 'PKLP'
			insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'PKLX1', id, '0', '2026-08-01' from py_kkbj where kcbh = 'PKL1'");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Scheduling/pk_auto.aspx");
			b.Post(new() { ["TermList"] = "1", ["drpyx"] = "PKL" }, "Button2");
			// cmdEdit on pk_auto answers with a script that opens PKList1.aspx for the class id;
			// the regex takes that URL.
			var open = System.Text.RegularExpressions.Regex.Match(b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"dgData\$ctl0\d\$cmdEdit").Value), @"window.open\('(PKList1.aspx\?id=\d+)'\)").Groups[1].Value;
			b.Get("Scheduling/" + open);
			Assert.Contains("value=\"排表班\" name=\"ClassNameTextBox\"", b.Html);
			Assert.Contains("value=\"排教室\" name=\"TeacherAddressTextBox\"", b.Html);
			Assert.Contains("<label for=\"chklistrgap_0\">PKLX1 排甲</label>", b.Html);
			// Adds PKLX2 by number to the regular list.
			b.Post(new() { ["StudentIdFromTextBox2"] = "PKLX2" }, "AddByIdButton");
			Assert.Contains("PKLX2 排乙</label>", b.Html);
			b.Post(new(), "$LinkButton8");	// the selected week 1: Tuesday 2026-09-01 is the term's first day
			Assert.Contains(">2026-09-03</span>", b.Html);
			// chk1N holds day N of week 1, so chk12, the Tuesday, is checked.
			Assert.Matches("name=\"chk12\\$\\d+\" checked=\"checked\" /><label for=\"chk12_\\d+\">上午PKLP</label>", b.Html);
			// Ticks the Friday, chk15, keeps conflict checking on, and sets the time text to 星期五.
			b.Post(new() { [Period(b.Html, "chk15", "上午PKLP")] = "on", ["ConflictCheckCheckBox"] = "on", ["ScheduleTimeTextBox"] = "星期五" }, "$cmdAdd");
			Assert.EndsWith("/Scheduling/pk.aspx", b.Url.AbsolutePath);
			// The save must leave two meetings (Tuesday and Friday), sksj 星期五, xkrs 2 and both
			// students as regular choices; raiserror with severity 16 comes back as an error and
			// fails the test.
			Site.Sql(@"if (select count(*) from py_kkbj_sj s join py_kkbj k on k.id = s.bjid where k.kcbh = 'PKL1' and s.rq in ('2026-09-01', '2026-09-04') and k.sksj = N'星期五' and k.xkrs = 2) <> 2
				or (select count(*) from py_kkbj_xkjg x join py_kkbj k on k.id = x.bjid where k.kcbh = 'PKL1' and x.xh in ('PKLX1', 'PKLX2') and x.lb = '0') <> 2 raiserror('not saved', 16, 1)");
			b.Get("Scheduling/" + open);
			b.Post(new(), "$LinkButton8");
			// The Thursday slot clashes with 他班's room.
			Assert.Contains("教室冲突", b.Post(new() { [Period(b.Html, "chk14", "上午PKLP")] = "on", ["ConflictCheckCheckBox"] = "on" }, "$cmdAdd"));	// 他班 meets in the same room on Thursday
			// After the conflict no Thursday meeting exists and the class still has two, so the
			// save was undone.
			Site.Sql("if exists (select * from py_kkbj_sj s join py_kkbj k on k.id = s.bjid where k.kcbh = 'PKL1' and s.rq = '2026-09-03') or (select count(*) from py_kkbj_sj s join py_kkbj k on k.id = s.bjid where k.kcbh = 'PKL1') <> 2 raiserror('not rolled back', 16, 1)");
		}
		finally { Site.Sql("delete from py_kcjc where mc = 'PKLP'"); }
	}

	[Fact]
	public void PkList1AddsAllFoundStudentsToAClassWithMoreAuditThanRegularStudents()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('PKA', N'旁听院') insert into dm_xslb (xslbm, xslb, xsfl) values ('PKA', N'旁听类', '10') insert into xj (xh, xm, yxsh, xslb, status) values ('PKAX1', N'旁甲', 'PKA', 'PKA', '1'), ('PKAA1', N'旁乙', 'PKA', 'PKA', '1')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, kkfs, rnrs, xkrs) values (1, N'旁听班', 'PKA1', N'旁听课', 'PKA', 2, 32, '0', 30, 1)
			insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'PKAA1', id, '1', '2026-08-01' from py_kkbj where kcbh = 'PKA1'");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/pk_auto.aspx");
		b.Post(new() { ["TermList"] = "1", ["drpyx"] = "PKA" }, "Button2");
		b.Get("Scheduling/" + System.Text.RegularExpressions.Regex.Match(b.Post(new(), "$" + System.Text.RegularExpressions.Regex.Match(b.Html, @"dgData\$ctl0\d\$cmdEdit").Value), @"window.open\('(PKList1.aspx\?id=\d+)'\)").Groups[1].Value);
		// PKAA1's choice has lb '1', so it is listed among the audit students.
		Assert.Contains("<label for=\"AuditStudentList_0\">PKAA1 旁乙</label>", b.Html);
		b.Post(new() { ["StudentTypeDropDown"] = "PKA", ["StudentIdFromTextBox"] = "PKAX1" }, "$Linkbutton15");	// the audit list holds one student, the regular list none
		Assert.Contains("<label for=\"chklistrgap_0\">PKAX1 旁甲</label>", b.Html);
	}

	[Fact]
	public void PkList1SelectsWeek1AsTheWeekAndStartWeekAtFirst()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/PKList1.aspx");
		// Week 1 is checked by default, and the start week offers 1 first.
		Assert.Matches("id=\"WeekRadioList_0\"[^>]*checked=\"checked\"", b.Html);
		Assert.Matches("id=\"StartWeekDropDown\">\\s*<option selected=\"selected\" value=\"1\">", b.Html);
	}

	[Theory]
	[InlineData("CxStudentCodeTextBox", "AddCxStudentButton")]
	[InlineData("HkStudentCodeTextBox", "AddHkStudentButton")]
	[InlineData("BackupStudentCodeTextBox", "AddBackupStudentButton")]
	public void PkList1SaysAStudentNumberThatIsNotThereIsNot(string box, string button)
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/PKList1.aspx");
		// Each of the three add buttons answers an unknown number with the same alert.
		Assert.Contains("alert('未找到该学号的学生!')", b.Post(new() { [box] = "PKZ无此人" }, button));
	}

	[Fact]
	public void PkList1AddsAClassWithTheCourseAndRoomPickedFromTheirLists()
	{
		// The course has a teacher, and the room seats 40.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('PKN', N'新排院') insert into py_rkjs (jsbh, jsxm) values ('PKNT', N'新老师') insert into py_jsjbxx (jslbh, dz, yxsh, skrl) values ('PKNR', N'新教室', 'PKN', 40)
			insert into py_kc (kcbh, kcmc, kcxf, kczxs, kkfs, jsbh, pybj, yxsh, kkjj) values ('PKN1', N'新排课', 3, 48, '0', 'PKNT', '1', 'PKN', '2')
			insert into dm_xslb (xslbm, xslb, xsfl) values ('PKN', N'学术PKN', '10') insert into py_kc_xslb (kcbh, xslb) values ('PKN1', 'PKN')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/pk.aspx");
		b.Post(new() { ["drpxq"] = "1" }, "$cmdAdd");	// the term the class is for
		Assert.EndsWith("/Scheduling/PKList1.aspx", b.Url.AbsolutePath);
		// Saving with no course chosen is refused.
		Assert.Contains("alert('请选择课程！')", b.Post(new(), "$cmdAdd"));
		b.Post(new() { ["txtYXSH"] = "PKN", ["txtSeachkc"] = "PKN" }, "$cmdSeachEmp");
		// Selecting the first search result fills the class name and main teacher from the course.
		b.Post(new(), "$dgDatakc$ctl02$lnkSel");
		Assert.Contains("value=\"新排课\" name=\"ClassNameTextBox\"", b.Html);
		Assert.Contains("value=\"新老师\" name=\"MainTeacherNameTextBox\"", b.Html);
		b.Post(new() { ["txtsearchjs"] = "PKNR" }, "$Linkbutton6");
		b.Post(new(), "$dgDataJs$ctl02$lnkSel");
		// Choosing the room fills the enrollment with its capacity of 40.
		Assert.Contains("value=\"40\" name=\"EnrollmentTextBox\"", b.Html);
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("/Scheduling/pk.aspx", b.Url.AbsolutePath);
		// The class must be stored with the course's credits, hours and teacher, the room, rnrs 40
		// and kccs 1.
		Site.Sql("if not exists (select * from py_kkbj where kcbh = 'PKN1' and bjmc = N'新排课' and yx = 'PKN' and termcode = 1 and kcxf = 3 and kczxs = 48 and zjjsbh = 'PKNT' and jsbh = 'PKNR' and rnrs = 40 and kccs = 1) raiserror('not added', 16, 1)");
	}

	[Fact]
	public void PracticeGradingLeftUnreviewedGivesNoCredit()
	{
		// Sets the teaching practice credit parameter jxsjxf to '2' for this test only.
		Site.Sql("insert into xj (xh, xm) values (N'PG03', N'未审生') insert into py_sjhjdjb (xh, sjlb, sjxs, status) values (N'PG03', '20', N'助课', '0') update syspara set jxsjxf = '2'");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Scheduling/PracticeGrading.aspx?xh=PG03");
			b.Post(new() { ["GradeDropDown"] = "未审核" }, "$cmdAdd");
			// Leaving the grade at 未审核 records credit '0', not the parameter's 2.
			Site.Sql("if not exists (select * from py_sjhjxshdxf where xh = 'PG03' and jxsjcj = N'未审核' and jxsjxf = '0') raiserror('credit given', 16, 1)");
		}
		finally { Site.Sql("update syspara set jxsjxf = null"); }
	}
}
