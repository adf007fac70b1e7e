/*
 * Drives the grade pages end to end through a logged-in Browser: each test seeds rows with
 * Site.Sql, checks that the left menu links to the page, then posts form fields and button names
 * and asserts on the HTML that comes back. Some tests also check tables afterwards with SQL that
 * raises an error when the expected row is missing. Tests in the "site" collection share data, so
 * each uses its own key prefix. Any change to syspara.xxdm or to admin's py_kkbj teaching rows is
 * undone in a finally block. Several flows hand a selection from a list page to a print or add
 * page, and reloading the print page shows the selection was used up.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>xls_zycjdprint (课程成绩单), xls_zycjddy (its print), xscjcx (学生成绩查询), zyxws_cjcx (专业学位生成绩查询) and its detail zyxws_cjcx_mx, xls_cjcx (学历生成绩查询) and its details xls_cjcx_mx, xjgl_mx1,
/// yx_ssscjdprint / yx_bsscjdprint (院系硕士/博士生成绩单) and their prints yx_ssscjdprint1 / yx_bsscjdprint1,
/// zqsxsh_dssh (中期筛选导师审核), zqsxsh_yjsy (中期筛选审核) and its form zqsxsh_shgc,
/// zyxws_byxfbjgmd (专业学位毕业学分不合格名单), xls_cjcx_kcbhprint (课程选修学生成绩表),
/// xls_cjcx_jsfw (任课课程学生成绩), zyxws_kcpjcjcx (专业学位课程平均成绩),
/// zyxws_ktbg (专业学位开题登记), zyxws_xscjdprint (专业学位研究生成绩单),
/// zyxws_gghcjjs_popwin (规格化成绩计算窗口, ?ctermcode=),
/// tdxls_ktbg (同等学力开题登记), tdxls_xscjdprint (同等学力研究生成绩单),
/// xls_cjlr_kc (按开课班录入成绩) and its print xls_cjlr_kc1,
/// xscjxg (学生成绩修改) and xsscsearch (已删除成绩还原),
/// xscjxgadd (按培养计划补录成绩, from xscjxg),
/// xls_cjlr_bj (任课教师录入成绩), zyxws_bjgxsmd (专业学位不及格学生名单),
/// ssscjdprintshz (school 10759's transcript, from GradeReportPrintPage),
/// ssscjdprint1_zgyk (硕士研究生成绩单, opened by TranscriptPrintPage),
/// xls_cjcx_kcbh (按开课班修改成绩), xls_cjlr_sjk (学历生实践课成绩录入), xls_cjlrsjk_yx (学历生实践课成绩录入(院系)).</summary>
[Collection("site")]
public class Grades3Tests
{
	/// <summary>
	/// Only the term 1 rows of CK01 are listed, although C0001 also has a term 2 score. CK02 has sj
	/// '1', so its 95 shows through cjlrfs as 优秀. An empty course number and an unknown one each
	/// get an alert instead of a list.
	/// </summary>
	[Fact]
	public void ListsTheCourseScoresOfTheTermAndChecksTheCourse()
	{
		CoreTests.Codes();
		// C0002's 55.4 carries cjsx '0', whose name 不及格 is what the list prints in the status
		// column. The rows with a null cjsx print 正常.
		Site.Sql(@"insert into py_kc (kcbh, kcmc, sj, pybj, yxsh) values ('CK01', N'测试课程', '0', '1', 'C1'), ('CK02', N'等级课程', '1', '1', 'C1')
			insert into cjlrfs (lrcj, mc) values (95, N'优秀')
			insert into dm_cjsx (cjsxm, cjsx) values ('0', N'不及格')
			insert into py_cj (xh, termcode, kcbh, cj, cjsx) values ('C0001', '1', 'CK01', 85, null), ('C0002', '1', 'CK01', 55.4, '0'), ('C0001', '2', 'CK01', 70, null), ('C0001', '1', 'CK02', 95, null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/xls_zycjdprint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/xls_zycjdprint.aspx");
		// Posting "Image2.x" presses the query image button, so the page reruns its search with
		// txtkcbh.
		b.Post(new() { ["txtkcbh"] = "CK01" }, "Image2.x");
		Assert.Contains("(共:2人)", b.Html);	// the current term only
		Assert.Contains("<td>C0001</td><td>张一</td><td>测试一院</td><td>一院专业</td><td>CK01</td><td>85</td><td>正常</td>", b.Html);
		// C0002's 55.4 is shown rounded to 55.
		Assert.Contains("<td>55</td><td>不及格</td>", b.Html);
		b.Post(new() { ["txtkcbh"] = "CK02" }, "Image2.x");
		Assert.Contains("<td>优秀</td>", b.Html);	// a graded course shows the grade's name
		// The export link does not build the sheet itself. It answers with a script that opens
		// xls_zycjddy.aspx, which the next test fetches to check the cell commands.
		b.Post(new() { ["txtkcbh"] = "CK01" }, "$lnkToExcel");
		Assert.StartsWith("<script language=javascript>window.open('xls_zycjddy.aspx')</script>", b.Html);
		b.Get("Grades/xls_zycjdprint.aspx");
		// b.Post returns the page HTML, so the alert text can be checked inline. An empty course
		// number and one missing from py_kc both stop before any list is built.
		Assert.Contains("alert('请输入课程编号！')", b.Post(new(), "Image2.x"));
		Assert.Contains("alert('输入的课程编号不存在，请查实！')", b.Post(new() { ["txtkcbh"] = "NONE" }, "Image2.x"));
	}

	/// <summary>
	/// The print page reads what the export postback left behind, so xls_zycjdprint must be queried
	/// with $lnkToExcel before xls_zycjddy.aspx is fetched. Here 66.6 is printed as '67'.
	/// </summary>
	[Fact]
	public void PrintsTheCourseScoresIntoTheCellReport()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kc (kcbh, kcmc, sj, pybj, yxsh) values ('CK03', N'打印课程', '0', '1', 'C1')
			insert into py_cj (xh, termcode, kcbh, cj, cjsx) values ('C0002', '1', 'CK03', 66.6, null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/xls_zycjdprint.aspx");
		b.Post(new() { ["txtkcbh"] = "CK03" }, "$lnkToExcel");
		b.Get("Grades/xls_zycjddy.aspx");
		// Each string completes a cWeb.SetCellString call the page emits. The header cell joins
		// the term name and the course name with two spaces.
		foreach (var s in new[] { "(2,2,0,'2026-2027学年第一学期  打印课程')", "(2,5,0,'测试二院')", "(6,5,0,'二院专业')", "(8,5,0,'C0002')", "(13,5,0,'李二')", "(17,5,0,'67')", "(15,5,0,'正常')" })
			Assert.Contains("cWeb.SetCellString" + s, b.Html);
		Assert.Contains("cWeb.PrintPreview(0,0);", b.Html);
	}

	/// <summary>
	/// A name with an apostrophe must reach the JavaScript call escaped as \', or the quoted
	/// argument would be cut short. O''Neil in the SQL literal stores a single apostrophe.
	/// </summary>
	[Fact]
	public void PrintsANameWithAnApostropheIntoTheCellReport()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('R3Q01', N'O''Neil', 'C1', 'C101', '1981', '10', '1')
			insert into py_kc (kcbh, kcmc, sj, pybj, yxsh) values ('R3K04', N'撇号课程', '0', '1', 'C1')
			insert into py_cj (xh, termcode, kcbh, cj, cjsx) values ('R3Q01', '1', 'R3K04', 80, null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/xls_zycjdprint.aspx");
		b.Post(new() { ["txtkcbh"] = "R3K04" }, "$lnkToExcel");
		Assert.Contains("cWeb.SetCellString(13,5,0,'O\\'Neil')", b.Get("Grades/xls_zycjddy.aspx"));
	}

	/// <summary>
	/// xscjcx shows the py_hiscj scores only after a matching xh and passwd. A wrong password
	/// alerts and shows nothing, and an empty xh alerts before any lookup.
	/// </summary>
	[Fact]
	public void StudentSeesTheHistoryScoresWithTheRightPassword()
	{
		Site.Sql(@"insert into xj (xh, xm, passwd) values ('G3S01', N'查成绩', 'pw1')
			insert into py_kc (kcbh, kcmc, sj) values ('G3K01', N'百分课', '0'), ('G3K02', N'等级课', '1')
			insert into py_pyjh (xh, kcbh, xklx) values ('G3S01', 'G3K01', '1')
			insert into py_hiscj (xh, kcbh, kcxf, xxxq, cj, pscj, qmcj, kslx) values ('G3S01', 'G3K01', 2, '1', 77.6, 80, 75, '1'), ('G3S01', 'G3K02', 1, '2', 80, null, null, '7')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/xscjcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/xscjcx.aspx");
		// The first GET carries no credentials, so no course may appear yet.
		Assert.DoesNotContain("百分课", b.Html);
		b.Post(new() { ["txtxh"] = "G3S01", ["txtpasswd"] = "pw1" }, "Image2.x");
		// 77.6 is printed rounded to 78. kcxf 2 shows as 2.0, and pscj 80 and qmcj 75 show with
		// one decimal.
		Assert.Contains("<td>百分课</td><td>2.0</td><td>1</td><td>80.0</td><td>75.0</td><td>78</td><td>考试</td><td>正常</td>", b.Html);
		// G3K02 has sj '1', so its 80 shows as 良. Its null pscj and qmcj render as &nbsp;. Its
		// kslx '7' row ends in 补考, while the kslx '1' row above ends in 正常.
		Assert.Contains("<td>等级课</td><td>1.0</td><td>2</td><td>&nbsp;</td><td>&nbsp;</td><td>良</td><td>考查</td><td>补考</td>", b.Html);
		b.Post(new() { ["txtxh"] = "G3S01", ["txtpasswd"] = "bad" }, "Image2.x");
		Assert.Contains("alert('学号或密码不正确，请重新输入！')", b.Html);
		// The failed login must also drop the list left over from the previous successful query.
		Assert.DoesNotContain("百分课", b.Html);
		Assert.Contains("alert('请输入学号！')", b.Post(new() { ["txtxh"] = "" }, "Image2.x"));
	}

	/// <summary>
	/// G3ZK2 fails at 50, so neither credit column of the list counts its 2 credits, and both show
	/// 3.0. The average 67.3 is (84.6 + 50) / 2, so the failed score is still part of the mean. On
	/// the detail page 84.6 prints as 85, and 3 of the 6 zxf credits are missing.
	/// </summary>
	[Fact]
	public void ProfessionalDegreeScoreQueryListsAndOpensTheDetail()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_zy (zydm, mc, zxf) values ('G3Y', N'工程类', 6)
			insert into xk_sbxwzy (xwzydm, xwzymc) values ('G3Y', N'工程硕士类')
			insert into xj (xh, xm, xb, yxsh, zydm, nj, xsfl, status) values ('G3Z01', N'专一', N'男', 'C2', 'G3Y', '2019', '20', '1')
			insert into py_kc (kcbh, kcmc, sj) values ('G3ZK1', N'学位一', '0'), ('G3ZK2', N'选修二', '0')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('G3Z01', '1', '1', 'G3ZK1', 84.6, 3, '1', '1'), ('G3Z01', '1', '2', 'G3ZK2', 50, 2, '0', '7')
			insert into py_ktbg (xh, ktrq) values ('G3Z01', '2025-03-04')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/zyxws_cjcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/zyxws_cjcx.aspx");
		b.Post(new() { ["txtbxh"] = "G3Z01", ["txtexh"] = "G3Z01" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>G3Z01</td><td>专一</td><td>男</td><td>2019</td><td>测试二院</td><td>工程硕士类</td><td>3.0</td><td>3.0</td><td>67.3</td>", b.Html);
		// Posting the first row's link answers with window.open, carrying studentid and
		// URL-encoded xsmc, zymc and xm values in the query string.
		Assert.Contains("window.open('zyxws_cjcx_mx.aspx?studentid=G3Z01&xsmc=%e6%b5%8b%e8%af%95%e4%ba%8c%e9%99%a2&zymc=%e5%b7%a5%e7%a8%8b%e7%a1%95%e5%a3%ab%e7%b1%bb&xm=%e4%b8%93%e4%b8%80')", b.Post(new(), "$dgData$ctl02$ctl00"));
		// Posting $Linkbutton1 with the same xh range makes the wjxstjReport page list the
		// student.
		b.Post(new() { ["txtbxh"] = "G3Z01", ["txtexh"] = "G3Z01" }, "$Linkbutton1");
		Assert.Contains("专一", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
		b.Get("Grades/zyxws_cjcx_mx.aspx?studentid=G3Z01");
		Assert.Contains("<td>G3ZK1</td><td>学位一</td><td>3.0</td><td>1</td><td>85</td><td>正常</td>", b.Html);
		Assert.Contains("<td>G3ZK2</td><td>选修二</td><td>2.0</td><td>2</td><td>50</td><td>补考</td>", b.Html);
		// py_ktbg has a row for G3Z01, so the detail prints its proposal date instead of 未开题.
		Assert.Contains("已开题,开题日期：  2025-03-04", b.Html);
		Assert.Contains("学分未修完，还差 3.0 学分．", b.Html);	// a failed course counts no credit
	}

	/// <summary>
	/// kslx '3' shows as 免考 and kslx '1' as 正常. The graded course G3XK2 shows its 83 as 良 from
	/// cjlrfs. Both courses pass, so their 5 credits meet zxf 5 and the detail says the credits are
	/// complete.
	/// </summary>
	[Fact]
	public void DegreeStudentScoreQueryListsPrintsAndShowsTheDetail()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_zy (zydm, mc, zxf) values ('G3M', N'学历专业', 5)
			insert into xj (xh, xm, xb, yxsh, zydm, nj, xsfl, status, dsbh) values ('G3X01', N'学一', N'女', 'C2', 'G3M', '2018', '11', '1', 'CD1')
			insert into py_kc (kcbh, kcmc, sj) values ('G3XK1', N'学位甲', '0'), ('G3XK2', N'等级乙', '1')
			insert into cjlrfs (lrcj, mc) values (83, N'良')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('G3X01', '1', '1', 'G3XK1', 90, 3, '1', '3'), ('G3X01', '1', '2', 'G3XK2', 83, 2, '0', '1')
			insert into py_sjhjxshdxf (xh, shsjcj, jxsjcj, xsbgcj) values ('G3X01', N'良', N'优', N'合格')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/xls_cjcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/xls_cjcx.aspx");
		// q is reused for $Linkbutton1, so the report covers the same xsfl and grade filter as the
		// list.
		var q = new Dictionary<string, string> { ["drpxsfl"] = "11", ["dronj"] = "2018" };
		b.Post(q, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>G3X01</td><td>学一</td><td>女</td><td>2018</td><td>测试二院</td><td>学历专业</td><td>5.0</td>", b.Html);
		// With the default xxdm the detail link targets xls_cjcx_mx.aspx. The next test switches
		// xxdm and expects xjgl_mx1.aspx instead.
		Assert.Contains("window.open('xls_cjcx_mx.aspx?studentid=G3X01&", b.Post(new(), "$dgData$ctl02$ctl00"));
		b.Post(q, "$Linkbutton1");
		// This page's print script points at BelbedorReport, while zyxws_cjcx above is read
		// through NsoftReport.
		Assert.Contains("BelbedorReport/doPrint.aspx?reportID=wjxstjReport", b.Html);
		Assert.Contains("<td>学一</td>", b.Get("BelbedorReport/doPrint.aspx?reportID=wjxstjReport"));
		b.Get("Grades/xls_cjcx_mx.aspx?studentid=G3X01");
		Assert.Contains("<td>G3XK1</td><td>学位甲</td><td>3.0</td><td>1</td><td>90</td><td>免考</td>", b.Html);
		Assert.Contains("<td>G3XK2</td><td>等级乙</td><td>2.0</td><td>2</td><td>良</td><td>正常</td>", b.Html);
		Assert.Contains("优</span>", b.Html);	// a doctoral student's practice rows are shown
		// No py_ktbg row exists for G3X01, so the detail reports no proposal.
		Assert.Contains("未开题", b.Html);
		Assert.Contains("学分已修完．", b.Html);
	}

	/// <summary>
	/// The list query runs under the default xxdm. Only the row link postback runs under 10530. The
	/// finally block puts 10000 back even if the assertion throws, so later tests see the usual
	/// value.
	/// </summary>
	[Fact]
	public void SchoolTenFiveThreeZeroOpensTheDetailWithMajorAndSupervisor()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_zy (zydm, mc, zxf) values ('G3N', N'另一专业', 5)
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status, dsbh) values ('G3X02', N'学二', 'C2', 'G3N', '2017', '10', '1', 'CD1')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('G3X02', '1', '1', 'G3XK3', 70, 2, '1', '1')
			insert into py_kc (kcbh, kcmc, sj) values ('G3XK3', N'学位丙', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/xls_cjcx.aspx");
		b.Post(new() { ["drpxsfl"] = "10", ["dronj"] = "2017" }, "cmdQuery.x");
		Site.Sql("update syspara set xxdm='10530'");
		try { Assert.Contains("window.open('xjgl_mx1.aspx?studentid=G3X02&", b.Post(new(), "$dgData$ctl02$ctl00")); }
		finally { Site.Sql("update syspara set xxdm='10000'"); }
		b.Get("Grades/xjgl_mx1.aspx?studentid=G3X02");
		// dsbh CD1 is printed by name as 王导师 next to the major.
		Assert.Contains("另一专业</span> 导师:<span id=\"lblds\">王导师</span>", b.Html);
		Assert.Contains("<td>G3XK3</td><td>学位丙</td><td>2.0</td><td>1</td><td>70</td><td>正常</td>", b.Html);
		// zxf 5 less the 2 credits of G3XK3 leaves 3.0 missing.
		Assert.Contains("学分未修完，还差 3.0 学分．", b.Html);
	}

	/// <summary>
	/// Both pages run the same flow but differ in xsfl, grade dropdown id, cell template, title and
	/// years. The expected 3年 and 4年 match xz '3' and xzb '4' of the shared major row.
	/// </summary>
	[Theory]
	[InlineData("yx_ssscjdprint", "10", "drpnj", "yx_cjd_ss.cll", "硕士生学习成绩单", "3年")]
	[InlineData("yx_bsscjdprint", "11", "GradeDropDown", "yx_cjd_bs.cll", "博士生学习成绩单", "4年")]
	public void DepartmentTranscriptPrintsTheChosenStudents(string page, string xsfl, string grade, string template, string title, string years)
	{
		CoreTests.Codes();
		// Deriving xh from xsfl gives each case its own student and course key, G3P10 or G3P11, so
		// the two cases don't collide. The py_zy insert is guarded because both cases share G3P.
		var xh = "G3P" + xsfl;
		Site.Sql(@"if not exists (select * from py_zy where zydm='G3P') insert into py_zy (zydm, mc, xz, xzb) values ('G3P', N'成绩单专业', '3', '4')
			insert into xj (xh, xm, xb, yxsh, zydm, nj, xsfl, status, rxrq) values (@p0, N'单一', N'男', 'C2', 'G3P', '2016', @p1, '1', '2016-09-01')
			insert into py_kc (kcbh, kcmc, sj) values (@p0, N'单课', '0')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values (@p0, '1', '1', @p0, 88, 2, '1', '1')", xh, xsfl);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains($"<a href=\"Grades/{page}.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get($"Grades/{page}.aspx");
		b.Post(new() { [grade] = "2016" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains($"<td>{xh}</td><td>单一</td><td>男</td><td>2016</td><td>测试二院</td><td>成绩单专业</td><td>2.0</td><td>2.0</td>", b.Html);
		// With no row checked, the print button only alerts.
		Assert.Contains("alert('请选择要打印的学生!')", b.Post(new(), "$linkPrint"));
		// Checking the first row's chkSel and printing opens the page's print twin, whose name is
		// the page name with 1 appended.
		Assert.Contains($"window.open('{page}1.aspx')", b.Post(new() { ["dgData$ctl02$chkSel"] = "on" }, "$linkPrint"));
		b.Get($"Grades/{page}1.aspx");
		// The print page fills the student header, department, major, years and the entry month
		// taken from rxrq. It also fills the course row, with credit 2.0 as a double and score 88,
		// and a title made of the department name and the page's transcript title.
		foreach (var c in new[] { $"OpenFile('/celltemplate/{template}'", $"SetCellString(2,3,0,'学号：{xh}    姓名：单一')", "SetCellString(6,3,0,'测试二院')", "SetCellString(6,4,0,'成绩单专业')", $"SetCellString(9,4,0,'{years}')",
			"SetCellString(2,4,0,'入学年月：2016年09月')", "SetCellString(2,7,0,'单课')", "SetCellDouble(3,7,0,2.0)", "SetCellString(5,7,0,'88')", $"测试二院{title}'", "SetCellString(7,37,0,'0.0')" })
			Assert.Contains(c, b.Html);
		Assert.DoesNotContain("cWeb.OpenFile", b.Get($"Grades/{page}1.aspx"));	// reloaded: the selection was taken out of the session
	}

	/// <summary>
	/// The supervisor list and the review page both work on the student in zqsxdjb. The tutor's
	/// comment saved on the first page comes back on reload. The review page then moves the student
	/// from 未审 to 己审 once a grade and remark are saved.
	/// </summary>
	[Fact]
	public void MidtermScreeningIsCommentedBySupervisorAndReviewed()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status, dsbh, yjfx) values ('G3Q01', N'中一', 'C2', 'C201', '2015', '10', '1', 'CD1', N'方向甲')
			insert into zqsxdjb (xh, jlcf) values ('G3Q01', N'无')
			insert into py_kc (kcbh, kcmc, sj) values ('G3QK1', N'绩点课', '0')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('G3Q01', '1', '1', 'G3QK1', 85, 2, '1', '1')
			insert into py_pyjh (xh, kcbh, kcxf, xklx) values ('G3Q01', 'G3QK1', 2, '1'), ('G3Q01', 'G3QK2', 3, '1')
			delete from jsbh_dsbh where jsbh='admin'");	// admin no supervisor (Scheduling1Tests make it one): the tutor's list shows every student
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/zqsxsh_dssh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/zqsxsh_dssh.aspx");
		// The row is found by its G3Q01 cell because control ids follow row order. The comment box
		// name found in that row is then reused to name the row's link button.
		var row = Regex.Match(b.Html, @"<tr[^>]*>\s*<td>G3Q01</td>.*?</tr>", RegexOptions.Singleline).Value;
		var box = Regex.Match(row, "name=\"([^\"]*txtdsyj)\"").Groups[1].Value;
		Assert.Contains("alert('保存成功!')", b.Post(new() { [box] = "同意参加" }, "$cmdAdd"));
		// Replacing the txtdsyj suffix with ctl00 gives the same row's view link, which opens
		// ReviewViewPage for that student.
		Assert.Contains("window.open('ReviewViewPage.aspx?xh=G3Q01')", b.Post(new(), "$" + box.Replace("txtdsyj", "ctl00")));
		Assert.Contains("value=\"同意参加\"", b.Get("Grades/zqsxsh_dssh.aspx"));

		Assert.Contains("<a href=\"Grades/zqsxsh_yjsy.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/zqsxsh_yjsy.aspx");
		// txtbxh narrows the list to one student, so row ctl02 below is G3Q01.
		b.Post(new() { ["txtbxh"] = "G3Q01" }, "cmdQuery.x");
		Assert.Contains("<td>G3Q01</td><td>中一</td><td>&nbsp;</td><td>测试二院</td><td>&nbsp;</td><td>未审</td>", b.Html);
		// With xxdm 10856 the row link leads to zqsxsh_shgc. The value is restored in finally
		// right after the postback, before the form is checked.
		Site.Sql("update syspara set xxdm='10856'");
		try { b.Post(new(), "$dgData$ctl02$ctl00"); }
		finally { Site.Sql("update syspara set xxdm='10000'"); }
		Assert.EndsWith("zqsxsh_shgc.aspx?xh=G3Q01", b.Url.ToString());
		Assert.Contains("<span id=\"lblds\">王导师</span>", b.Html);
		Assert.Contains("<span id=\"lblxwkcjd\">3.50</span>", b.Html);	// (85-50)/10
		Assert.Contains("<span id=\"lblwxxwxf\">3.0</span>", b.Html);	// the plan's 5 degree credits less the 2 passed
		Assert.Contains("value=\"无\"", b.Html);
		// Saving the grade and the remark returns to the review list.
		b.Post(new() { ["drpkhdj"] = "良好", ["txtjbyj"] = "考核通过" }, "$cmdAdd");
		Assert.EndsWith("zqsxsh_yjsy.aspx", b.Url.ToString());
		// Setting the sh radio to rdosh lists reviewed students, and the row shows the saved
		// remark with 己审.
		b.Post(new() { ["txtbxh"] = "G3Q01", ["sh"] = "rdosh" }, "cmdQuery.x");
		Assert.Contains("<td>G3Q01</td><td>中一</td><td>&nbsp;</td><td>测试二院</td><td>考核通过</td><td>己审</td>", b.Html);
	}

	/// <summary>
	/// G3W01 earned 4 credits on G3WK1 and failed the 6-credit G3WK2 at 40. Against zxf 10 the row
	/// therefore shows 10.0, 4.0 and 6.0. G3W02 earned 10 and is not listed.
	/// </summary>
	[Fact]
	public void ProfessionalDegreeCreditFailListsWhoLacksPlanCreditsInTheClass()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj_zyxwbjxx (bjbh, bjmc, nj) values ('G3BJ', N'工硕一班', '2014')
			insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, bjbh) values ('G3W01', N'缺一', 'C1', 'C185', '2014', 'E', '21', '1', 'G3BJ'), ('G3W02', N'满二', 'C1', 'C185', '2014', 'E', '21', '1', 'G3BJ')
			insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf) values ('C185', '21', '2014', 'C1', 4, 10)
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('G3W01', '1', 'G3WK1', 80, 4, '1'), ('G3W01', '1', 'G3WK2', 40, 6, '0'), ('G3W02', '1', 'G3WK1', 90, 10, '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/zyxws_byxfbjgmd.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/zyxws_byxfbjgmd.aspx");
		// Posting drpnj alone is the postback that fills drpbj with the classes of that grade.
		b.Post(new() { ["drpnj"] = "2014" });
		Assert.Contains("<option value=\"G3BJ\">工硕一班</option>", b.Html);
		// The student category comes from a user control, hence the prefixed field name.
		var q = new Dictionary<string, string> { ["SearchZyxwsXslb1$drpxslb"] = "E", ["drpbj"] = "G3BJ" };
		b.Post(q, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);	// a failed course counts no credit; G3W02 meets the plan
		Assert.Contains("<td>G3W01</td><td>缺一</td><td>测试一院</td><td>一院工程硕士</td><td>10.0</td><td>4.0</td><td>6.0</td>", b.Html);
		Assert.Contains("BelbedorReport/doPrint.aspx?reportID=wjxstjReport", b.Post(q, "$Linkbutton1"));
		Assert.Contains("<td>缺一</td>", b.Get("BelbedorReport/doPrint.aspx?reportID=wjxstjReport"));
	}

	[Fact]
	public void CourseScoreSheetListsTheCoursesStudentsAndPrints()
	{
		CoreTests.Codes();
		// py_kkbj's yx is empty, yet the course still appears in the admin's dropdown.
		Site.Sql(@"insert into py_kkbj (termcode, kcbh, kcmc, yx) values (1, 'G3KB1', N'选修甲', '')
			insert into py_kc (kcbh, kcmc, sj) values ('G3KB1', N'选修甲', '0')
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('G3V01', N'选一', 'C2', 'C201', '2012', '10', '1'), ('G3V02', N'专二', 'C2', 'C185', '2012', '21', '1')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('G3V01', '1', '1', 'G3KB1', 76.5, 2, '0', '1'), ('G3V02', '1', '1', 'G3KB1', 90, 2, '0', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/xls_cjcx_kcbhprint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/xls_cjcx_kcbhprint.aspx");
		Assert.Contains("value=\"G3KB1\">G3KB1 选修甲</option>", b.Html);	// the courses of the user's department
		b.Post(new() { ["drpkc"] = "G3KB1" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);	// academic students only
		// 76.5 prints as 77 and xwk '0' as 否. G3V02 has xsfl '21' and is not listed.
		Assert.Contains("<td>G3V01</td><td>选一</td><td>2.0</td><td>77</td><td>否</td><td>1</td>", b.Html);
		Assert.Contains("doPrint.aspx?reportID=bjxscxReport", b.Post(new() { ["drpkc"] = "G3KB1" }, "$linkPrint"));
		Assert.Contains("<td>选一</td>", b.Get("NsoftReport/doPrint.aspx?reportID=bjxscxReport"));
	}

	/// <summary>
	/// r3yx0 belongs to R3N, which has no py_kkbj rows. Printing with no course chosen must still
	/// answer with the report link.
	/// </summary>
	[Fact]
	public void CourseScoreSheetOfADepartmentWithoutClassesPrints()
	{
		Site.Sql("insert into sys_user (userid, username, passwd, ssyx, role, status) values ('r3yx0', N'无课秘书', 'pw', 'R3N', '', '0') insert into t_comm_useringroup (userid, groupcode) values ('r3yx0', 'system')");
		var b = new Browser();
		b.Login("r3yx0", "pw");
		b.Get("Grades/xls_cjcx_kcbhprint.aspx");
		Assert.Contains("doPrint.aspx?reportID=bjxscxReport", b.Post(new(), "$linkPrint"));
	}

	/// <summary>
	/// The course has two scores, in terms 2 and 1. Choosing droxq 2 lists only the 72, shown as 中等
	/// through cjlrfs because the course has sj '1'. The try block lets finally remove admin's
	/// teaching row.
	/// </summary>
	[Fact]
	public void TeacherSeesTheScoresOfTheCoursesTaught()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kkbj (termcode, kcbh, kcmc, zjjsbh) values (2, 'G3JS1', N'任课甲', 'admin')
			insert into py_kc (kcbh, kcmc, sj) values ('G3JS1', N'任课甲', '1')
			insert into cjlrfs (lrcj, mc) values (72, N'中等')
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('G3T01', N'任一', 'C2', 'C201', '2011', '10', '1')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('G3T01', '2', '2', 'G3JS1', 72, 1, '1', '1'), ('G3T01', '1', '1', 'G3JS1', 50, 1, '1', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Grades/xls_cjcx_jsfw.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
			b.Get("Grades/xls_cjcx_jsfw.aspx");
			Assert.Contains("value=\"G3JS1\">G3JS1 任课甲</option>", b.Html);	// the user's courses of the latest term
			b.Post(new() { ["droxq"] = "2", ["drpkc"] = "G3JS1" }, "cmdQuery.x");
			Assert.Contains("(共:1人)", b.Html);	// that term's scores only
			Assert.Contains("<td>G3T01</td><td>任一</td><td>1.0</td><td>中等</td><td>是</td><td>2</td>", b.Html);
			Assert.Contains("BelbedorReport/doPrint.aspx?reportID=bjxscxReport", b.Post(new() { ["droxq"] = "2", ["drpkc"] = "G3JS1" }, "$linkPrint"));
			Assert.Contains("<td>中等</td>", b.Get("BelbedorReport/doPrint.aspx?reportID=bjxscxReport"));
		}
		finally { Site.Sql("delete from py_kkbj where kcbh='G3JS1'"); }	// admin teaches nothing for the other tests
	}

	/// <summary>
	/// r3js0 teaches no course, and the print postback must still reach the report.
	/// </summary>
	[Fact]
	public void TeacherWithoutCoursesPrintsAnEmptySheet()
	{
		Site.Sql("insert into sys_user (userid, username, passwd, ssyx, role, status) values ('r3js0', N'无课教师', 'pw', '', '', '0') insert into t_comm_useringroup (userid, groupcode) values ('r3js0', 'system')");
		var b = new Browser();
		b.Login("r3js0", "pw");
		b.Get("Grades/xls_cjcx_jsfw.aspx");
		Assert.Contains("BelbedorReport/doPrint.aspx?reportID=bjxscxReport", b.Post(new(), "$linkPrint"));
	}

	/// <summary>
	/// The two professional-degree students of term 1 give 90 and 71. Their mean of 80.5 shows as
	/// 81. The 10 of the xsfl '10' student and the term 2 score of 20 are left out.
	/// </summary>
	[Fact]
	public void ProfessionalDegreeCourseAveragesPerCourse()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('G3Y', N'平均院')
			insert into py_kc (kcbh, kcmc, yxsh) values ('G3PJ1', N'平均课', 'G3Y')
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('G3J01', N'均一', 'C1', 'C185', '2010', '21', '1'), ('G3J02', N'均二', 'C1', 'C185', '2010', '21', '1'), ('G3J03', N'学硕', 'C1', 'C101', '2010', '10', '1')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf) values ('G3J01', '1', 'G3PJ1', 90, 2), ('G3J02', '1', 'G3PJ1', 71, 2), ('G3J03', '1', 'G3PJ1', 10, 2), ('G3J01', '2', 'G3PJ1', 20, 2)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/zyxws_kcpjcjcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/zyxws_kcpjcjcx.aspx");
		// The term and the department come from search user controls. SearchYx1 picks G3Y, which
		// owns the course through py_kc.yxsh.
		b.Post(new() { ["searchterm1$drpxq"] = "1", ["SearchYx1$drpyx"] = "G3Y" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>G3PJ1</td><td>平均课</td><td>90</td><td>71</td><td>81</td>", b.Html);	// professional degree students of the term only
	}

	/// <summary>
	/// Registering a checked student marks them 己开题 with today's date. The date can then be changed
	/// only in yyyy-MM-dd form, and LinkButton1 takes the registration back to 未开题.
	/// </summary>
	[Fact]
	public void ProfessionalDegreeProposalIsRegisteredDatedAndRemoved()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('G3K01', N'开一', 'C1', 'C185', '2009', '21', '1')
			insert into xw_lwktbgsqb (xh, lwtm) values ('G3K01', N'题目')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/zyxws_ktbg.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/zyxws_ktbg.aspx");
		var q = new Dictionary<string, string> { ["txtxh"] = "G3K01" };
		b.Post(q, "cmdQuery.x");
		Assert.Contains("<td>测试一院</td><td>一院工程硕士</td><td>G3K01</td><td>开一</td><td>未开题</td>", b.Html);
		// No row is checked, so only an alert comes back.
		Assert.Contains("alert('请选择学生!')", b.Post(q, "$btnkt"));
		b.Post(new() { ["txtxh"] = "G3K01", ["dgData$ctl02$chkSel"] = "on" }, "$btnkt");
		// The date box is filled with the server's current date, so the expected value is built
		// from DateTime.Now in the same format.
		Assert.Contains($"<td>G3K01</td><td>开一</td><td>己开题</td><td><input type=\"text\" value=\"{DateTime.Now:yyyy-MM-dd}\"", b.Html);
		// A date written in another form is refused with the format alert, and the stored date
		// stays as it was.
		Assert.Contains("alert('请输入正确的日期格式,如(2005-01-01)')", b.Post(new() { ["dgData$ctl02$txtktrq"] = "2025年5月6日" }, "$dgData$ctl02$LinkButton2"));
		Assert.Contains("alert('修改成功!')", b.Post(new() { ["dgData$ctl02$txtktrq"] = "2025-05-06" }, "$dgData$ctl02$LinkButton2"));
		Assert.Contains("value=\"2025-05-06\"", b.Html);
		// The row's LinkButton1 removes the registration.
		b.Post(new(), "$dgData$ctl02$LinkButton1");
		Assert.Contains("<td>开一</td><td>未开题</td>", b.Html);
	}

	/// <summary>
	/// 80 with 3 degree credits and 70 with 2 non-degree credits give 5.0 total and 3.0 degree
	/// credits. msjg '0' blocks the 答辩 transcript with 未通过, while 存档 opens GradeReportPrint.
	/// </summary>
	[Fact]
	public void ProfessionalDegreeTranscriptListChoosesPrintsAndExports()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, rxrq) values ('G3D01', N'单专', 'C1', 'C185', '2008', 'E', '21', '1', '2008-09-01')
			insert into py_kc (kcbh, kcmc) values ('G3DK1', N'单专课')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('G3D01', '1', '1', 'G3DK1', 80, 3, '1', '1'), ('G3D01', '1', '1', 'G3DK2', 70, 2, '0', '1')
			insert into db_msxsxx (xh, msjg) values ('G3D01', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/zyxws_xscjdprint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/zyxws_xscjdprint.aspx");
		// An empty query is refused before any search.
		Assert.Contains("alert('请输入查询条件!')", b.Post(new(), "cmdQuery.x"));
		var q = new Dictionary<string, string> { ["txtbxh"] = "G3D01" };
		b.Post(q, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains(">单专</a></td><td>测试一院</td><td>2008-09-01</td><td>5.0</td><td>3.0</td>", b.Html);
		Assert.Contains("alert('请选择要打印的学生!')", b.Post(q, "$linkPrint"));
		b.Post(new() { ["txtbxh"] = "G3D01", ["dgData$ctl02$chkSel"] = "on", ["drpcjdlb"] = "答辩" }, "$linkPrint");
		Assert.Contains("学号：G3D01盲审结果未通过，答辩成绩单不能打印", b.Html);
		Assert.DoesNotContain("GradeReportPrint", b.Html);	// the message takes the place of the print window
		Assert.Contains("window.open('GradeReportPrint.aspx')", b.Post(new() { ["txtbxh"] = "G3D01", ["dgData$ctl02$chkSel"] = "on", ["drpcjdlb"] = "存档" }, "$linkPrint"));
		// The export answers with a DBF path inside a generated folder under /out/, so only the
		// shape of the path is matched.
		Assert.Matches("/out/\\w+/xscjxxb.dbf'\\)", b.Post(new() { ["txtbxh"] = "G3D01", ["dgData$ctl02$chkSel"] = "on" }, "$Linkbutton1"));
	}

	/// <summary>
	/// The popup recomputes gghcj for the whole term named by ctermcode and hands '1' back to its
	/// opener. A ctermcode matching no term gets an alert instead.
	/// </summary>
	[Fact]
	public void NormalizedScoreWindowRecalculatesTheTerm()
	{
		Site.Sql(@"insert into py_cj (xh, termcode, kcbh, cj, kcxf) values ('G3G01', '9', 'G3GK1', 80, 2), ('G3G02', '9', 'G3GK1', 40, 2)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("window.returnValue = '1'", b.Get("Grades/zyxws_gghcjjs_popwin.aspx?ctermcode=9"));
		Assert.Contains("正在重新计算学生规格化成绩", b.Html);
		// The check raises an error unless G3G02's gghcj is exactly 50, that is 40 / 80 * 100.
		Site.Sql("if (select gghcj from py_cj where xh='G3G02' and kcbh='G3GK1')<>50 raiserror('gghcj', 16, 1)");	// 40 of the best 80
		Assert.Contains("alert('当前学期设置错误,请与管理员联系解决这个问题!')", b.Get("Grades/zyxws_gghcjjs_popwin.aspx?ctermcode=x"));
	}

	/// <summary>
	/// G3E02 has no xw_lwktbgsqb row and is left out of the list. The register, date and remove
	/// steps mirror the professional degree flow, here on tdxls_ktbg.
	/// </summary>
	[Fact]
	public void EquivalentEducationProposalIsRegisteredDatedAndRemoved()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('G3E01', N'同开', 'C1', 'C101', '2007', '30', '1'), ('G3E02', N'未申请', 'C1', 'C101', '2007', '30', '1')
			insert into xw_lwktbgsqb (xh, lwtm) values ('G3E01', N'题目')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/tdxls_ktbg.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/tdxls_ktbg.aspx");
		// The grade comes from the SearchNj1 user control, and 2007 is shared only by the two
		// students inserted here.
		b.Post(new() { ["SearchNj1$drpnj"] = "2007" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);	// students with a proposal application only
		Assert.Contains("<td>测试一院</td><td>&nbsp;</td><td>G3E01</td><td>同开</td><td>未开题</td>", b.Html);
		Assert.Contains("alert('请选择学生!')", b.Post(new(), "$btnkt"));
		b.Post(new() { ["dgData$ctl02$chkSel"] = "on" }, "$btnkt");
		Assert.Contains("<td>同开</td><td>己开题</td>", b.Html);
		Assert.Contains("alert('请输入正确的日期格式,如(2005-01-01)')", b.Post(new() { ["dgData$ctl02$txtktrq"] = "2024年1月2日" }, "$dgData$ctl02$LinkButton2"));
		Assert.Contains("alert('修改成功!')", b.Post(new() { ["dgData$ctl02$txtktrq"] = "2024-01-02" }, "$dgData$ctl02$LinkButton2"));
		Assert.Contains("value=\"2024-01-02\"", b.Html);
		b.Post(new(), "$dgData$ctl02$LinkButton1");
		Assert.Contains("<td>同开</td><td>未开题</td>", b.Html);
	}

	[Fact]
	public void EquivalentEducationTranscriptListChoosesPrintsAndExports()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status, rxrq) values ('G3F01', N'同单', 'C2', 'C201', '2006', '30', '1', '2006-03-01')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('G3F01', '1', '1', 'G3FK1', 66, 2, '1', '1')
			insert into db_msxsxx (xh) values ('G3F01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/tdxls_xscjdprint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/tdxls_xscjdprint.aspx");
		Assert.Contains("alert('请输入查询条件!')", b.Post(new(), "cmdQuery.x"));
		var q = new Dictionary<string, string> { ["txtbxh"] = "G3F01" };
		b.Post(q, "cmdQuery.x");
		Assert.Contains(">同单</a></td><td>测试二院</td><td>2006-03-01</td><td>2.0</td><td>2.0</td>", b.Html);
		Assert.Contains("alert('请选择要打印的学生!')", b.Post(q, "$linkPrint"));
		var chosen = new Dictionary<string, string> { ["txtbxh"] = "G3F01", ["dgData$ctl02$chkSel"] = "on", ["drpcjdlb"] = "答辩" };
		// db_msxsxx has a row with a null msjg, which gives the 未返回 message, where msjg '0' gave
		// 未通过.
		Assert.Contains("学号：G3F01盲审结果未返回，答辩成绩单不能打印", b.Post(chosen, "$linkPrint"));
		chosen["drpcjdlb"] = "存档";
		// The same chosen dictionary is reused with drpcjdlb switched, so the checked row and the
		// query stay the same.
		Assert.Contains("window.open('TranscriptPrintPage2.aspx')", b.Post(chosen, "$linkPrint"));
		Assert.Matches("/out/\\w+/xscjxxb.dbf'\\)", b.Post(chosen, "$Linkbutton1"));
	}

	/// <summary>
	/// Non-numeric text in a score box is refused. The average leaves out the 0 of an absent
	/// student. Saving rounds 84.6 to 85.0 and marks the 0 row 补考, and Image1 deletes the class's
	/// scores.
	/// </summary>
	[Fact]
	public void ClassScoresAreEnteredAveragedPrintedAndDeleted()
	{
		CoreTests.Codes();
		// The status names 正常 and 补考 are inserted only when missing, because other tests may have
		// added them already.
		Site.Sql(@"if not exists (select * from dm_cjsx where cjsxm='1') insert into dm_cjsx (cjsxm, cjsx) values ('1', N'正常')
			if not exists (select * from dm_cjsx where cjsxm='2') insert into dm_cjsx (cjsxm, cjsx) values ('2', N'补考')
			insert into py_xs (xsbh, xsmc) values ('G3C', N'录入院')
			insert into py_kc (kcbh, kcmc, sj) values ('G3LK1', N'录入课', '0')
			insert into py_kc_xslb (kcbh, xslb) values ('G3LK1', 'C')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf) values (1, N'录入一班', 'G3LK1', N'录入课', 'G3C', 3)
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status, rxrq) values ('G3L01', N'录一', 'G3C', 'C101', '2005', '10', '1', '2025-09-01'), ('G3L02', N'录二', 'G3C', 'C101', '2005', '10', '1', '2025-09-01')
			insert into py_kkbj_xkjg (xh, bjid, lb) select xh, (select id from py_kkbj where kcbh='G3LK1'), '0' from xj where xh in ('G3L01', 'G3L02')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/xls_cjlr_kc.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/xls_cjlr_kc.aspx");
		// Choosing drpyx posts back to fill the course list with G3C's classes.
		b.Post(new() { ["drpyx"] = "G3C" });
		Assert.Contains("G3LK1 录入课</option>", b.Html);
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		// Any non-numeric entry stops the save for the whole grid and marks the bad box.
		Assert.Contains("alert('考核成绩出现非法数据(绿色标记部分)，请修正!')", b.Post(new() { ["dgData$ctl01$txtCJ"] = "abc" }, "$Linkbutton2"));
		var scores = new Dictionary<string, string> { ["dgData$ctl01$txtCJ"] = "84.6", ["dgData$ctl02$txtCJ"] = "0" };
		Assert.Contains("平均成绩:84.6分", b.Post(scores, "$Linkbutton1"));	// an absent student (0) is left out
		Assert.Contains("alert('保存成功')", b.Post(scores, "$Linkbutton2"));
		Assert.Contains("<td>G3L01</td><td>录一</td><td>正常</td><td><input type=\"text\" value=\"85.0\"", b.Html);	// saved, rounded
		// 0 is saved as 0.0 with status 补考.
		Assert.Contains("<td>G3L02</td><td>录二</td><td>补考</td><td><input type=\"text\" value=\"0.0\"", b.Html);
		// $linkPrint opens xls_cjlr_kc1, which prints the saved scores under the term, department
		// and course heading.
		Assert.Contains("window.open('xls_cjlr_kc1.aspx')", b.Post(new(), "$linkPrint"));
		b.Get("Grades/xls_cjlr_kc1.aspx");
		Assert.Contains("2026-2027学年第一学期  录入院  录入课", b.Html);
		Assert.Contains("<td>G3L01</td><td>录一</td><td>录入院</td><td>一院专业</td><td>85.0</td>", b.Html);
		// The page is loaded afresh and the department chosen again before deleting.
		b.Get("Grades/xls_cjlr_kc.aspx");
		b.Post(new() { ["drpyx"] = "G3C" });
		// Image1 deletes the saved scores of the shown class, so 85.0 no longer appears in the
		// grid.
		Assert.Contains("alert('删除成功！')", b.Post(new(), "Image1.x"));
		Assert.DoesNotContain("value=\"85.0\"", b.Html);
	}

	/// <summary>
	/// On xscjxg a score is edited with a remark, the change is logged in py_cj_xgjl, and the score
	/// is deleted. xsscsearch then restores it for the student last queried, and the restored row
	/// keeps the 复核 remark.
	/// </summary>
	[Fact]
	public void StudentScoreIsEditedDeletedAndRestored()
	{
		Site.Sql(@"if not exists (select * from dm_cjsx where cjsxm='1') insert into dm_cjsx (cjsxm, cjsx) values ('1', N'正常')
			insert into xj (xh, xm, nj, xsfl, status) values ('G3M01', N'改成绩', '2004', '10', '1')
			insert into py_kc (kcbh, kcmc, sj, kcxf) values ('G3MK1', N'修改课', '0', 3)
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('G3M01', '1', '1', 'G3MK1', 70, 3, '1', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/xscjxg.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/xscjxg.aspx");
		// Neither xh nor name is given, so the query stops with an alert.
		Assert.Contains("alert('请输入学号或者姓名!')", b.Post(new(), "cmdQuery.x"));
		Assert.Contains("alert('输入的数据错误，请重新输入!')", b.Post(new() { ["txtxm"] = "G3NONE" }, "cmdQuery.x"));
		b.Post(new() { ["txtxm"] = "G3M01" }, "cmdQuery.x");
		// The total credits of 3.0 come from the one passed score of 70.
		Assert.Contains("已修总学分：<font color=red>3.0</font>", b.Html);
		Assert.Contains("修改课</td><td>3.0</td><td>是</td>", b.Html);
		// LinkButton2 puts the row in edit mode and shows 70 in a box.
		b.Post(new(), "$dgData$ctl02$LinkButton2");
		Assert.Contains("value=\"70\"", b.Html);
		// LinkButton3 saves the new score and the remark from the row's boxes.
		b.Post(new() { ["dgData$ctl02$txtcj"] = "50", ["dgData$ctl02$txtbz"] = "复核" }, "$dgData$ctl02$LinkButton3");
		Assert.Contains("修改课</td><td>0.0</td><td>是</td>", b.Html);	// a failed degree course earns no credit
		Assert.Contains("<td>50</td>", b.Html);
		// cj1 and cj2 hold the old and new scores as text, and xgr is 系统管理员 for the admin login.
		Site.Sql("if not exists (select * from py_cj_xgjl where xh='G3M01' and kcbh='G3MK1' and cj1='70' and cj2='50' and xgr=N'系统管理员') raiserror('xgjl', 16, 1)");
		// LinkButton1 deletes the row, leaving an empty list.
		b.Post(new(), "$dgData$ctl02$LinkButton1");
		Assert.Contains("(共:0条)", b.Html);

		Assert.Contains("<a href=\"Grades/xsscsearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/xsscsearch.aspx");	// the student last chosen on xscjxg
		Assert.Contains("<td>改成绩</td><td>G3MK1</td><td>修改课</td><td>0.0</td><td>是</td>", b.Html);
		// LinkButton3 on xsscsearch restores the first deleted row.
		b.Post(new(), "$dgData$ctl02$LinkButton3");
		b.Get("Grades/xscjxg.aspx");
		b.Post(new() { ["txtxm"] = "G3M01" }, "cmdQuery.x");
		// The restored row is back on xscjxg with its remark.
		Assert.Contains("(共:1条)", b.Html);
		Assert.Contains("复核", b.Html);
	}

	/// <summary>
	/// r3yx2 belongs to C2, and the name filter R3W0 matches students of both C1 and C2. Only the
	/// C2 student may be offered.
	/// </summary>
	[Fact]
	public void DepartmentUserFindsOnlyHisDepartmentsStudentsToEdit()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into sys_user (userid, username, passwd, ssyx, role, status) values ('r3yx2', N'改分秘书', 'pw', 'C2', '', '0') insert into t_comm_useringroup (userid, groupcode) values ('r3yx2', 'system')
			insert into xj (xh, xm, yxsh, nj, xsfl, status) values ('R3W01', N'一院改', 'C1', '1982', '10', '1'), ('R3W02', N'二院改', 'C2', '1982', '10', '1')");
		var b = new Browser();
		b.Login("r3yx2", "pw");
		b.Get("Grades/xscjxg.aspx");
		b.Post(new() { ["txtxm"] = "R3W0" }, "cmdQuery.x");
		Assert.Contains("value=\"R3W02\"", b.Html);
		Assert.DoesNotContain("value=\"R3W01\"", b.Html);	// another department's student
	}

	/// <summary>
	/// Restoring R3RK1 from py_cj_temp must replace the existing 60 with 88 as a single row, not
	/// add a second one. The other deleted score, R3RK2, stays on the restore list.
	/// </summary>
	[Fact]
	public void RestoredScoreReplacesTheStudentsScoreAndTheOthersStayListed()
	{
		Site.Sql(@"insert into xj (xh, xm, nj, xsfl, status) values ('R3R01', N'还原生', '1983', '10', '1')
			insert into py_kc (kcbh, kcmc, sj, kcxf) values ('R3RK1', N'还原一', '0', 2), ('R3RK2', N'还原二', '0', 2)
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('R3R01', '1', '1', 'R3RK1', 60, 2, '1', '1')
			insert into py_cj_temp (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('R3R01', '1', '1', 'R3RK1', 88, 2, '1', '1'), ('R3R01', '1', '1', 'R3RK2', 77, 2, '1', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/xscjxg.aspx");
		b.Post(new() { ["txtxm"] = "R3R01" }, "cmdQuery.x");
		b.Get("Grades/xsscsearch.aspx");
		Assert.Contains("<td>还原生</td><td>R3RK1</td>", b.Html);
		b.Post(new(), "$dgData$ctl02$LinkButton3");
		Assert.Contains("<td>还原生</td><td>R3RK2</td>", b.Html);	// the other deleted score is still listed
		// The statement raises an error unless exactly one R3RK1 row remains and its score is 88.
		Site.Sql("if (select count(*) from py_cj where xh='R3R01' and kcbh='R3RK1')<>1 or not exists (select * from py_cj where xh='R3R01' and kcbh='R3RK1' and cj=88) raiserror('py_cj', 16, 1)");
	}

	/// <summary>
	/// $cmdAdd on xscjxg hands the chosen student to xscjxgadd. That page lists each py_pyjh course
	/// with any saved score. Only rows given a score are saved, and each change is logged against
	/// the old score.
	/// </summary>
	[Fact]
	public void PlanCourseScoresAreEnteredFromTheRevisePage()
	{
		Site.Sql(@"insert into xj (xh, xm, nj, xsfl, status) values ('G3A01', N'补录', '2003', '10', '1')
			insert into py_kc (kcbh, kcmc, sj, kcxf) values ('G3AK1', N'计划一', '0', 2), ('G3AK2', N'计划二', '0', 1)
			insert into py_pyjh (xh, kcbh, kcxf, xklx, xxxq) values ('G3A01', 'G3AK1', 2, '1', '1'), ('G3A01', 'G3AK2', 1, '0', '2')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('G3A01', '1', '1', 'G3AK1', 61, 2, '1', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/xscjxg.aspx");
		b.Post(new() { ["txtxm"] = "G3A01" }, "cmdQuery.x");
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("xscjxgadd.aspx?exit=xls", b.Url.ToString());
		Assert.Contains("value=\"G3A01\"", b.Html);	// the student chosen on xscjxg
		// The query uses the prefilled xh. Both plan courses are listed, though only G3AK1 has a
		// score, and the earned total of 2.0 is that score's credits.
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("(共:2条)", b.Html);
		Assert.Contains("已修总学分：<font color=red>2.0</font>", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"1\">2026-2027学年第一学期</option>", b.Html);	// the exam term of the saved score
		// Only G3AK1's box is posted, with 75; G3AK2's stays empty.
		Assert.Contains("alert('保存成功!')", b.Post(new() { ["dgData$ctl02$txtcj"] = "75" }, "$Linkbutton2"));
		Assert.Contains("value=\"75.0\"", b.Html);
		Site.Sql("if not exists (select * from py_cj where xh='G3A01' and kcbh='G3AK1' and cj=75 and kcxf=2 and termcode='1') or exists (select * from py_cj where xh='G3A01' and kcbh='G3AK2') raiserror('py_cj', 16, 1)");	// an empty score saves nothing
		// The old score is logged as '61.0' and the new one as '75'.
		Site.Sql("if not exists (select * from py_cj_xgjl where xh='G3A01' and kcbh='G3AK1' and cj1='61.0' and cj2='75') raiserror('xgjl', 16, 1)");
	}

	/// <summary>
	/// R3AK11 has no score. R3AK12 has one with xxxq 2 but termcode 1. The empty first row must not
	/// shift the term chosen for the scored row.
	/// </summary>
	[Fact]
	public void PlanCoursesAfterAnEmptyScoreKeepTheirExamTerm()
	{
		Site.Sql(@"insert into xj (xh, xm, nj, xsfl, status) values ('R3A11', N'补录二', '1984', '10', '1')
			insert into py_kc (kcbh, kcmc, sj, kcxf) values ('R3AK11', N'计划空', '0', 2), ('R3AK12', N'计划有', '0', 1)
			insert into py_pyjh (xh, kcbh, kcxf, xklx, xxxq) values ('R3A11', 'R3AK11', 2, '1', '1'), ('R3A11', 'R3AK12', 1, '1', '2')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('R3A11', '1', '2', 'R3AK12', 70, 1, '1', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/xscjxgadd.aspx");
		b.Post(new() { ["txtxh"] = "R3A11" }, "cmdQuery.x");
		Assert.Contains("<option selected=\"selected\" value=\"1\">2026-2027学年第一学期</option>", b.Html);	// the row after the empty score
	}

	/// <summary>
	/// R3AKX is in the plan but not in py_kc. Saving the other row must still succeed and store 80.
	/// </summary>
	[Fact]
	public void PlanScoresAreSavedBesideACourseMissingFromTheCatalogue()
	{
		Site.Sql(@"insert into xj (xh, xm, nj, xsfl, status) values ('R3A21', N'补录三', '1985', '10', '1')
			insert into py_kc (kcbh, kcmc, sj, kcxf) values ('R3AK21', N'计划三', '0', 2)
			insert into py_pyjh (xh, kcbh, kcxf, xklx, xxxq) values ('R3A21', 'R3AK21', 2, '1', '1'), ('R3A21', 'R3AKX', 1, '0', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/xscjxgadd.aspx");
		b.Post(new() { ["txtxh"] = "R3A21" }, "cmdQuery.x");
		Assert.Contains("alert('保存成功!')", b.Post(new() { ["dgData$ctl02$txtcj"] = "80" }, "$Linkbutton2"));
		Site.Sql("if not exists (select * from py_cj where xh='R3A21' and kcbh='R3AK21' and cj=80) raiserror('py_cj', 16, 1)");
	}

	/// <summary>
	/// sj is null for R3AK31, and the score is still taken from its txtcj box and stored as 85.
	/// </summary>
	[Fact]
	public void PlanScoreOfACourseWithoutGradeTypeIsSavedFromItsBox()
	{
		Site.Sql(@"insert into xj (xh, xm, nj, xsfl, status) values ('R3A31', N'补录四', '1986', '10', '1')
			insert into py_kc (kcbh, kcmc, sj, kcxf) values ('R3AK31', N'计划四', null, 2)
			insert into py_pyjh (xh, kcbh, kcxf, xklx, xxxq) values ('R3A31', 'R3AK31', 2, '1', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/xscjxgadd.aspx");
		b.Post(new() { ["txtxh"] = "R3A31" }, "cmdQuery.x");
		b.Post(new() { ["dgData$ctl02$txtcj"] = "85" }, "$Linkbutton2");
		Site.Sql("if not exists (select * from py_cj where xh='R3A31' and kcbh='R3AK31' and cj=85) raiserror('py_cj', 16, 1)");
	}

	/// <summary>
	/// Saving stores 88 with kcxf 2 and 55 with kcxf 0 for termcode 2, and shows the mean (88 + 55)
	/// / 2 = 71.5. Submitting then disables the score inputs.
	/// </summary>
	[Fact]
	public void TeacherEntersSavesAndSubmitsTheClassScores()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kc (kcbh, kcmc, sj) values ('G3BK1', N'教师课', '0')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, zjjsbh, kcxf) values (2, 'BJ1', 'G3BK1', N'教师课', 'admin', 2)
			insert into xj (xh, xm, nj, xsfl, status, rxrq) values ('G3B01', N'教一', '2002', '10', '1', '2026-03-01'), ('G3B02', N'教二', '2002', '10', '1', '2026-03-01')
			insert into py_kkbj_xkjg (xh, bjid, lb) select xh, (select id from py_kkbj where kcbh='G3BK1'), '0' from xj where xh in ('G3B01', 'G3B02')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Grades/xls_cjlr_bj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
			b.Get("Grades/xls_cjlr_bj.aspx");
			Assert.Contains("(共:2人)", b.Html);	// the user's class of the latest term
			Assert.Contains("<span id=\"CourseTitleLabel\">教师课</span>", b.Html);
			Assert.Contains("alert('考核成绩出现非法数据(绿色标记部分)，请修正!')", b.Post(new() { ["dgData$ctl01$txtCJ"] = "abc" }, "$Linkbutton2"));
			// Both boxes now hold numbers, so this save goes through, where the "abc" post above
			// was refused.
			b.Post(new() { ["dgData$ctl01$txtCJ"] = "88", ["dgData$ctl02$txtCJ"] = "55" }, "$Linkbutton2");
			Assert.Contains("alert('保存成功')", b.Html);
			Assert.Contains("平均成绩:71.5分", b.Html);
			Site.Sql("if (select count(*) from py_cj where kcbh='G3BK1' and termcode='2' and ((xh='G3B01' and cj=88 and kcxf=2) or (xh='G3B02' and cj=55 and kcxf=0)))<>2 raiserror('py_cj', 16, 1)");	// a failed score earns no credit
			// The print link opens cjlr_bj1 with the class id in the query string.
			Assert.Contains("cjlr_bj1.aspx?bj=", b.Post(new(), "$linkPrint"));
			b.Get("Grades/xls_cjlr_bj.aspx");
			// The page is reloaded before submitting, so the submit works on the saved scores.
			Assert.Contains("alert('提交成功')", b.Post(new(), "$Linkbutton1"));
			Assert.Contains("disabled=\"disabled\"", Regex.Match(b.Html, "<input[^>]*dgData\\$ctl01\\$txtCJ[^>]*>").Value);	// submitted scores are locked
		}
		finally { Site.Sql("delete from py_kkbj where kcbh='G3BK1'"); }	// admin teaches nothing for the other tests
	}

	/// <summary>
	/// G3H01's 40 is listed and G3H02's 80 is not. An empty category or grade alerts before any
	/// search.
	/// </summary>
	[Fact]
	public void ProfessionalDegreeFailListShowsTheFailedScores()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kc (kcbh, kcmc, pybj, xwkjgcj, fxwkjgcj) values ('G3HK1', N'不及格课', '1', 60, 60)
			insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('G3H01', N'挂一', 'C1', 'C185', '2001', 'E', '21', '1'), ('G3H02', N'过二', 'C1', 'C185', '2001', 'E', '21', '1')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('G3H01', '1', 'G3HK1', 40, 0, '0'), ('G3H02', '1', 'G3HK1', 80, 2, '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/zyxws_bjgxsmd.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/zyxws_bjgxsmd.aspx");
		Assert.Contains("G3HK1 不及格课</option>", b.Html);	// the courses professional degree students failed
		Assert.Contains("alert('请选择学生类别和年级')", b.Post(new(), "cmdQuery.x"));
		var q = new Dictionary<string, string> { ["drpxslb"] = "E", ["drpnj"] = "2001" };
		b.Post(q, "cmdQuery.x");
		Assert.Contains("(共:1人次)", b.Html);
		// The row shows kcxf 0.0, the score as 40.0 and the term's name.
		Assert.Contains("<td>G3H01</td><td>挂一</td><td>测试一院</td><td>&nbsp;</td><td>G3HK1</td><td>不及格课</td><td>0.0</td><td>40.0</td><td>2026-2027学年第一学期</td>", b.Html);
		Assert.Contains("BelbedorReport/doPrint.aspx?reportID=wjxstjReport", b.Post(q, "$Linkbutton1"));
		Assert.Contains("<td>挂一</td>", b.Get("BelbedorReport/doPrint.aspx?reportID=wjxstjReport"));
		b.Get("Grades/zyxws_bjgxsmd.aspx");
		// The export answers with a DBF path inside a generated folder under /out/.
		Assert.Matches("/out/\\w+/bjgxsmd.DBF'\\)", b.Post(q, "$lnkToExcel"));
	}

	/// <summary>
	/// With no school and no course chosen, the export still writes the file. The folder is taken
	/// from the response and the file read back to find R3H11.
	/// </summary>
	[Fact]
	public void ProfessionalDegreeFailListExportsAllSchoolsAndCourses()
	{
		Site.Sql(@"insert into py_kc (kcbh, kcmc, pybj, xwkjgcj, fxwkjgcj) values ('R3HK2', N'导出挂课', '1', 60, 60)
			insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('R3H11', N'导挂', 'C1', 'C185', '1987', 'E', '21', '1')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('R3H11', '1', 'R3HK2', 30, 0, '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/zyxws_bjgxsmd.aspx");
		// The generated folder name is captured from the window.open path so the file can be
		// fetched directly.
		var dir = Regex.Match(b.Post(new() { ["drpxslb"] = "E", ["drpnj"] = "1987" }, "$lnkToExcel"), "/out/(\\w+)/bjgxsmd.DBF'\\)").Groups[1].Value;
		Assert.NotEmpty(dir);
		Assert.Contains("R3H11", b.Get("out/" + dir + "/bjgxsmd.dbf"));	// no school and no course chosen: all of them
	}

	/// <summary>
	/// Students are selected on GradeReportPrintPage. With xxdm 10759 the print button opens
	/// ssscjdprintshz, which fills the cell sheets from that selection.
	/// </summary>
	[Fact]
	public void SchoolTenSevenFiveNineTranscriptFillsTheCellSheets()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, xb, yxsh, zydm, nj, xsfl, status, dsbh, xz, yjfx, rxrq, bysj) values ('G3R01', N'单张', N'女', 'C1', 'C101', '2000', '11', '1', 'CD1', '3', N'方向乙', '2000-09-01', '2003-07-01')
			insert into py_kc (kcbh, kcmc, sj) values ('G3RK1', N'学位课甲', '0'), ('G3RK2', N'选修课乙', '0')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('G3R01', '1', '1', 'G3RK1', 91, 3, '1', '1'), ('G3R01', '1', '2', 'G3RK2', 66, 2, '0', '1')
			insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf) values ('C101', '11', '2000', 'C1', 3, 30)
			insert into xw_lwktbgsqb (xh, lwtm) values ('G3R01', N'论文题目甲')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/GradeReportPrintPage.aspx");
		b.Post(new() { ["CollegeList"] = "11", ["YearList"] = "2000" }, "cmdQuery.x");
		Site.Sql("update syspara set xxdm='10759'");
		// xxdm is switched only around the print postback, and the print page is then read under
		// the default value.
		try { Assert.Contains("window.open('ssscjdprintshz.aspx')", b.Post(new() { ["dgData$ctl02$chkSel"] = "on", ["ReportTypeList"] = "在校" }, "$linkPrint")); }
		finally { Site.Sql("update syspara set xxdm='10000'"); }
		b.Get("Grades/ssscjdprintshz.aspx");
		// 30.0 is the zxf of the py_pyfa_m plan, and 5.0 is the 3 + 2 credits earned. The degree
		// course sits in row 9 and the elective in row 21. dsbh CD1 prints as 王导师 with a trailing
		// space.
		foreach (var c in new[] { "(3,4,0,'G3R01')", "(7,4,0,'单张')", "(10,4,0,'女')", "(16,4,0,'3年')", "(3,5,0,'测试一院')", "(9,5,0,'一院专业')", "(4,6,0,'方向乙')", "(9,6,0,'王导师 ')",
			"(4,7,0,'2000年09月')", "(9,7,0,'2003年07月')", "(5,37,0,'论文题目甲')", "(3,9,0,'学位课甲')", "(10,9,0,'91')", "(3,21,0,'选修课乙')", "(9,21,0,'2')", "(5,36,0,'30.0')", "(9,36,0,'5.0')" })
			Assert.Contains("cWeb.SetCellString" + c, b.Html);
		// The degree course's 3 credits are written as a double, not a string.
		Assert.Contains("cWeb.SetCellDouble(8,9,0,3.0)", b.Html);
		Assert.Contains("cWeb.PrintPreview(0,0);", b.Html);
		Assert.DoesNotContain("cWeb.OpenFile", b.Get("Grades/ssscjdprintshz.aspx"));	// reloaded: the selection was taken out of the session
	}

	/// <summary>
	/// xls_cjcx_kcbh lists the class's scores by department and edits the score and gghcj together,
	/// refusing an empty gghcj. It logs the change and deletes the row.
	/// </summary>
	[Fact]
	public void ClassScoreIsChangedAndDeleted()
	{
		CoreTests.Codes();
		// bjid is stored as the text of the class id, read from the py_kkbj row just inserted.
		Site.Sql(@"if not exists (select * from dm_cjsx where cjsxm='1') insert into dm_cjsx (cjsxm, cjsx) values ('1', N'正常')
			insert into py_xs (xsbh, xsmc) values ('G3W', N'修改院')
			insert into py_kc (kcbh, kcmc, sj, kcxf) values ('G3WK1', N'班修改课', '0', 2)
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf) values (1, N'修改一班', 'G3WK1', N'班修改课', 'G3W', 2)
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('G3U01', N'班改', 'G3W', 'C101', '1999', '10', '1')
			insert into py_cj (xh, termcode, xxxq, kcbh, bjid, cj, gghcj, kcxf, xwk, kslx) select 'G3U01', '1', '1', 'G3WK1', convert(varchar, id), 80, 90, 2, '1', '1' from py_kkbj where kcbh='G3WK1'");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/xls_cjcx_kcbh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/xls_cjcx_kcbh.aspx");
		b.Post(new() { ["drpyx"] = "G3W" });
		Assert.Contains("(共:1人)", b.Html);
		// gghcj 90 shows as 90.0 beside the raw score 80.
		Assert.Contains("<td>班改</td><td>一院专业</td><td>2.0</td><td>80</td><td>90.0</td><td>是</td><td>1</td><td>正常</td>", b.Html);
		Assert.Contains("cjlr_bj1.aspx?bj=", b.Post(new(), "$linkPrint"));
		// LinkButton2 opens the row for editing.
		b.Post(new(), "$dgData$ctl02$LinkButton2");
		Assert.Contains("alert('规格化成绩不可为空!')", b.Post(new() { ["dgData$ctl02$txtggcj"] = "" }, "$dgData$ctl02$LinkButton3"));
		b.Post(new() { ["dgData$ctl02$txtcj"] = "58", ["dgData$ctl02$txtggcj"] = "90" }, "$dgData$ctl02$LinkButton3");
		Assert.Contains("<td>班改</td><td>一院专业</td><td>0.0</td><td>58</td>", b.Html);	// a failed degree course earns no credit
		// The log holds the old 80 and the new 58.
		Site.Sql("if not exists (select * from py_cj_xgjl where xh='G3U01' and kcbh='G3WK1' and cj1='80' and cj2='58') raiserror('xgjl', 16, 1)");
		// LinkButton1 deletes the score, leaving the class empty.
		b.Post(new(), "$dgData$ctl02$LinkButton1");
		Assert.Contains("(共:0人)", b.Html);
	}

	/// <summary>ssscjdprint1_zgyk (opened by TranscriptPrintPage, here by URL with the selection GradeReportPrintPage keeps) fills the master's transcript from p_xscjcx_proc: courses of categories 1, 2, 3 and, for school 10488, the degree-course average xwkpjcj; for school 10107 the credit-weighted averages of p_xscjcx_xfj.</summary>
	[Fact]
	public void MasterTranscriptZgykListsCoursesByCategoryAndTheDegreeCourseAverage()
	{
		CoreTests.Codes();
		// G3SZ01 has one course in each kclbm 1, 2 and 3, with xwk on the first two. G3SZ02 has
		// only a category 3 course, so its category 1 rows are unused.
		Site.Sql(@"insert into xj (xh, xm, xb, yxsh, zydm, nj, xsfl, xslb, status, xz, rxrq, dsbh) values ('G3SZ01', N'硕单', N'男', 'C1', 'C101', '1998', '10', 'A', '1', '3', '1998-09-01', 'CD1'), ('G3SZ02', N'硕双', N'女', 'C1', 'C101', '1998', '10', 'A', '1', '3', '1998-09-01', 'CD1')
			insert into py_kc (kcbh, kcmc, kczxs, sj, kclbm) values ('G3SZ1', N'硕类一', 40, '0', '1'), ('G3SZ2', N'硕类二', 30, '0', '2'), ('G3SZ3', N'硕类三', 20, '0', '3')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk) values ('G3SZ01', '1', '1', 'G3SZ1', 85, 3, '1'), ('G3SZ01', '1', '2', 'G3SZ2', 76, 2, '1'), ('G3SZ01', '1', '3', 'G3SZ3', 66, 1, '0'), ('G3SZ02', '1', '3', 'G3SZ3', 70, 1, '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		string Print(string xxdm)	// the print page takes the selection out of the session
		{
			b.Get("Grades/GradeReportPrintPage.aspx");
			b.Post(new() { ["CollegeList"] = "10", ["YearList"] = "1998" }, "cmdQuery.x");
			// The print postback runs under 10759, as in the previous test. The xxdm under test is
			// set just before the print page is read, and finally restores 10000.
			Site.Sql("update syspara set xxdm='10759'");
			try
			{
				b.Post(new() { ["dgData$ctl02$chkSel"] = "on", ["dgData$ctl03$chkSel"] = "on", ["ReportTypeList"] = "在校" }, "$linkPrint");
				Site.Sql("update syspara set xxdm=@p0", xxdm);
				return b.Get("Grades/ssscjdprint1_zgyk.aspx");
			}
			finally { Site.Sql("update syspara set xxdm='10000'"); }
		}
		Print("10488");
		// With 10488 the degree-course average is the plain mean of 85 and 76, which is 80.5.
		foreach (var c in new[] { "cWeb.OpenFile('../celltemplate/cjd_ss_zgyk.cll','')", "SetCellString(3,4,0,'G3SZ01')", "SetCellString(7,4,0,'硕单')", "SetCellString(3,5,0,'测试一院')", "SetCellString(9,6,0,'王导师')",
			"SetCellString(3,8,0,'硕类一')", "SetCellDouble(8,8,0,3.0)", "SetCellString(10,8,0,'85')", "硕类二", "硕类三", "SetCellString(9,41,0,'80.5')", "cWeb.PrintPreview(0,0)" })
			Assert.Contains(c, b.Html);
		Assert.Contains("cWeb.SetCurSheet(1); cWeb.SetRowHidden(12,13);", b.Html);	// the second student, without a category 1 course, has its unused rows hidden on its own sheet
		// The weighted value works out as (85*3 + 76*2) / 5 = 407 / 5 = 81.4, over the two degree
		// courses.
		Assert.Contains("SetCellString(9,41,0,'81.4')", Print("10107"));	// credit-weighted averages of p_xscjcx_xfj
		// (85*3 + 76*2 + 66*1) / 6 = 473 / 6 ≈ 78.83, printed as 78.8, which takes in the category
		// 3 course too.
		Assert.Contains("SetCellString(11,41,0,'78.8')", b.Html);
		Assert.DoesNotContain("cWeb.OpenFile", b.Get("Grades/ssscjdprint1_zgyk.aspx"));	// reloaded: the selection was taken out of the session
	}

	/// <summary>
	/// xls_cjlr_sjk saves a practice grade as course 1000 with its 2 credits and the student's dqxq
	/// 3 as xxxq. The xls_cjcx_mx detail then lists it.
	/// </summary>
	[Fact]
	public void PracticeGradeEntrySavesADegreeStudentsGrade()
	{
		CoreTests.Codes();
		// The department and course 1000 are guarded inserts because the next test uses them too.
		Site.Sql(@"if not exists (select * from py_xs where xsbh='G3PY') insert into py_xs (xsbh, xsmc) values ('G3PY', N'实践三院')
			if not exists (select * from py_kc where kcbh='1000') insert into py_kc (kcbh, kcmc, kcxf, sj) values ('1000', N'实践环节', 2, '0')
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status, dqxq) values ('G3SJ01', N'学实甲', 'G3PY', 'C101', '2093', '10', '1', '3')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/xls_cjlr_sjk.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/xls_cjlr_sjk.aspx");
		b.Post(new() { ["txtxh"] = "G3SJ01" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		// drosjhj is posted with 90.0, and it is stored as cj 90.
		b.Post(new() { ["dgData$ctl01$drosjhj"] = "90.0" }, "$Linkbutton2");
		Assert.Contains("alert('保存成功')", b.Html);
		Grades1Tests.Check("exists (select * from py_cj where xh='G3SJ01' and kcbh='1000' and cj=90 and kcxf=2 and xxxq='3')");
		Assert.Contains("<td>1000</td><td>实践环节</td><td>2.0</td><td>3</td><td>90</td>", b.Get("Grades/xls_cjcx_mx.aspx?studentid=G3SJ01"));
	}

	/// <summary>
	/// The college page takes an xh range from txtxh to txtxh1 and saves a grade for each listed
	/// row. The saved scores then appear on xls_zycjdprint under course 1000.
	/// </summary>
	[Fact]
	public void CollegePracticeGradeEntrySavesARangeOfStudentsShownOnTheCourseScoreList()
	{
		CoreTests.Codes();
		Site.Sql(@"if not exists (select * from py_xs where xsbh='G3PY') insert into py_xs (xsbh, xsmc) values ('G3PY', N'实践三院')
			if not exists (select * from py_kc where kcbh='1000') insert into py_kc (kcbh, kcmc, kcxf, sj) values ('1000', N'实践环节', 2, '0')
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status, dqxq) values ('G3SJ02', N'学实乙', 'G3PY', 'C101', '2093', '11', '1', '3'), ('G3SJ03', N'学实丙', 'G3PY', 'C101', '2093', '11', '1', '3')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/xls_cjlrsjk_yx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/xls_cjlrsjk_yx.aspx");
		b.Post(new() { ["txtxh"] = "G3SJ02", ["txtxh1"] = "G3SJ03" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		// Only the first row's grade is set; the second row gets only a remark.
		b.Post(new() { ["dgData$ctl01$drosjhj"] = "60.0", ["dgData$ctl02$txtBZ"] = "未交" }, "$Linkbutton2");
		Assert.Contains("alert('保存成功')", b.Html);
		b.Get("Grades/xls_zycjdprint.aspx");
		b.Post(new() { ["txtkcbh"] = "1000" }, "Image2.x");
		Assert.Contains("<td>G3SJ02</td><td>学实乙</td><td>实践三院</td><td>一院专业</td><td>1000</td><td>60</td>", b.Html);
		Assert.Contains("<td>G3SJ03</td><td>学实丙</td><td>实践三院</td><td>一院专业</td><td>1000</td><td>50</td>", b.Html);	// left at 未通过
	}
}
