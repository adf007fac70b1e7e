/*
 * End-to-end tests drive the degree pages through a logged-in Browser and check the HTML they
 * return. Each test first seeds its own rows with Site.Sql, using positional @p0… parameters. It
 * then posts back form fields together with an event target, the way a page's own controls would.
 * Keys carry a test-specific prefix such as D2E, D2M or D3V, so rows seeded by one test do not
 * satisfy another test's filters. Several print pages hand a list on once: the test reads them
 * twice and expects the second read to be empty.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>xwsb_gxjszzjs (高校教师在职硕士学位上报, an UltraWebGrid that pages, DBF export); yxxwlw_ss, yxxwlw_bs (优秀硕士/博士学位论文审核), yxlwsq, yxlwsqPrint (an application and its print); fwhcltj, fwhcltjprint (分委员会讨论材料统计 and its print); fwhcltj_xslwcgSearch (a student's papers and awards); dyxwsbPrint (DegreeDeclarationPage's print); xslwkgl (学生论文库管理); hzgjpPrint, hzgjpPrint1 (汇总表决票打印); xw_syjdsprint, xw_syjdsprint1 (学位授予决定书打印); fxlsxwsh (专业学位论文审核); xwwyhglxwtljkb (学位委员会讨论结果); zybjpprint, zybjpprint1 (专业表决票打印); fwhtlclcx (分委员会讨论结果查询); fwhtlxxxg (分委员会讨论学生清单); xwsbinfolist (学位上报信息, opening each student's form by kind: xwsb_xlssEdit, xwsb_tdxlssEdit; xwsb_xlssView, the master's form read only; xwsb_xlbsEdit, xwsb_tdxlbsEdit, xwsb_zyxwEdit; xwsb_gdxxjsEdit, the college teacher's form, opened by number); xwsb_tdxl (同等学力硕士学位上报), xwsb_zyxw (专业学位上报): the list of a date range, DBF exports; xwsytotal_ml, xwsytotal_zy, xwsytotal_ly (学位授予统计 by 学科门类, 专业, 专业学位领域: a table of degree types, its chart and print); xslwkgllist (a paper at a time from a query in Session, which no page sets); fwhtlxwjkhzb, xwwyhglxwtljkbprint (校学位委员会讨论学位简况表 and its print); xwhtlxwhzbprint (a summary print of a batch in Session, which no page sets); xwhtljgSearch (校学位委员会讨论结果查询, sending a student back); zyxws_dbtljgsh (专业学位答辩讨论结果审核); ktbgsh_edit, ktbgsh_edit1 (a thesis proposal's review form); fwhlrxx, fwhlrxxedit (分委员会讨论信息录入 and its form); fwhtlgjscedit (a discussion result's change form); fwhclcxmx (a student's discussion material, read only); xwzinfoprint, xwzinfoprint1 (学位证书打印 and the certificates).</summary>
[Collection("site")]
public class Degree2Tests
{
	/// <summary>
	/// Thirteen teachers GX01–GX13 are seeded. All have sxwrq 2031-06-30 except GX10 (2030-05-01),
	/// and all have xslb 60 except GX11 (65) and GX12 (10). The June 2031 range therefore keeps 11
	/// rows: GX12 is dropped by its category and GX10 by its date, while GX11's 65 still passes.
	/// </summary>
	[Fact]
	public void ListsTheTeachersOfTheDateRangeAPageAtATimeAndExports()
	{
		// The ternaries pick, for each i, the category and date that the asserts below tell apart.
		for (int i = 1; i <= 13; i++)
			Site.Sql("insert into xj (xh, xm, xb, xslb, xwzh, sxwrq) values (@p0, @p1, N'男', @p2, @p3, @p4)",
				$"GX{i:00}", $"教师{i:00}", i == 11 ? "65" : i == 12 ? "10" : "60", $"XW{i:00}", i == 10 ? "2030-05-01" : "2031-06-30");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/xwsb_gxjszzjs.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		// Before any query the grid is not held to the later date range, since GX10's 2030 date
		// still shows.
		Assert.Contains("<td>GX10</td>", b.Get("Degree/xwsb_gxjszzjs.aspx"));
		b.Post(new() { ["txtksrq"] = "2031-06-01", ["txtjzrq"] = "2031-06-30" }, "$cmdQuery");
		Assert.Contains("共11条信息", b.Html);
		// The third cell reads 1 for a row whose sex column holds 男.
		Assert.Contains("<td>GX01</td><td>教师01</td><td>1</td>", b.Html);
		Assert.Contains("<td>9101</td>", b.Html);
		Assert.DoesNotContain("GX10", b.Html);
		Assert.DoesNotContain("GX12", b.Html);
		Assert.DoesNotContain("GX13", b.Html);
		// An event argument of 2 on dgData asks the grid for its second page. That page holds GX13
		// and no longer GX01, so the first page stops before GX13.
		b.Post(new() { ["__EVENTARGUMENT"] = "2" }, "$dgData");
		Assert.Contains("<td>GX13</td>", b.Html);
		Assert.DoesNotContain("GX01", b.Html);
		// The export answers with a script naming a .dbf file under a per-run folder in /out.
		Assert.Matches("/out/\\w+/gxjszzjs.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		Assert.Contains("共0条信息", b.Post(new() { ["txtksrq"] = "" }, "$cmdQuery"));	// a cleared date matches no one
		// The export link still returns a file after a query that matched nobody.
		Assert.Matches("/out/\\w+/gxjszzjs.dbf'\\)", b.Post(new(), "$lnkToExcel"));
	}

	/// <summary>
	/// yxlwsqb rows: YX01 is a master's at status 0, YX02 a master's at status 1, and YX03 a
	/// doctor's at status 0. The master's page starts out showing status 1 only and never the
	/// doctor's row; the doctor's page shows YX03 alone.
	/// </summary>
	[Fact]
	public void ReviewsTheMastersExcellentThesisApplicationsAndOpensOneAndItsPrint()
	{
		Site.Sql("insert into xj (xh, xm, yjfx) values ('YX01', N'优一', N'图像识别')");
		foreach (var (xh, xwjb, status) in new[] { ("YX01", "学历硕士", "0"), ("YX02", "学历硕士", "1"), ("YX03", "学历博士", "0") })
			Site.Sql("insert into yxlwsqb (xh, xm, zymc, xwjb, status, lwnr) values (@p0, @p1, N'计算机', @p2, @p3, N'论文简介')", xh, "优" + xh, xwjb, status);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/yxxwlw_ss.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/yxxwlw_ss.aspx");
		Assert.Contains("<td>YX02</td>", b.Html);
		Assert.DoesNotContain("YX03", b.Html);
		// Querying by the xh value narrows the list to one and renders the view link to yxlwsq for
		// that row.
		b.Post(new() { ["txtxh"] = "YX01" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("/Degree/yxlwsq.aspx?studentid=YX01&Action=view", b.Html);
		// The row button is posted on the first data row, YX01, before the radio filter changes.
		b.Post(new(), "$dgData$ctl01$LinkButton1");
		// With rdogg picked and the xh filter cleared, both master's rows show and no row reads
		// 审核通过.
		b.Post(new() { ["gg"] = "rdogg", ["txtxh"] = "" }, "$rdogg");
		Assert.Contains("<td>YX01</td>", b.Html);
		Assert.Contains("<td>YX02</td>", b.Html);
		Assert.DoesNotContain("审核通过", b.Html);
		b.Get("Degree/yxxwlw_bs.aspx");
		Assert.Contains("<td>YX03</td>", b.Html);
		Assert.DoesNotContain("YX01", b.Html);
		b.Get("Degree/yxlwsq.aspx?studentid=YX01&Action=view");
		// The form's name is 优一, which comes from the xj row; the yxlwsqb row holds 优YX01 instead.
		Assert.Contains("优一", b.Html);
		Assert.Contains("论文简介</textarea>", b.Html);
		Assert.Contains("window.open('yxlwsqPrint.aspx?xh=YX01')", b.Post(new(), "$Linkbutton2"));
		// The print fills cell (3,5,0) of the report control with the yjfx value from xj.
		Assert.Contains("cWeb.SetCellString(3,5,0,'图像识别');", b.Get("Degree/yxlwsqPrint.aspx?xh=YX01"));
	}

	/// <summary>
	/// Four xw_fwhxx rows sit under committee D2T1, batch 1, with zgf 90.4, cxrs 7, tyrs 6 and
	/// xwsyyf '1'. D2C03 is in 2030, the rest in 2031, and only D2C01–D2C03 have an xw_lwdbxx row.
	/// Year 2031 thus lists two: D2C04 differs from D2C01 only by lacking that row.
	/// </summary>
	[Fact]
	public void CountsTheDiscussionMaterialsOfACommitteeYearAndBatchAndPrintsThem()
	{
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, zrs, qybz) values ('D2T1', N'测试分委会', 9, '1')");
		foreach (var (xh, synd) in new[] { ("D2C01", "2031"), ("D2C02", "2031"), ("D2C03", "2030"), ("D2C04", "2031") })
			Site.Sql("insert into xw_fwhxx (xh, xm, xwhdm, synd, pc, zgf, cxrs, tyrs, xwsyyf, xwsyyf1) values (@p0, @p1, 'D2T1', @p2, '1', 90.4, 7, 6, '1', '0')", xh, "讨" + xh, synd);
		foreach (var xh in new[] { "D2C01", "D2C02", "D2C03" })
			Site.Sql("insert into xw_lwdbxx (xh, tys, dbcj) values (@p0, 5, N'优秀')", xh);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/fwhcltj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/fwhcltj.aspx");
		// Picking the committee posts back before any year is chosen, and that list still includes
		// the 2030 row D2C03.
		b.Post(new() { ["DegreeUnitDrop"] = "D2T1" }, "$DegreeUnitDrop");
		Assert.Contains("<td>D2C03</td>", b.Html);
		b.Post(new() { ["YearDrop"] = "2031" }, "$YearDrop");
		Assert.Contains("讨论信息清单(共2人)", b.Html);
		// The score 90.4 is rendered as 90.
		Assert.Contains("<td>90</td>", b.Html);
		// Here xwsyyf '1' shows as 建议. The 9 is the committee's zrs, followed by the row's cxrs 7
		// and tyrs 6.
		Assert.Contains("<td>建议</td><td>9</td><td>7</td><td>6</td>", b.Html);
		Assert.DoesNotContain("D2C04", b.Html);
		Assert.Contains("window.open('fwhcltjprint.aspx')", b.Post(new(), "$Linkbutton2"));
		// The print title joins committee name, year and batch. Reading the print a second time
		// returns no rows, so the list is handed over only once.
		Assert.Contains("测试分委会2031年度1讨论材料统计表", b.Get("Degree/fwhcltjprint.aspx"));
		Assert.Contains("<td>D2C02</td>", b.Html);
		Assert.DoesNotContain("D2C02", b.Get("Degree/fwhcltjprint.aspx"));
	}

	/// <summary>
	/// The paper's fbnb D2F is turned into its name through dm_lwfblb. Its slqk code matches no
	/// table, yet the paper still shows. The award's hjjb and hjdc codes match nothing, and the
	/// award is left out.
	/// </summary>
	[Fact]
	public void ShowsAStudentsPapersWithOrWithoutTheirIndexingAndOnlyAwardsWithBothCodes()
	{
		Site.Sql("insert into dm_lwfblb (fblbm, fblb) values ('D2F', N'核心期刊D2')");
		Site.Sql("insert into xw_lwcg (xh, lwmc, fbnb, slqk) values ('D2P01', N'论文甲', 'D2F', 'D2none')");
		Site.Sql("insert into xw_lwcghjqk (xh, cgmc, hjjb, hjdc) values ('D2P01', N'成果乙', 'D2none', 'D2none')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/fwhcltj_xslwcgSearch.aspx?studentid=D2P01&Action=view");
		Assert.Contains("<td>论文甲</td>", b.Html);
		Assert.Contains("<td>核心期刊D2</td>", b.Html);
		Assert.DoesNotContain("成果乙", b.Html);
		Assert.Contains("window.close()", b.Post(new(), "cmdExit.x"));
	}

	/// <summary>
	/// The xw_fwh_tlmdscb row is inserted without a column list, so its values follow the table's
	/// column order: year 2093, batch 2, the xh value and the committee D2S1.
	/// </summary>
	[Fact]
	public void PrintsTheDeclarationListThatDegreeDeclarationPageHandsOnOnce()
	{
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz) values ('D2S1', N'打印分委会', '1')");
		Site.Sql("insert into xj (xh, xm, xb) values ('D2S01', N'打印甲', N'女')");
		Site.Sql("insert into xw_fwh_tlmdscb values ('2093', '2', 'D2S01', 'D2S1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/DegreeDeclarationPage.aspx");
		b.Post(new() { ["DisciplineDrop"] = "D2S1" }, "$DisciplineDrop");
		// Linkbutton2 on DegreeDeclarationPage is what fills the list the print then reads. The
		// print shows it once and is empty on the next read.
		b.Post(new(), "$Linkbutton2");
		Assert.Contains("打印分委会2093年度2讨论学位申报表", b.Get("Degree/dyxwsbPrint.aspx"));
		Assert.Contains("<tr><td>D2S01</td><td>打印甲</td><td>女</td>", b.Html);
		Assert.DoesNotContain("D2S01", b.Get("Degree/dyxwsbPrint.aspx"));
	}

	/// <summary>
	/// College D2Y, degree type D2K and category D2KL are linked, so both seeded students fall
	/// under the D2Y/D2K query with the year left blank. D2L01's paper id is copied into
	/// xw_bslwdbzp, and that row is drawn in red.
	/// </summary>
	[Fact]
	public void ListsACollegesStudentPapersMarksDefencePapersAndDeletesOne()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('D2Y', N'论文库学院')");
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('D2K', N'论文库类型')");
		Site.Sql("insert into dm_xslb (xslbm, xwlx) values ('D2KL', 'D2K')");
		foreach (var xh in new[] { "D2L01", "D2L02" })
		{
			Site.Sql("insert into xj (xh, xm, yxsh, nj, xslb) values (@p0, @p1, 'D2Y', '2031', 'D2KL')", xh, "库" + xh);
			Site.Sql("insert into xw_lwcg (xh, lwmc, kwm) values (@p0, @p1, N'学报')", xh, "文" + xh);
		}
		Site.Sql("insert into xw_bslwdbzp (xh, lwid) select xh, id from xw_lwcg where xh = 'D2L01'");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/xslwkgl.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/xslwkgl.aspx");
		b.Post(new() { ["drpyx"] = "D2Y", ["drpnj"] = "", ["droxwlx"] = "D2K" }, "$cmdQuery");
		Assert.Contains("共2条信息", b.Html);
		Assert.Matches("<tr[^>]*color:Red[^>]*>\\s*<td>D2L01</td>", b.Html);
		// D2L02's row shows an empty third cell, the journal 学报, the paper title and 0.
		Assert.Contains("<td>D2L02</td><td>库D2L02</td><td>&nbsp;</td><td>学报</td><td>文D2L02</td><td>0</td>", b.Html);
		// In this grid ctl01 is the first data row and ctl02 the second. Linkbutton2 on the second
		// row deletes D2L02's paper, leaving one row.
		b.Post(new(), "$dgData$ctl02$Linkbutton2");
		Assert.Contains("共1条信息", b.Html);
		Assert.DoesNotContain("D2L02", b.Html);
		// Linkbutton1 on the remaining row redirects to PublishedPaperRegistration for that xh.
		b.Post(new(), "$dgData$ctl01$Linkbutton1");
		Assert.Contains("PublishedPaperRegistration.aspx?xh=D2L01", b.Url.ToString());
	}

	/// <summary>
	/// Two rows in 2094 differ only by batch. Posting the year first fills the batch list, and
	/// querying batch D2乙 keeps D2H02 alone.
	/// </summary>
	[Fact]
	public void ListsAYearsBatchForTheSummaryBallotAndPrintsItOnce()
	{
		foreach (var (xh, pc) in new[] { ("D2H01", "D2甲"), ("D2H02", "D2乙") })
			Site.Sql("insert into xw_fwhxx (xh, xm, synd, pc, lwtm) values (@p0, @p1, '2094', @p2, N'汇总论文')", xh, "汇" + xh, pc);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/hzgjpPrint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/hzgjpPrint.aspx");
		b.Post(new() { ["DropYear"] = "2094" }, "$DropYear");
		b.Post(new() { ["DropPc"] = "D2乙" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>D2H02</td>", b.Html);
		Assert.DoesNotContain("D2H01", b.Html);
		Assert.Contains("window.open('hzgjpPrint1.aspx')", b.Post(new(), "$Linkbutton1"));
		// The title is pinned as rendered, including the text of the list left at --请选择--. As with
		// the other prints, a second read of the list comes back empty.
		Assert.Contains("2094年度D2乙--请选择--汇总表决票", b.Get("Degree/hzgjpPrint1.aspx"));
		Assert.Contains("<tr><td>D2H02</td><td>汇D2H02</td>", b.Html);
		Assert.DoesNotContain("D2H02", b.Get("Degree/hzgjpPrint1.aspx"));
	}

	/// <summary>
	/// Three students have degree numbers D2ZH001–D2ZH003, a grant date of 2031-07-05 and a defence
	/// date of 2031-05-20. The range 001–002 keeps D2G01 and D2G02.
	/// </summary>
	[Fact]
	public void PrintsTheDegreeDecisionsOfTheTickedStudentsInADegreeNumberRange()
	{
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('D2W', N'决定类型')");
		Site.Sql("insert into dm_xslb (xslbm, xwlx) values ('D2WL', 'D2W')");
		for (int i = 1; i <= 3; i++)
		{
			Site.Sql("insert into xj (xh, xm, jg, xslb, xwzh, sxwrq) values (@p0, @p1, N'江苏', 'D2WL', @p2, '2031-07-05')", $"D2G0{i}", $"决{i}", $"D2ZH00{i}");
			Site.Sql("insert into xj_dblwxxb (xh, lwdbrq) values (@p0, '2031-05-20')", $"D2G0{i}");
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/xw_syjdsprint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/xw_syjdsprint.aspx");
		b.Post(new() { ["cboXWLX"] = "D2W", ["txtxwzh1"] = "D2ZH001", ["txtxwzh2"] = "D2ZH002" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>D2G02</td><td>决2</td>", b.Html);
		Assert.DoesNotContain("D2G03", b.Html);
		// Printing with nothing ticked returns an alert instead of a window.
		Assert.Contains("alert('请选择要打印的学生信息!')", b.Post(new(), "$Linkbutton1"));
		// The regex finds the checkbox names in page order, and index 1 ticks the second row,
		// D2G02.
		b.Post(new() { [Regex.Matches(b.Html, @"dgData\$ctl\d+\$chkSel")[1].Value] = "on" }, "$Linkbutton1");
		Assert.Contains("window.open('xw_syjdsprint1.aspx?zsmb=1&", b.Html);
		b.Get("Degree/xw_syjdsprint1.aspx?zsmb=1&xwlx=D2W");
		Assert.Contains("学位证号: D2ZH002", b.Html);
		// The defence month comes from lwdbrq 2031-05-20. The grant line shows sxwrq 2031-07-05,
		// and both dates are pinned exactly as rendered.
		Assert.Contains("于2031年05月通过论文答辩", b.Html);
		Assert.Contains("授予日期: 2031年07月05日 (2031年06月)", b.Html);
		Assert.DoesNotContain("D2ZH001", b.Html);
		// The decision page is produced once per selection; a second read carries no degree
		// number.
		Assert.DoesNotContain("学位证号:", b.Get("Degree/xw_syjdsprint1.aspx?zsmb=1&xwlx=D2W"));
	}

	/// <summary>
	/// Both students are in category D2AL (xsfl 20). The list keeps D2A01, whose xj_dblwxxb status
	/// is 1, and leaves out D2A02 at status 3.
	/// </summary>
	[Fact]
	public void ListsTheThesesOfAProfessionalDegreeCategoryNotYetApprovedAndApprovesOne()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('D2AL', N'审核类别', '20')");
		foreach (var (xh, status) in new[] { ("D2A01", "1"), ("D2A02", "3") })
		{
			Site.Sql("insert into xj (xh, xm, xb, xslb) values (@p0, @p1, N'男', 'D2AL')", xh, "审" + xh);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values (@p0, N'专业论文', @p1)", xh, status);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/fxlsxwsh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/fxlsxwsh.aspx");
		b.Post(new() { ["StudentTypeDropDown"] = "D2AL" }, "$LinkButton1");
		Assert.Contains("(共有1条)", b.Html);
		Assert.Contains("/Student/student_info1.aspx?studentid=D2A01&Action=view", b.Html);
		Assert.DoesNotContain("D2A02", b.Html);
		// Approving the only row moves it out of the not-yet-approved list, so the count drops to
		// 0.
		b.Post(new(), "$dgData$ctl01$LinkButton1");
		Assert.Contains("(共有0条)", b.Html);
	}

	/// <summary>
	/// xslwkgllist reads its query from Session. Opened straight from the menu it renders no table
	/// cells, and LinkButton1 returns to xslwkgl.
	/// </summary>
	[Fact]
	public void ThePaperBrowserWithoutAQueryShowsNothingAndGoesBackToThePaperLibrary()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.DoesNotContain("<td>", b.Get("Degree/xslwkgllist.aspx"));
		b.Post(new(), "$LinkButton1");
		Assert.EndsWith("Degree/xslwkgl.aspx", b.Url.ToString());
	}

	/// <summary>
	/// Both rows share year 2095, batch D2批 and type D2V, and differ only in shjg. Only the row
	/// with shjg '1' is listed.
	/// </summary>
	[Fact]
	public void ListsACommitteesApprovedDiscussionsOfAYearAndType()
	{
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz) values ('D2V1', N'结果分委会', '1')");
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('D2V', N'结果类型')");
		foreach (var (xh, shjg) in new[] { ("D2V01", "1"), ("D2V02", "0") })
			Site.Sql("insert into xw_fwhxx (xh, xm, xwhdm, synd, pc, xwlxm, shjg, lwtm) values (@p0, @p1, 'D2V1', '2095', N'D2批', 'D2V', @p2, N'结果论文')", xh, "果" + xh, shjg);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/xwwyhglxwtljkb.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/xwwyhglxwtljkb.aspx");
		// Posting the year first fills the committee, batch and type lists that the query then
		// reads.
		b.Post(new() { ["drpnf"] = "2095" }, "$drpnf");
		b.Post(new() { ["drpxwhdm"] = "D2V1", ["drppc"] = "D2批", ["drpxwlx"] = "D2V" }, "cmdQuery.x");
		Assert.Contains("讨论信息清单(共1人)", b.Html);
		Assert.Contains("<td>D2V01</td><td>果D2V01</td><td>结果论文</td>", b.Html);
		Assert.DoesNotContain("D2V02", b.Html);
		Assert.Contains("window.open('xwwyhglxwtljkbprint.aspx')", b.Post(new(), "$Linkbutton2"));
		// The print title combines year, batch and the type name 结果类型.
		Assert.Contains("2095年度D2批校学位评定委员会讨论结果类型学位简况表", b.Get("Degree/xwwyhglxwtljkbprint.aspx"));
		Assert.Contains("<tr><td>D2V01</td>", b.Html);
	}

	/// <summary>
	/// Each student sits in a different batch of 2096 under committee D2B1. The committee and year
	/// are posted first to fill the later lists, then batch D2二 with type D2B keeps D2B02 alone.
	/// </summary>
	[Fact]
	public void ListsACommitteesBallotListOfAYearBatchAndTypeAndPrintsItOnce()
	{
		Site.Sql("insert into py_zy (zydm, mc) values ('D2ZY', N'表决专业')");
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('D2B', N'表决类型')");
		Site.Sql("insert into dm_xslb (xslbm, xwlx) values ('D2BL', 'D2B')");
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz) values ('D2B1', N'表决分委会', '1')");
		foreach (var (xh, pc) in new[] { ("D2B01", "D2一"), ("D2B02", "D2二") })
		{
			Site.Sql("insert into xj (xh, xm, xsfl, zydm, xslb) values (@p0, @p1, '10', 'D2ZY', 'D2BL')", xh, "票" + xh);
			Site.Sql("insert into xw_fwh_tlmdscb (nd, pc, xh, fwhbh) values ('2096', @p0, @p1, 'D2B1')", pc, xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/zybjpprint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/zybjpprint.aspx");
		b.Post(new() { ["drofwh"] = "D2B1" }, "$drofwh");
		b.Post(new() { ["drpnf"] = "2096" }, "$drpnf");
		b.Post(new() { ["drppc"] = "D2二", ["cboXWLX"] = "D2B" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>D2B02</td><td>票D2B02</td><td>表决专业</td>", b.Html);
		Assert.DoesNotContain("D2B01", b.Html);
		Assert.Contains("window.open('zybjpprint1.aspx')", b.Post(new(), "$Linkbutton1"));
		// The title carries the committee name, a line break, the year, batch and type, then a
		// blank line to fill in. The page ends with a signature line for the committee chair and
		// is empty on a second read.
		Assert.Contains("表决分委会<br>2096年度D2二表决类型__________表决票", b.Get("Degree/zybjpprint1.aspx"));
		Assert.Contains("<tr><td>D2B02</td><td>票D2B02</td><td>表决专业</td>", b.Html);
		Assert.Contains("表决分委会主席签名", b.Html);
		Assert.DoesNotContain("D2B02", b.Get("Degree/zybjpprint1.aspx"));
	}

	/// <summary>
	/// The edit form opened depends on the row's xsfl and xslb. D2I01 (10, 1) opens xwsb_xlssEdit,
	/// and D2I02 (20, 60) opens xwsb_tdxlssEdit.
	/// </summary>
	[Fact]
	public void ListsADepartmentsStudentsForTheDegreeReportAndOpensEachOnesFormByKind()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('D2I', N'上报学院')");
		Site.Sql("insert into dm_jg (dm, dmmc) values ('D2J001', N'上报籍贯')");
		foreach (var (xh, xsfl, xslb) in new[] { ("D2I01", "10", "1"), ("D2I02", "20", "60") })
			Site.Sql("insert into xj (xh, xm, xb, yxsh, xzqh, csrq, xsfl, xslb) values (@p0, @p1, N'女', 'D2I', 'D2J001', '1990-03-04', @p2, @p3)", xh, "报" + xh, xsfl, xslb);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/xwsbinfolist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/xwsbinfolist.aspx");
		// Choosing the college in the SearchYxZy1 control posts back before the query runs.
		b.Post(new() { ["SearchYxZy1$drpyx"] = "D2I" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "$cmdQuery");
		Assert.Contains("共2条信息", b.Html);
		// The birth date 1990-03-04 is shown as 19900304. The xzqh code D2J001 is turned into its
		// dm_jg name.
		Assert.Contains("<td>D2I01</td><td>报D2I01</td><td>女</td><td>19900304</td><td>&nbsp;</td><td>上报籍贯</td>", b.Html);
		b.Post(new(), "$dgData$ctl01$lnkEdit");
		Assert.Contains("xwsb_xlssEdit.aspx?xh=D2I01", b.Url.ToString());
		Assert.Contains("value=\"报D2I01\" name=\"txtxm\"", b.Html);
		// Saving redirects back to the list. The saved pinyin reappears on the edit form and the
		// remark on the read-only view.
		b.Post(new() { ["txtxmpy"] = "baoyi", ["txtbz"] = "上报备注" }, "$cmdAdd");
		Assert.EndsWith("Degree/xwsbinfolist.aspx", b.Url.ToString());
		Assert.Contains("value=\"baoyi\"", b.Get("Degree/xwsb_xlssEdit.aspx?xh=D2I01"));
		Assert.Contains("<span id=\"lblbz\">上报备注</span>", b.Get("Degree/xwsb_xlssView.aspx?xh=D2I01"));
		Assert.Contains("<span id=\"lblxm\">报D2I01</span>", b.Html);
		Assert.Contains("window.close()", b.Post(new(), "$linkExit"));
		b.Get("Degree/xwsbinfolist.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "D2I" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "$cmdQuery");
		b.Post(new(), "$dgData$ctl02$lnkEdit");
		Assert.Contains("xwsb_tdxlssEdit.aspx?xh=D2I02", b.Url.ToString());
		// The equivalent-degree form puts the xh value into its txtsqh field.
		Assert.Contains("value=\"D2I02\" name=\"txtsqh\"", b.Html);
		b.Post(new() { ["txtbz"] = "同等备注" }, "$cmdAdd");
		Assert.Contains("value=\"同等备注\"", b.Get("Degree/xwsb_tdxlssEdit.aspx?xh=D2I02"));
		// linkExit on this form redirects to the list, while the read-only view at 302 closes its
		// window instead.
		b.Post(new(), "$linkExit");
		Assert.EndsWith("Degree/xwsbinfolist.aspx", b.Url.ToString());
	}

	/// <summary>
	/// Three students share committee D2Q1; only D2Q02 has shjg '0'. The query first lists all 3.
	/// Choosing the 未通过 radio (value 0) keeps D2Q02 alone, and its outcome cell reads 未通过.
	/// </summary>
	[Fact]
	public void QueriesACommitteesDiscussionResultsByNameAndOutcome()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('D2Q', N'讨论学院')");
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz) values ('D2Q1', N'查询分委会', '1')");
		foreach (var (xh, shjg) in new[] { ("D2Q01", "1"), ("D2Q02", "0"), ("D2Q03", "1") })
		{
			Site.Sql("insert into xj (xh, xm, yxsh) values (@p0, @p1, 'D2Q')", xh, "讨" + xh);
			Site.Sql("insert into xw_fwhxx (xh, xm, xwhdm, shjg, zymc) values (@p0, @p1, 'D2Q1', @p2, N'讨论专业')", xh, "讨" + xh, shjg);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/fwhtlclcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/fwhtlclcx.aspx");
		b.Post(new() { ["drpxwhdm"] = "D2Q1" }, "cmdQuery.x");
		Assert.Contains("(共3人)", b.Html);
		b.Post(new() { ["droshjg"] = "0" }, "$droshjg$1");
		Assert.Contains("(共1人)", b.Html);
		Assert.Contains("<td>D2Q02</td><td>讨D2Q02</td><td>讨论学院</td><td>&nbsp;</td><td>讨论专业</td><td>&nbsp;</td><td>未通过</td>", b.Html);
		// A like filter on the name text Q03, together with outcome 1, keeps D2Q03 alone.
		b.Post(new() { ["droshjg"] = "1", ["drpCode2"] = "like", ["txtxmvalue"] = "Q03" }, "cmdQuery.x");
		Assert.Contains("(共1人)", b.Html);
		Assert.Contains("<td>D2Q03</td>", b.Html);
	}

	/// <summary>
	/// The college's xwhbh ties it to committee D2C1. The list keeps the students whose xj_dblwxxb
	/// status is 4 (D2C01, D2C03) and skips D2C02 at status 3.
	/// </summary>
	[Fact]
	public void ListsACommitteesStudentsWithApprovedThesesAndFindsOneByName()
	{
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz) values ('D2C1', N'清单分委会', '1')");
		Site.Sql("insert into py_xs (xsbh, xsmc, xwhbh) values ('D2C', N'清单学院', 'D2C1')");
		foreach (var (xh, status) in new[] { ("D2C01", "4"), ("D2C02", "3"), ("D2C03", "4") })
		{
			Site.Sql("insert into xj (xh, xm, yxsh) values (@p0, @p1, 'D2C')", xh, "单" + xh);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values (@p0, N'清单论文', @p1)", xh, status);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/fwhtlxxxg.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/fwhtlxxxg.aspx");
		b.Post(new() { ["drpxwhdm"] = "D2C1" }, "cmdQuery.x");
		Assert.Contains("已录入学生清单(共2人)", b.Html);
		Assert.Contains("<td>D2C01</td><td>单D2C01</td><td>清单学院</td><td>清单分委会</td>", b.Html);
		Assert.DoesNotContain("D2C02", b.Html);
		b.Post(new() { ["drpCode2"] = "like", ["txtxmvalue"] = "C03" }, "cmdQuery.x");
		Assert.Contains("已录入学生清单(共1人)", b.Html);
		Assert.Contains("<td>D2C03</td>", b.Html);
		// With status=0 in the query string the page shows the message that the student has no
		// discussion row in the committee table.
		Assert.Contains("分委会信息表中没有该学生讨论信息", b.Get("Degree/fwhtlxxxg.aspx?status=0"));
	}

	/// <summary>
	/// Four rows in 2097: D2J03 is in another batch and D2J04 has another type, so batch D2一 with
	/// type D2J keeps D2J01 and D2J02.
	/// </summary>
	[Fact]
	public void ListsABatchsDiscussedStudentsForTheDegreeBriefAndPrintsTheTickedOnesOnce()
	{
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('D2J', N'简况类型')");
		foreach (var (xh, pc, lx) in new[] { ("D2J01", "D2一", "D2J"), ("D2J02", "D2一", "D2J"), ("D2J03", "D2二", "D2J"), ("D2J04", "D2一", "D2X") })
			Site.Sql("insert into xw_fwhxx (xh, xm, synd, pc, xwlxm, xwlx, lwtm, cxrs, tyrs, xwsyyf) values (@p0, @p1, '2097', @p2, @p3, N'简况类型', N'简况论文', 9, 8, N'建议')", xh, "简" + xh, pc, lx);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/fwhtlxwjkhzb.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/fwhtlxwjkhzb.aspx");
		b.Post(new() { ["YearList"] = "2097" }, "$YearList");
		b.Post(new() { ["BatchList"] = "D2一", ["DegreeTypeList"] = "D2J" }, "cmdQuery.x");
		Assert.Contains("共有：(2人)", b.Html);
		Assert.Contains("<td>D2J02</td><td>简D2J02</td><td>简况类型</td>", b.Html);
		Assert.DoesNotContain("D2J03", b.Html);
		Assert.DoesNotContain("D2J04", b.Html);
		// Ticking the ctl02 checkbox selects D2J02, the second data row. The print then shows
		// D2J02 and not the unticked D2J01.
		Assert.Contains("window.open('xwwyhglxwtljkbprint.aspx')", b.Post(new() { ["dgData$ctl02$chkSel"] = "on" }, "$Linkbutton1"));
		Assert.Contains("2097年度D2一校学位评定委员会讨论简况类型学位简况表", b.Get("Degree/xwwyhglxwtljkbprint.aspx"));
		Assert.Contains("<tr><td>D2J02</td>", b.Html);
		Assert.DoesNotContain("D2J01", b.Html);
		Assert.DoesNotContain("D2J02", b.Get("Degree/xwwyhglxwtljkbprint.aspx"));
		// xwhtlxwhzbprint reads its batch from Session, and with none set it renders no data rows.
		Assert.DoesNotContain("<tr><td>", b.Get("Degree/xwhtlxwhzbprint.aspx"));
	}

	/// <summary>
	/// All three students were approved by the committee (shjg '1'), and their school results are
	/// 通过, 通过 and 未通过. The default view lists the two passed ones, and the rdowtg radio lists
	/// D2R03.
	/// </summary>
	[Fact]
	public void ListsTheSchoolCommitteesResultsOfABatchAndSendsAStudentBack()
	{
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz) values ('D2R1', N'校讨论分委会', '1')");
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('D2R', N'校讨论类型')");
		Site.Sql("insert into dm_xslb (xslbm, xwlx) values ('D2RL', 'D2R')");
		foreach (var (xh, jg) in new[] { ("D2R01", "通过"), ("D2R02", "通过"), ("D2R03", "未通过") })
		{
			Site.Sql("insert into xj (xh, xm, xslb) values (@p0, @p1, 'D2RL')", xh, "校" + xh);
			Site.Sql("insert into xw_fwh_tlmdscb (nd, pc, xh, fwhbh) values ('2098', N'D2甲', @p0, 'D2R1')", xh);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, status, xwtltg) values (@p0, N'校论文', '4', '1')", xh);
			Site.Sql("insert into xw_fwhxx (xh, xm, xwhdm, synd, pc, xwlxm, shjg, xwhbjjg, xwhcxrs, xwhtyrs) values (@p0, @p1, 'D2R1', '2098', N'D2甲', 'D2R', '1', @p2, 20, 18)", xh, "校" + xh, jg);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/xwhtljgSearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/xwhtljgSearch.aspx");
		b.Post(new() { ["drpxwhdm"] = "D2R1" }, "$drpxwhdm");
		b.Post(new() { ["drpnf"] = "2098" }, "$drpnf");
		b.Post(new() { ["drppc"] = "D2甲", ["droxwlx"] = "D2R" }, "cmdQuery.x");
		Assert.Contains("学生清单(共2人)", b.Html);
		Assert.Contains("<td>D2R02</td><td>校D2R02</td>", b.Html);
		// One cell joins year and batch as "2098 D2甲", followed by the school's attendance 20 and
		// agreeing count 18.
		Assert.Contains("<td>2098 D2甲</td><td>20</td><td>18</td>", b.Html);
		b.Post(new() { ["tg"] = "rdowtg" }, "$rdowtg");
		Assert.Contains("学生清单(共1人)", b.Html);
		Assert.Contains("<td>D2R03</td>", b.Html);
		b.Post(new() { ["tg"] = "rdotg" }, "$rdotg");
		// lnkDel on the second passed row sends D2R02 back, so the passed list shrinks to one.
		b.Post(new(), "$dgData$ctl02$lnkDel");
		Assert.Contains("学生清单(共1人)", b.Html);
		Assert.DoesNotContain("D2R02", b.Html);
	}

	/// <summary>
	/// dbwyhbh holds each student's review state: 0 for D2Z01 and D2Z03, 1 for D2Z02. The default
	/// view lists the two 0 rows as 未审核 with links to dbtljgsh, and state 1 lists D2Z02 with a link
	/// to dbtljgxg.
	/// </summary>
	[Fact]
	public void ListsAProfessionalDepartmentsDefencesByReviewStateAndName()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('D2Z', N'专答学院')");
		Site.Sql("insert into xk_sbxwzy (xwzydm, xwzymc) values ('D2ZZ', N'专答专业')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('D2ZL', N'专答类别', '21')");
		foreach (var (xh, sh) in new[] { ("D2Z01", "0"), ("D2Z02", "1"), ("D2Z03", "0") })
		{
			Site.Sql("insert into xj (xh, xm, yxsh, xslb, xsfl, zydm, status) values (@p0, @p1, 'D2Z', 'D2ZL', '21', 'D2ZZ', '1')", xh, "专" + xh);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm) values (@p0, N'专答论文')", xh);
			Site.Sql("insert into xw_lwdbxx (xh, dbrq, cjbjs, tys, dbwyhbh) values (@p0, '2031-05-06', 5, 4, @p1)", xh, sh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/zyxws_dbtljgsh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/zyxws_dbtljgsh.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "D2Z" }, "$SearchYxZy1$drpyx");
		// The query is triggered by the Image2 image button, posted through its .x coordinate
		// field.
		b.Post(new(), "Image2.x");
		Assert.Contains("(共有2人)", b.Html);
		// The defence date 2031-05-06 is shown as 2031/05/06, followed by cjbjs 5 and tys 4.
		Assert.Contains("<td>D2Z01</td><td>专D2Z01</td><td>专答类别</td><td>专答学院</td><td>专答专业</td><td>专答论文</td><td>2031/05/06</td><td>5</td><td>4</td><td>未审核</td>", b.Html);
		Assert.Contains("dbtljgsh.aspx?id=D2Z03&amp;exit=zyxws", b.Html);
		b.Post(new() { ["drostatus"] = "1" }, "$drostatus$1");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("dbtljgxg.aspx?id=D2Z02&amp;exit=zyxws", b.Html);
		b.Post(new() { ["drostatus"] = "0", ["drpCode2"] = "like", ["txtxmvalue"] = "Z03" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>D2Z03</td>", b.Html);
	}

	/// <summary>
	/// ywht '1' shows as 是 selected. A non-numeric agreeing count draws the numbers alert and saves
	/// nothing. A valid post saves the new title, count 4 and revision choice 0, which
	/// xktbgsh_edit1 then shows as 否.
	/// </summary>
	[Fact]
	public void ChangesAThesisProposalsReviewAndRefusesCountsThatAreNoNumbers()
	{
		Site.Sql("insert into dm_lwlx (lwlxm, lwlx) values ('D2K', N'开题类型')");
		Site.Sql("insert into dm_lwxtly (lwxtlym, lwxtly) values ('D2K', N'开题来源')");
		Site.Sql("insert into xj (xh, xm, xsfl) values ('D2K01', N'开一', '11')");
		Site.Sql("insert into xw_lwktbgsqb (xh, sqrq, lwtm, lwlx, ywht, cxrs, tgrs, btgrs, zzxm, xzzcry, bz, ktcxbg) values ('D2K01', '2031-03-04', N'开题论文', 'D2K', '1', 5, 5, 0, N'组长', N'甲乙丙', N'三楼', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/ktbgsh_edit.aspx?xh=D2K01");
		Assert.Contains("value=\"开题论文\"", b.Html);
		Assert.Contains("value=\"2031-03-04\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"1\">是</option>", b.Html);
		Assert.Contains("alert('出席人数 、同意人数、不同意人数输入正确的数值!')", b.Post(new() { ["txttyrs"] = "x" }, "$cmdAdd"));
		Assert.Contains("alert('提交成功!')", b.Post(new() { ["ThesisTitleBox"] = "新题目", ["txttyrs"] = "4", ["txtbtyrs"] = "1", ["RevisionList"] = "0" }, "$cmdAdd"));
		b.Get("Degree/ktbgsh_edit1.aspx?xh=D2K01");
		Assert.Contains("value=\"新题目\"", b.Html);
		Assert.Contains("value=\"4\" name=\"txttyrs\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"0\">否</option>", b.Html);
		// The source list on the second form is filled from dm_lwxtly, so the seeded code appears
		// as an option.
		Assert.Contains("<option value=\"D2K\">开题来源</option>", b.Html);
	}

	/// <summary>
	/// Seeds, under prefix p, a committee p1 with zrs 9 linked to college p through xw_fwh_yx, a
	/// major pZ, and a degree type p reached through category pL. It adds two students p01 and p02.
	/// Each gets a thesis at status 2, a 2099 第一批 list row, a grade of 88 and a defence row with
	/// dbjss 3, 良好, tys 5 and 建议. Each caller passes its own prefix, so the rows stay separate.
	/// </summary>
	static void CommitteeStudents(string p)
	{
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz, zrs) values (@p0, N'录入分委会', '1', 9)", p + "1");
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, N'录入学院')", p);
		Site.Sql("insert into xw_fwh_yx (fwhbh, yxsh) values (@p0, @p1)", p + "1", p);
		Site.Sql("insert into py_zy (zydm, mc) values (@p0, N'录入专业')", p + "Z");
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values (@p0, N'录入类型')", p);
		Site.Sql("insert into dm_xslb (xslbm, xwlx) values (@p0, @p1)", p + "L", p);
		foreach (var xh in new[] { p + "01", p + "02" })
		{
			Site.Sql("insert into xj (xh, xm, yxsh, xsfl, zydm, xslb) values (@p0, @p1, @p2, '10', @p3, @p4)", xh, "录" + xh, p, p + "Z", p + "L");
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values (@p0, N'录入论文', '2')", xh);
			Site.Sql("insert into xw_fwh_tlmdscb (nd, pc, xh, fwhbh) values ('2099', N'第一批', @p0, @p1)", xh, p + "1");
			Site.Sql("insert into py_cj (xh, kcbh, cj, kcxf, cjsx) values (@p0, 'D2K1', 88, 2, '0')", xh);
			Site.Sql("insert into xw_lwdbxx (xh, dbjss, dbcj, tys, dbjl) values (@p0, 3, N'良好', 5, N'建议')", xh);
		}
	}

	/// <summary>
	/// Both D2E students start in the not-entered list. D2E01 is entered as passed, so it leaves
	/// that list and shows among the entered. When it is then changed to refused, it leaves the
	/// entered list too.
	/// </summary>
	[Fact]
	public void EntersACommitteesDecisionOnTwoThirdsOfTheVotesAndSendsARefusedStudentBack()
	{
		CommitteeStudents("D2E");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/fwhlrxx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/fwhlrxx.aspx");
		b.Post(new() { ["drpxwhdm"] = "D2E1", ["droxwlx"] = "D2E" }, "$drpxwhdm");
		Assert.Contains("未录入学生清单(共2人)", b.Html);
		Assert.Contains("<td>D2E01</td><td>录D2E01</td><td>录入学院</td><td>录入专业</td><td>&nbsp;</td><td>录入类型</td><td>2099年 第一批</td><td>未讨论</td>", b.Html);
		// In this grid ctl02 is the first data row, so the edit link opens D2E01.
		b.Post(new() { ["txtcxrs"] = "9", ["txttyrs"] = "7" }, "$dgData$ctl02$lnkEdit");
		Assert.Contains("fwhlrxxedit.aspx?id=D2E01&status=0", b.Url.ToString());
		// The form prefills zgf with the 88 grade from py_cj and selects the defence grade 良好.
		Assert.Contains("value=\"88\" name=\"txtzgf\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"良好\">", b.Html);
		// Five agreeing votes draw the two-thirds message, while six of nine pass in the next
		// test.
		Assert.Contains("三分之二以上", b.Post(new() { ["txttyrs"] = "5", ["txtbtyrs"] = "1", ["DegreeApprovalDropDown"] = "1" }, "$cmdAdd"));
		// 7 agreeing plus 3 against make 10, which the form rejects as more than the attendance; 7
		// plus 1 (8) is saved at 505.
		Assert.Contains("alert('总人数不能大于出席人数')", b.Post(new() { ["txttyrs"] = "7", ["txtbtyrs"] = "3", ["DegreeApprovalDropDown"] = "1" }, "$cmdAdd"));
		b.Post(new() { ["txttyrs"] = "7", ["txtbtyrs"] = "1", ["DegreeApprovalDropDown"] = "1", ["RemarkBox"] = "备注一" }, "$cmdAdd");
		Assert.EndsWith("Degree/fwhlrxx.aspx", b.Url.ToString());
		Assert.Contains("(共1人)", b.Html);
		Assert.DoesNotContain("D2E01", b.Html);
		b.Post(new() { ["tl"] = "rdoytl" }, "$rdoytl");
		Assert.Contains("<td>D2E01</td>", b.Html);
		Assert.DoesNotContain("D2E02", b.Html);
		b.Post(new(), "$dgData$ctl02$lnkEdit");
		Assert.Contains("value=\"备注一\"", b.Html);
		// Four agreeing against five with approval 0 saves a refusal, after which neither student
		// appears among the entered ones.
		b.Post(new() { ["txttyrs"] = "4", ["txtbtyrs"] = "5", ["DegreeApprovalDropDown"] = "0" }, "$cmdAdd");
		Assert.EndsWith("Degree/fwhlrxx.aspx", b.Url.ToString());
		b.Post(new() { ["tl"] = "rdoytl" }, "$rdoytl");
		Assert.Contains("(共0人)", b.Html);
		// Opening D2E01's form with status=1 after the refusal redirects to the list with
		// status=0.
		b.Get("Degree/fwhlrxxedit.aspx?id=D2E01&status=1");
		Assert.EndsWith("Degree/fwhlrxx.aspx?status=0", b.Url.ToString());
	}

	/// <summary>
	/// Six agreeing of nine present is exactly two thirds and is accepted. On the change form, 4 of
	/// 6 is again exactly two thirds, and it saves with remark 四比六.
	/// </summary>
	[Fact]
	public void AcceptsADecisionOfExactlyTwoThirdsOfTheVotes()
	{
		CommitteeStudents("D3V");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/fwhlrxxedit.aspx?id=D3V01&status=0");
		Assert.DoesNotContain("三分之二以上", b.Post(new() { ["txtcxrs"] = "9", ["txttyrs"] = "6", ["txtbtyrs"] = "3", ["txtqqrs"] = "0", ["DegreeApprovalDropDown"] = "1" }, "$cmdAdd"));
		Assert.EndsWith("Degree/fwhlrxx.aspx", b.Url.ToString());
		b.Get("Degree/fwhtlgjscedit.aspx?id=D3V01");
		Assert.Contains("value=\"6\" name=\"txttyrs\"", b.Html);
		Assert.DoesNotContain("三分之二以上", b.Post(new() { ["txtcxrs"] = "6", ["txttyrs"] = "4", ["txtxwsyyf1"] = "1", ["txtbz"] = "四比六" }, "$cmdAdd"));
		Assert.Contains("value=\"四比六\"", b.Get("Degree/fwhtlgjscedit.aspx?id=D3V01"));
	}

	/// <summary>
	/// D2M02 is entered with 8 of 9, which the change form then shows. Five agreeing draws the
	/// two-thirds message, and an empty count draws the numbers alert. Seven with outcome 0 saves
	/// and redirects to SubcommitteeReviewPage.
	/// </summary>
	[Fact]
	public void ChangesADiscussionResultAndShowsAStudentsMaterialReadOnly()
	{
		CommitteeStudents("D2M");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/fwhlrxxedit.aspx?id=D2M02&status=0");
		b.Post(new() { ["txtcxrs"] = "9", ["txttyrs"] = "8", ["txtbtyrs"] = "1", ["txtqqrs"] = "0", ["DegreeApprovalDropDown"] = "1" }, "$cmdAdd");
		b.Get("Degree/fwhtlgjscedit.aspx?id=D2M02");
		Assert.Contains("value=\"8\" name=\"txttyrs\"", b.Html);
		Assert.Contains("三分之二以上", b.Post(new() { ["txttyrs"] = "5", ["txtxwsyyf1"] = "1" }, "$cmdAdd"));
		Assert.Contains("alert('请输入正确数值!')", b.Post(new() { ["txttyrs"] = "" }, "$cmdAdd"));	// the count left empty
		b.Post(new() { ["txttyrs"] = "7", ["droSHJG"] = "0", ["txtbz"] = "改过" }, "$cmdAdd");
		Assert.EndsWith("Degree/SubcommitteeReviewPage.aspx", b.Url.ToString());
		b.Get("Degree/fwhtlgjscedit.aspx?id=D2M02");
		Assert.Contains("value=\"改过\"", b.Html);
		// The saved outcome 0 comes back as the second radio option checked.
		Assert.Contains("<input id=\"droSHJG_1\" type=\"radio\" name=\"droSHJG\" value=\"0\" checked=\"checked\"", b.Html);
		b.Get("Degree/fwhclcxmx.aspx?id=D2M02&fwhlrxxstatus=1");
		// With fwhlrxxstatus=1 the material page shows the entered count read only.
		Assert.Contains("value=\"7\" readonly=\"ReadOnly\" name=\"txttyrs\"", b.Html);
		b.Get("Degree/fwhclcxmx.aspx?id=D2M01");
		// For D2M01, which has no discussion row yet, JudgeCount shows 3, the dbjss value from its
		// defence row.
		Assert.Contains("value=\"3\" readonly=\"ReadOnly\" name=\"JudgeCount\"", b.Html);
		Assert.Contains("window.open('/Degree/fwhcltj_xslwcgSearch.aspx?studentid=D2M01&Action=view'", b.Post(new(), "$search"));
		b.Post(new(), "$lnkExit");
		// lnkExit on the material page returns to fwhcltj.
		Assert.EndsWith("Degree/fwhcltj.aspx", b.Url.ToString());
	}

	/// <summary>fwhtlgjscedit: 论文成果 opens the papers of a student whose number holds an apostrophe.</summary>
	[Fact]
	public void ChangeFormOpensThePapersOfAStudentNumberWithAnApostrophe()
	{
		// The doubled quote stores the value D2G'01; the URL passes it as %27.
		Site.Sql("insert into xw_fwhxx (xh, xm) values ('D2G''01', N'撇号生')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/fwhtlgjscedit.aspx?id=D2G%2701");
		// The opened link keeps the apostrophe encoded as %27 in the studentid parameter.
		Assert.Contains("window.open('/Degree/fwhcltj_xslwcgSearch.aspx?studentid=D2G%2701&Action=view'", b.Post(new(), "$search"));
	}

	/// <summary>
	/// Three students have birth dates 1990-03-11 to 1990-03-13 and certificate numbers
	/// D2NZH001–D2NZH003. The range 001–002 keeps two, and ticking the second row prints D2N02
	/// alone.
	/// </summary>
	[Fact]
	public void PrintsTheDegreeCertificatesOfTheTickedStudentsInADegreeNumberRange()
	{
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('D2N', N'工学硕士')");
		Site.Sql("insert into dm_xslb (xslbm, xwlx) values ('D2NL', 'D2N')");
		Site.Sql("insert into py_zy (zydm, mc) values ('D2NZ', N'证书专业')");
		for (int i = 1; i <= 3; i++)
			Site.Sql("insert into xj (xh, xm, xb, csrq, xslb, xwlx, xsfl, zydm, xwzh, sxwrq) values (@p0, @p1, N'男', @p2, 'D2NL', 'D2N', '10', 'D2NZ', @p3, '2031-07-05')", $"D2N0{i}", $"证{i}", $"1990-03-1{i}", $"D2NZH00{i}");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/xwzinfoprint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/xwzinfoprint.aspx");
		b.Post(new() { ["cboXWLX"] = "D2N", ["txtxwzh1"] = "D2NZH001", ["txtxwzh2"] = "D2NZH002" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		// The list shows the birth date as 1990/03/12. The certificate writes it as 1990年3月12日,
		// without leading zeros.
		Assert.Contains("<td>D2N02</td><td>证2</td><td>1990/03/12</td>", b.Html);
		Assert.DoesNotContain("D2N03", b.Html);
		Assert.Contains("alert('请选择要打印的学生信息!')", b.Post(new(), "$Linkbutton1"));
		b.Post(new() { [Regex.Matches(b.Html, @"dgData\$ctl\d+\$chkSel")[1].Value] = "on" }, "$Linkbutton1");
		Assert.Contains("window.open('xwzinfoprint1.aspx?zsmb=1&", b.Html);
		b.Get("Degree/xwzinfoprint1.aspx?zsmb=1&xwlx=D2N");
		Assert.Contains("证2, 男, 1990年3月12日生", b.Html);
		// The degree name 工学硕士 comes from dm_xwlx through the row's xwlx code.
		Assert.Contains("授予工学硕士学位", b.Html);
		Assert.Contains("证书编号: D2NZH002", b.Html);
		Assert.DoesNotContain("D2NZH001", b.Html);
		// A second read of the certificate page has no certificate number, since the selection is
		// used once.
		Assert.DoesNotContain("证书编号", b.Get("Degree/xwzinfoprint1.aspx?zsmb=1&xwlx=D2N"));
	}

	/// <summary>
	/// The xsfl/xslb pairs pick the form. D2U01 (11, 2) opens xwsb_xlbsEdit, D2U02 (31, 61)
	/// xwsb_tdxlbsEdit and D2U03 (20, 21) xwsb_zyxwEdit. D2U04 (10, 65) is not checked through the
	/// list; the test opens xwsb_gdxxjsEdit for it by its xh.
	/// </summary>
	[Fact]
	public void OpensTheDoctorsAndProfessionalDegreeReportFormsByKindAndSavesThem()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('D2U', N'博报学院')");
		Site.Sql("insert into dm_gdlx (gdlxm, gdlx) values ('D2U', N'博报攻读')");
		foreach (var (xh, xsfl, xslb) in new[] { ("D2U01", "11", "2"), ("D2U02", "31", "61"), ("D2U03", "20", "21"), ("D2U04", "10", "65") })
			Site.Sql("insert into xj (xh, xm, xb, yxsh, xsfl, xslb) values (@p0, @p1, N'男', 'D2U', @p2, @p3)", xh, "博" + xh, xsfl, xslb);
		var b = new Browser();
		b.Login("admin", "admin123");
		// Rows ctl01–ctl03 are assumed to follow the seeding order D2U01–D2U03, and the list is
		// queried afresh on each pass.
		foreach (var (row, page, xh) in new[] { ("01", "xwsb_xlbsEdit", "D2U01"), ("02", "xwsb_tdxlbsEdit", "D2U02"), ("03", "xwsb_zyxwEdit", "D2U03") })
		{
			b.Get("Degree/xwsbinfolist.aspx");
			b.Post(new() { ["SearchYxZy1$drpyx"] = "D2U" }, "$SearchYxZy1$drpyx");
			b.Post(new(), "$cmdQuery");
			b.Post(new(), "$dgData$ctl" + row + "$lnkEdit");
			Assert.Contains(page + ".aspx?xh=" + xh, b.Url.ToString());
			Assert.Contains("value=\"博" + xh + "\" name=\"txtxm\"", b.Html);
			b.Post(new() { ["txtbz"] = page + "备注" }, "$cmdAdd");
			Assert.EndsWith("Degree/xwsbinfolist.aspx", b.Url.ToString());
			Assert.Contains("value=\"" + page + "备注\"", b.Get("Degree/" + page + ".aspx?xh=" + xh));
		}
		b.Get("Degree/xwsb_xlbsEdit.aspx?xh=D2U01");
		// The drpgdlx choice is saved, and it comes back selected with the name from dm_gdlx.
		b.Post(new() { ["drpgdlx"] = "D2U" }, "$cmdAdd");
		Assert.Contains("<option selected=\"selected\" value=\"D2U\">博报攻读</option>", b.Get("Degree/xwsb_xlbsEdit.aspx?xh=D2U01"));
		b.Get("Degree/xwsb_gdxxjsEdit.aspx?xh=D2U04");
		Assert.Contains("value=\"博D2U04\" name=\"txtxm\"", b.Html);
		b.Post(new() { ["txtbz"] = "教师备注" }, "$cmdAdd");
		Assert.Contains("value=\"教师备注\"", b.Get("Degree/xwsb_gdxxjsEdit.aspx?xh=D2U04"));
		b.Post(new(), "$linkExit");
		Assert.EndsWith("Degree/xwsbinfolist.aspx", b.Url.ToString());
	}

	/// <summary>
	/// The student already has the pinyin PINYIN JIA. Saving only a remark leaves that pinyin
	/// unchanged.
	/// </summary>
	[Fact]
	public void KeepsTheDoctorsPinyinWhenTheReportFormIsSavedUnchanged()
	{
		Site.Sql("insert into xj (xh, xm, xmpy, xb, xsfl, xslb) values ('D3Y01', N'拼音甲', 'PINYIN JIA', N'男', '11', '2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/xwsb_xlbsEdit.aspx?xh=D3Y01");
		Assert.Contains("value=\"PINYIN JIA\" name=\"txtxmpy\"", b.Html);
		b.Post(new() { ["txtbz"] = "拼音备注" }, "$cmdAdd");
		Assert.EndsWith("Degree/xwsbinfolist.aspx", b.Url.ToString());
		Assert.Contains("value=\"PINYIN JIA\" name=\"txtxmpy\"", b.Get("Degree/xwsb_xlbsEdit.aspx?xh=D3Y01"));
	}

	[Fact]
	public void ListsNoEquivalentDegreeMastersWhenADateIsCleared()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/xwsb_tdxl.aspx");
		// A cleared start date matches nobody, even with an end date given.
		b.Post(new() { ["txtksrq"] = "", ["txtjzrq"] = "2093-06-30" }, "$cmdQuery");
		Assert.Contains("共0条信息", b.Html);
		// The photo export then answers with its no-photos message.
		Assert.Contains("没有学生照片可以导出", b.Post(new() { ["txtksrq"] = "" }, "$Linkbutton2"));
	}

	/// <summary>
	/// Of four students, D2T01 (xsfl 30) and D2T02 (xsfl 20) with xslb 6 and a June 2093 date are
	/// listed. D2T03 is left out by its xslb 21 and D2T04 by its 2092 date.
	/// </summary>
	[Fact]
	public void ListsTheEquivalentDegreeMastersOfTheDateRangeAndExports()
	{
		Site.Sql("insert into py_zy (zydm, mc) values ('D2TZ', N'同等专业')");
		foreach (var (xh, xsfl, xslb, d) in new[] { ("D2T01", "30", "6", "2093-06-30"), ("D2T02", "20", "6", "2093-06-30"), ("D2T03", "20", "21", "2093-06-30"), ("D2T04", "30", "6", "2092-01-01") })
			Site.Sql("insert into xj (xh, xm, xb, xsfl, xslb, zydm, sxwrq, xwzh, sfzh, gzdw) values (@p0, @p1, N'男', @p2, @p3, 'D2TZ', @p4, @p5, @p6, N'某单位')", xh, "同" + xh, xsfl, xslb, d, "ZH" + xh, "SFZ" + xh);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/xwsb_tdxl.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/xwsb_tdxl.aspx");
		b.Post(new() { ["txtksrq"] = "2093-06-01", ["txtjzrq"] = "2093-06-30" }, "$cmdQuery");
		Assert.Contains("共2条信息", b.Html);
		// The cells run xh, name, sex, sfzh, an empty cell, the major name from py_zy, gzdw, xwzh
		// and the date.
		Assert.Contains("<td>D2T02</td><td>同D2T02</td><td>男</td><td>SFZD2T02</td><td></td><td>同等专业</td><td>某单位</td><td>ZHD2T02</td><td>2093-06-30</td>", b.Html);
		Assert.DoesNotContain("D2T03", b.Html);
		Assert.DoesNotContain("D2T04", b.Html);
		Assert.Matches("window.open\\('/out/\\w+/sb_tdxls.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		// lnkToExcel and Linkbutton1 both answer with the same sb_tdxls.dbf export.
		Assert.Matches("window.open\\('/out/\\w+/sb_tdxls.dbf'\\)", b.Post(new(), "$Linkbutton1"));
		// A range with nobody in it leaves the photo export with its no-photos message.
		b.Post(new() { ["txtksrq"] = "2094-06-01", ["txtjzrq"] = "2094-06-30" }, "$cmdQuery");
		Assert.Contains("没有学生照片可以导出", b.Post(new(), "$Linkbutton2"));
	}

	/// <summary>
	/// Only D2W01 has both xslb 21 and a June 2091 date. D2W02 is left out by its xslb 6 and D2W03
	/// by its 2090 date.
	/// </summary>
	[Fact]
	public void ListsTheProfessionalDegreesOfTheDateRangeAndExports()
	{
		Site.Sql("insert into xk_sbxwzy (xwzydm, xwzymc) values ('D2WZ', N'工程硕士D2')");
		foreach (var (xh, xslb, d) in new[] { ("D2W01", "21", "2091-06-30"), ("D2W02", "6", "2091-06-30"), ("D2W03", "21", "2090-01-01") })
			Site.Sql("insert into xj (xh, xm, xb, xsfl, xslb, zydm, sxwrq, xwzh, sfzh) values (@p0, @p1, N'女', '20', @p2, 'D2WZ', @p3, @p4, @p5)", xh, "专" + xh, xslb, d, "ZH" + xh, "SFZ" + xh);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/xwsb_zyxw.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/xwsb_zyxw.aspx");
		b.Post(new() { ["txtksrq"] = "2091-06-01", ["txtjzrq"] = "2091-06-30" }, "$cmdQuery");
		// The major cell shows the xk_sbxwzy name, so professional-degree majors are named from
		// that table and not py_zy.
		Assert.Contains("<td>D2W01</td><td>专D2W01</td><td>女</td><td>SFZD2W01</td><td></td><td>工程硕士D2</td><td>ZHD2W01</td><td>2091-06-30</td>", b.Html);
		Assert.DoesNotContain("D2W02", b.Html);
		Assert.DoesNotContain("D2W03", b.Html);
		Assert.Matches("window.open\\('/out/\\w+/sb_zyxw.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		Assert.Matches("window.open\\('/out/\\w+/sb_zyxw.dbf'\\)", b.Post(new(), "$Linkbutton1"));
		b.Post(new() { ["txtksrq"] = "2089-06-01", ["txtjzrq"] = "2089-06-30" }, "$cmdQuery");
		Assert.Contains("没有学生照片可以导出", b.Post(new(), "$Linkbutton2"));
	}

	/// <summary>
	/// The grant date is set in the current year so that the year chosen on xwsytotal_ml matches.
	/// The zy and ly pages instead pick the 2088 discussion year and batch from xw_fwhxx.
	/// </summary>
	[Fact]
	public void CountsTheDegreesGivenByDisciplineMajorAndFieldAndPrintsThem()
	{
		var y = DateTime.Now.Year.ToString();
		Site.Sql("insert into xk_ml (mldm, mlmc) values ('D7', N'统计门类')");
		// The major's jwzydm D70101 leads through xk_xwzydm to the category D7, 统计门类.
		Site.Sql("insert into xk_xwzydm (jwzydm, mldm) values ('D70101', 'D7')");
		Site.Sql("insert into py_zy (zydm, mc, jwzydm) values ('D2SZ', N'统计专业', 'D70101')");
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('D2S', N'统计学院')");
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('D2S', N'统计硕士'), ('D2SB', N'统计博士')");
		Site.Sql("insert into dm_xslb (xslbm, xwlx) values ('D2SL', 'D2S'), ('D2SBL', 'D2SB')");
		Site.Sql("insert into xk_gclydm (dm, dmmc) values ('D2G', N'统计领域')");
		Site.Sql("insert into xk_sbxwzy (xwzydm, xwzymc, jwzydm) values ('D2GZ', N'领域专业', 'D2G')");
		// D2O01 and D2O02 are masters and D2O03 a doctor, all in major D2SZ. D2O04 (xsfl 21)
		// belongs to the field major D2GZ, which appears only on the field page.
		foreach (var (xh, xsfl, xslb, zy) in new[] { ("D2O01", "10", "D2SL", "D2SZ"), ("D2O02", "10", "D2SL", "D2SZ"), ("D2O03", "11", "D2SBL", "D2SZ"), ("D2O04", "21", "D2SL", "D2GZ") })
		{
			Site.Sql("insert into xj (xh, xm, xsfl, xslb, zydm, yxsh, xwzh, sxwrq) values (@p0, @p1, @p2, @p3, @p4, 'D2S', @p5, @p6)", xh, "统" + xh, xsfl, xslb, zy, "Z" + xh, y + "-06-30");
			Site.Sql("insert into xw_fwhxx (xh, synd, pc) values (@p0, '2088', N'统批')", xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		var menu = b.Get("leftmenu.aspx?ma=14");
		foreach (var page in new[] { "xwsytotal_ml", "xwsytotal_zy", "xwsytotal_ly" })
			Assert.Contains("<a href=\"Degree/" + page + ".aspx\" target=\"main\">", menu);
		b.Get("Degree/xwsytotal_ml.aspx");
		b.Post(new() { ["SearchYx1$drpyx"] = "D2S", ["drpnf"] = y }, "cmdQuery.x");
		Assert.Contains("<td>zymc</td><td>统计博士</td><td>统计硕士</td>", b.Html);
		Assert.Contains("<td>统计门类</td><td>1</td><td>2</td>", b.Html);
		// One doctor and two masters out of three give 1/3 = 33.33% and 2/3 = 66.67%.
		Assert.Contains("<td>百分比</td><td>33.33%</td><td>66.67%</td>", b.Html);
		// The chart text lists each degree type with its count.
		Assert.Contains("统计博士: 1; 统计硕士: 2", b.Html);
		Assert.Contains("doPrint.aspx?reportID=wjxstjReport')", b.Post(new(), "$LinkButton1"));
		// The print report reads the table just built and includes the category name.
		Assert.Contains("统计门类", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
		b.Get("Degree/xwsytotal_zy.aspx");
		b.Post(new() { ["drpnf"] = "2088" }, "$drpnf");
		b.Post(new() { ["drppc"] = "统批" }, "cmdQuery.x");
		// By major, 统计专业 counts one doctor and two masters, the same split as the category.
		Assert.Contains("<td>统计专业</td><td>1</td><td>2</td>", b.Html);
		Assert.Contains("doPrint.aspx?reportID=wjxszytjReport')", b.Post(new(), "$LinkButton1"));
		b.Get("Degree/xwsytotal_ly.aspx");
		b.Post(new() { ["drpnf"] = "2088" }, "$drpnf");
		b.Post(new() { ["drppc"] = "统批", ["drplylb"] = "D2G" }, "cmdQuery.x");
		Assert.Contains("<td>zymc</td><td>统计硕士</td>", b.Html);
		// The field 统计领域 reaches D2O04 through xk_sbxwzy's jwzydm, which counts one master.
		Assert.Contains("<td>统计领域</td><td>1</td>", b.Html);
	}
}
