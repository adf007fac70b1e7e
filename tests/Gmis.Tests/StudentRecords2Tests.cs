/*
 * Drives the student-records pages end to end through a logged-in Browser session. Each test seeds
 * rows with Site.Sql, opens a page (most through Menu, which also checks that the left menu links
 * it), posts form fields and asserts on the returned HTML. Grid controls are found by regex
 * helpers (RowControl, RowCheck) that read a control's generated form name next to a known cell
 * text, and Alt reads the counts a chart carries in its alt text. Tests share one database within
 * the "site" collection, so seeded keys carry their own prefixes, and a few tests delete their
 * rows in finally blocks to keep later counts exact.
 */
using Xunit;

namespace Gmis.Tests;

/// <summary>zyxwscdsearch (专业学位研究生查询), wjxstotal (学生违纪情况统计), xlsSearch (学历生查询),
/// xlsSearch_yx (学生查询), zyxwsSearch (专业学位研究生查询(分页)), xlslist (学历生学籍管理), xlscdlist, xlscdsearch, tdxlcdlist,
/// zyxwscdlist (学历生/同等学力/专业学位出档学生), xlstotal, tdxlstotal (学历生/同等学力人员信息统计), zyxwsfbxx (专业学位研究生分班),
/// xsjfdj, xsjfdjedit (学生交费登记), xjexp (学籍信息导出), student_xjydpl (学籍批量异动),
/// tdxlscdsearch, tdxlsSearch, tdxlslist (同等学力出档查询, 人员查询, 学籍管理), tdxlsjbxx (同等学力人员基本信息),
/// yx_tdxlslist_add (院系录入同等学力人员), student_zcinfo (学生注册信息),
/// student_yjyd, student_yjydAction (学籍异动), student_ylbx, student_ylbxcx (学生医疗保险, 查询), xsxhbp_xls (学历研究生学号编排).</summary>
[Collection("site")]
public class StudentRecords2Tests
{
	/// <summary>
	/// Checks that the professional-degree list shows degree type, department, major and
	/// supervisor, and leaves out 1x students. Filtering on department C1 and major C185 must count
	/// 2 people; department C2 must count 0.
	/// </summary>
	[Fact]
	public void ListsProfessionalDegreeStudentsOfTheChosenMajor()
	{
		CoreTests.Codes();
		var b = new Browser();
		b.Login("admin", "admin123");
		// The page must be linked from the ma=11 left menu into the main frame, so a page that
		// drops out of the menu fails here rather than being reached only by its address.
		Assert.Contains("<a href=\"StudentRecords/zyxwscdsearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/zyxwscdsearch.aspx");
		Assert.Contains("<td>测试工程硕士</td><td>测试一院</td><td>一院工程硕士</td>", b.Html);
		Assert.Contains(">王导师</a>", b.Html);
		Assert.DoesNotContain("张一", b.Html);	// xsfl 1x: not a professional degree student
		// The department change is posted as its own postback first, so the page fills the major
		// dropdown for C1 before C185 is chosen in the next post.
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C1" }, "$SearchYxZy1$drpyx");
		// An empty drpField leaves the field/value condition out, so only department and major
		// filter the query.
		b.Post(new() { ["SearchYxZy1$drpzy"] = "C185", ["SeachSel1$drpField"] = "" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		// The query post sends no fields of its own and relies on the department just chosen; C2
		// has no professional-degree student in this data, hence 0.
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("(共:0人)", b.Html);
	}

	// opens a page from the 学籍管理 menu as admin
	static Browser Menu(string page)
	{
		// Each call starts a new Browser session, so a test that calls Menu twice gets fresh page
		// state for the second page.
		CoreTests.Codes();
		var b = new Browser();
		b.Login("admin", "admin123");
		// Fails as soon as the page is missing from the menu, before any form is posted.
		Assert.Contains($"<a href=\"StudentRecords/{page}\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/" + page);
		return b;
	}

	/// <summary>
	/// xlsSearch lists degree students but not 2x professional ones. It then narrows to department
	/// C2, and finally clears the department and searches one name in the xm field, which must
	/// match exactly one row with its degree type, department and major.
	/// </summary>
	[Fact]
	public void SearchesDegreeStudentsByDepartmentAndCondition()
	{
		var b = Menu("xlsSearch.aspx");
		Assert.Contains(">张一</a>", b.Html);
		Assert.DoesNotContain("赵三", b.Html);	// xsfl 2x: a professional degree student
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.Contains(">李二</a>", b.Html);
		Assert.DoesNotContain("张一", b.Html);
		b.Post(new() { ["SearchYxZy1$drpyx"] = "" }, "$SearchYxZy1$drpyx");
		// Choosing the search field is its own postback, so the value box belongs to xm before the
		// name is sent with the query.
		b.Post(new() { ["SeachSel1$drpField"] = "xm" }, "$SeachSel1$drpField");
		b.Post(new() { ["SeachSel1$txtValue"] = "张一" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>测试硕士</td><td>测试一院</td><td>一院专业</td>", b.Html);
	}

	[Fact]
	public void SearchesAllStudentsOfADepartment()
	{
		// This page starts with an empty grid and lists only after a query. Department C1 returns
		// both its degree and its professional-degree student but nobody from C2.
		var b = Menu("xlsSearch_yx.aspx");
		Assert.DoesNotContain("张一", b.Html);	// lists only when asked
		b.Post(new() { ["SearchYx1$drpyx"] = "C1" }, "cmdQuery.x");
		Assert.Contains(">张一</a>", b.Html);
		Assert.Contains(">赵三</a>", b.Html);
		Assert.DoesNotContain("李二", b.Html);
	}

	[Fact]
	public void SearchesProfessionalDegreeStudentsPageByPage()
	{
		// Unlike xlsSearch, this list holds the 2x student and not the 1x one; C2 again counts 0.
		var b = Menu("zyxwsSearch.aspx");
		Assert.Contains(">赵三</a>", b.Html);
		Assert.DoesNotContain("张一", b.Html);
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("(共:0人)", b.Html);
	}

	// the form name of a grid row's control, the row found by a text in it
	static string RowControl(string html, string key, string id) =>
		System.Text.RegularExpressions.Regex.Match(html, System.Text.RegularExpressions.Regex.Escape(key) + @".*?(dgData\$ctl\d+\$" + id + ")", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;

	/// <summary>
	/// Deletes a seeded student through the grid's delete link. It then follows the add button into
	/// Student/student_info1.aspx, checks that a missing birth date blocks saving and that exit
	/// returns to the list. Last, it checks that the supervisor link's old xkjsb path lands on
	/// DisciplineBuild/TutorInfo.
	/// </summary>
	[Fact]
	public void DeletesAStudentWithHisGrades()
	{
		CoreTests.Codes();
		// The py_cj grade row makes the delete run on a student who has dependent grades.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('S2D01', N'待删丁', 'C2', 'C201', '2019', 'C', '11', '1')
			insert into py_cj (xh, kcbh, cj) values ('S2D01', 'K1', 80)");
		var b = Menu("xlslist.aspx");
		Assert.Contains(">待删丁</a>", b.Html);
		// RowControl picks the delete link's name (dgData$ctlNN$LinkButton1) from the row holding
		// S2D01. If no row matches, the regex group is empty and the post has no real target.
		b.Post(new(), "$" + RowControl(b.Html, "S2D01", "LinkButton1"));
		Assert.Contains("alert('删除成功！')", b.Html);
		Assert.DoesNotContain("S2D01", b.Html);
		Assert.Contains(">张一</a>", b.Html);
		Assert.Contains("window.open('/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id=CD1&Action=view'", b.Html);	// the supervisor, linked in his page's old folder
		b.Post(new(), "$cmdAdd");	// student_info1.aspx?returnPage=xlslist.aspx, in Student/ now
		// The add page gets returnPage and xsfl=10 in its query string; returnPage is what cmdExit
		// uses below to come back to xlslist.
		Assert.EndsWith("/Student/student_info1.aspx?returnPage=xlslist.aspx&xsfl=10", b.Url.PathAndQuery);
		// Number, name and grade are filled but the birth date is not, so the save is refused with
		// the birth-date alert.
		Assert.Contains("alert('请输入正确的出生日期!')", b.Post(new() { ["txtxh"] = "S2D02", ["txtxm"] = "无生日", ["txtnj"] = "2019" }, "Imagebutton1.x"));	// no birth date: not saved
		b.Post(new(), "cmdExit.x");
		// Exit goes back to the list page named by returnPage.
		Assert.EndsWith("/StudentRecords/xlslist.aspx", b.Url.AbsolutePath);
		Assert.Contains(">张一</a>", b.Html);
		// The supervisor link printed in the grid still uses the xkjsb path; fetching it must land
		// on the page showing that supervisor's name.
		Assert.Contains("value=\"王导师\"", b.Get("xkjsb/ssdsjbxx/ssdsjbxx.aspx?id=CD1&Action=view"));
		Assert.EndsWith("/DisciplineBuild/TutorInfo/ssdsjbxx.aspx?id=CD1&Action=view", b.Url.PathAndQuery);
	}

	/// <summary>
	/// Seeds 15 students in a department of their own. Page one must hold the first 14 and page two
	/// the fifteenth, checked once for each list page, since the two pages take their grid size
	/// from different places.
	/// </summary>
	[Theory]
	[InlineData("xlslist.aspx")]	// the grid's size in the view
	[InlineData("xlsSearch.aspx")]	// the grid's size from PageBase.sPageSize
	public void StudentListPageTwoHoldsTheStudentsAfterTheFirst14(string page)
	{
		CoreTests.Codes();
		// 15 students of their own department, a grade each so that "order by nj desc" lists S2PG01 first; gone at the end
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('S2PG', N'翻页院') insert into xj (xh, xm, yxsh, nj, xsfl, status) values "
			+ string.Join(",", Enumerable.Range(1, 15).Select(i => $"('S2PG{i:00}', N'翻页{i:00}', 'S2PG', '{2100 - i}', '11', '1')")));
		// The finally block removes the S2PG rows even when an assertion fails. Rows left behind
		// would change counts in later tests that share the database.
		try
		{
			// Xhs joins the two-digit suffixes of S2PG cells in document order, e.g. "01 02 … 14"
			// on page one. Because nj is 2100 − i, S2PG01 has 2099, the highest grade, and sorts
			// first under descending grade.
			string Xhs(string html) => string.Join(" ", System.Text.RegularExpressions.Regex.Matches(html, @"<td>S2PG(\d\d)</td>").Select(m => m.Groups[1].Value));
			var b = Menu(page);
			b.Post(new() { ["SearchYxZy1$drpyx"] = "S2PG" }, "$SearchYxZy1$drpyx");
			b.Post(new(), "cmdQuery.x");
			Assert.Contains("(共:15人)", b.Html);
			Assert.Equal("01 02 03 04 05 06 07 08 09 10 11 12 13 14", Xhs(b.Html));
			// The pager postback with argument 2 asks for page two. With 14 rows a page, 15
			// students leave exactly one row for it.
			b.Post(new() { ["__EVENTARGUMENT"] = "2" }, "$pager");
			Assert.Equal("15", Xhs(b.Html));
		}
		finally { Site.Sql("delete from xj where xh like 'S2PG%' delete from py_xs where xsbh = 'S2PG'"); }
	}

	/// <summary>
	/// For each page, seeds one status-2 student in C1 with the xsfl and major that page lists. The
	/// student must show there, status-1 students must not, and filtering on C2 must hide it.
	/// </summary>
	[Theory]
	[InlineData("xlscdlist.aspx", "11", "C101")]
	[InlineData("xlscdsearch.aspx", "12", "C101")]
	[InlineData("tdxlcdlist.aspx", "30", "C101")]
	[InlineData("zyxwscdlist.aspx", "20", "C185")]
	[InlineData("tdxlscdsearch.aspx", "31", "C101")]
	public void ListsStudentsWhoseFilesLeft(string page, string xsfl, string zy)
	{
		CoreTests.Codes();
		// The number joins xsfl with the page's first letter, e.g. S2C11x for xlscdlist.aspx and
		// S2C20z for zyxwscdlist.aspx, so each case inserts its own key. The two pages starting
		// with x differ by xsfl (11 and 12), as do the two starting with t (30 and 31).
		var xh = "S2C" + xsfl + page[0];
		// The parameters bind in order: @p0 is the number, @p1 the major, @p2 the xsfl. The name
		// is 出档 plus the number, so the assertions can find exactly this row.
		Site.Sql("insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values (@p0, N'出档' + @p0, 'C1', @p1, '2020', 'C', @p2, '2')", xh, zy, xsfl);
		var b = Menu(page);
		// xlscdsearch shows nothing until a query is posted; the other pages list on first load.
		if (page == "xlscdsearch.aspx") b.Post(new(), "cmdQuery.x");	// lists only when asked
		Assert.Contains("出档" + xh, b.Html);
		Assert.DoesNotContain("张一", b.Html);	// status 1: still here
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.DoesNotContain("出档" + xh, b.Html);
	}

	[Fact]
	public void CountsDegreeStudentsByNationalityPerDepartmentAndExports()
	{
		// Five students in one new department. Three are status-1 xsfl-11 students across two
		// nationalities (two and one). One is xsfl 30 and one has status 2, so xlstotal must count
		// only the three.
		CoreTests.Codes();
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S2Y', N'统计测试院')
			insert into dm_mz (mzm, mz) values ('S2M1', N'甲测族'), ('S2M2', N'乙测族')
			insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, mzm) values ('S2T01', N'统甲', 'S2Y', 'C201', '2032', 'C', '11', '1', 'S2M1'),
			('S2T02', N'统乙', 'S2Y', 'C201', '2032', 'C', '11', '1', 'S2M1'), ('S2T03', N'统丙', 'S2Y', 'C201', '2032', 'C', '11', '1', 'S2M2'),
			('S2T04', N'统丁', 'S2Y', 'C201', '2032', 'C', '30', '1', 'S2M2'), ('S2T05', N'统戊', 'S2Y', 'C201', '2032', 'C', '11', '2', 'S2M2')");
		var b = Menu("xlstotal.aspx");
		// With no summary field chosen, the red required marker shows and no total row is built.
		b.Post(new() { ["drpSum"] = "" }, "cmdQuery.x");
		Assert.Contains("<span id=\"reqSum\" style=\"color:Red;\">", b.Html);
		Assert.DoesNotContain("合计", b.Html);
		b.Post(new() { ["SearchYxZy1$drpyx"] = "S2Y" }, "$SearchYxZy1$drpyx");
		b.Post(new() { ["drpSum"] = "mz", ["drpGroup"] = "py_xs.xsmc" }, "cmdQuery.x");	// 统丁 is no 学历生, 统戊 left
		// The order of the two nationality columns is not fixed, so each cell may hold 1 or 2.
		Assert.Matches("<td>统计测试院</td><td>[12]</td><td>[12]</td>", b.Html);
		// The chart's alt text lists each point as "; name: count", which gives the
		// per-nationality counts independent of column order.
		Assert.Contains("; 甲测族: 2", Alt(b.Html));
		Assert.Contains("; 乙测族: 1", Alt(b.Html));
		// The export link opens exportfile.aspx with a url naming a .csv report.
		Assert.Matches("window.open\\('[^']*exportfile.aspx\\?url=[^']*信息统计表.csv", b.Post(new(), "$lnkToExcel"));
		// tdxlstotal counts only the xsfl-30 student, so only the second nationality appears, with
		// 1.
		b = Menu("tdxlstotal.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "S2Y" }, "$SearchYxZy1$drpyx");
		b.Post(new() { ["drpSum"] = "mz" }, "cmdQuery.x");
		Assert.Contains("<td>乙测族</td>", b.Html);
		Assert.DoesNotContain("甲测族", b.Html);
		Assert.Contains("; 乙测族: 1", Alt(b.Html));
	}

	[Fact]
	public void AssignsChosenProfessionalStudentsToAClass()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into dm_xslb (xslbm, xslb, xsfl) values ('S2E', N'分班硕士', '20')
			insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('S2F01', N'分班甲', 'C1', 'C185', '2031', 'S2E', '20', '3'), ('S2F02', N'分班乙', 'C1', 'C185', '2031', 'S2E', '20', '3')
			insert into xj_zyxwbjxx (bjbh, bjmc, nj) values ('S2B1', N'分班一班', '2031'), ('S2B2', N'分班二班', '2031')");
		// Both seeded students have xsfl 20 and the seeded degree type S2E, so the Image2 query on
		// grade 2031 and S2E lists them.
		var b = Menu("zyxwsfbxx.aspx");	// (status 3: not in other pages' lists)
		b.Post(new() { ["DrpGrade"] = "2031", ["DrpDegreeType"] = "S2E" }, "Image2.x");
		Assert.Contains(">分班乙</a>", b.Html);
		// Assigning with no row ticked is refused with an alert.
		b.Post(new(), "Image1.x");
		Assert.Contains("alert('请选择学生!')", b.Html);
		// Choosing the class grade is a postback that fills DrpClass with that grade's classes, so
		// S2B2 can be posted next.
		b.Post(new() { ["DrpClassGrade"] = "2031" }, "$DrpClassGrade");
		// Finds the checkbox whose row's next cell is S2F01 and ticks it along with class S2B2.
		b.Post(new() { [System.Text.RegularExpressions.Regex.Match(b.Html, @"name=""(dgData\$ctl\d+\$chkSel)"" /></td><td>S2F01<").Groups[1].Value] = "on", ["DrpClass"] = "S2B2" }, "Image1.x");
		Assert.Contains("alert('分配成功')", b.Html);
		// Only the ticked student gets the class name; the other's class cell stays &nbsp;.
		Assert.Matches("S2F01</td><td>.*</td><td>2031</td><td>一院工程硕士</td><td>分班二班</td>", b.Html);
		Assert.Matches("S2F02</td><td>.*</td><td>2031</td><td>一院工程硕士</td><td>&nbsp;</td>", b.Html);
	}

	[Fact]
	public void RegistersEditsAndDeletesAFeePayment()
	{
		CoreTests.Codes();
		Site.Sql("insert into dm_xffylb (dm, dmmc) values ('S21', N'测住宿费') insert into dm_fkfs (dm, dmmc) values ('S2', N'测转账')");
		var b = Menu("xsjfdj.aspx");
		b.Post(new(), "$cmdAdd");
		// Typing a number posts back to look the student up. An unknown one finds nobody, so
		// saving is refused with the no-such-student alert.
		b.Post(new() { ["txtxh"] = "NOPE" }, "$txtxh");
		b.Post(new() { ["txtdjh"] = "S2DJ1", ["txtnd"] = "2026", ["txtjfje"] = "1" }, "$cmdAdd");
		Assert.Contains("alert('没有此学号的学生!')", b.Html);
		// A known number fills in the student's name.
		b.Post(new() { ["txtxh"] = "C0002" }, "$txtxh");
		Assert.Contains("value=\"李二\"", b.Html);
		// A year that is not four digits is refused before saving, even with every other field
		// valid.
		b.Post(new() { ["drpfylb"] = "S21", ["drpfkfs"] = "S2", ["txtnd"] = "20x6", ["txtjfje"] = "3217" }, "$cmdAdd");
		Assert.Contains("alert('请输入合法年度!')", b.Html);
		b.Post(new() { ["txtnd"] = "2026" }, "$cmdAdd");
		Assert.EndsWith("/xsjfdj.aspx", b.Url.AbsolutePath);
		// The saved row shows the amount with two decimals and 否 in the reduction column.
		Assert.Contains("<td>C0002</td><td>李二</td><td>二院专业</td><td>&nbsp;</td><td>&nbsp;</td><td>3217.00</td><td>2026</td><td>测住宿费</td><td>否</td>", b.Html);
		// A lazy, single-line match runs from the 3217.00 cell to the next xsjfdjedit link, which
		// gives that row's edit page.
		b.Get("StudentRecords/" + System.Text.RegularExpressions.Regex.Match(b.Html, @"3217.00.*?href=""(xsjfdjedit.aspx\?id=\d+)""", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value);
		// The receipt number cannot be changed when editing.
		Assert.Contains("readonly=\"ReadOnly\" name=\"txtdjh\"", b.Html);
		// drpbx 1 turns the reduction column to 是 and the amount to 3218.00.
		b.Post(new() { ["txtjfje"] = "3218", ["drpbx"] = "1" }, "$cmdAdd");
		Assert.Contains("<td>3218.00</td><td>2026</td><td>测住宿费</td><td>是</td>", b.Html);
		Assert.Matches("window.open\\('[^']*exportfile.aspx\\?url=[^']*学生交费表.csv", b.Post(new(), "$lnkToExcel"));
		// The professional-degree filter hides the payment of a student who is not one, and
		// switching back shows it again for the delete.
		b.Post(new() { ["xsfl"] = "rdozyxws" }, "$rdozyxws");	// C0002 is no professional degree student
		Assert.DoesNotContain("3218.00", b.Html);
		b.Post(new() { ["xsfl"] = "rdoxls" }, "$rdoxls");
		b.Post(new(), "$" + RowControl(b.Html, "3218.00", "LinkButton1"));
		Assert.DoesNotContain("3218.00", b.Html);
	}

	[Fact]
	public void ExportsTheChosenFieldsOfTheChosenStudents()
	{
		var b = Menu("xjexp.aspx");
		// All boxes that render checked are posted empty to untick them, so only the three chosen
		// fields remain.
		var f = new Dictionary<string, string> { ["SearchYx1$drpyx"] = "C2" };	// 学号, 姓名, 性别 in place of the first six shipped fields
		foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(b.Html, @"name=""(chkSelField\$\d+)"" checked")) f[m.Groups[1].Value] = "";
		// Each name CoreTests.Box returns for a label is posted as on.
		foreach (var t in new[] { "学号", "姓名", "性别" }) f[CoreTests.Box(b.Html, t)] = "on";
		b.Post(f, "cmdQuery.x");
		// Cells carry an inline style, so the assertions match the end of the style attribute
		// followed by the value.
		Assert.Contains(";\">李二</td>", b.Html);	// cells: white-space:nowrap
		Assert.Contains(";\">女</td>", b.Html);
		Assert.DoesNotContain("张一", b.Html);
		Assert.Matches("window.open\\('/out/\\w+/xjexp.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		// Downloads the .dbf named in the export link and reads it as ASCII so the header bytes
		// can be matched.
		var dbf = System.Text.Encoding.ASCII.GetString(b.Http.GetByteArrayAsync(System.Text.RegularExpressions.Regex.Match(b.Html, @"/(out/\w+/xjexp.dbf)").Groups[1].Value).Result);
		// A dBase header is 32 bytes, then one 32-byte descriptor per column: a name such as xb
		// padded with nine NULs to 11 bytes, the type byte C, then 20 more bytes. \r ends the
		// descriptor list, so exactly these three columns are present.
		Assert.Matches("(?s)^.{32}xb\0{9}C.{20}xh\0{9}C.{20}xm\0{9}C.{20}\r", dbf);	// its columns: the fields ticked
		// Unticking the gender field drops that column from the grid while the rows stay listed.
		b.Post(new() { [CoreTests.Box(b.Html, "性别")] = "" }, "cmdQuery.x");
		Assert.Contains(";\">李二</td>", b.Html);
		Assert.DoesNotContain(";\">女</td>", b.Html);
		// With every field unticked the query lists nobody and counts 0.
		var none = new Dictionary<string, string>();	// no field: nothing listed
		foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(b.Html, @"name=""(chkSelField\$\d+)"" checked")) none[m.Groups[1].Value] = "";
		b.Post(none, "cmdQuery.x");
		Assert.Contains("(共:0人)", b.Html);
		Assert.DoesNotContain("李二", b.Html);
		// CheckBox1 ticks every field box, so no unchecked chkSelField input is left.
		b.Post(new() { ["CheckBox1"] = "on" }, "$CheckBox1");
		Assert.DoesNotMatch(@"name=""chkSelField\$\d+"" />", b.Html);	// all chosen
	}

	/// <summary>
	/// Returns the checkbox name in the row where the xh cell is followed directly by the checkbox
	/// cell. It returns an empty string when no row matches, since a failed match's group value is
	/// empty.
	/// </summary>
	static string RowCheck(string html, string xh) =>
		System.Text.RegularExpressions.Regex.Match(html, "<td>" + xh + @"</td><td><input [^>]*name=""(dgData\$ctl\d+\$chkSel)""").Groups[1].Value;

	[Fact]
	public void ChangesTheStatusOfTheChosenStudents()
	{
		CoreTests.Codes();
		// The 109 row is added only when absent because the steps below need that code in the
		// change-type list, and it may already be there.
		Site.Sql(@"insert into dm_xjyd (ydlbm, ydlb) values ('S21', N'测退学')
			if not exists (select * from dm_xjyd where ydlbm='109') insert into dm_xjyd (ydlbm, ydlb) values ('109', N'转院系')
			insert into py_xs (xsbh, xsmc) values ('S2X', N'异动测试院')
			insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('S2Y01', N'异动甲', 'S2X', 'C101', '2030', 'C', '11', '1'),
			('S2Y02', N'异动乙', 'S2X', 'C101', '2030', 'C', '11', '1'), ('S2Y03', N'异动丙', 'S2X', 'C101', '2030', 'C', '11', '1')");
		var b = Menu("student_xjydpl.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "S2X" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		// Two students are ticked with a change type but no date, so the page refuses with the
		// date alert.
		b.Post(new() { [RowCheck(b.Html, "S2Y01")] = "on", [RowCheck(b.Html, "S2Y02")] = "on", ["dlistyd"] = "S21" }, "$cmdAdd");
		Assert.Contains("alert('请输入异动日期')", b.Html);
		// Adding the date and reason to the same form saves the change for both ticked students.
		b.Post(new() { ["TransferDateEdit"] = "2026-10-01", ["TransferReasonBox"] = "退学" }, "$cmdAdd");
		b.Post(new(), "cmdQuery.x");	// the list again, none chosen
		// Choosing 109 is a postback after which the page takes a target department in
		// DeptDropDown.
		b.Post(new() { ["dlistyd"] = "109" }, "$dlistyd");	// 转院系: the department list shows
		b.Post(new() { [RowCheck(b.Html, "S2Y03")] = "on", ["DeptDropDown"] = "C2" }, "$cmdAdd");
		b.Post(new(), "cmdQuery.x");
		// The moved student leaves the S2X list while the others are still listed there.
		Assert.DoesNotContain("S2Y03", b.Html);
		Assert.Contains("S2Y01", b.Html);
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		// Filtering on C2 shows the moved student with the new department name.
		Assert.Matches("S2Y03</td>.*</td><td>测试二院</td>", b.Html);
		b.Get("StudentRecords/xlscdlist.aspx");	// both chosen students left: 出档
		b.Post(new() { ["SearchYxZy1$drpyx"] = "S2X" }, "$SearchYxZy1$drpyx");	// (the department list keeps the last choice)
		b.Post(new(), "cmdQuery.x");
		// Both students given change type S21 show in the 出档 list of S2X; the moved one does not.
		Assert.Contains(">异动甲</a>", b.Html);
		Assert.Contains(">异动乙</a>", b.Html);
		Assert.DoesNotContain("异动丙", b.Html);
	}

	[Fact]
	public void ListsAndDeletesEquivalentDegreeApplicants()
	{
		CoreTests.Codes();
		Site.Sql("insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('S2Q01', N'同等甲', 'C2', 'C201', '2033', 'C', '30', '1')");
		// tdxlsSearch lists the xsfl-30 student in C2, and filtering on C1 hides it.
		var b = Menu("tdxlsSearch.aspx");
		Assert.Contains(">同等甲</a>", b.Html);
		Assert.DoesNotContain("张一", b.Html);	// xsfl 11
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C1" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.DoesNotContain("同等甲", b.Html);
		b = Menu("tdxlslist.aspx");
		// tdxlslist deletes the row found by its number through the row's delete link.
		b.Post(new(), "$" + RowControl(b.Html, "S2Q01", "LinkButton1"));
		Assert.Contains("alert('删除成功！')", b.Html);
		Assert.DoesNotContain("同等甲", b.Html);
	}

	[Fact]
	public void ShowsAnEquivalentDegreeApplicantWhoseExamDatesAreEmpty()
	{
		// The xj_tkxxb row leaves its date columns out, and the view page must still render the
		// stored exam language.
		Site.Sql("insert into xj (xh, xm, xsfl) values ('S2E301', N'同等丙', '30') insert into xj_tkxxb (xh, tkwymc, zhksmc) values ('S2E301', N'日语', N'综合')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("value=\"日语\"", b.Get("StudentRecords/tdxlsjbxx.aspx?xh=S2E301&Action=view"));
	}

	[Fact]
	public void AddsAndEditsAnEquivalentDegreeApplicant()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into dm_xslb (xslbm, xslb, xsfl, xwlx) values ('S2T', N'同等学力测', '30', 'S2W')
			insert into dm_xwlx (xwlxm, xwlx) values ('S2W', N'测学位')
			insert into dm_zgxw (xwm, xw) values ('S2Z1', N'测无'), ('S2Z2', N'测学士'), ('S2Z3', N'测硕士'), ('S2Z4', N'测博士')");
		var b = Menu("tdxlslist.aspx");
		// The add button opens the entry form; the department is chosen first as its own postback.
		b.Post(new(), "$cmdAdd");
		b.Post(new() { ["drpyx"] = "C2" }, "$drpyx");
		// A grade that is not numeric is refused with the grade alert.
		b.Post(new() { ["txtxh"] = "S2J01", ["txtxm"] = "同等乙", ["txtcsrq"] = "1990-02-03", ["txtsfzh"] = "110", ["drpxslb"] = "S2T", ["txtnj"] = "20x4", ["drprxrq"] = "2034-03-01" }, "$cmdAdd");
		Assert.Contains("alert('请输入合法的年级!')", b.Html);
		// With the grade fixed, an empty birth date is refused next.
		Assert.Contains("alert('请输入正确的出生日期!')", b.Post(new() { ["txtnj"] = "2034", ["txtcsrq"] = "" }, "$cmdAdd"));
		b.Post(new() { ["txtcsrq"] = "1990-02-03" }, "$cmdAdd");
		// The saved row links the name to the view page and shows the gender, the seeded type and
		// the department name.
		Assert.Contains("<td>S2J01</td><td><a href=# onclick=javascript:window.open('/StudentRecords/tdxlsjbxx.aspx?xh=S2J01&Action=view','','') >同等乙</a></td><td>男</td><td>同等学力测</td><td>测试二院</td>", b.Html);
		b.Get("StudentRecords/tdxlsjbxx.aspx?returnPage=tdxlslist.aspx");
		// Saving a second form with the same number is refused with the duplicate alert.
		b.Post(new() { ["txtxh"] = "S2J01", ["txtxm"] = "重号", ["txtcsrq"] = "1990-02-03", ["txtnj"] = "2034" }, "$cmdAdd");
		Assert.Contains("alert('该学号已存在')", b.Html);
		b.Get("StudentRecords/tdxlsjbxx.aspx?xh=S2J01");
		// Editing by number changes the name and stores the exam language, date and result.
		b.Post(new() { ["txtxm"] = "同等乙改", ["txttkwyyz"] = "英语", ["drptkwysj"] = "2034-05-01", ["drpcj"] = "不合格" }, "$cmdAdd");
		Assert.Contains(">同等乙改</a>", b.Html);
		b.Get("StudentRecords/tdxlsjbxx.aspx?xh=S2J01&Action=view");	// shown, not to be saved
		// Action=view renders every field disabled and drops the save button.
		Assert.Contains("value=\"英语\" name=\"txttkwyyz\" disabled", b.Html);
		Assert.Contains("value=\"2034-05-01\" disabled", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"不合格\">", b.Html);
		Assert.DoesNotContain("cmdAdd", b.Html);
	}

	[Fact]
	public void ADepartmentSecretaryEntersAnApplicantOfTheDepartment()
	{
		CoreTests.Codes();
		// The secretary belongs to department C2, which limits the department list on the entry
		// page.
		Site.Sql(@"insert into sys_user (userid, username, passwd, ssyx, role, status) values ('s2yx', N'二院测秘书', 'pw', 'C2', '', '0')
			insert into t_comm_useringroup (userid, groupcode) values ('s2yx', 'system')
			insert into dm_xslb (xslbm, xslb, xsfl, xwlx) values ('S2U', N'院同等类', '30', 'S2W')");
		var b = new Browser();
		b.Login("s2yx", "pw");
		b.Get("StudentRecords/yx_tdxlslist_add.aspx?returnPage=tdxlslist.aspx&xsfl=30");
		Assert.DoesNotContain("测试一院", b.Html);	// only the secretary's department
		b.Post(new() { ["droyx"] = "C2" }, "$droyx");
		b.Post(new() { ["txtxh"] = "S2K01", ["txtxm"] = "院同等", ["txtcsrq"] = "1991-04-05", ["droxslb"] = "S2U", ["drozy"] = "C201" }, "Imagebutton1.x");
		// A missing ID-card number is refused before the birth date is checked.
		Assert.Contains("alert('身份证号不可为空！')", b.Html);
		Assert.Contains("alert('请输入正确的出生日期!')", b.Post(new() { ["txtsfzh"] = "220", ["txtcsrq"] = "" }, "Imagebutton1.x"));	// not saved
		// A birth date without separators is refused too; only the dashed form saves.
		Assert.Contains("alert('请输入正确的出生日期!')", b.Post(new() { ["txtcsrq"] = "19910405" }, "Imagebutton1.x"));
		b.Post(new() { ["txtcsrq"] = "1991-04-05" }, "Imagebutton1.x");
		// Posting the same saved form again hits the existing number and alerts.
		b.Post(new(), "Imagebutton1.x");
		Assert.Contains("alert('已存在该学号,请重新输入!')", b.Html);
		b.Get("StudentRecords/yx_tdxlslist_add.aspx?studentid=S2K01");
		// Opening the student by number shows status 1.
		Assert.Contains("<span id=\"status\">1</span>", b.Html);
		b.Post(new() { ["txtxm"] = "院同等改" }, "Imagebutton1.x");
		b = Menu("tdxlsSearch.aspx");
		// After the name is edited, the admin's tdxlsSearch shows the new name with type,
		// department and major.
		Assert.Contains("<td>S2K01</td><td><a href=# onclick=javascript:window.open('/StudentRecords/tdxlsjbxx.aspx?xh=S2K01&Action=view','','') >院同等改</a></td><td>男</td><td>院同等类</td><td>测试二院</td><td>二院专业</td>", b.Html);
	}

	[Fact]
	public void ShowsAStudentWithHisRegistrations()
	{
		CoreTests.Codes();
		// One registration takes the current term's code from py_tabterm, the other has a null
		// term. The grid shows a term cell for the first and &nbsp; for the second, and zclx 1 and
		// 2 show as 正常注册 and 院系注册.
		Site.Sql(@"insert into xj_xszcxx (xh, termcode, zcrq, zcxq, zclx) select 'C0002', termCode, '2026-09-03', N'测秋季', '1' from py_tabterm where currentxq='1'
			insert into xj_xszcxx (xh, termcode, zcrq, zcxq, zclx) values ('C0002', null, '2026-09-05', N'测秋季', '2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("StudentRecords/student_zcinfo.aspx?xh=C0002&Action=view");
		// The info page shows the student's stored fields read-only with the department selected.
		Assert.Contains("value=\"李二\" readonly=\"ReadOnly\" name=\"txtxm\"", b.Html);
		Assert.Contains("value=\"2001-01-01\" readonly", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"C2\">测试二院</option>", b.Html);
		Assert.Matches("<td>[^<]+</td><td>测秋季</td><td>2026-09-03</td><td>正常注册</td>", b.Html);
		Assert.Contains("<td>&nbsp;</td><td>测秋季</td><td>2026-09-05</td><td>院系注册</td>", b.Html);
	}

	[Fact]
	public void RecordsEditsAndDeletesAStatusChange()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into dm_xjyd (ydlbm, ydlb) values ('S22', N'测休学')
			if not exists (select * from dm_xjyd where ydlbm='102') insert into dm_xjyd (ydlbm, ydlb) values ('102', N'复学')
			insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('S2V01', N'异动丁', 'C1', 'C101', '2030', 'C', '11', '1')");
		var b = Menu("student_yjyd.aspx");
		b.Post(new(), "$cmdAdd");
		// An unknown number is refused with the not-an-enrolled-student alert.
		b.Post(new() { ["txtxh"] = "NOPE", ["dlistyd"] = "S22", ["txtydrq"] = "2026-11-01" }, "$cmdAdd");
		Assert.Contains("alert('不存在该学号的在校生，请重新输入!')", b.Html);
		// A known number is a postback that fills in the name.
		b.Post(new() { ["txtxh"] = "S2V01" }, "$txtxh");
		Assert.Contains("value=\"异动丁\"", b.Html);
		// zt rdtocd stores the change with the 出档 choice, which the edit page shows checked below.
		b.Post(new() { ["dlistyd"] = "S22", ["txtydrq"] = "2026-11-01", ["txtydyy"] = "因病", ["zt"] = "rdtocd" }, "$cmdAdd");
		Assert.Contains("<td>S2V01</td><td>异动丁</td><td>测试一院</td><td>一院专业</td><td>测休学</td><td>2026-11-01</td><td>因病</td>", b.Html);
		// The edit link's query is HTML-encoded as &amp; in the page, so the regex matches it in
		// that form to take the record id.
		var id = System.Text.RegularExpressions.Regex.Match(b.Html, @"S2V01</td>.*?student_yjydAction.aspx\?Action=1&amp;id=(\d+)").Groups[1].Value;
		b.Get("StudentRecords/student_yjydAction.aspx?Action=1&id=" + id);
		Assert.Contains("<input id=\"rdtocd\" type=\"radio\" name=\"zt\" value=\"rdtocd\" checked", b.Html);	// 出档 now
		b.Post(new() { ["txtydyy"] = "因病休学" }, "$cmdAdd");
		Assert.Contains("<td>测休学</td><td>2026-11-01</td><td>因病休学</td>", b.Html);
		// Action=2 opens the same record read-only.
		b.Get("StudentRecords/student_yjydAction.aspx?Action=2&id=" + id);
		Assert.Contains("value=\"因病休学\" readonly=\"ReadOnly\" name=\"txtydyy\"", b.Html);
		b.Get("StudentRecords/student_yjyd.aspx");
		// A partial number still finds the record.
		b.Post(new() { ["txtxh"] = "S2V0" }, "btnSearch.x");
		Assert.Contains("因病休学", b.Html);
		Assert.Matches("window.open\\('[^']*exportfile.aspx\\?url=[^']*学生学籍异动信息.csv", b.Post(new(), "$lnkToExcel"));
		// Deleting the record removes its reason from the list.
		b.Post(new(), "$" + RowControl(b.Html, "因病休学", "LinkButton1"));
		Assert.DoesNotContain("因病休学", b.Html);
		b.Get("StudentRecords/student_yjydAction.aspx?Action=0");	// 复学 under a new number
		b.Post(new() { ["dlistyd"] = "102" }, "$dlistyd");
		// Ticking Chksfqy is a postback that brings up the new-number fields the next post fills.
		b.Post(new() { ["Chksfqy"] = "on" }, "$Chksfqy");
		// The readmission is stored under the old number S2V01 and creates S2V02, which the info
		// page then shows with the same name and status 1.
		b.Post(new() { ["txtxh"] = "S2V01", ["txtnewxh"] = "S2V02", ["drpnj"] = "2030", ["txtrxsj"] = "2026-12-01", ["txtydrq"] = "2026-12-01" }, "$cmdAdd");
		Assert.Contains("<td>S2V01</td><td>异动丁</td><td>测试一院</td><td>一院专业</td><td>复学</td>", b.Html);
		b.Get("StudentRecords/student_zcinfo.aspx?xh=S2V02&Action=view");
		Assert.Contains("value=\"异动丁\" readonly", b.Html);
		Assert.Contains("<span id=\"status\">1</span>", b.Html);
	}

	[Fact]
	public void RecordsMedicalInsuranceOfChosenStudentsThenEditsAndDeletesIt()
	{
		CoreTests.Codes();
		var b = Menu("student_ylbx.aspx");
		b.Post(new() { ["drpyx"] = "C2" }, "$drpyx");
		// Saving without a year is refused first; with a year but no ticked student, the
		// no-student alert follows.
		b.Post(new(), "ImageButton1.x");
		Assert.Contains("alert('请输入年度！')", b.Html);
		b.Post(new() { ["txtnd"] = "2041" }, "ImageButton1.x");
		Assert.Contains("alert('请选择获奖学生!')", b.Html);
		var chk = System.Text.RegularExpressions.Regex.Match(b.Html, @"name=""(dgData\$ctl\d+\$chkSel)"" /></td><td>C0002<").Groups[1].Value;
		// The amount and period fields with suffix 1 go with the ticked row.
		b.Post(new() { [chk] = "on", ["txtje1"] = "300", ["txtksny1"] = "2041-09-01", ["txtjzny1"] = "2042-08-31" }, "ImageButton1.x");
		Assert.Contains("alert('保存成功!')", b.Html);
		Assert.Contains("<td>C0002</td><td>李二</td><td>测试二院</td><td>&nbsp;</td><td>&nbsp;</td><td>2041-09-01</td><td>2042-08-31</td><td>300.00</td>", b.Html);
		b = Menu("student_ylbxcx.aspx");
		b.Post(new() { ["drpnd"] = "2041" }, "btnSearch.x");
		Assert.Contains("记录数：1", b.Html);
		// The row's amount box is edited and its LinkButton1 saves it, so the list then shows
		// 350.00.
		b.Post(new() { [RowControl(b.Html, "C0002", "txtje")] = "350" }, "$LinkButton1");
		Assert.Contains("alert('保存成功!')", b.Html);
		Assert.Contains("value=\"350.00\"", b.Html);
		Assert.Matches("window.open\\('[^']*exportfile.aspx\\?url=[^']*学生医疗保险情况统计.csv", b.Post(new(), "$lnkToExcel"));
		// LinkButton2 deletes the row, and the count drops from 1 to 0.
		b.Post(new(), "$" + RowControl(b.Html, "C0002", "LinkButton2"));
		Assert.Contains("记录数：0", b.Html);
	}

	[Fact]
	public void RecordsEditsAndDeletesAStudentLoan()
	{
		var b = Menu("student_lendmoney.aspx");
		b.Post(new(), "$cmdAdd");
		b.Post(new() { ["txtxh"] = "C0003" }, "$txtxh");
		Assert.Contains("value=\"赵三\"", b.Html);
		// The year amounts 3000 + 2000 = 5000 do not match the total 6000, so the page refuses
		// with the mismatch alert.
		b.Post(new() { ["txtje"] = "6000", ["txtnd1"] = "2026", ["txtnd1je"] = "3000", ["txtnd2"] = "2027", ["txtnd2je"] = "2000", ["txtksrq"] = "2026-09-01", ["txtjzrq"] = "2032-09-01", ["txtyy"] = "困难" }, "$cmdAdd");
		Assert.Contains("alert('输入的年度1金额、年度2金额、年度3金额与总金额不相等')", b.Html);
		// A third year of 1000 brings the sum to 6000, so the loan saves and its row shows
		// 6000.00.
		b.Post(new() { ["txtnd3"] = "2028", ["txtnd3je"] = "1000" }, "$cmdAdd");
		Assert.Contains("<td>C0003</td><td>赵三</td><td>测试一院</td><td>1</td><td>6000.00</td><td>2026-09-01</td><td>2032-09-01</td>", b.Html);
		// The edit link is matched in its &amp;-encoded form, as on the status-change page.
		var id = System.Text.RegularExpressions.Regex.Match(b.Html, @"C0003</td>.*?student_lendtaskAction.aspx\?Action=1&amp;id=(\d+)").Groups[1].Value;
		b.Get("StudentRecords/student_lendtaskAction.aspx?Action=1&id=" + id);
		Assert.Contains("name=\"txtnd3je\" value=\"1000.00\"", b.Html);
		// A total of 7000 saves because 3000 + 2000 + 2000 = 7000.
		b.Post(new() { ["txtje"] = "7000", ["txtnd3je"] = "2000" }, "$cmdAdd");
		Assert.Contains("<td>赵三</td><td>测试一院</td><td>1</td><td>7000.00</td>", b.Html);
		b.Post(new(), "$" + RowControl(b.Html, "7000.00", "LinkButton1"));
		Assert.DoesNotContain("7000.00", b.Html);
		b.Get("StudentRecords/student_lendtaskAction.aspx?Action=0");
		// A new loan for an unknown number is refused with the not-an-enrolled-student alert.
		b.Post(new() { ["txtxh"] = "NOPE", ["txtje"] = "1", ["txtnd1"] = "2026", ["txtnd1je"] = "1" }, "$cmdAdd");
		Assert.Contains("alert('不存在该学号的在校生，请重新输入!')", b.Html);
	}

	[Fact]
	public void MarksAStudentInArrearsAndBack()
	{
		var b = Menu("student_paytask.aspx");
		// The search by number shows the student as 正常.
		b.Post(new() { ["txtxh"] = "C0004" }, "btnSearch.x");
		Assert.Contains("<td>钱四</td><td>测试一院</td><td>2025</td><td>正常</td>", b.Html);
		b.Post(new(), "$" + RowControl(b.Html, "C0004", "LinkButton1"));	// 转欠费
		// dlistqf 1 lists students in arrears, where the student now shows as 欠费.
		b.Post(new() { ["dlistqf"] = "1" }, "btnSearch.x");
		Assert.Contains("<td>钱四</td><td>测试一院</td><td>2025</td><td>欠费</td>", b.Html);
		b.Post(new(), "$" + RowControl(b.Html, "C0004", "LinkButton1"));	// 转正常
		// Turning the student back to normal removes them from the arrears list.
		Assert.DoesNotContain("钱四", b.Html);
	}

	[Fact]
	public void RecordsAndRevokesAPunishment()
	{
		CoreTests.Codes();
		// identity_insert lets the record take the fixed id 92001, so the test can open it by that
		// id.
		Site.Sql(@"insert into dm_cf (cfm, cf) values ('S2J', N'测严重警告')
			set identity_insert xj_cfxx on
			insert into xj_cfxx (id, xh, cfm, cfyy, cfwh, cfrq, bz, zfbz) values (92001, 'C0004', 'S2J', N'旷课', N'校发91号', '2036-03-01', '', '0')
			set identity_insert xj_cfxx off");
		var b = new Browser();
		b.Login("admin", "admin123");
		// Action=2 shows the record read-only with the name, reason and punishment type filled in.
		b.Get("StudentRecords/student_jlxxAction.aspx?Action=2&id=92001");
		Assert.Contains("value=\"钱四\"", b.Html);
		Assert.Contains("value=\"旷课\" readonly=\"ReadOnly\" name=\"txtcfyy\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"S2J\">测严重警告</option>", b.Html);
		b.Get("StudentRecords/student_jlxxAction.aspx?Action=0");
		b.Post(new() { ["txtxh"] = "C0004" }, "$txtxh");
		b.Post(new(), "$cmdAdd");
		// A new record without a date is refused with the date alert; with a date but an unknown
		// number, the number alert follows.
		Assert.Contains("alert('请输入处理日期!')", b.Html);
		b.Post(new() { ["txtxh"] = "NOPE", ["txtcfrq"] = "2036-05-01" }, "$cmdAdd");
		Assert.Contains("alert('不存在该学号的在校生，请重新输入!')", b.Html);
		b.Get("StudentRecords/student_jlxxAction.aspx?Action=1&id=92001");
		b.Post(new() { ["zfbz"] = "on" }, "$zfbz");	// the revocation fields show
		// Once revocation is ticked, saving without a revocation date is refused.
		b.Post(new(), "$cmdAdd");
		Assert.Contains("alert('请输入撤消日期!')", b.Html);
		// saved, then sent back to the list student_cfxx.aspx (of studentrecords-1, not in the build yet)
		Record.Exception(() => b.Post(new() { ["txtcxrq"] = "2036-06-01", ["txtcxwh"] = "校发92号" }, "$cmdAdd"));
		b.Get("StudentRecords/student_jlxxAction.aspx?Action=2&id=92001");
		Assert.Contains("name=\"zfbz\" checked", b.Html);
		Assert.Contains("value=\"校发92号\"", b.Html);
		Assert.Contains("value=\"2036-06-01\"", b.Html);
	}

	/// <summary>
	/// Takes the alt attribute of the first inline base64 PNG and HTML-decodes it. It returns an
	/// empty string when the page has no such image.
	/// </summary>
	internal static string Alt(string html) => System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(html, "<img src=\"data:image/png;base64,[^\"]+\" alt=\"([^\"]*)\"").Groups[1].Value);

	[Fact]
	public void DisciplineSummaryCountsPerPunishmentAndDrawsTheChart()
	{
		CoreTests.Codes();
		// C0003 has xsfl 20 and is not counted, and C99 has no dm_cf name, so it counts as 其他.
		// That leaves 警告 2, 记过 1 and 其他 1 out of 4, which gives 50.00% and 25.00%.
		Site.Sql(@"insert into dm_cf (cfm, cf) values ('C91', N'警告'), ('C92', N'记过')
			insert into xj_cfxx (xh, cfm, cfrq, zfbz) values ('C0001', 'C91', '2026-03-01', '0'), ('C0001', 'C99', '2026-03-10', '0'),
			('C0002', 'C91', '2026-04-01', '0'), ('C0002', 'C92', '2026-05-01', '0'), ('C0003', 'C92', '2026-03-01', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/wjxstotal.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/wjxstotal.aspx");
		b.Post(new(), "cmdQuery.x");	// C0003 (xsfl 20) is no 学历生; C99 has no name: 其他
		var alt = Alt(b.Html);
		Assert.StartsWith("学历生违纪情况统计 日期:", alt);
		foreach (var p in new[] { "; 警告: 2", "; 记过: 1", "; 其他: 1" }) Assert.Contains(p, alt);
		Assert.Contains("<td>50.00%</td>", b.Html);
		Assert.Contains("<td>25.00%</td>", b.Html);
		// Switching to a column chart keeps the same counts in the alt text.
		b.Post(new() { ["radGraph"] = "Column" }, "$radGraph");
		Assert.Contains("; 警告: 2", Alt(b.Html));
		// From 2026-03-05 on, the 03-01 rows drop out, leaving one 其他, one 警告 and one 记过. That is
		// 1 each out of 3, so every share is 33.33%.
		b.Post(new() { ["drpGroup"] = "py_xs.xsmc", ["txtRqb"] = "2026-03-05" }, "cmdQuery.x");
		Assert.Matches("<td>测试二院</td>(<td>[01]</td>){3}", b.Html);
		Assert.Matches("<td>合计</td>(<td>1</td>){3}", b.Html);
		Assert.Matches("<td>百分比</td>(<td>33.33%</td>){3}", b.Html);
		Assert.DoesNotContain("警告: 2", Alt(b.Html));
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		// With department C2 and no start date, the print link opens the wjxstjReport report.
		b.Post(new() { ["txtRqb"] = "" }, "$LinkButton1");
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=wjxstjReport", b.Html);
		b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport");
		Assert.Contains("<h3 align=center>学生违纪情况统计</h3>", b.Html);
		Assert.Contains("院系:测试二院", b.Html);
		// For C2 only C0002 counts, with one 警告 and one 记过, and no C1 row appears.
		Assert.Matches("<td>测试二院</td>(<td>1</td>){2}</tr>", b.Html);
		Assert.DoesNotContain("测试一院", b.Html);
		b.Get("StudentRecords/wjxstotal.aspx");
		// A start date after every record gives no rows, so neither the total row nor any chart
		// point is shown.
		b.Post(new() { ["txtRqb"] = "2030-01-01" }, "cmdQuery.x");	// no rows: no table, no points
		Assert.DoesNotContain("合计", b.Html);
		Assert.DoesNotContain(": ", Alt(b.Html));
	}

	[Fact]
	public void NumbersAdmittedStudentsAndTransfersThemIntoXj()
	{
		// The 乙 record (major R2B2) is inserted before 甲 (major R2B1), so the expected numbering
		// shows the order follows major, not insertion.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('R2B', N'编排院')
			insert into dm_xslb (xslbm, xslb, xsfl) values ('R2X', N'编排硕士', '11')
			insert into dm_xhbpdmb (xslbm, xhbm) values ('R2X', 'R2YY')
			insert into zs_xj (xm, xb, nj, xslb, xsfl, yxsh, zydm, status, csrq, sfzh, passwd, lxdh) values
			(N'编排乙', N'女', '2091', 'R2X', '11', 'R2B', 'R2B2', '1', '1999-02-03', 'R2S2', '1', '139'),
			(N'编排甲', N'男', '2091', 'R2X', '11', 'R2B', 'R2B1', '1', '1998-01-02', 'R2S1', '1', '138')");
		try
		{
			var b = Menu("xsxhbp_xls.aspx");
			// The grade and degree-type query finds the two unnumbered admitted students.
			b.Post(new() { ["drpnj"] = "2091", ["droXWLX"] = "R2X" }, "Image2.x");
			Assert.Contains("(共:2人)", b.Html);
			b.Post(new(), "ImageButton1.x");	// 编排学号: prefix R2 + the grade's last two digits, by major
			Assert.Contains("(共:0人)", b.Html);	// none left unnumbered
			// The rdoyp view lists numbered students: R291000001 for the R2B1 student and
			// R291000002 for R2B2.
			b.Post(new() { ["bp"] = "rdoyp" }, "$rdoyp");
			Assert.Contains("<td>R291000001</td><td>编排甲</td><td>男</td><td>2091</td><td>R2B</td><td>R2B1</td>", b.Html);
			Assert.Contains("<td>R291000002</td><td>编排乙</td>", b.Html);
			b.Post(new(), "$btnSave");	// 转入学籍
			Assert.Contains("alert('转入成功！')", b.Html);
			Assert.Contains("(共:0人)", b.Html);	// gone from zs_xj
			// The copied record in xj keeps the name, birth date and ID number from zs_xj.
			b.Get("Student/student_info1.aspx?studentid=R291000001&Action=view");
			Assert.Contains("value=\"编排甲\"", b.Html);
			Assert.Contains("value=\"1998-01-02\"", b.Html);
			Assert.Contains("value=\"R2S1\"", b.Html);
			// Both transferred students now show in xlslist under their department.
			b = Menu("xlslist.aspx");
			b.Post(new() { ["SearchYxZy1$drpyx"] = "R2B" }, "$SearchYxZy1$drpyx");
			b.Post(new(), "cmdQuery.x");
			Assert.Contains(">编排甲</a>", b.Html);
			Assert.Contains(">编排乙</a>", b.Html);
		}
		finally { Site.Sql("delete from xj where xh like 'R291%' delete from zs_xj where xslb = 'R2X'"); }
	}
	[Fact]
	public void AnAdmittedStudentWhoseNumberIsTakenStaysToBeTransferred()
	{
		// The admitted student's number R2T0001 already belongs to an enrolled student in xj.
		Site.Sql(@"insert into dm_xslb (xslbm, xslb, xsfl) values ('R2T', N'重号硕士', '11')
			insert into xj (xh, xm, yxsh, nj, xslb, xsfl, status) values ('R2T0001', N'在校重号', 'C1', '2092', 'C', '11', '1')
			insert into zs_xj (xh, xm, xb, nj, xslb, xsfl, yxsh, zydm, status, csrq, sfzh, passwd) values ('R2T0001', N'录取重号', N'男', '2092', 'R2T', '11', 'C1', 'C101', '1', '1998-01-02', 'R2T1', '1')");
		try
		{
			var b = Menu("xsxhbp_xls.aspx");
			b.Post(new() { ["drpnj"] = "2092", ["droXWLX"] = "R2T" }, "Image2.x");
			b.Post(new() { ["bp"] = "rdoyp" }, "$rdoyp");
			Assert.Contains("<td>R2T0001</td><td>录取重号</td>", b.Html);
			b.Post(new(), "$btnSave");	// the number is taken in xj: not copied, so not deleted either
			// After the transfer is attempted, the admitted student is still listed in zs_xj.
			Assert.Contains("<td>R2T0001</td><td>录取重号</td>", b.Html);
		}
		finally { Site.Sql("delete from xj where xh = 'R2T0001' delete from zs_xj where xslb = 'R2T'"); }
	}

	[Fact]
	public void TheFeeEditShowsTheStoredReduction()
	{
		CoreTests.Codes();
		// identity_insert gives the payment the fixed id 92101, with sfjbx 1 stored for the
		// reduction.
		Site.Sql(@"insert into dm_xffylb (dm, dmmc) values ('R21', N'测学费') insert into dm_fkfs (dm, dmmc) values ('R2', N'测现金')
			set identity_insert xj_xsjfjlb on
			insert into xj_xsjfjlb (id, xh, djh, fylb, fkfs, jfje, nd, sfjbx) values (92101, 'C0002', 'R2DJ', 'R21', 'R2', 120, '2027', '1')
			set identity_insert xj_xsjfjlb off");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("StudentRecords/xsjfdjedit.aspx?id=92101");
		// The edit page must select 是 from the stored value rather than a default.
		Assert.Contains("<option selected=\"selected\" value=\"1\">是</option>", b.Html);
	}

	[Fact]
	public void EditingAStatusChangeClearsTheTransferMark()
	{
		CoreTests.Codes();
		// jsxym 3 on the student is shown by the edit page as a ticked chjsxy box.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, jsxym) values ('R2V01', N'转校戊', 'C1', 'C101', '2030', 'C', '11', '1', '3')
			set identity_insert xj_xjyd on
			insert into xj_xjyd (id, xh, ydm, ydrq) values (92201, 'R2V01', 'S22', '2026-10-01')
			set identity_insert xj_xjyd off");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("StudentRecords/student_yjydAction.aspx?Action=1&id=92201");
		Assert.Contains("name=\"chjsxy\" checked", b.Html);
		// Removing the checked attribute from the held page unticks the box for the next post, so
		// the saved mark must come back unticked.
		b.Html = b.Html.Replace("name=\"chjsxy\" checked=\"checked\"", "name=\"chjsxy\"");	// the mark unticked
		b.Post(new(), "$cmdAdd");
		b.Get("StudentRecords/student_yjydAction.aspx?Action=1&id=92201");
		Assert.DoesNotContain("name=\"chjsxy\" checked", b.Html);
	}

	[Fact]
	public void SaveAndExitWithATakenNumberStaysWithTheWarning()
	{
		CoreTests.Codes();
		Site.Sql("insert into xj (xh, xm, yxsh, nj, xslb, xsfl, status) values ('R2K01', N'已有同等', 'C2', '2030', 'C', '30', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("StudentRecords/yx_tdxlslist_add.aspx?returnPage=tdxlslist.aspx&xsfl=30");
		// cmdSaveExi with a number already in xj must not leave the page.
		b.Post(new() { ["txtxh"] = "R2K01", ["txtxm"] = "新同等", ["txtcsrq"] = "1991-04-05", ["txtsfzh"] = "221" }, "cmdSaveExi.x");
		Assert.Contains("alert('已存在该学号,请重新输入!')", b.Html);
		// The page stays on the add form with the duplicate alert instead of going to returnPage.
		Assert.EndsWith("/yx_tdxlslist_add.aspx", b.Url.AbsolutePath);
	}

	[Fact]
	public void AnAmountThatIsNoNumberKeepsTheStoredInsurance()
	{
		CoreTests.Codes();
		// A stored insurance row of 300 for year 2043 is what the failed edit must leave
		// unchanged.
		Site.Sql("insert into xj_ylbx (nd, xh, je, ksny, jzny) values ('2043', 'C0002', 300, '2043-09-01', '2044-08-31')");
		var b = Menu("student_ylbxcx.aspx");
		b.Post(new() { ["drpnd"] = "2043" }, "btnSearch.x");
		Assert.Contains("value=\"300.00\"", b.Html);
		var je = RowControl(b.Html, "C0002", "txtje");
		// The amount 3OO is not a number. The post is wrapped in Record.Exception so the test
		// carries on whether or not it throws.
		Record.Exception(() => b.Post(new() { [je] = "3OO" }, "$LinkButton1"));
		b = Menu("student_ylbxcx.aspx");
		b.Post(new() { ["drpnd"] = "2043" }, "btnSearch.x");
		// Reopening the list shows the stored 300.00, not the posted text.
		Assert.Contains("value=\"300.00\"", b.Html);
	}
}
