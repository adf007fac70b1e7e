using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>graduation-1: 盲审学生名单(BlindReviewListPage), 盲审结果录入(BlindReviewEntryPage), 盲审论文登记(BlindReviewRegistrationPage), 盲审抽检(BlindReviewSamplePage), 盲审费用表(BlindReviewFeePage, BlindReviewFeePrintPage), 盲审单位维护(ReviewUnitPage), 外审单位汇费清单(ReviewFeeListPage, PrintSettlementPage), 盲审情况统计(BlindReviewStatsPage), 盲审报送表(ThesisBlindReviewListPage), 专业学位论文答辩信息(ThesisDefenseListPage).</summary>
[Collection("site")]
public class Graduation1Tests
{
	/// <summary>BlindReviewListPage: adds a student (existing number, not yet drawn, with a type) to the blind review list of his category, deletes him.</summary>
	[Fact]
	public void BlindReviewListAddsListsAndDeletesStudentsOfTheCategory()
	{
		Site.Sql("insert into dm_mslbdm (dm, dmmc) values ('G1', N'抽检盲审')");
		Site.Sql("insert into xj (xh, xm, xsfl, nj) values ('G1MS01', N'盲审博', '11', '2031'), ('G1MS02', N'盲审硕', '10', '2031')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/BlindReviewListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/BlindReviewListPage.aspx");
		b.Post(new(), "btnAdd.x");
		Assert.Contains("alert('请输入正确的学号！')", b.Post(new() { ["StudentIdText"] = "G1MS99" }, "btnSave"));
		Assert.Contains("alert('请输入盲审类别')", b.Post(new() { ["StudentIdText"] = "G1MS01" }, "btnSave"));
		Assert.Contains("alert('保存成功！')", b.Post(new() { ["StudentIdText"] = "G1MS01", ["BlindReviewTypeList"] = "G1" }, "btnSave"));
		b.Post(new(), "btnAdd.x");
		Assert.Contains("alert('该学生已经抽检过，请重新输入学号！')", b.Post(new() { ["StudentIdText"] = "G1MS01", ["BlindReviewTypeList"] = "G1" }, "btnSave"));
		b.Post(new() { ["xsfl"] = "StudentTypeRadio3", ["drpCode1"] = "like", ["txtxhValue"] = "G1MS" }, "Image2.x");
		Assert.Contains("<td>G1MS01</td><td>盲审博</td>", b.Html);
		Assert.Contains("<td>抽检盲审</td>", b.Html);
		b.Post(new() { ["xsfl"] = "StudentTypeRadio1" }, "Image2.x");
		Assert.DoesNotContain("<td>G1MS01</td>", b.Html);
		b.Post(new() { ["xsfl"] = "StudentTypeRadio3" }, "Image2.x");
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.DoesNotContain("<td>G1MS01</td>", b.Html);
	}

	/// <summary>BlindReviewEntryPage: lists the drawn students of the category and saves a result with its date; the date may not be empty.</summary>
	[Fact]
	public void BlindReviewEntrySavesTheResultAndDate()
	{
		Site.Sql("insert into xj (xh, xm, xsfl, nj) values ('G1JG01', N'结果生', '11', '2031')");
		Site.Sql("insert into db_msxsxx (xh, mslb) values ('G1JG01', 'G1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/BlindReviewEntryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/BlindReviewEntryPage.aspx");
		b.Post(new() { ["xslb"] = "CategoryRadio3", ["StudentIdTextBox"] = "G1JG01" }, "Image2.x");
		Assert.Contains("(共：1人)", b.Html);
		Assert.Contains("<td>G1JG01</td><td>结果生</td>", b.Html);
		var save = "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value;
		var grid = Regex.Match(b.Html, @"dgData\$ctl\d+\$").Value;
		Assert.Contains("alert('盲审日期不能为空!')", b.Post(new() { [grid + "drpMsjg"] = "1" }, save));
		Assert.Contains("alert('保存成功!')", b.Post(new() { [grid + "drpMsjg"] = "1", [grid + "txtMsrq"] = "2031-05-06" }, save));
		b.Post(new() { ["StudentIdTextBox"] = "G1JG01" }, "Image2.x");
		Assert.Contains("value=\"2031-05-06\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"1\">通过</option>", b.Html);
	}

	/// <summary>BlindReviewRegistrationPage: a drawn student whose fee is paid gets his paper numbers (2 copies for a master, 3 for a doctor), once; deletes a copy.</summary>
	[Fact]
	public void BlindReviewRegistrationNumbersThePapersOnceTheFeeIsPaid()
	{
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G1DJ01', N'登记博', '11')");
		Site.Sql("insert into db_msxsxx (xh, mslb) values ('G1DJ01', 'G1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/BlindReviewRegistrationPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/BlindReviewRegistrationPage.aspx");
		b.Post(new() { ["StudentIdBox"] = "G1DJ01" }, "Image2.x");
		Assert.Contains("信息共：(1条)", b.Html);
		var row = Regex.Match(b.Html, @"dgData\$ctl\d+\$").Value;
		Assert.Contains("alert('该学生必须交费!')", b.Post(new(), "$" + row + "LinkButton2"));
		b.Post(new() { [row + "chkjf"] = "on" }, "$" + row + "LinkButton2");
		Assert.Contains("信息共：(3条)", b.Html);
		var no = Regex.Match(b.Html, @"<td>(B\d{8})-1</td>").Groups[1].Value;
		Assert.Contains($"<td>{no}-3</td>", b.Html);
		Assert.DoesNotContain("LinkButton2", b.Html);	// 已登记: 不再生成编号
		b.Post(new() { ["StudentIdBox"] = "G1DJ01" }, "Image2.x");
		Assert.Contains("该学生已登记", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html.Substring(b.Html.IndexOf(no + "-2")), @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.Contains("信息共：(2条)", b.Html);
		Assert.DoesNotContain(no + "-2", b.Html);
	}

	/// <summary>BlindReviewSamplePage: draws the given share of the grade's enrolled, not yet drawn students of the category (p_mscj_proc), exports and saves them as drawn.</summary>
	[Fact]
	public void BlindReviewSampleDrawsTheShareOfTheGradeAndSavesIt()
	{
		Site.Sql("insert into xj (xh, xm, xsfl, nj, status) values ('G1CJ01', N'抽一', '30', '2091', '1'), ('G1CJ02', N'抽二', '30', '2091', '1'), ('G1CJ03', N'抽三', '30', '2091', '1'), ('G1CJ04', N'抽四', '30', '2091', '1'), ('G1CJ05', N'离校', '30', '2091', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/BlindReviewSamplePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/BlindReviewSamplePage.aspx");
		b.Post(new() { ["xsfl"] = "StudentTypeRadio4", ["drpnj"] = "2091", ["SampleRatioText"] = "50" }, "Image2.x");
		Assert.Contains("(未抽审总人数共有4人) 被抽出2人", b.Html);
		Assert.Equal(2, Regex.Matches(b.Html, "<td>G1CJ0[1-4]</td>").Count);
		Assert.Contains("/exportfile.aspx?url=/Gmis/zs/uploadfiles/temp/毕业答辩盲审抽检名单.csv", b.Post(new(), "$lnkToExcel"));
		Assert.Contains("alert('保存成功')", b.Post(new(), "$cmdAdd"));
		b.Post(new() { ["SampleRatioText"] = "100" }, "Image2.x");
		Assert.Contains("(未抽审总人数共有2人) 被抽出2人", b.Html);
	}

	/// <summary>BlindReviewFeePage: per review unit the master's and doctoral papers registered in the date range, their fees and the remittance fee (p_xslwmsfyb_proc); 打印 hands the table to the print page.</summary>
	[Fact]
	public void BlindReviewFeeSumsThePapersOfEachUnitInTheDateRangeAndPrints()
	{
		Site.Sql("insert into xk_wsdwjbxx (dwdm, dwmc, psfbz, glfbz, bspsfbz, bsglfbz, dwbz) values ('G1FY', N'费用大学', 150, 10, 300, 20, '2')");
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G1FY01', N'费硕', '10'), ('G1FY02', N'费博', '11')");
		Site.Sql("insert into xw_xwlwmsdjb (xh, wslwbh, wslwdjrq, sfjf) values ('G1FY01', 'G1FYS-1', '2093-03-01', '1'), ('G1FY02', 'G1FYB-1', '2093-03-02', '1'), ('G1FY02', 'G1FYB-2', '2093-05-02', '1')");
		Site.Sql("insert into db_xswsjlb (xh, wslwbh, wsdwdm) values ('G1FY01', 'G1FYS-1', 'G1FY'), ('G1FY02', 'G1FYB-1', 'G1FY'), ('G1FY02', 'G1FYB-2', 'G1FY')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/BlindReviewFeePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/BlindReviewFeePage.aspx");
		b.Post(new() { ["StartDateTextBox"] = "2093-03-01", ["EndDateTextBox"] = "2093-03-31" }, "Image2.x");
		Assert.Contains("(共：1条)", b.Html);
		Assert.Contains("<td>G1FY</td><td>费用大学</td><td>1</td><td>1</td><td>480</td><td>7.80</td>", b.Html);
		Assert.Contains("window.open('BlindReviewFeePrintPage.aspx'", b.Post(new(), "$Linkbutton1"));
		b.Get("Graduation/BlindReviewFeePrintPage.aspx");
		Assert.Contains("cWeb.SetCellString(2,2,0,'2093-03-01至2093-03-31');", b.Html);
		Assert.Contains("cWeb.SetCellString(2,5,0,'费用大学');", b.Html);
	}

	/// <summary>ReviewUnitPage: adds a review unit (code and name required, code unique, fees numbers), finds, edits and deletes it; sets the fees of all units.</summary>
	[Fact]
	public void ReviewUnitsAreAddedEditedFoundAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ReviewUnitPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ReviewUnitPage.aspx");
		var add = new Dictionary<string, string> { ["txtdwdm"] = "G1DW", ["txtdwmc"] = "评审大学", ["txtskrxm"] = "收款人", ["txtpsfbz"] = "100", ["txtglfbz"] = "10", ["txtbspsfbz"] = "x", ["txtbsglfbz"] = "20" };
		Assert.Contains("alert('评审费,管理费请输入正确的数值!')", b.Post(add, Cmd(b, "", "btnAdd")));
		add["txtbspsfbz"] = "200";
		b.Post(add, Cmd(b, "", "btnAdd"));
		Assert.Contains("alert('外审单位代码不可重复，请确定后输入!')", b.Post(add, Cmd(b, "", "btnAdd")));
		b.Post(new() { ["UnitSearchBox"] = "评审大" }, "Image2.x");
		Assert.Contains("信息共：(1条)", b.Html);
		Assert.Contains("G1DW</span></td><td>评审大学</td><td></td><td>收款人</td><td></td><td>100</td>", b.Html);
		b.Post(new(), Cmd(b, "G1DW", "btnEdit"));
		Assert.Contains("alert('单位名称不可为空!')", b.Post(new() { ["txtdwmc1"] = "" }, Cmd(b, "", "btnUpdate")));
		b.Post(new() { ["txtdwdm1"] = "G1DX", ["txtdwmc1"] = "改名大学" }, Cmd(b, "", "btnUpdate"));
		b.Post(new() { ["UnitSearchBox"] = "G1D" }, "Image2.x");
		Assert.Contains("G1DX</span></td><td>改名大学</td>", b.Html);
		Assert.Contains("alert('更新成功！')", b.Post(new() { ["MasterReviewFeeBox"] = "120", ["MasterAdminFeeBox"] = "12", ["DoctorReviewFeeBox"] = "220", ["DoctorAdminFeeBox"] = "22" }, "cmdUpDate.x"));
		Assert.Contains("<td>120</td><td>12</td><td>220</td><td>22</td>", b.Html);
		b.Post(new(), Cmd(b, "G1DX", "LinkButton1"));
		Assert.Contains("信息共：(0条)", b.Html);
	}

	/// <summary>ReviewFeeListPage: the sum to remit to each review unit for the papers registered in the date range and its fee; exports; prints the settlement of the units ticked.</summary>
	[Fact]
	public void ReviewFeeListSumsTheUnitsAndPrintsTheSettlementOfTheTickedOnes()
	{
		Site.Sql("insert into xk_wsdwjbxx (dwdm, dwmc, skrxm, psfbz, glfbz, bspsfbz, bsglfbz, dwbz) values ('G1HF', N'汇费大学', N'会计', 100, 20, 200, 40, '2')");
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G1HF01', N'汇硕', '10'), ('G1HF02', N'汇博', '11')");
		Site.Sql("insert into xw_xwlwmsdjb (xh, wslwbh, wslwdjrq, sfjf) values ('G1HF01', 'S-G1HF-1', '2094-04-01', '1'), ('G1HF02', 'B-G1HF-1', '2094-04-02', '1'), ('G1HF02', 'B-G1HF-2', '2094-04-02', '1')");
		Site.Sql("insert into db_xswsjlb (xh, wslwbh, wsdwdm) values ('G1HF01', 'S-G1HF-1', 'G1HF'), ('G1HF02', 'B-G1HF-1', 'G1HF'), ('G1HF02', 'B-G1HF-2', 'G1HF')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ReviewFeeListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ReviewFeeListPage.aspx");
		b.Post(new() { ["StartDateTextBox"] = "2094-04-01", ["EndDateTextBox"] = "2094-04-30" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>1</td><td>汇费大学</td><td>会计</td><td>&nbsp;</td><td>&nbsp;</td><td>600</td><td>9.00</td><td>G1HF</td>", b.Html);
		Assert.Contains("外审单位汇费清单.csv", b.Post(new(), "$lnkToExcel"));
		Assert.Contains("alert('请选择要打印的单位信息!')", b.Post(new(), "$Linkbutton1"));
		b.Post(new() { [Regex.Match(b.Html, @"dgData\$ctl\d+\$chkSel").Value] = "on" }, "$Linkbutton1");
		Assert.Contains("window.open('PrintSettlementPage.aspx?time1=2094-04-01&time2=2094-04-30'", b.Html);
		b.Get("Graduation/PrintSettlementPage.aspx?time1=2094-04-01&time2=2094-04-30");
		Assert.Contains("cWeb.SetCellString(2,2,0,'汇费大学');", b.Html);
		Assert.Contains("cWeb.SetCellString(4,22,0,'B-G1HF-1,B-G1HF-2');", b.Html);
		Assert.Contains("cWeb.SetCellString(8,12,0,'合计：600元。');", b.Html);
	}

	/// <summary>BlindReviewStatsPage: the year's reviewed papers of the category by department with a total row (p_xwlwmsqktjb_proc); prints it.</summary>
	[Fact]
	public void BlindReviewStatsCountsTheYearsPapersByDepartmentAndPrints()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G1TJ', N'统计学院')");
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh, nj) values ('G1TJ01', N'统一', '11', 'G1TJ', '2095'), ('G1TJ02', N'统二', '11', 'G1TJ', '2095'), ('G1TJ03', N'统三', '10', 'G1TJ', '2095')");
		Site.Sql(@"insert into db_xswsjlb (xh, wslwbh, nd, wcbj, sftydb, sfzcss) values ('G1TJ01', 'G1TJ01-1', '2096', '1', '1', '0'), ('G1TJ01', 'G1TJ01-2', '2096', '1', '0', '1'),
			('G1TJ02', 'G1TJ02-1', '2096', null, null, null), ('G1TJ03', 'G1TJ03-1', '2096', '1', '1', '0'), ('G1TJ02', 'G1TJ02-2', '2097', '1', '1', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/BlindReviewStatsPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/BlindReviewStatsPage.aspx");
		b.Post(new() { ["YearDropDown"] = "2096", ["xsfl"] = "DegreeTypeRadio3", ["drpyx"] = "G1TJ" }, "cmdQuery.x");
		Assert.Contains("<td>统计学院</td><td>G1TJ</td><td>2</td><td>3</td><td>2</td><td>1</td><td>1</td><td>1</td>", b.Html);
		Assert.Contains("<td>合计</td><td></td><td>2</td><td>3</td><td>2</td><td>1</td><td>1</td><td>1</td>", b.Html);
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=lwwstjReport", b.Post(new(), "$Linkbutton1"));
		b.Get("NsoftReport/doPrint.aspx?reportID=lwwstjReport");
		Assert.Contains("统计学院", b.Html);
	}

	/// <summary>ThesisBlindReviewListPage: both dates are required; the papers registered between them (p_xwlwmsbsb_proc); prints them.</summary>
	[Fact]
	public void ThesisBlindReviewListShowsThePapersRegisteredBetweenTheDatesAndPrints()
	{
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G1BS01', N'报送生', '10')");
		Site.Sql("insert into xw_xwlwmsdjb (xh, wslwbh, wslwdjrq, sfjf) values ('G1BS01', 'G1BS-1', '2098-02-10', '1'), ('G1BS01', 'G1BS-2', '2098-03-10', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ThesisBlindReviewListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ThesisBlindReviewListPage.aspx");
		Assert.Contains("alert('截止日期不能为空！')", b.Post(new() { ["txtksrq"] = "2098-02-01" }, "Image2.x"));
		b.Post(new() { ["txtksrq"] = "2098-02-01", ["txtjzrq"] = "2098-02-28" }, "Image2.x");
		Assert.Contains("(共：1条)", b.Html);
		Assert.Contains("<td>G1BS-1</td><td>G1BS01</td><td>报送生</td>", b.Html);
		Assert.Contains("<td>2098-02-10</td>", b.Html);
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$Linkbutton1"));
		Assert.Contains("<td>G1BS-1</td><td>G1BS01</td>", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
	}

	/// <summary>ThesisDefenseListPage: professional-degree students whose thesis is submitted and not yet defended, or those defended with their votes and result.</summary>
	[Fact]
	public void ThesisDefenseListShowsTheUndefendedOrTheDefendedWithTheirVotes()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G1DB', N'答辩学院')");
		Site.Sql("insert into py_zy (zydm, mc) values ('G1DBZ', N'答辩专业')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('G1DBL', N'工程硕士', '21')");
		Site.Sql("insert into xj (xh, xm, xsfl, xslb, yxsh, zydm, nj) values ('G1DB01', N'未答辩', '21', 'G1DBL', 'G1DB', 'G1DBZ', '2099'), ('G1DB02', N'已答辩', '21', 'G1DBL', 'G1DB', 'G1DBZ', '2099')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwdbrq, status) values ('G1DB01', N'题目一', '2099-05-01', '1'), ('G1DB02', N'题目二', '2099-05-02', '4')");
		Site.Sql("insert into xw_lwdbxx (xh, dbrq, cjbjs, tys, qqs, fds, dbjl) values ('G1DB02', '2099-05-03', 5, 4, 1, 0, '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ThesisDefenseListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ThesisDefenseListPage.aspx");
		b.Post(new() { ["drpCode1"] = "like", ["txtxhValue"] = "G1DB" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>G1DB01</td><td>未答辩</td><td>工程硕士</td><td>题目一</td><td>2099/05/01</td>", b.Html);
		b.Post(new() { ["droStatus"] = "1" }, "$droStatus");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>G1DB02</td><td>已答辩</td><td>工程硕士</td><td>题目二</td><td>2099/05/03</td><td>5</td><td>4</td><td>1</td><td>0</td><td>通过</td>", b.Html);
	}

	// the LinkButton id of the first grid row after the text after
	static string Cmd(Browser b, string after, string id) => "$" + Regex.Match(b.Html, Regex.Escape(after) + ".*?__doPostBack\\(&#39;([^&]*\\$" + id + ")&#39;", RegexOptions.Singleline).Groups[1].Value;
}
