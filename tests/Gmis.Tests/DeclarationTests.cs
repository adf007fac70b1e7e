/*
 * Drives the doctoral supervisor application pages and their review, vote, summary and print pages
 * through a logged-in Browser, seeding rows with Site.Sql and checking both the returned HTML and
 * the database through Grades1Tests.Check. Applicant and Reviewed seed the shared data, and Row
 * and Click turn a row or a link shown in the current HTML into the form fields or postback target
 * of the next Post. Each test gets a page before posting to it, so every Post answers the form
 * last loaded. Tests in the "site" collection share one database, so each test keeps its own ids
 * and years so that one test's rows never reach another's lists.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>bdsqwsmd_dw (博导申请外审单位结算: the year's units with their fees) with bdsqwsmd_dw1 (结算单打印), bdsqwsmd_dw2 (分单位名单打印);
/// bsdssqb1 (博士生指导教师申请表) and its tabs.</summary>
[Collection("site")]
public class DeclarationTests
{
	/// <summary>
	/// Returns a browser logged in as admin with no page loaded yet, unlike CoreTests.Admin, which
	/// also gets a page; each caller must Get its page first.
	/// </summary>
	static Browser Admin()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		return b;
	}

	[Fact]
	public void ReviewUnitsListTheYearsFeesAndPrintTheTicked()
	{
		// One review unit DW1 charging 200 plus 50, and two applicants sent to it for 1991, so the
		// year's list has one unit with two applicants.
		Site.Sql(@"insert into xk_wsdwjbxx (dwdm, dwmc, psfbz, glfbz, dwbz) values ('DW1', N'D外审大学', 200, 50, '1')
			insert into xk_bsdssqb_jbxx (userid, xm, sqxkzymc) values ('dw1a', N'D甲', N'D专业'), ('dw1b', N'D乙', N'D专业')
			insert into xw_bsdswsjlb (sqnd, sqid, wsdwdm) values ('1991', 'dw1a', 'DW1'), ('1991', 'dw1b', 'DW1')");
		var b = Admin();
		Assert.Contains("<a href=\"DeclarationPages/bdsqwsmd_dw.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("DeclarationPages/bdsqwsmd_dw.aspx");
		b.Post(new() { ["drpnd"] = "1991" }, "cmdQuery.x");
		// The 500 is two applicants at 200 + 50 each, matching the 250 that
		// RefundListSumsEachUnitsFeesAndPrints expects for a single applicant at the same fees.
		Assert.Contains("<td>1</td><td>DW1</td><td>D外审大学</td><td>500</td><td>50</td>", b.Html);
		// Posting the print button with no unit ticked must only warn and open nothing.
		b.Post(new(), "$cmdRefresh");
		Assert.Contains("请选择要打印的单位信息!", b.Html);
		// Ticking chkSel with the default print choice opens the settlement print bdsqwsmd_dw1,
		// which the next Get reads from the same session.
		b.Post(new() { ["chkSel"] = "on" }, "$cmdRefresh");
		Assert.Contains("window.open('bdsqwsmd_dw1.aspx'", b.Html);
		Assert.Contains("cWeb.SetCellString(2,2,0,'D外审大学'); ", b.Get("DeclarationPages/bdsqwsmd_dw1.aspx"));
		Assert.Contains("cWeb.SetCellDouble(4,36,0,'500'); ", b.Html);
		// The selection is queried again before the second print, because
		// PrintPageOpensWithoutASelection shows that a used selection leaves the print pages
		// empty.
		b.Get("DeclarationPages/bdsqwsmd_dw.aspx");
		b.Post(new() { ["drpnd"] = "1991" }, "cmdQuery.x");
		// The radio value rdofdw switches the print to the per-unit name list, bdsqwsmd_dw2.
		b.Post(new() { ["chkSel"] = "on", ["dy"] = "rdofdw" }, "$cmdRefresh");
		Assert.Contains("window.open('bdsqwsmd_dw2.aspx'", b.Html);
		b.Get("DeclarationPages/bdsqwsmd_dw2.aspx");
		Assert.Contains("cWeb.SetCellString(3,7,0,'D乙'); ", b.Html);
	}

	// the print pages open empty when opened again after their selection was used (or without one)
	[Theory]
	[InlineData("DeclarationPages/bdsqwsmd_dw1.aspx")]
	[InlineData("DeclarationPages/bdsqwsmd_dw2.aspx")]
	[InlineData("DeclarationPages/bdsqwsmd_dwprint.aspx")]
	public void PrintPageOpensWithoutASelection(string page) => Assert.DoesNotContain("cWeb.OpenFile", Admin().Get(page));

	// clicks a LinkButton (the first whose id ends so)
	static string Click(Browser b, string id, Dictionary<string, string> fields = null) =>
		b.Post(fields ?? new(), "$" + Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*\$" + id + ")&#39;").Groups[1].Value);

	[Fact]
	public void ApplicationFormSavesTheApplicantAndGoesOnToTheNextTab()
	{
		// The major DSZ1 has jwzydm DS0101, which begins with the discipline code DS01, and the
		// test expects it in the major list once DS01 is chosen.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('DS1', N'D申请学院')
			insert into xk_yjxk (xkdm, xkmc) values ('DS01', N'D一级学科')
			insert into py_zy (zydm, mc, jwzydm) values ('DSZ1', N'D申请专业', 'DS0101')");
		var b = Admin();
		Assert.Contains("<a href=\"DeclarationPages/bsdssqb1.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("DeclarationPages/bsdssqb1.aspx");
		b.Post(new() { ["drpyjxk"] = "DS01" }, "$drpyjxk");
		Assert.Contains("value=\"DSZ1\">D申请专业</option>", b.Html);
		// Every other required field is filled but txtSQRQ is left out, so the save stops with the
		// empty application date alert.
		b.Post(new() { ["drpyx"] = "DS1", ["txtSFZH"] = "110", ["txtCSNYR"] = "1960-01-02", ["txtDZSJ"] = "1990-01-01", ["txtHDSJ"] = "1988-07-01" }, "Imagebutton1.x");
		Assert.Contains("alert('申请日期不能为空!')", b.Html);
		b.Post(new() { ["drpyx"] = "DS1", ["txtSFZH"] = "110", ["txtCSNYR"] = "1960-01-02", ["txtDZSJ"] = "1990-01-01", ["txtHDSJ"] = "1988-07-01", ["txtSQRQ"] = "2026-03-01" }, "Imagebutton1.x");
		// The saved applicant is the logged-in user, so the next tab opens with id=admin.
		Assert.EndsWith("DeclarationPages/WorkHistoryPage.aspx?id=admin", b.Url.ToString());
		// Checks that the birth date comes from txtCSNYR and that the first save sets status '1'.
		Grades1Tests.Check("exists (select * from xk_bsdssqb_jbxx where userid = 'admin' and dw = 'DS1' and sqxkzymc = N'D申请专业' and status = '1' and csrq = '1960-01-02')");
		// Opening the form again shows the saved ID card number, so the page loads the existing
		// row.
		Assert.Contains("value=\"110\"", b.Get("DeclarationPages/bsdssqb1.aspx"));
	}

	// each tab of the application adds a row of its table through the grid's footer; the tabs lead to each other
	[Fact]
	public void ApplicationTabsAddTheirRows()
	{
		var b = Admin();
		// The tab pages take the applicant from the id query value, so DT1 needs no base
		// application row.
		b.Get("DeclarationPages/WorkHistoryPage.aspx?id=DT1");
		// lnkAdd is the footer's add link; the footer text boxes go in the same post.
		Click(b, "lnkAdd", new() { ["txtqsny"] = "1980.09", ["txtjzny"] = "1984.07", ["txtgzbm"] = "D工作部门", ["txtrz"] = "D任职" });
		Assert.Contains("D工作部门", b.Html);
		// cmdMr15 leads from the work history to ThesisGuidancePage, while on StaffPage the same
		// name leads back to it.
		Click(b, "cmdMr15");
		Assert.EndsWith("DeclarationPages/ThesisGuidancePage.aspx?id=DT1", b.Url.ToString());
		Click(b, "cmdMr14");
		Assert.EndsWith("DeclarationPages/StaffPage.aspx?id=DT1", b.Url.ToString());	// 协助人员 is tab 14, this page tab 15
		Click(b, "cmdMr15");
		// An empty graduate name stops the add with an alert and writes no row.
		Click(b, "lnkAdd", new() { ["txtyjsxm"] = "", ["txtlwtm"] = "D优秀论文" });
		Assert.Contains("alert('请输入研究生姓名！')", b.Html);
		Click(b, "lnkAdd", new() { ["txtyjsxm"] = "D研究生", ["txtlwtm"] = "D优秀论文", ["txtdwkwsj"] = "D刊 2020", ["txtshpj"] = "D好评" });
		Assert.Contains("D优秀论文", b.Html);
		Click(b, "cmdMr6");
		// Only chkei is ticked, so the check expects ei '1' and sci '0'.
		Click(b, "lnkAdd", new() { ["txtlwtm"] = "D发表论文", ["txtkwmc"] = "D刊物", ["txtjq"] = "2020(1)", ["txtpm"] = "1", ["chkei"] = "on" });
		Assert.Contains("D发表论文", b.Html);
		Grades1Tests.Check("exists (select * from xk_bsdssqb_zyxlyjl where userid = 'DT1' and gzbm = N'D工作部门') and exists (select * from xk_bsdssqb_zdyxsslw where userid = 'DT1' and shpj = N'D好评') and exists (select * from xk_bsdssqb_fblwqk where userid = 'DT1' and ei = '1' and sci = '0' and pm = '1')");
	}

	// the other tabs: a grid row through the footer, or the form saved
	[Theory]
	[InlineData("PaperListPage", "xk_bsdssqb_dblw", "txtcgbz", "drcgmc")]
	[InlineData("BookPage", "xk_bsdssqb_cbzzjcqk", "txtmc", "txtcbdw", "txtrq")]
	[InlineData("AchievementPage", "xk_bsdssqb_cghjqk", "txtcgmc", "txtwcrq", "txtzsh")]
	[InlineData("ProjectPage", "xk_bsdssqb_zczdgcqk", "txtxmmc", "txtwcxs", "txtwcrq", "txtjdysdw", "txtzyjl")]
	[InlineData("ProjectDeclarationPage", "xk_bsdssqb_mqcdxm", "txtxmmc", "txtqzsj", "txtkyjf", "txtbrcdrw")]
	[InlineData("AnnualAchievementPage", "xk_bsdssqb_jsnzsssqk", "txtnd", "txtzsssxm", "txtsxwxm")]
	[InlineData("DoctoralSupervisionPage", "xk_bsdssqb_xzzdbsqk", "txtsj", "txtdsxm", "txtbssxxm", "txtbrcdgz")]
	[InlineData("CoursePage", "xk_bsdssqb_zjkc", "txtsj", "txtkcmc", "txtks")]
	[InlineData("StaffPage", "xk_bsdssqb_xzry", "txtxm", "txtzc", "txtcdgznr")]
	public void ApplicationGridTabAddsARow(string page, string table, params string[] fields)
	{
		var b = Admin();
		// Each page name has a different length (9 to 23), so each case writes its rows under its
		// own DG id.
		b.Get($"DeclarationPages/{page}.aspx?id=DG{page.Length}");
		var values = new Dictionary<string, string>();
		// Fields ending in rq are date fields and get a date; all others get "1".
		foreach (var f in fields) values[f] = f.EndsWith("rq") ? "2020-01-02" : "1";
		Click(b, "lnkAdd", values);
		// A row shown with its delete link proves the add reached the grid.
		Assert.Contains("删除</a>", b.Html);
		// Exactly one row: the footer add inserts once per click.
		Grades1Tests.Check($"(select count(*) from {table} where userid = 'DG{page.Length}') = 1");
	}

	[Fact]
	public void ApplicationFormTabsSave()
	{
		var b = Admin();
		b.Get("DeclarationPages/ResearchAnalysisPage.aspx?id=DF1");
		// The tab links render as postbacks on the first visit, before anything is saved.
		Assert.Contains("__doPostBack(&#39;bsdssqbTab1$cmdMr2&#39;", b.Html);	// the tabs lead on from the first visit
		// These two tabs are plain forms saved by Imagebutton1, not grids.
		b.Post(new() { ["CompletedProjectBox"] = "D完成项目" }, "Imagebutton1.x");
		b.Get("DeclarationPages/PersonalSummaryPage.aspx?id=DF1");
		b.Post(new() { ["txtFBLW"] = "5", ["HbsjjBox"] = "3" }, "Imagebutton1.x");
		Grades1Tests.Check("exists (select * from xk_bsdssqb_zyyjfx where userid = 'DF1' and wcjjxm = N'D完成项目') and exists (select * from xk_bsdssqb_jwnqkhz where userid = 'DF1' and fblw = '5' and hbsjj = '3')");
	}

	// an application of the year with its status, in the unit DR1 of the committee DR01 (9 members)
	static void Applicant(string id, string year, string status)
	{
		// The unit, its committee of 9 and the link between them are inserted only once, while
		// each call adds one application named 'D' + id dated March 1 of the year; so applicant
		// DL1 shows as DDL1.
		Site.Sql(@"if not exists (select * from py_xs where xsbh = 'DR1') begin
				insert into py_xs (xsbh, xsmc) values ('DR1', N'D审核学院')
				insert into xk_xwh (xwhbh, xwhmc, zrs, qybz) values ('DR01', N'D分委员会', 9, '1')
				insert into xw_fwh_yx (fwhbh, yxsh) values ('DR01', 'DR1')
			end
			insert into xk_bsdssqb_jbxx (userid, xm, dw, xbm, sqxkzydm, sqxkzymc, sqrq, status) values (@p0, N'D' + @p0, 'DR1', '1', 'DRZ', N'D审核专业', @p1 + '-03-01', @p2)", id, year, status);
	}

	// the grid's text boxes of the row that shows the text
	static Dictionary<string, string> Row(Browser b, string shown, params string[] values)
	{
		// Finds the shown text, then lazily the first TextBox1 after it, which is that row's; the
		// capture is its name prefix such as dgData$ctl02$.
		var row = Regex.Match(b.Html, Regex.Escape(shown) + @"</td>.*?name=""(dgData\$ctl\d+\$)TextBox1""", RegexOptions.Singleline).Groups[1].Value;
		var f = new Dictionary<string, string>();
		// Values map in order to TextBox1, TextBox2 and so on of that row.
		for (int i = 0; i < values.Length; i++) f[row + "TextBox" + (i + 1)] = values[i];
		return f;
	}

	[Fact]
	public void ApplicationListFindsTheUnitsApplicationsAndDeletesOnlyUnacceptedOnes()
	{
		// DL1 is unaccepted (status '0') and DL2 accepted (status '1').
		Applicant("DL1", "1981", "0");
		Applicant("DL2", "1981", "1");
		var b = Admin();
		Assert.Contains("<a href=\"DeclarationPages/bsdssqblist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("DeclarationPages/bsdssqblist.aspx");
		b.Post(new() { ["drpyx"] = "DR1", ["txtxm"] = "DL" }, "cmdQuery.x");
		Assert.Contains("<a href=\"bsdssqb1.aspx?id=DL2\">DDL2</a>", b.Html);
		// LinkButton1 is the delete link of the row after DDL2's name; an accepted application
		// only gets an alert.
		b.Post(new(), "$" + Regex.Match(b.Html, @"DDL2</a>.*?__doPostBack\(&#39;(dgData\$ctl\d+\$LinkButton1)&#39;", RegexOptions.Singleline).Groups[1].Value);
		Assert.Contains("alert('已经受理不可以删除')", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"DDL1</a>.*?__doPostBack\(&#39;(dgData\$ctl\d+\$LinkButton1)&#39;", RegexOptions.Singleline).Groups[1].Value);
		Assert.DoesNotContain("DDL1", b.Html);
		Grades1Tests.Check("not exists (select * from xk_bsdssqb_jbxx where userid = 'DL1') and exists (select * from xk_bsdssqb_jbxx where userid = 'DL2')");
	}

	[Fact]
	public void CommitteeVotePassesWithTwoThirds()
	{
		Applicant("DV1", "1982", "1");
		Applicant("DV2", "1982", "0");
		var b = Admin();
		b.Get("DeclarationPages/BsdssqbFwhsh.aspx");
		b.Post(new() { ["drpxwhdm"] = "DR01" }, "$drpxwhdm");
		// Choosing the committee fills in its 9 members as the vote total.
		Assert.Contains("value=\"9\"", b.Html);
		// 5 + 5 + 0 = 10 votes against 9 members: the save is refused.
		b.Post(Row(b, "DDV1", "5", "5", "0"), "$cmdRefresh");
		Assert.Contains("表决票数与分委会人数不符", b.Html);
		// DV1 gets 7 + 1 + 1 and DV2 gets 5 + 3 + 1, both 9; 7 of 9 is at least two thirds and 5
		// of 9 is not, so DV1 keeps status '1' and DV2 stays at '0'.
		var f = Row(b, "DDV1", "7", "1", "1");
		foreach (var kv in Row(b, "DDV2", "5", "3", "1")) f[kv.Key] = kv.Value;
		b.Post(f, "$cmdRefresh");
		Assert.Contains("alert('保存成功!')", b.Html);
		Grades1Tests.Check("exists (select * from xk_bsdssqb_jbxx where userid = 'DV1' and status = '1' and fwhbjty = 7 and fwhbjrs = 9) and exists (select * from xk_bsdssqb_jbxx where userid = 'DV2' and status = '0' and fwhbjty = 5)");
	}

	[Fact]
	public void DegreeOfficeReturnsAnApplication()
	{
		Applicant("DH1", "1983", "1");
		var b = Admin();
		b.Get("DeclarationPages/bsdssgl_bsdssqbxwhsc.aspx");
		b.Post(new() { ["drpnd"] = "1983" }, "$drpnd");
		// The row's LinkButton1 returns the application, which leaves the list and goes back to
		// status '0'.
		b.Post(new(), "$" + Regex.Match(b.Html, @"DDH1</td>.*?__doPostBack\(&#39;(dgData\$ctl\d+\$LinkButton1)&#39;", RegexOptions.Singleline).Groups[1].Value);
		Assert.DoesNotContain("DDH1", b.Html);
		Grades1Tests.Check("exists (select * from xk_bsdssqb_jbxx where userid = 'DH1' and status = '0')");
	}

	[Fact]
	public void ExpertsThenDegreeCommitteeVote()
	{
		Applicant("DE1", "1984", "1");
		Applicant("DE2", "1984", "1");
		var b = Admin();
		b.Get("DeclarationPages/bsdssqbzjzsh.aspx");
		b.Post(new() { ["drpnd"] = "1984" }, "$drpnd");
		// With 5 experts, DE1 gets 3 of 5 for and moves to status '3', while DE2 gets 2 of 5 and
		// goes to status '2'.
		var f = Row(b, "DDE1", "3", "1", "1");
		foreach (var kv in Row(b, "DDE2", "2", "2", "1")) f[kv.Key] = kv.Value;
		// txtzrs is the number of voters that the three counts of each row are checked against.
		f["txtzrs"] = "5";
		b.Post(f, "$cmdRefresh");
		Assert.Contains("alert('保存成功!')", b.Html);
		Grades1Tests.Check("exists (select * from xk_bsdssqb_jbxx where userid = 'DE1' and status = '3' and zjzbjty = 3) and exists (select * from xk_bsdssqb_jbxx where userid = 'DE2' and status = '2')");
		b.Get("DeclarationPages/bsdssgl_bsdssqbyjsysh.aspx");
		b.Post(new() { ["drpnd"] = "1984" }, "$drpnd");
		// Only DE1, now at status '3', is voted on by the degree committee: 7 of 9 for moves it to
		// status '4'.
		f = Row(b, "DDE1", "7", "1", "1");
		f["txtzrs"] = "9";
		b.Post(f, "$cmdRefresh");
		Assert.Contains("alert('保存成功!')", b.Html);
		Grades1Tests.Check("exists (select * from xk_bsdssqb_jbxx where userid = 'DE1' and status = '4' and bjty = 7 and bjrs = 9)");
	}

	[Fact]
	public void ApprovalMakesTheApplicantADoctoralSupervisor()
	{
		Applicant("DP1", "1985", "4");
		Applicant("DP2", "1985", "4");
		// A work history row of DP1, to show that approval carries the tab rows over.
		Site.Sql("insert into xk_bsdssqb_zyxlyjl (userid, gzbm) values ('DP1', N'D经历')");
		var b = Admin();
		b.Get("DeclarationPages/bsdssqbsh.aspx");
		b.Post(new() { ["drpnd"] = "1985" }, "$drpnd");
		// The single text box of each row is the new supervisor number.
		var f = Row(b, "DDP1", "DPB1");
		foreach (var kv in Row(b, "DDP2", "DPB2")) f[kv.Key] = kv.Value;	// two rows at once: each gets its own number
		// txtFDate is the approval date written to pzrq.
		b.Post(new(f) { ["txtFDate"] = "1985-12-01" }, "$cmdRefresh");
		Assert.DoesNotContain("DDP1", b.Html);
		Assert.DoesNotContain("DDP2", b.Html);
		Grades1Tests.Check("exists (select * from xk_dsxx where dsbh = 'DPB2' and dsxm = N'DDP2') and exists (select * from xk_bsdssqb_jbxx where userid = 'DPB2' and status = '5')");
		// The application and its tab rows move to the new number, the supervisor gets an xk_dsxx
		// row with dslbm '1', and jsbh_dsbh links the old id DP1 to DPB1.
		Grades1Tests.Check("exists (select * from xk_bsdssqb_jbxx where userid = 'DPB1' and status = '5' and pzzt = '1' and pzrq = '1985-12-01') and exists (select * from xk_dsxx where dsbh = 'DPB1' and dsxm = N'DDP1' and dslbm = '1') and exists (select * from jsbh_dsbh where jsbh = 'DP1' and dsbh = 'DPB1') and exists (select * from xk_bsdssqb_zyxlyjl where userid = 'DPB1')");
	}

	[Fact]
	public void SummaryListsTheYearsAndPrintsTheirCounts()
	{
		Applicant("DS1", "1986", "1");
		Applicant("DS0", "1986", "0");
		// DS1 has one domestic paper as first author and one foreign paper as second author.
		Site.Sql("insert into xk_bsdssqb_fblwqk (userid, lwtm, gnw, pm) values ('DS1', N'D论文一', '1', '1'), ('DS1', N'D论文二', '0', '2')");
		var b = Admin();
		Assert.Contains("<a href=\"DeclarationPages/BsdssqbHz.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("DeclarationPages/BsdssqbHz.aspx");
		// drpnd and drpnd1 bound a range of years, here just 1986; the status '0' application is
		// left out.
		b.Post(new() { ["drpnd"] = "1986", ["drpnd1"] = "1986" }, "cmdQuery.x");
		Assert.Contains("<td>DDS1</td>", b.Html);
		Assert.DoesNotContain("DDS0", b.Html);
		b.Post(new(), "$Linkbutton1");
		Assert.Contains("window.open('DoctoralSupervisorSummaryPrint.aspx')", b.Html);
		b.Get("DeclarationPages/DoctoralSupervisorSummaryPrint.aspx");
		Assert.Contains("1986年度博士生指导教师申请材料汇总表", b.Html);
		Assert.Contains("<td>DDS1</td><td>D审核专业</td>", b.Html);
		// Traced: domestic first author 1 (the first paper), foreign first author 0 (the foreign
		// one has pm 2), 2 papers in all, and 1 as first author.
		Assert.Contains("<td>1</td><td>0</td><td>2</td><td>1</td>", b.Html);	// 国内第一作者, 国外第一作者, 总数, 第一作者
	}

	[Fact]
	public void CommitteeSummaryListsTheCommitteesUnitsAndPrints()
	{
		Applicant("DY1", "1987", "0");
		// skdx '1' marks a doctoral course and '2' a master's course, so the print counts 1 and 2.
		Site.Sql("insert into xk_bsdssqb_zjkc (userid, kcmc, skdx) values ('DY1', N'D博课', '1'), ('DY1', N'D硕课一', '2'), ('DY1', N'D硕课二', '2')");
		// A department user of DR1, so the unit summary shows that unit's applications.
		Site.Sql("insert into sys_user (userid, username, passwd, ssyx, role, status) values ('dyx1', N'D院秘书', 'pw', 'DR1', '', '0') insert into t_comm_useringroup (userid, groupcode) values ('dyx1', 'system')");
		var b = new Browser();
		b.Login("dyx1", "pw");
		b.Get("DeclarationPages/BsdssqbHz_yx.aspx");
		b.Post(new() { ["drpnd"] = "1987", ["drpnd1"] = "1987" }, "cmdQuery.x");
		// This unit summary lists DY1 even though its status is '0'.
		Assert.Contains("<td>DDY1</td>", b.Html);
		b.Post(new(), "$Linkbutton1");
		Assert.Contains("window.open('bsdssqbhzprint_yx.aspx')", b.Html);
		Assert.Contains("<td>DDY1</td>", b.Get("DeclarationPages/bsdssqbhzprint_yx.aspx"));
		Assert.Contains("<td>1</td><td>2</td><td></td><td></td></tr>", b.Html);	// 博士课程, 硕士课程
		Assert.Contains("1987年度博士生指导教师申请材料汇总表", b.Html);
	}

	// the print of the school whose code is 10058: every submitted application into the cell report
	[Fact]
	public void CellSummaryPrintWritesEachApplicant()
	{
		Applicant("DC1", "1988", "1");
		// The check only needs one applicant's cell write, at row 33.
		Assert.Contains("cWeb.SetCellString(33,5,", Admin().Get("DeclarationPages/bsdssqbhzprint_lormetro.aspx"));
	}

	// a vote list of the year's applications at one stage and its printed sheet (the sheet's query passed in the session)
	[Theory]
	[InlineData("bdsq_hzbjp_xwh", "bdsq_hzbjp_xwh1", "1990", "4", "bjty")]
	[InlineData("bdsq_hzbjp_zj", "bdsq_hzbjp_zj1", "1991", "3", "zjzbjty")]
	[InlineData("bdsqxwbjp", "bdsqxwbjp1", "1992", "3", "fwhbjty")]
	[InlineData("zjzbjpPint", "zjbjpPint1", "1993", "2", "fwhbjty")]
	public void VoteSheetListsTheStageAndPrints(string page, string print, string year, string status, string votes)
	{
		Applicant("DW" + year, year, status);
		// An applicant at status '0' in the same year must stay off the list.
		Applicant("DX" + year, year, "0");
		// The column named by votes is set to 6, the number the list and the print show.
		Site.Sql($"update xk_bsdssqb_jbxx set {votes} = 6 where userid = @p0", "DW" + year);
		var b = Admin();
		Assert.Contains($"<a href=\"DeclarationPages/{page}.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get($"DeclarationPages/{page}.aspx");
		b.Post(new() { ["drpnd"] = year }, "cmdQuery.x");
		Assert.Contains($"<td>DDW{year}</td><td>D审核专业</td><td>6</td>", b.Html);
		Assert.DoesNotContain("DDX" + year, b.Html);
		b.Post(new(), "$cmdRefresh");
		Assert.Contains($"window.open('{print}.aspx')", b.Html);
		// The print numbers its rows from 1.
		Assert.Contains($"<td>1</td><td>DDW{year}</td><td>D审核专业</td><td>6</td>", b.Get($"DeclarationPages/{print}.aspx"));
	}

	// applicants sent out for review in 1994, to the units DWU1 and DWU2
	static void Reviewed()
	{
		// Applicant inserts without checking, and two tests call Reviewed, so DU1 is deleted first
		// to keep a single application.
		Site.Sql("delete from xk_bsdssqb_jbxx where userid = 'DU1'");
		Applicant("DU1", "1994", "1");
		Site.Sql(@"if not exists (select * from xk_wsdwjbxx where dwdm = 'DWU1')
			begin insert into xk_wsdwjbxx (dwdm, dwmc, psfbz, glfbz, dwbz, yzbm, skrxm, skrdz) values ('DWU1', N'D大学甲', 200, 50, '1', '100000', N'D收款人', N'D地址'), ('DWU2', N'D大学乙', 100, 0, '1', '200000', N'D收乙', N'D址乙')
			insert into xw_bsdswsjlb (sqnd, sqid, wsdwdm) values ('1994', 'DU1', 'DWU1'), ('1994', 'DU1', 'DWU2') end");	// once for the tests that use them
	}

	[Fact]
	public void ReviewListShowsEachApplicantsUnitsAndPrints()
	{
		Reviewed();
		var b = Admin();
		Assert.Contains("<a href=\"DeclarationPages/bssqwsmdPrint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("DeclarationPages/bssqwsmdPrint.aspx");
		b.Post(new() { ["drpnd"] = "1994" }, "cmdQuery.x");
		// The {0} is the grid control index; the first data row is ctl01 here, and both review
		// units show in that one row.
		const string row = "<td>1</td><td>DU1</td><td>DDU1</td><td>D审核专业</td><td><span id=\"dgData_ctl0{0}_lblwsdw1\">D大学甲</span></td><td><span id=\"dgData_ctl0{0}_lblwsdw2\">D大学乙</span></td>";
		Assert.Contains(string.Format(row, 1), b.Html);
		b.Post(new(), "$cmdRefresh");
		Assert.Contains("window.open('bssqwsmdPrint1.aspx')", b.Html);
		Assert.Contains(string.Format(row, 1), b.Get("DeclarationPages/bssqwsmdPrint1.aspx"));
	}

	[Fact]
	public void RefundListSumsEachUnitsFeesAndPrints()
	{
		// DWU1 sums 200 + 50 = 250 and DWU2 100 + 0 = 100, one applicant each.
		Reviewed();
		var b = Admin();
		b.Get("DeclarationPages/WorkUnitRefundPage.aspx");
		b.Post(new() { ["YearDropDown"] = "1994" }, "$YearDropDown");
		Assert.Contains("<td>DWU1</td><td>D大学甲</td><td>250</td><td>100000</td><td>D收款人</td><td>D地址</td><td>2.50</td>", b.Html);
		Assert.Contains("<td>DWU2</td><td>D大学乙</td><td>100</td><td>200000</td><td>D收乙</td><td>D址乙</td><td>2", b.Html);
		b.Post(new(), "$Linkbutton2");
		Assert.Contains("window.open('RefundPrintPage.aspx'", b.Html);
		b.Get("DeclarationPages/RefundPrintPage.aspx");
		Assert.Contains("cWeb.SetCellString(3,1,0,'1994年博导外审汇款清单'); ", b.Html);
		Assert.Contains("cWeb.SetCellString(6,4,0,'2.50'); ", b.Html);
		// Whatever the number of units, the print opens its file once and writes the whole list
		// into it.
		Assert.Single(Regex.Matches(b.Html, @"cWeb\.OpenFile\("));	// the list once, whatever its length
	}

	[Fact]
	public void SupervisorInfoAddsThenEditsASupervisor()
	{
		// 所学专业 lists xk_xwzydm by name (value and text both jwzymc): a discipline without a name would match an empty choice too
		Site.Sql("insert into xk_xwzydm (jwzydm, jwzymc) values ('DSIZ1', N'D所学专业')");
		var b = Admin();
		Assert.Contains("<a href=\"DeclarationPages/SupervisorInfoPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("DeclarationPages/SupervisorInfoPage.aspx");
		// MajorList posts the major's name, which both its value and text hold.
		b.Post(new() { ["SupervisorIdBox"] = "DSI1", ["SupervisorNameBox"] = "D导师", ["IdCardBox"] = "123", ["MajorList"] = "D所学专业", ["message"] = "D简历" }, "Imagebutton1.x");
		Assert.EndsWith("DeclarationPages/SupervisorInfoPage.aspx?id=DSI1", b.Url.ToString());
		// Once saved, the supervisor number is read-only and the page edits that row.
		Assert.Contains("value=\"DSI1\" readonly=\"ReadOnly\"", b.Html);
		// cmdSaveExi saves over the existing supervisor; the check then finds the new name with
		// the fields from the first save.
		b.Post(new() { ["SupervisorNameBox"] = "D导师改" }, "cmdSaveExi.x");
		Grades1Tests.Check("exists (select * from xk_dsxx where dsbh = 'DSI1' and dsxm = N'D导师改' and sfz = '123' and dsjl = N'D简历' and sxzy = N'D所学专业' and sfcy = '0')");
	}

	// bdsqwsmd_dwprint prints the master's transcripts that the transcript page put into the session
	[Fact]
	public void TranscriptPrintWritesTheChosenStudents()
	{
		// CoreTests.Codes supplies department C1 and major C101 that the student belongs to.
		CoreTests.Codes();
		// Grade 2091 and category 10 make DT01 the only student that the query finds.
		Site.Sql(@"insert into xj (xh, xm, xb, yxsh, zydm, nj, xsfl, status, rxrq) values ('DT01', N'D成绩', N'男', 'C1', 'C101', '2091', '10', '1', '2024-09-01')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('DT01', '1', 'DTK1', 80, 3, '1')");
		var b = Admin();
		b.Get("Grades/TranscriptPrintPage.aspx");
		b.Post(new() { ["StudentTypeDropDown"] = "10", ["GradeDropDown"] = "2091" }, "cmdQuery.x");
		// ctl02 is the first data row's check box; the in-school report type is printed.
		b.Post(new() { ["dgData$ctl02$chkSel"] = "on", ["ReportTypeDropDown"] = "在校" }, "$linkPrint");
		b.Get("DeclarationPages/bdsqwsmd_dwprint.aspx");
		Assert.Contains("cWeb.SetCellString(2,3,0,'学号：DT01    姓名：D成绩'); ", b.Html);
		Assert.Contains("cWeb.SetCellString(2,2,0,'硕士研究生成绩单（存档）'); ", b.Html);
	}

	// a student with no passed course but T courses: the total credits are none, the print still comes
	[Fact]
	public void TranscriptPrintOfAStudentWithoutPassedCredits()
	{
		CoreTests.Codes();
		// The single course has xwk '0' and a course code starting with T, so no credits count.
		Site.Sql(@"insert into xj (xh, xm, xb, yxsh, zydm, nj, xsfl, status, rxrq) values ('DT02', N'D无学分', N'女', 'C1', 'C101', '2077', '10', '1', '2024-09-01')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('DT02', '1', 'TDK2', 80, 1, '0')");
		var b = Admin();
		b.Get("Grades/TranscriptPrintPage.aspx");
		b.Post(new() { ["StudentTypeDropDown"] = "10", ["GradeDropDown"] = "2077" }, "cmdQuery.x");
		b.Post(new() { ["dgData$ctl02$chkSel"] = "on", ["ReportTypeDropDown"] = "在校" }, "$linkPrint");
		b.Get("DeclarationPages/bdsqwsmd_dwprint.aspx");
		Assert.Contains("cWeb.SetCellString(2,3,0,'学号：DT02    姓名：D无学分'); ", b.Html);
		// The credit total cell is written as 0 instead of being left out.
		Assert.Contains("cWeb.SetCellString(3,40,0,'0'); ", b.Html);
	}
}
