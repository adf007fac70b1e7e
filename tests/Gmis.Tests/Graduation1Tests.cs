/*
 * Drives the graduation module's web pages end to end through a logged-in browser session. Each
 * test seeds rows with Site.Sql, logs in as admin, checks that the page is linked from the left
 * menu of module 15, then posts forms and grid commands and asserts on the returned HTML, alert
 * scripts, export links or print scripts. Grid rows are addressed by scraping their generated
 * control names (dgData$ctlNN$...) from the current HTML, so each post depends on the HTML left by
 * the one before it. Cmd picks a row's button by the text that comes before it, and PostWithFile
 * builds a multipart post by hand for the pages that read an uploaded attachment. Seeded student
 * numbers all start with G1, and the class sits in the xUnit collection "site", so its tests do
 * not run in parallel with each other.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>盲审学生名单(BlindReviewListPage), 盲审结果录入(BlindReviewEntryPage), 盲审论文登记(BlindReviewRegistrationPage), 盲审抽检(BlindReviewSamplePage), 盲审费用表(BlindReviewFeePage, BlindReviewFeePrintPage), 盲审单位维护(ReviewUnitPage), 外审单位汇费清单(ReviewFeeListPage, PrintSettlementPage), 盲审情况统计(BlindReviewStatsPage), 盲审报送表(ThesisBlindReviewListPage), 专业学位论文答辩信息(ThesisDefenseListPage), 学生答辩信息录入(ThesisInfoEntryPage, DefenseEntryPage), 答辩委员会设置(DefenseCommitteePage), 毕业证书号查询(GraduationNumberPage), 学历博士毕业生名单(DoctoralGraduateListPage), 博士生论文成果审核(ThesisAchievementPage), 学历生答辩申请审核(ThesisReviewPage), 在校生转为毕业生(StudentListPage), 结业生处理(GraduationTransferPage), 学生发表论文审核(StudentPublicationReview), 学生科研成果审核(StudentResearchReview), 专业学位联系通知单(ContactNoticePrintPage, ContactNoticePrintSheetPage), 学生综合测评录入(StudentEvaluation), 学生综合测评查询(StudentEvaluationSearch), 应毕业生查询(GraduationQuery), 研究生就业信息查询(EmploymentSearch), 答辩通知发布(NoticeEditPage), 论文要求发布(ArticleEditPage), 毕业信息发布(PublishInfoEntryPage), 硕士学位论文摘要(ThesisAbstractListPage), 答辩委员会列表(CampusUnitListPage), 毕业证书号名单(CertificateNoListPage), 博士学位论文摘要(DoctoralThesisAbstractPage), 留学过程信息(RecordListPage), 答辩委员会成员(DefenseCommitteeEditPage).</summary>
[Collection("site")]
public class Graduation1Tests
{
	/// <summary>BlindReviewListPage: adds a student (existing number, not yet drawn, with a type) to the blind review list of his category, deletes him.</summary>
	[Fact]
	public void BlindReviewListAddsListsAndDeletesStudentsOfTheCategory()
	{
		// Seeds blind-review category G1, which the later saves pick from BlindReviewTypeList and
		// which the grid shows by its name 抽检盲审.
		Site.Sql("insert into dm_mslbdm (dm, dmmc) values ('G1', N'抽检盲审')");
		// G1MS01 has xsfl 11 and G1MS02 has xsfl 10; only G1MS01 is ever added to the list.
		Site.Sql("insert into xj (xh, xm, xsfl, nj) values ('G1MS01', N'盲审博', '11', '2031'), ('G1MS02', N'盲审硕', '10', '2031')");
		var b = new Browser();
		b.Login("admin", "admin123");
		// The menu check asserts on the HTML that Get returns, before the page itself is opened.
		Assert.Contains("<a href=\"Graduation/BlindReviewListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/BlindReviewListPage.aspx");
		// A target ending in .x names an image button by its click-coordinate field, the way a
		// browser submits an input of type image.
		b.Post(new(), "btnAdd.x");
		// Three saves in order: G1MS99 is never seeded, so it is refused as an unknown number;
		// then a known number with no type; then both, which saves.
		Assert.Contains("alert('请输入正确的学号！')", b.Post(new() { ["StudentIdText"] = "G1MS99" }, "btnSave"));
		Assert.Contains("alert('请输入盲审类别')", b.Post(new() { ["StudentIdText"] = "G1MS01" }, "btnSave"));
		Assert.Contains("alert('保存成功！')", b.Post(new() { ["StudentIdText"] = "G1MS01", ["BlindReviewTypeList"] = "G1" }, "btnSave"));
		// A second add of the same student is refused as already drawn, even with the same
		// category.
		b.Post(new(), "btnAdd.x");
		Assert.Contains("alert('该学生已经抽检过，请重新输入学号！')", b.Post(new() { ["StudentIdText"] = "G1MS01", ["BlindReviewTypeList"] = "G1" }, "btnSave"));
		// StudentTypeRadio3 with a like match on G1MS finds the added student, with the category
		// shown by its name from dm_mslbdm rather than its code.
		b.Post(new() { ["xsfl"] = "StudentTypeRadio3", ["drpCode1"] = "like", ["txtxhValue"] = "G1MS" }, "Image2.x");
		Assert.Contains("<td>G1MS01</td><td>盲审博</td>", b.Html);
		Assert.Contains("<td>抽检盲审</td>", b.Html);
		// Under StudentTypeRadio1 the xsfl-11 student drops out, so the radio filters by student
		// class.
		b.Post(new() { ["xsfl"] = "StudentTypeRadio1" }, "Image2.x");
		Assert.DoesNotContain("<td>G1MS01</td>", b.Html);
		// Back to StudentTypeRadio3 so that the row, and with it its LinkButton1, is in the HTML
		// that the next line scrapes.
		b.Post(new() { ["xsfl"] = "StudentTypeRadio3" }, "Image2.x");
		// Targets with a leading $ name grid and link buttons here; the regex takes the first
		// LinkButton1 in dgData, the delete button of the shown row.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.DoesNotContain("<td>G1MS01</td>", b.Html);
	}

	/// <summary>BlindReviewEntryPage: lists the drawn students of the category and saves a result with its date; the date may not be empty.</summary>
	[Fact]
	public void BlindReviewEntrySavesTheResultAndDate()
	{
		// Seeded straight into db_msxsxx with category G1, so the entry page has a drawn student
		// without going through the list page.
		Site.Sql("insert into xj (xh, xm, xsfl, nj) values ('G1JG01', N'结果生', '11', '2031')");
		Site.Sql("insert into db_msxsxx (xh, mslb) values ('G1JG01', 'G1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/BlindReviewEntryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/BlindReviewEntryPage.aspx");
		// CategoryRadio3 plus the exact number narrows the grid, and the count (共：1人) confirms one
		// row.
		b.Post(new() { ["xslb"] = "CategoryRadio3", ["StudentIdTextBox"] = "G1JG01" }, "Image2.x");
		Assert.Contains("(共：1人)", b.Html);
		Assert.Contains("<td>G1JG01</td><td>结果生</td>", b.Html);
		// save is the row's LinkButton1 target, while grid is the row's name prefix dgData$ctlNN$,
		// under which its drpMsjg and txtMsrq inputs are named.
		var save = "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value;
		var grid = Regex.Match(b.Html, @"dgData\$ctl\d+\$").Value;
		// Result 1 with no date is refused; the alert text is matched in the response to the save.
		Assert.Contains("alert('盲审日期不能为空!')", b.Post(new() { [grid + "drpMsjg"] = "1" }, save));
		Assert.Contains("alert('保存成功!')", b.Post(new() { [grid + "drpMsjg"] = "1", [grid + "txtMsrq"] = "2031-05-06" }, save));
		// Re-querying reads back what was stored: the date box value and option 1 (通过) marked
		// selected.
		b.Post(new() { ["StudentIdTextBox"] = "G1JG01" }, "Image2.x");
		Assert.Contains("value=\"2031-05-06\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"1\">通过</option>", b.Html);
	}

	/// <summary>BlindReviewRegistrationPage: a drawn student whose fee is paid gets his paper numbers (2 copies for a master, 3 for a doctor), once; deletes a copy.</summary>
	[Fact]
	public void BlindReviewRegistrationNumbersThePapersOnceTheFeeIsPaid()
	{
		// A doctor (xsfl 11) already drawn in category G1, with no registration rows yet.
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G1DJ01', N'登记博', '11')");
		Site.Sql("insert into db_msxsxx (xh, mslb) values ('G1DJ01', 'G1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/BlindReviewRegistrationPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/BlindReviewRegistrationPage.aspx");
		b.Post(new() { ["StudentIdBox"] = "G1DJ01" }, "Image2.x");
		Assert.Contains("信息共：(1条)", b.Html);
		// row is the grid prefix of the single row; chkjf is its fee-paid checkbox, and
		// LinkButton2 generates the paper numbers.
		var row = Regex.Match(b.Html, @"dgData\$ctl\d+\$").Value;
		// Leaving chkjf out of the form, as an unticked checkbox would be, must be refused.
		Assert.Contains("alert('该学生必须交费!')", b.Post(new(), "$" + row + "LinkButton2"));
		// Ticked, a doctor gets three numbered copies, so the count goes from 1 to 3.
		b.Post(new() { [row + "chkjf"] = "on" }, "$" + row + "LinkButton2");
		Assert.Contains("信息共：(3条)", b.Html);
		// The base number is B plus eight digits, read from copy -1; copies -2 and -3 share it.
		var no = Regex.Match(b.Html, @"<td>(B\d{8})-1</td>").Groups[1].Value;
		Assert.Contains($"<td>{no}-3</td>", b.Html);
		Assert.DoesNotContain("LinkButton2", b.Html);	// 已登记: 不再生成编号
		b.Post(new() { ["StudentIdBox"] = "G1DJ01" }, "Image2.x");
		Assert.Contains("该学生已登记", b.Html);
		// Cutting the HTML at copy -2 makes the regex land on that row's LinkButton1 (delete) and
		// not on the first row's.
		b.Post(new(), "$" + Regex.Match(b.Html.Substring(b.Html.IndexOf(no + "-2")), @"dgData\$ctl\d+\$LinkButton1").Value);
		// Three copies less the deleted one leaves 2, and -2 is gone from the grid.
		Assert.Contains("信息共：(2条)", b.Html);
		Assert.DoesNotContain(no + "-2", b.Html);
	}

	/// <summary>BlindReviewSamplePage: draws the given share of the grade's enrolled, not yet drawn students of the category (p_mscj_proc), exports and saves them as drawn.</summary>
	[Fact]
	public void BlindReviewSampleDrawsTheShareOfTheGradeAndSavesIt()
	{
		// Four enrolled students (status 1) of grade 2091 and xsfl 30, plus G1CJ05 with status 0,
		// which the undrawn total of 4 leaves out.
		Site.Sql("insert into xj (xh, xm, xsfl, nj, status) values ('G1CJ01', N'抽一', '30', '2091', '1'), ('G1CJ02', N'抽二', '30', '2091', '1'), ('G1CJ03', N'抽三', '30', '2091', '1'), ('G1CJ04', N'抽四', '30', '2091', '1'), ('G1CJ05', N'离校', '30', '2091', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/BlindReviewSamplePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/BlindReviewSamplePage.aspx");
		// StudentTypeRadio4, grade 2091, share 50: 4 undrawn × 50% = 2 drawn.
		b.Post(new() { ["xsfl"] = "StudentTypeRadio4", ["drpnj"] = "2091", ["SampleRatioText"] = "50" }, "Image2.x");
		Assert.Contains("(未抽审总人数共有4人) 被抽出2人", b.Html);
		// Exactly two of the four enrolled numbers appear, whichever two the draw picked.
		Assert.Equal(2, Regex.Matches(b.Html, "<td>G1CJ0[1-4]</td>").Count);
		// The export answers with an exportfile.aspx link to a CSV under a temp folder whose name
		// varies (the \w+ part).
		Assert.Matches("/exportfile.aspx\\?url=/Gmis/zs/uploadfiles/temp/\\w+/毕业答辩盲审抽检名单.csv", b.Post(new(), "$lnkToExcel"));
		// cmdAdd stores the drawn pair as drawn, which the next draw relies on.
		Assert.Contains("alert('保存成功')", b.Post(new(), "$cmdAdd"));
		// At 100 percent the two saved students no longer count: 4 − 2 = 2 undrawn, and all 2 are
		// drawn.
		b.Post(new() { ["SampleRatioText"] = "100" }, "Image2.x");
		Assert.Contains("(未抽审总人数共有2人) 被抽出2人", b.Html);
	}

	/// <summary>BlindReviewFeePage: per review unit the master's and doctoral papers registered in the date range, their fees and the remittance fee (p_xslwmsfyb_proc); 打印 hands the table to the print page.</summary>
	[Fact]
	public void BlindReviewFeeSumsThePapersOfEachUnitInTheDateRangeAndPrints()
	{
		// Unit G1FY with master's standards 150 + 10 and doctoral standards 300 + 20.
		Site.Sql("insert into xk_wsdwjbxx (dwdm, dwmc, psfbz, glfbz, bspsfbz, bsglfbz, dwbz) values ('G1FY', N'费用大学', 150, 10, 300, 20, '2')");
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G1FY01', N'费硕', '10'), ('G1FY02', N'费博', '11')");
		// Three paid papers: a master's on 03-01, a doctor's on 03-02, and a second doctoral copy
		// on 05-02, outside the March range.
		Site.Sql("insert into xw_xwlwmsdjb (xh, wslwbh, wslwdjrq, sfjf) values ('G1FY01', 'G1FYS-1', '2093-03-01', '1'), ('G1FY02', 'G1FYB-1', '2093-03-02', '1'), ('G1FY02', 'G1FYB-2', '2093-05-02', '1')");
		// db_xswsjlb ties each paper number to unit G1FY; without this link no paper is counted
		// for the unit.
		Site.Sql("insert into db_xswsjlb (xh, wslwbh, wsdwdm) values ('G1FY01', 'G1FYS-1', 'G1FY'), ('G1FY02', 'G1FYB-1', 'G1FY'), ('G1FY02', 'G1FYB-2', 'G1FY')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/BlindReviewFeePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/BlindReviewFeePage.aspx");
		// Range 2093-03-01 to 2093-03-31, posted with the search image button.
		b.Post(new() { ["StartDateTextBox"] = "2093-03-01", ["EndDateTextBox"] = "2093-03-31" }, "Image2.x");
		Assert.Contains("(共：1条)", b.Html);
		// One unit row: 1 master's paper, 1 doctoral paper, 480 = (150 + 10) + (300 + 20), with
		// the May copy left out; 7.80 is the remittance fee the procedure gives on 480.
		Assert.Contains("<td>G1FY</td><td>费用大学</td><td>1</td><td>1</td><td>480</td><td>7.80</td>", b.Html);
		// Linkbutton1 answers with a script that opens the print page, not with the table itself.
		Assert.Contains("window.open('BlindReviewFeePrintPage.aspx'", b.Post(new(), "$Linkbutton1"));
		// The print page is fetched with no parameters in the same session, and its SetCellString
		// calls carry the range and the unit name.
		b.Get("Graduation/BlindReviewFeePrintPage.aspx");
		Assert.Contains("cWeb.SetCellString(2,2,0,'2093-03-01至2093-03-31');", b.Html);
		Assert.Contains("cWeb.SetCellString(2,5,0,'费用大学');", b.Html);
	}

	/// <summary>ReviewUnitPage: adds a review unit (code and name required, code unique, fees numbers), finds, edits and deletes it; sets the fees of all units.</summary>
	[Fact]
	public void ReviewUnitsAreAddedEditedFoundAndDeleted()
	{
		// Nothing is seeded; the unit is created through the page.
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ReviewUnitPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ReviewUnitPage.aspx");
		// All seven inputs of the add row; txtbspsfbz starts as x so that the numeric check on the
		// fees trips.
		var add = new Dictionary<string, string> { ["txtdwdm"] = "G1DW", ["txtdwmc"] = "评审大学", ["txtskrxm"] = "收款人", ["txtpsfbz"] = "100", ["txtglfbz"] = "10", ["txtbspsfbz"] = "x", ["txtbsglfbz"] = "20" };
		// With empty text Cmd finds the first btnAdd in the grid, which is the add row's button.
		Assert.Contains("alert('评审费,管理费请输入正确的数值!')", b.Post(add, Cmd(b, "", "btnAdd")));
		add["txtbspsfbz"] = "200";
		// With 200 the add goes through; posting the same form again then hits the unique-code
		// check.
		b.Post(add, Cmd(b, "", "btnAdd"));
		Assert.Contains("alert('外审单位代码不可重复，请确定后输入!')", b.Post(add, Cmd(b, "", "btnAdd")));
		// A part of the name, 评审大, finds the unit.
		b.Post(new() { ["UnitSearchBox"] = "评审大" }, "Image2.x");
		Assert.Contains("信息共：(1条)", b.Html);
		// The code sits in a span inside its cell; the empty cells are the fields the add row did
		// not fill.
		Assert.Contains("G1DW</span></td><td>评审大学</td><td></td><td>收款人</td><td></td><td>100</td>", b.Html);
		// btnEdit on the G1DW row puts it into edit mode, whose boxes carry a 1 suffix (txtdwdm1,
		// txtdwmc1).
		b.Post(new(), Cmd(b, "G1DW", "btnEdit"));
		// Updating with an empty name is refused.
		Assert.Contains("alert('单位名称不可为空!')", b.Post(new() { ["txtdwmc1"] = "" }, Cmd(b, "", "btnUpdate")));
		// The code itself can be changed: G1DW becomes G1DX, which the search on G1D then finds
		// under its new name.
		b.Post(new() { ["txtdwdm1"] = "G1DX", ["txtdwmc1"] = "改名大学" }, Cmd(b, "", "btnUpdate"));
		b.Post(new() { ["UnitSearchBox"] = "G1D" }, "Image2.x");
		Assert.Contains("G1DX</span></td><td>改名大学</td>", b.Html);
		// cmdUpDate.x writes the four fee standards, and the grid shows 120, 12, 220, 22 side by
		// side afterwards.
		Assert.Contains("alert('更新成功！')", b.Post(new() { ["MasterReviewFeeBox"] = "120", ["MasterAdminFeeBox"] = "12", ["DoctorReviewFeeBox"] = "220", ["DoctorAdminFeeBox"] = "22" }, "cmdUpDate.x"));
		Assert.Contains("<td>120</td><td>12</td><td>220</td><td>22</td>", b.Html);
		// Deleting G1DX leaves the current search with no rows.
		b.Post(new(), Cmd(b, "G1DX", "LinkButton1"));
		Assert.Contains("信息共：(0条)", b.Html);
	}

	/// <summary>ReviewFeeListPage: the sum to remit to each review unit for the papers registered in the date range and its fee; exports; prints the settlement of the units ticked.</summary>
	[Fact]
	public void ReviewFeeListSumsTheUnitsAndPrintsTheSettlementOfTheTickedOnes()
	{
		// Unit G1HF with payee 会计: master's standards 100 + 20 and doctoral standards 200 + 40.
		Site.Sql("insert into xk_wsdwjbxx (dwdm, dwmc, skrxm, psfbz, glfbz, bspsfbz, bsglfbz, dwbz) values ('G1HF', N'汇费大学', N'会计', 100, 20, 200, 40, '2')");
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G1HF01', N'汇硕', '10'), ('G1HF02', N'汇博', '11')");
		// One master's paper and two doctoral copies, all paid and all in April 2094.
		Site.Sql("insert into xw_xwlwmsdjb (xh, wslwbh, wslwdjrq, sfjf) values ('G1HF01', 'S-G1HF-1', '2094-04-01', '1'), ('G1HF02', 'B-G1HF-1', '2094-04-02', '1'), ('G1HF02', 'B-G1HF-2', '2094-04-02', '1')");
		Site.Sql("insert into db_xswsjlb (xh, wslwbh, wsdwdm) values ('G1HF01', 'S-G1HF-1', 'G1HF'), ('G1HF02', 'B-G1HF-1', 'G1HF'), ('G1HF02', 'B-G1HF-2', 'G1HF')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ReviewFeeListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ReviewFeeListPage.aspx");
		// This page searches with cmdQuery.x; the count reads (共:1人) for the single unit row.
		b.Post(new() { ["StartDateTextBox"] = "2094-04-01", ["EndDateTextBox"] = "2094-04-30" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		// 600 = (100 + 20) + 2 × (200 + 40), 9.00 is the fee on it, and the unit code ends the
		// row.
		Assert.Contains("<td>1</td><td>汇费大学</td><td>会计</td><td>&nbsp;</td><td>&nbsp;</td><td>600</td><td>9.00</td><td>G1HF</td>", b.Html);
		Assert.Contains("外审单位汇费清单.csv", b.Post(new(), "$lnkToExcel"));
		// Printing with no unit ticked is refused.
		Assert.Contains("alert('请选择要打印的单位信息!')", b.Post(new(), "$Linkbutton1"));
		// Ticking the first row's chkSel makes the print open PrintSettlementPage with the range
		// in its query string.
		b.Post(new() { [Regex.Match(b.Html, @"dgData\$ctl\d+\$chkSel").Value] = "on" }, "$Linkbutton1");
		Assert.Contains("window.open('PrintSettlementPage.aspx?time1=2094-04-01&time2=2094-04-30'", b.Html);
		// Fetched with the same range: the unit name, the two doctoral paper numbers joined by a
		// comma, and the total line.
		b.Get("Graduation/PrintSettlementPage.aspx?time1=2094-04-01&time2=2094-04-30");
		Assert.Contains("cWeb.SetCellString(2,2,0,'汇费大学');", b.Html);
		Assert.Contains("cWeb.SetCellString(4,22,0,'B-G1HF-1,B-G1HF-2');", b.Html);
		Assert.Contains("cWeb.SetCellString(8,12,0,'合计：600元。');", b.Html);
	}

	/// <summary>PrintSettlementPage: a unit whose fee standards are not set prints its papers with a total of 0.</summary>
	[Fact]
	public void SettlementOfAUnitWithoutFeeStandardsPrintsAZeroTotal()
	{
		// Unit G1HW has only code, name and dwbz, with none of the fee standard columns set.
		Site.Sql("insert into xk_wsdwjbxx (dwdm, dwmc, dwbz) values ('G1HW', N'无费大学', '2')");
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G1HW01', N'无费硕', '10')");
		Site.Sql("insert into xw_xwlwmsdjb (xh, wslwbh, wslwdjrq, sfjf) values ('G1HW01', 'S-G1HW-1', '2094-06-01', '1')");
		Site.Sql("insert into db_xswsjlb (xh, wslwbh, wsdwdm) values ('G1HW01', 'S-G1HW-1', 'G1HW')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/ReviewFeeListPage.aspx");
		// The unit still shows in the fee list for June.
		b.Post(new() { ["StartDateTextBox"] = "2094-06-01", ["EndDateTextBox"] = "2094-06-30" }, "cmdQuery.x");
		Assert.Contains("<td>无费大学</td>", b.Html);
		// The first row's checkbox is ticked before printing, as on the list page.
		b.Post(new() { [Regex.Match(b.Html, @"dgData\$ctl\d+\$chkSel").Value] = "on" }, "$Linkbutton1");
		b.Get("Graduation/PrintSettlementPage.aspx?time1=2094-06-01&time2=2094-06-30");
		// The master's paper number still prints, and the total comes out as 0.
		Assert.Contains("cWeb.SetCellString(4,15,0,'S-G1HW-1');", b.Html);
		Assert.Contains("cWeb.SetCellString(8,12,0,'合计：0元。');", b.Html);
	}

	/// <summary>BlindReviewStatsPage: the year's reviewed papers of the category by department with a total row (p_xwlwmsqktjb_proc); prints it.</summary>
	[Fact]
	public void BlindReviewStatsCountsTheYearsPapersByDepartmentAndPrints()
	{
		// Department G1TJ, named 统计学院, is the grid's first two cells.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G1TJ', N'统计学院')");
		// Two doctors (xsfl 11) and one master (xsfl 10), all of grade 2095 in G1TJ.
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh, nj) values ('G1TJ01', N'统一', '11', 'G1TJ', '2095'), ('G1TJ02', N'统二', '11', 'G1TJ', '2095'), ('G1TJ03', N'统三', '10', 'G1TJ', '2095')");
		// Four papers of year 2096 and one of 2097; G1TJ02-1 has wcbj, sftydb and sfzcss all null.
		Site.Sql(@"insert into db_xswsjlb (xh, wslwbh, nd, wcbj, sftydb, sfzcss) values ('G1TJ01', 'G1TJ01-1', '2096', '1', '1', '0'), ('G1TJ01', 'G1TJ01-2', '2096', '1', '0', '1'),
			('G1TJ02', 'G1TJ02-1', '2096', null, null, null), ('G1TJ03', 'G1TJ03-1', '2096', '1', '1', '0'), ('G1TJ02', 'G1TJ02-2', '2097', '1', '1', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/BlindReviewStatsPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/BlindReviewStatsPage.aspx");
		// Year 2096, DegreeTypeRadio3 and department G1TJ.
		b.Post(new() { ["YearDropDown"] = "2096", ["xsfl"] = "DegreeTypeRadio3", ["drpyx"] = "G1TJ" }, "cmdQuery.x");
		// 2 students and 3 papers fit only G1TJ01's two papers and G1TJ02's 2096 paper, so G1TJ03
		// (xsfl 10) and the 2097 paper fall out; the remaining 2, 1, 1, 1 come from those three
		// papers' flags.
		Assert.Contains("<td>统计学院</td><td>G1TJ</td><td>2</td><td>3</td><td>2</td><td>1</td><td>1</td><td>1</td>", b.Html);
		// With one department the total row repeats its figures and leaves the code cell empty.
		Assert.Contains("<td>合计</td><td></td><td>2</td><td>3</td><td>2</td><td>1</td><td>1</td><td>1</td>", b.Html);
		// Printing hands off to NsoftReport/doPrint.aspx with the report id, and that page then
		// shows the department.
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=lwwstjReport", b.Post(new(), "$Linkbutton1"));
		b.Get("NsoftReport/doPrint.aspx?reportID=lwwstjReport");
		Assert.Contains("统计学院", b.Html);
	}

	/// <summary>ThesisBlindReviewListPage: both dates are required; the papers registered between them (p_xwlwmsbsb_proc); prints them.</summary>
	[Fact]
	public void ThesisBlindReviewListShowsThePapersRegisteredBetweenTheDatesAndPrints()
	{
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G1BS01', N'报送生', '10')");
		// Two paid papers of one student, one registered in February and one in March.
		Site.Sql("insert into xw_xwlwmsdjb (xh, wslwbh, wslwdjrq, sfjf) values ('G1BS01', 'G1BS-1', '2098-02-10', '1'), ('G1BS01', 'G1BS-2', '2098-03-10', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ThesisBlindReviewListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ThesisBlindReviewListPage.aspx");
		// A start date alone is refused for the missing end date.
		Assert.Contains("alert('截止日期不能为空！')", b.Post(new() { ["txtksrq"] = "2098-02-01" }, "Image2.x"));
		// With a February range only G1BS-1 is listed.
		b.Post(new() { ["txtksrq"] = "2098-02-01", ["txtjzrq"] = "2098-02-28" }, "Image2.x");
		Assert.Contains("(共：1条)", b.Html);
		Assert.Contains("<td>G1BS-1</td><td>G1BS01</td><td>报送生</td>", b.Html);
		Assert.Contains("<td>2098-02-10</td>", b.Html);
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$Linkbutton1"));
		// The report page shows the same paper and student.
		Assert.Contains("<td>G1BS-1</td><td>G1BS01</td>", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
	}

	/// <summary>ThesisDefenseListPage: professional-degree students whose thesis is submitted and not yet defended, or those defended with their votes and result; their number opens xls_lwdbxxedit (exit=zyxws), whose 查看 shows the committee and whose 返回 comes back here.</summary>
	[Fact]
	public void ThesisDefenseListShowsTheUndefendedOrTheDefendedWithTheirVotes()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G1DB', N'答辩学院')");
		Site.Sql("insert into py_zy (zydm, mc) values ('G1DBZ', N'答辩专业')");
		// Student class G1DBL, named 工程硕士, with xsfl 21; the grid shows the class name.
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('G1DBL', N'工程硕士', '21')");
		Site.Sql("insert into xj (xh, xm, xsfl, xslb, yxsh, zydm, nj) values ('G1DB01', N'未答辩', '21', 'G1DBL', 'G1DB', 'G1DBZ', '2099'), ('G1DB02', N'已答辩', '21', 'G1DBL', 'G1DB', 'G1DBZ', '2099')");
		// G1DB01's thesis has status 1 and G1DB02's status 4; of the two, only G1DB02 gets a
		// defence record.
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwdbrq, status) values ('G1DB01', N'题目一', '2099-05-01', '1'), ('G1DB02', N'题目二', '2099-05-02', '4')");
		// cjbjs 5, tys 4, qqs 1, fds 0 and dbjl 1 come out as 5, 4, 1, 0 and 通过 in the defended
		// view.
		Site.Sql("insert into xw_lwdbxx (xh, dbrq, cjbjs, tys, qqs, fds, dbjl) values ('G1DB02', '2099-05-03', 5, 4, 1, 0, '1')");
		// The committee is numbered with the student's number G1DB01, which is how
		// DefenseCommitteePage?id=G1DB01 finds it at the end.
		Site.Sql("insert into by_dbwyhxx (bh, mc, zcry, ssyx) values ('G1DB01', N'未答辩委员会', N'委员丙', 'G1DB')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ThesisDefenseListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ThesisDefenseListPage.aspx");
		// The default view lists the undefended, here G1DB01 alone, with lwdbrq shown as
		// 2099/05/01.
		b.Post(new() { ["drpCode1"] = "like", ["txtxhValue"] = "G1DB" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td><a href=\"xls_lwdbxxedit.aspx?id=G1DB01&amp;exit=zyxws\">G1DB01</a></td><td>未答辩</td><td>工程硕士</td><td>题目一</td><td>2099/05/01</td>", b.Html);
		// droStatus is posted as its own event target; the defended view shows the defence date
		// 05-03 from xw_lwdbxx, not the thesis date 05-02.
		b.Post(new() { ["droStatus"] = "1" }, "$droStatus");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains(">G1DB02</a></td><td>已答辩</td><td>工程硕士</td><td>题目二</td><td>2099/05/03</td><td>5</td><td>4</td><td>1</td><td>0</td><td>通过</td>", b.Html);
		b.Get("Graduation/xls_lwdbxxedit.aspx?id=G1DB01&exit=zyxws");	// the number's link: the defence form, which comes back here
		Assert.Contains("window.open('DefenseCommitteePage.aspx?id=G1DB01')", b.Post(new(), "$linkSearch"));	// 查看: the chosen committee
		// cmdexit leaves the defence form for the list named by exit=zyxws, and the browser's Url
		// follows the redirect.
		b.Post(new(), "$cmdexit");
		Assert.EndsWith("/Graduation/ThesisDefenseListPage.aspx", b.Url.AbsolutePath);
		Assert.Contains("value=\"未答辩委员会\"", b.Get("Graduation/DefenseCommitteePage.aspx?id=G1DB01"));
	}

	/// <summary>ThesisInfoEntryPage lists the submitted theses without a defence record and opens DefenseEntryPage, which keeps the committee and saves the defence: at least 3 members for a master, no more voters than members, 2/3 agreeing unless failed.</summary>
	[Fact]
	public void DefenseEntryKeepsTheCommitteeAndSavesTheDefenceOfAListedStudent()
	{
		// An enrolled master whose thesis is submitted (status 1) and who has no xw_lwdbxx row
		// yet, so the entry list shows him.
		Site.Sql("insert into xj (xh, xm, xsfl, status) values ('G1LR01', N'录入生', '10', '1')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values ('G1LR01', N'录入论文', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ThesisInfoEntryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ThesisInfoEntryPage.aspx");
		// Equal start and end numbers make a one-student range.
		b.Post(new() { ["txtksxhSearch"] = "G1LR01", ["txtjsxhSearch"] = "G1LR01" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>G1LR01</td><td>录入生</td>", b.Html);
		// LinkButton1 navigates: the Url becomes DefenseEntryPage with xh in the query.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.EndsWith("Graduation/DefenseEntryPage.aspx?xh=G1LR01", b.Url.ToString());
		Assert.Contains("未录入，请录入答辩讨论结果信息", b.Html);
		Assert.Contains("录入论文", b.Html);
		// Two members with titles 1 and 2 and supervisor type 1; empty text makes Cmd take the
		// grid's first lnkAdd each time.
		foreach (var (mc, zw) in new[] { ("甲委员", "1"), ("乙委员", "2") })
			b.Post(new() { ["txtmc"] = mc, ["drozw"] = zw, ["drpdslb"] = "1" }, Cmd(b, "", "lnkAdd"));
		// Title 1 and type 1 show as 正高 and 硕导.
		Assert.Contains("<td>甲委员</td><td>正高</td><td>硕导</td>", b.Html);
		// The vote form: date, 3 attending, txttyrs 1, 1 against, 1 abstaining.
		var vote = new Dictionary<string, string> { ["DefenseDateBox"] = "2099-06-01", ["AttendeeCountBox"] = "3", ["txttyrs"] = "1", ["DisagreeCountBox"] = "1", ["AbstainCountBox"] = "1" };
		// With only two members the master's minimum of 3 is not met, even though 3 attendees are
		// typed.
		Assert.Contains("alert('硕士生答辩出席人数至少3人!')", b.Post(vote, "$cmdAdd"));
		// A third member (title 3, type 3) brings the committee to 3.
		b.Post(new() { ["txtmc"] = "丙委员", ["drozw"] = "3", ["drpdslb"] = "3" }, Cmd(b, "", "lnkAdd"));
		Assert.Contains("value=\"1\" name=\"SeniorCountBox\"", b.Html);	// 成员的职称人数随之计出
		// Now txttyrs is checked: 1 of 3 is under two thirds, so the save is refused.
		Assert.Contains("alert('同意人数未超过总人数的2/3,请正确输入答辩成绩后,再提交保存!')", b.Post(vote, "$cmdAdd"));
		// 3 of 3 agreeing, with no votes against or abstaining, passes.
		vote["txttyrs"] = "3"; vote["DisagreeCountBox"] = "0"; vote["AbstainCountBox"] = "0";
		Assert.Contains("alert('保存成功!')", b.Post(vote, "$cmdAdd"));
		// Reopened, the page shows the saved defence waiting for review and still editable.
		Assert.Contains("录入结果待审核(可以修改信息)", b.Get("Graduation/DefenseEntryPage.aspx?xh=G1LR01"));
		// Members can still be deleted after the save.
		b.Post(new(), Cmd(b, "丙委员", "LinkButton1"));
		Assert.DoesNotContain("丙委员", b.Html);
		b.Get("Graduation/ThesisInfoEntryPage.aspx");
		// drostatus 1 lists students with an entered defence; G1LR01 has moved there.
		b.Post(new() { ["drostatus"] = "1", ["txtksxhSearch"] = "G1LR01", ["txtjsxhSearch"] = "G1LR01" }, "Image2.x");
		Assert.Contains("<td>G1LR01</td><td>录入生</td>", b.Html);
	}

	/// <summary>DefenseCommitteePage: members of a committee numbered as typed (name, phone and workplace required), edited and deleted; opened with an id it shows that committee.</summary>
	[Fact]
	public void DefenseCommitteeKeepsTheMembersOfTheNumberedCommittee()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G1WY', N'委员学院')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/DefenseCommitteePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/DefenseCommitteePage.aspx");
		// Committee G1WYH1 and its first member are typed in one post, with the phone left empty
		// at first.
		var add = new Dictionary<string, string> { ["txtBH"] = "G1WYH1", ["txtMC"] = "一号委员会", ["DepartmentDrop"] = "G1WY", ["txtmc"] = "赵委员", ["drozw"] = "3", ["txtlxdh"] = "" , ["txtgzdw"] = "委员大学" };
		Assert.Contains("alert('请输入成员联系电话!')", b.Post(add, Cmd(b, "", "lnkAdd")));
		add["txtlxdh"] = "123";
		// With phone 123 the member is added; title 3 shows as 副教授, the department by its code and
		// the unticked flag as 否.
		b.Post(add, Cmd(b, "", "lnkAdd"));
		Assert.Contains("<td>G1WYH1</td><td>一号委员会</td><td>赵委员</td><td>副教授</td><td>123</td><td>委员大学</td><td>G1WY</td><td>否</td>", b.Html);
		// Opening with ?id fills the committee name and selects its department.
		b.Get("Graduation/DefenseCommitteePage.aspx?id=G1WYH1");
		Assert.Contains("value=\"一号委员会\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"G1WY\">", b.Html);
		// lnkEdit puts the member row into edit mode; lnkUpdate posts the 1-suffixed boxes.
		b.Post(new(), Cmd(b, "赵委员", "lnkEdit"));
		// Renaming to 钱委员 and ticking chksfzx1 turns 否 into 是.
		b.Post(new() { ["txtmc1"] = "钱委员", ["chksfzx1"] = "on" }, Cmd(b, "", "lnkUpdate"));
		Assert.Contains("<td>钱委员</td><td>副教授</td><td>123</td><td>委员大学</td><td>G1WY</td><td>是</td>", b.Html);
		// LinkButton1 on the renamed row deletes the member.
		b.Post(new(), Cmd(b, "钱委员", "LinkButton1"));
		Assert.DoesNotContain("钱委员", b.Html);
	}

	/// <summary>GraduationNumberPage: the students of a category (and number range) who have a certificate number; exports them.</summary>
	[Fact]
	public void GraduationNumbersOfTheCategoryAreListedAndExported()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G1ZS', N'证书学院')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('G1ZSL', N'证书硕士', '10')");
		// Two students of class G1ZSL: one with byzh, one with an empty byzh that must not be
		// listed.
		Site.Sql("insert into xj (xh, xm, xslb, yxsh, byzh) values ('G1ZS01', N'有证', 'G1ZSL', 'G1ZS', 'BY2099001'), ('G1ZS02', N'无证', 'G1ZSL', 'G1ZS', '')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/GraduationNumberPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/GraduationNumberPage.aspx");
		// The range G1ZS01 to G1ZS99 covers both students, so the count of 1 comes from the byzh
		// filter.
		b.Post(new() { ["drpxslb"] = "G1ZSL", ["txtksxhSearch"] = "G1ZS01", ["txtjsxhSearch"] = "G1ZS99" }, "Image2.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>BY2099001</td><td>G1ZS01</td><td>有证</td><td>证书学院</td>", b.Html);
		// The exported CSV is named by the class name followed by 毕业证书号.
		Assert.Contains("window.open('../exportfile.aspx?url=/Gmis/Graduation/uploadfiles/证书硕士毕业证书号.csv", b.Post(new(), "$lnkToExcel"));
		Assert.Contains("(共:1人)", b.Post(new() { ["drpxslb"] = "" }, "Image2.x"));	// all categories
	}

	/// <summary>DoctoralGraduateListPage: doctors (xsfl 11, 13) with a certificate number, by department; prints the list.</summary>
	[Fact]
	public void DoctoralGraduatesWithACertificateAreListedAndPrinted()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G1BB', N'博毕学院')");
		// A doctor with a number, a doctor without one, and a master with one; only G1BB01 is
		// listed.
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh, byzh, bysj) values ('G1BB01', N'博毕一', '11', 'G1BB', 'XX2099000011', '2099-07-01'), ('G1BB02', N'博未毕', '11', 'G1BB', null, null), ('G1BB03', N'硕毕', '10', 'G1BB', 'XX2099000013', '2099-07-01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/DoctoralGraduateListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/DoctoralGraduateListPage.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "G1BB" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		// The last cell, 2099000011, is byzh XX2099000011 without its first two characters.
		Assert.Contains("<td>G1BB01</td><td>博毕一</td><td>博毕学院</td><td>&nbsp;</td><td>2099-07-01</td><td>2099000011</td>", b.Html);
		// Printing here goes through cmdAdd and the same report id used by the blind-review list.
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$cmdAdd"));
		Assert.Contains("<td>G1BB01</td><td>博毕一</td>", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
	}

	/// <summary>ThesisAchievementPage: the papers of doctors whose thesis is not yet approved; 通过 approves it and moves them to the approved list.</summary>
	[Fact]
	public void ThesisAchievementsOfUnapprovedDoctorsAreApproved()
	{
		// Publication class G1, shown by its name 核心期刊 in the grid.
		Site.Sql("insert into dm_lwfblb (fblbm, fblb) values ('G1', N'核心期刊')");
		Site.Sql("insert into xj (xh, xm, xb, xsfl) values ('G1CG01', N'成果博', N'男', '11'), ('G1CG02', N'成果硕', N'女', '10')");
		// Both theses have status 0, so whether a paper is listed turns on the student's class.
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values ('G1CG01', N'博论', '0'), ('G1CG02', N'硕论', '0')");
		Site.Sql("insert into xw_lwcg (xh, lwmc, kwm, fbnb) values ('G1CG01', N'成果论文甲', N'学报', 'G1'), ('G1CG02', N'成果论文乙', N'学报', 'G1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ThesisAchievementPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ThesisAchievementPage.aspx");
		// Only the doctor's paper shows; the master's 成果论文乙 does not.
		Assert.Contains("成果博</a></td><td>男</td><td>成果论文甲</td><td>学报</td>", b.Html);
		Assert.Contains("<td>核心期刊</td>", b.Html);
		Assert.DoesNotContain("成果论文乙", b.Html);
		// Linkbutton2 on the paper's row approves it, and it leaves the unapproved view.
		b.Post(new(), Cmd(b, "成果论文甲", "Linkbutton2"));
		Assert.DoesNotContain("成果论文甲", b.Html);
		// PassedRadio shows the approved list, where no Linkbutton2 remains.
		b.Post(new() { ["zt"] = "PassedRadio" }, "$PassedRadio");
		Assert.Contains("成果论文甲", b.Html);
		Assert.DoesNotContain("Linkbutton2", b.Html);
	}

	/// <summary>ThesisReviewPage: the defence applications of academic students of a department, to approve (status 0 to 1) or, once approved, to send back; read by an administrator who is no supervisor.</summary>
	[Fact]
	public void ThesisReviewApprovesAndSendsBackTheApplicationsOfTheDepartment()
	{
		// Clears any jsbh_dsbh rows for admin so the login has no supervisor rows.
		Site.Sql("delete from jsbh_dsbh where jsbh='admin'");
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G1SQ', N'申请学院')");
		Site.Sql("insert into dm_lwxtly (lwxtlym, lwxtly) values ('G1', N'纵向课题')");
		Site.Sql("insert into xj (xh, xm, xb, xsfl, yxsh) values ('G1SQ01', N'申请生', N'女', '11', 'G1SQ')");
		// An application with status 0, topic source G1 (纵向课题), place and date, all shown in the
		// grid.
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwxtly, dbdd, lwdbrq, status) values ('G1SQ01', N'申请论文', 'G1', N'三号楼', '2099-06-09', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ThesisReviewPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ThesisReviewPage.aspx");
		// SearchYxZy1$drpyx is the department list inside the SearchYxZy1 control; SearchButton
		// runs the search.
		b.Post(new() { ["SearchYxZy1$drpyx"] = "G1SQ" }, "$SearchButton");
		Assert.Contains("(共有1条)", b.Html);
		Assert.Contains("申请生</a></td><td>女</td><td>&nbsp;</td><td>纵向课题</td><td>申请论文</td><td>&nbsp;</td><td>三号楼</td><td>2099-06-09</td>", b.Html);
		// LinkButton1 approves the application, and the status-0 view is left empty.
		b.Post(new(), Cmd(b, "申请论文", "LinkButton1"));
		Assert.Contains("(共有0条)", b.Html);
		// drostatus 1 shows the approved one, and LinkButton2 sends it back, emptying this view
		// too.
		b.Post(new() { ["drostatus"] = "1" }, "$drostatus");
		Assert.Contains("申请论文", b.Html);
		b.Post(new(), Cmd(b, "申请论文", "LinkButton2"));
		Assert.Contains("(共有0条)", b.Html);
	}

	/// <summary>StudentListPage: the enrolled students of a department; the ticked ones become graduates (status 2) and leave the list.</summary>
	[Fact]
	public void StudentListTurnsTheTickedStudentsIntoGraduates()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G1ZC', N'转出学院')");
		// Two enrolled students and one already graduated (status 2), which the count of 2 leaves
		// out.
		Site.Sql("insert into xj (xh, xm, xb, nj, yxsh, status) values ('G1ZC01', N'转出一', N'男', '2099', 'G1ZC', '1'), ('G1ZC02', N'转出二', N'女', '2099', 'G1ZC', '1'), ('G1ZC03', N'已毕业', N'女', '2099', 'G1ZC', '2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/StudentListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/StudentListPage.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "G1ZC" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		// The name cell opens the student's record through an onclick window.open.
		Assert.Contains("<td>G1ZC01</td><td><a href=# onclick=javascript:window.open(", b.Html);
		Assert.Contains(">转出一</a></td><td>男</td><td>2099</td>", b.Html);
		// Searching from G1ZC02's number finds that row's own checkbox rather than the first
		// row's.
		var row = Regex.Match(b.Html.Substring(b.Html.IndexOf("G1ZC02")), @"dgData\$ctl\d+\$chkSel").Value;
		// LinkButton2 turns the ticked student into a graduate; G1ZC01, unticked, stays.
		b.Post(new() { [row] = "on" }, "$LinkButton2");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>G1ZC01</td>", b.Html);
		Assert.DoesNotContain("G1ZC02", b.Html);
	}

	/// <summary>GraduationTransferPage: enrolled students are made completers one by one (a certificate number goes into the remark, else only the status changes); one is taken back.</summary>
	[Fact]
	public void GraduationTransferMakesCompletersAndTakesOneBack()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G1JY', N'结业学院'), ('G1JX', N'结业核对')");
		// G1JY01 has the remark 备 and G1JY02 none, so the remark check below can see what was
		// appended.
		Site.Sql("insert into xj (xh, xm, xb, yxsh, status, bz) values ('G1JY01', N'结业一', N'男', 'G1JY', '1', N'备'), ('G1JY02', N'结业二', N'女', 'G1JY', '1', null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/GraduationTransferPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/GraduationTransferPage.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "G1JY" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		// row is G1JY01's grid prefix; its txtjyzh box takes the completion number.
		var row = Regex.Match(b.Html.Substring(b.Html.IndexOf("G1JY01")), @"dgData\$ctl\d+\$").Value;
		// JY001 is typed into the row and its LinkButton1 makes the student a completer.
		b.Post(new() { [row + "txtjyzh"] = "JY001" }, "$" + row + "LinkButton1");
		Assert.Contains("(共:1人)", b.Html);
		// G1JY02 is made a completer with no number, which changes only its status.
		b.Post(new(), Cmd(b, "G1JY02", "LinkButton1"));
		Assert.Contains("(共:0人)", b.Html);
		// rdocds shows the completers, both of them.
		b.Post(new() { ["zt"] = "rdocds" }, "$rdocds");
		Assert.Contains("(共:2人)", b.Html);
		// LinkButton3 takes G1JY02 back, leaving one.
		b.Post(new(), Cmd(b, "G1JY02", "LinkButton3"));
		Assert.Contains("(共:1人)", b.Html);
		// Moves G1JY01 to department G1JX only if bz became 备结业证号:JY001 and jsxym is 1, so the
		// query on G1JX counts 1 only when both were written.
		Site.Sql("update xj set yxsh='G1JX' where xh='G1JY01' and bz=N'备结业证号:JY001' and jsxym='1'");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "G1JX" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);	// 结业证号记入备注
		// Back in the in-school view G1JY02 is enrolled again; ticking it and posting LinkButton2
		// makes it a completer again.
		b.Post(new() { ["zt"] = "radioInSchool" }, "$radioInSchool");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "G1JY" }, "cmdQuery.x");
		b.Post(new() { [Regex.Match(b.Html.Substring(b.Html.IndexOf("G1JY02")), @"dgData\$ctl\d+\$").Value + "chkSel"] = "on" }, "$LinkButton2");
		Assert.Contains("(共:0人)", b.Html);	// 勾选的转为结业生
	}

	/// <summary>GraduationTransferPage: from the second page, a query whose students fit on one page shows them.</summary>
	[Fact]
	public void GraduationTransferShowsANarrowerQueryFromTheSecondPage()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G1JP', N'翻页学院'), ('G1JQ', N'单页学院')");
		// Eleven students G1JP01 to G1JP11 (the {i:00} format pads to two digits) and one in G1JQ.
		Site.Sql("insert into xj (xh, xm, yxsh, status) values " + string.Join(", ", Enumerable.Range(1, 11).Select(i => $"('G1JP{i:00}', N'翻页生', 'G1JP', '1')")) + ", ('G1JQ01', N'单页生', 'G1JQ', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/GraduationTransferPage.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "G1JP" }, "cmdQuery.x");
		Assert.Contains("(共:11人)", b.Html);
		// The pager is posted with __EVENTARGUMENT 2, which turns to the page holding G1JP11.
		b.Post(new() { ["__EVENTARGUMENT"] = "2" }, "$pager");
		Assert.Contains("<td>G1JP11</td>", b.Html);
		// A new query from page 2 whose single student fits one page must still show G1JQ01 rather
		// than an empty grid.
		b.Post(new() { ["SearchYxZy1$drpyx"] = "G1JQ" }, "cmdQuery.x");
		Assert.Contains("<td>G1JQ01</td><td>", b.Html);
	}

	/// <summary>StudentPublicationReview: a student's papers waiting for review are approved, exported, and the approval taken back.</summary>
	[Fact]
	public void StudentPublicationsAreApprovedExportedAndTakenBack()
	{
		Site.Sql("insert into xj (xh, xm, xb, nj, status) values ('G1FB01', N'发表生', N'男', '2099', '1')");
		// The paper waits for review, with fbnb G1 as its class code.
		Site.Sql("insert into xw_lwcg (xh, lwmc, kwm, fbnb) values ('G1FB01', N'发表论文甲', N'科学', 'G1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/StudentPublicationReview.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/StudentPublicationReview.aspx");
		// Linkbutton3.x is this page's search image button.
		b.Post(new() { ["StudentIdBox"] = "G1FB01" }, "Linkbutton3.x");
		Assert.Contains("(共有1条)", b.Html);
		Assert.Contains("发表生</a></td><td>男</td><td>2099</td><td>&nbsp;</td><td>发表论文甲</td><td>科学</td>", b.Html);
		// LinkButton1 approves the paper, and the waiting view is left empty.
		b.Post(new(), Cmd(b, "发表论文甲", "LinkButton1"));
		Assert.Contains("(共有0条)", b.Html);
		// RadioButton1 switches to the approved list, where the paper now is.
		b.Post(new() { ["zt"] = "RadioButton1" }, "$RadioButton1");
		Assert.Contains("(共有1条)", b.Html);
		// The export answers with a dbf file under /out/ in a folder whose name varies.
		Assert.Matches("window.open\\('/out/\\w+/xskycg.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		// LinkButton2 takes the approval back, emptying the approved view.
		b.Post(new(), Cmd(b, "发表论文甲", "LinkButton2"));
		Assert.Contains("(共有0条)", b.Html);
	}

	/// <summary>StudentResearchReview: a student's awards waiting for review are approved, exported, and the approval taken back.</summary>
	[Fact]
	public void StudentResearchAwardsAreApprovedExportedAndTakenBack()
	{
		Site.Sql("insert into dm_lwhjjb (lwhjjbm, lwhjjb) values ('G1', N'省部级')");
		Site.Sql("insert into dm_lwhjdc (lwhjdcm, lwhjdc) values ('G1', N'一等奖')");
		Site.Sql("insert into xj (xh, xm, xb, nj, status) values ('G1KY01', N'科研生', N'女', '2099', '1')");
		// An award with rank 1 and level and class G1, named from dm_lwhjjb and dm_lwhjdc, and
		// sfhzl 1 shown as 是.
		Site.Sql("insert into xw_lwcghjqk (xh, hjsj, pm, cgmc, hjjb, hjdc, sfhzl) values ('G1KY01', '2099-04-05', '1', N'科研成果甲', 'G1', 'G1', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/StudentResearchReview.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/StudentResearchReview.aspx");
		b.Post(new() { ["StudentIdBox"] = "G1KY01" }, "Linkbutton3.x");
		Assert.Contains("(共有1条)", b.Html);
		Assert.Contains("<td>科研成果甲</td><td>2099-04-05</td><td>省部级</td><td>一等奖</td><td>1</td><td>是</td>", b.Html);
		// LinkButton1 approves the award, the same step as on the publication page.
		b.Post(new(), Cmd(b, "科研成果甲", "LinkButton1"));
		Assert.Contains("(共有0条)", b.Html);
		b.Post(new() { ["zt"] = "RadioButton1" }, "$RadioButton1");
		Assert.Contains("(共有1条)", b.Html);
		// The export uses the same xskycg.dbf name as the publication review.
		Assert.Matches("window.open\\('/out/\\w+/xskycg.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		b.Post(new(), Cmd(b, "科研成果甲", "LinkButton2"));
		Assert.Contains("(共有0条)", b.Html);
	}

	/// <summary>ContactNoticePrintPage: professional-degree students of a number range; the ticked ones' contact notices are printed (ContactNoticePrintSheetPage) with their major and admission type.</summary>
	[Fact]
	public void ContactNoticesOfTheTickedStudentsArePrinted()
	{
		// The major name comes from xk_sbxwzy by zydm and the admission type from dm_lqlb by
		// pylbm.
		Site.Sql("insert into xk_sbxwzy (xwzydm, xwzymc) values ('G1LXZ', N'工程管理')");
		Site.Sql("insert into dm_lqlb (lqlbm, lqlb) values ('G1', N'在职')");
		Site.Sql("insert into xj (xh, xm, xsfl, zydm, pylbm, rxrq) values ('G1LX01', N'通知一', '21', 'G1LXZ', 'G1', '2099-09-01'), ('G1LX02', N'通知二', '21', 'G1LXZ', 'G1', '2099-09-01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ContactNoticePrintPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ContactNoticePrintPage.aspx");
		// txtbxh and txtexh bound the number range, covering both students.
		b.Post(new() { ["txtbxh"] = "G1LX01", ["txtexh"] = "G1LX02" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>G1LX01</td><td>通知一</td><td>&nbsp;</td><td>工程管理</td><td>&nbsp;</td><td>2099-09-01</td>", b.Html);
		// Printing with nobody ticked is refused.
		Assert.Contains("alert('请选择要打印的学生!')", b.Post(new(), "$linkPrint"));
		// Only G1LX02 is ticked, found from its number cell, so the sheet must name 通知二 and not
		// 通知一.
		var row = Regex.Match(b.Html.Substring(b.Html.IndexOf("<td>G1LX02</td>")), @"dgData\$ctl\d+\$chkSel").Value;
		Assert.Contains("window.open('ContactNoticePrintSheetPage.aspx')", b.Post(new() { [row] = "on" }, "$linkPrint"));
		b.Get("Graduation/ContactNoticePrintSheetPage.aspx");
		// The sheet fills its template in script, through stmp.replace on the [xm], [zy] and
		// [lqlb] placeholders.
		Assert.Contains("stmp.replace('[xm]','通知二')", b.Html);
		Assert.Contains("stmp.replace('[zy]','工程管理')", b.Html);
		Assert.Contains("stmp.replace('[lqlb]','在职')", b.Html);
		Assert.DoesNotContain("通知一", b.Html);
	}

	/// <summary>StudentEvaluation: the grade's students with their scores; a row with all seven scores is saved with its weighted total, a row with a gap is left alone.</summary>
	[Fact]
	public void StudentEvaluationSavesTheScoresOfCompleteRowsWithTheirTotal()
	{
		// Two students of grade 2098 and no scores yet.
		Site.Sql("insert into xj (xh, xm, nj) values ('G1CP01', N'测评一', '2098'), ('G1CP02', N'测评二', '2098')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/StudentEvaluation.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/StudentEvaluation.aspx");
		b.Post(new() { ["txtBxh"] = "G1CP01", ["txtExh"] = "G1CP02" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		var f = new Dictionary<string, string>();
		// Each row's name prefix is found from its own number cell, so the scores go to the right
		// student.
		var r1 = Regex.Match(b.Html.Substring(b.Html.IndexOf("<td>G1CP01</td>")), @"dgData\$ctl\d+\$").Value;
		var r2 = Regex.Match(b.Html.Substring(b.Html.IndexOf("<td>G1CP02</td>")), @"dgData\$ctl\d+\$").Value;
		// The same seven scores go into both rows.
		foreach (var (id, v) in new[] { ("txtdyf1", "80"), ("txtdyf2", "90"), ("zyf1", "70"), ("zyf2", "80"), ("tyf", "100"), ("shhdf1", "50"), ("shhdf2", "50") }) { f[r1 + id] = v; f[r2 + id] = v; }
		// Row two's tyf is blanked, leaving a gap in its seven scores.
		f[r2 + "tyf"] = "";
		// cmdRefresh saves the grid, and the alert confirms it.
		Assert.Contains("alert('保存成功!')", b.Post(f, "$cmdRefresh"));
		Assert.Contains("<td>G1CP01</td><td>测评一</td>", b.Html);
		// The tyf of 100 comes back formatted with two decimals.
		Assert.Contains("value=\"100.00\"", b.Html);
		Assert.Contains("<td>139.00</td>", b.Html);	// (80+90)*0.2+(70+80)*0.5+100*0.12+(50+50)*0.18
		// Row two still shows seven input cells and an empty total, so nothing was computed for
		// it.
		Assert.Matches("测评二</td>(<td><input[^>]*/></td>){7}<td>&nbsp;</td>", b.Html);
	}

	/// <summary>StudentEvaluationSearch: exports the scores of the students of the number range.</summary>
	[Fact]
	public void StudentEvaluationSearchExportsTheScores()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		// The menu is checked before the students are seeded.
		Assert.Contains("<a href=\"Graduation/StudentEvaluationSearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		Site.Sql("insert into xj (xh, xm) values ('G1CS01', N'查一'), ('G1CS02', N'查二')");
		b.Get("Graduation/StudentEvaluationSearch.aspx");
		// Both numbers in the range give 2; a start of G1CS02 with an empty end gives 1.
		Assert.Contains("(共:2人)", b.Post(new() { ["txtBxh"] = "G1CS01", ["txtExh"] = "G1CS02" }, "cmdQuery.x"));
		Assert.Contains("(共:1人)", b.Post(new() { ["txtBxh"] = "G1CS02", ["txtExh"] = "" }, "cmdQuery.x"));
		// The export is posted with a txtBxh of G1CP01 and answers with a DBF link under /out/.
		Assert.Matches("window.open\\('/out/\\w+/yjsjyxx.DBF'\\)", b.Post(new() { ["txtBxh"] = "G1CP01" }, "$lnkToExcel"));
		b.Get(Regex.Match(b.Html, "out/\\w+/yjsjyxx.DBF").Value);	// 链接的 .DBF 取到写出的 .dbf
	}

	/// <summary>GraduationQuery: enrolled academic students registered to graduate (xw_ybydj), by category; exports them.</summary>
	[Fact]
	public void GraduationQueryListsTheRegisteredGraduatesOfTheCategory()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('G1YB', N'应毕硕士', '10')");
		// Two enrolled masters of class G1YB, of whom only G1YB01 is registered in xw_ybydj.
		Site.Sql("insert into xj (xh, xm, xb, sfzh, xsfl, xslb, status) values ('G1YB01', N'应毕一', N'男', 'S01', '10', 'G1YB', '1'), ('G1YB02', N'未登记', N'男', 'S02', '10', 'G1YB', '1')");
		Site.Sql("insert into xw_ybydj (xh) values ('G1YB01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/GraduationQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/GraduationQuery.aspx");
		// drpxslb picks the class and Image2.x runs the query.
		b.Post(new() { ["drpxslb"] = "G1YB" }, "Image2.x");
		Assert.Contains("(共:1人)", b.Html);
		// The id card number S01 is the fourth cell and the class name the last one shown.
		Assert.Contains("<td>G1YB01</td><td>应毕一</td><td>男</td><td>S01</td><td>&nbsp;</td><td>&nbsp;</td><td>应毕硕士</td>", b.Html);
		Assert.Matches("window.open\\('/out/\\w+/ybytj.dbf'\\)", b.Post(new(), "$lnkToExcel"));
	}

	/// <summary>EmploymentSearch: the employment records of a department's students; exports them.</summary>
	[Fact]
	public void EmploymentSearchListsTheRecordsOfTheDepartment()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G1JE', N'就业学院')");
		Site.Sql("insert into xj (xh, xm, yxsh) values ('G1JE01', N'就业生', 'G1JE')");
		// The employment record holds workplace, phone and registration date; the cells in between
		// stay empty.
		Site.Sql("insert into xj_xsjydjb (xh, gzdw, lxdh, djrq) values ('G1JE01', N'某公司', '5550', '2099-07-07')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/EmploymentSearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/EmploymentSearch.aspx");
		// LinkButton1 runs this page's search over the chosen department.
		b.Post(new() { ["SearchYxZy1$drpyx"] = "G1JE" }, "$LinkButton1");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>G1JE01</td><td>就业生</td><td>某公司</td><td>&nbsp;</td><td>&nbsp;</td><td>5550</td><td>&nbsp;</td><td>2099-07-07</td>", b.Html);
		// The export answers with an xszhcp.DBF link under /out/.
		Assert.Matches("window.open\\('/out/\\w+/xszhcp.DBF'\\)", b.Post(new(), "$lnkToExcel"));
	}

/// <summary>NoticeEditPage, ArticleEditPage, PublishInfoEntryPage: each publishes the notice of its type with an attachment, then shows it and changes it in place.</summary>
	[Theory]
	[InlineData("NoticeEditPage", "txtTitle", "txtPublishUnit", "txtDeadline", "linkAttachment")]
	[InlineData("ArticleEditPage", "txtTitle", "txtPublishUnit", "txtDeadline", "linkAttachment")]
	[InlineData("PublishInfoEntryPage", "txtbt", "txtfbdw", "txtJZRQ", "linkfj")]
	public void NoticePagesPublishTheirNoticeWithAnAttachmentAndChangeIt(string page, string title, string unit, string deadline, string link)
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		// The menu link's page name comes from the theory's first argument.
		Assert.Contains($"<a href=\"Graduation/{page}.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get($"Graduation/{page}.aspx");
		// The first save sends title, unit, deadline, message and a file named after the page.
		PostWithFile(b, new() { [title] = "通知" + page, [unit] = "研究生院", [deadline] = "2099-05-31", ["message"] = "五月答辩" }, "cmdAdd", page + ".txt");
		// PostWithFile leaves the browser's HTML as it was, so the page is fetched again to see
		// the save.
		b.Get($"Graduation/{page}.aspx");
		Assert.Contains("value=\"2099-05-31\"", b.Html);
		Assert.Contains(">五月答辩</textarea>", b.Html);
		// The attachment is linked under UploadFiles by its uploaded name.
		Assert.Contains($"href=\"UploadFiles/{page}.txt\">点击查看附件:{page}.txt</a>", b.Html);
		// Fetching the attachment returns the two bytes PostWithFile sent.
		Assert.Equal("AB", b.Get($"Graduation/UploadFiles/{page}.txt"));
		b.Get($"Graduation/{page}.aspx");
		// The second save sends no file and only title and message, scraping the rest from the
		// page just fetched, and the message changes in place.
		PostWithFile(b, new() { [title] = "改后" + page, ["message"] = "六月答辩" }, "cmdAdd", null);
		Assert.Contains(">六月答辩</textarea>", b.Get($"Graduation/{page}.aspx"));
	}

	/// <summary>NoticeEditPage, ArticleEditPage, PublishInfoEntryPage: a change saved without a new file keeps the attachment.</summary>
	[Theory]
	[InlineData("NoticeEditPage", "txtTitle", "txtPublishUnit")]
	[InlineData("ArticleEditPage", "txtTitle", "txtPublishUnit")]
	[InlineData("PublishInfoEntryPage", "txtbt", "txtfbdw")]
	public void NoticePagesKeepTheAttachmentWhenChangedWithoutAFile(string page, string title, string unit)
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get($"Graduation/{page}.aspx");
		// Saved first with a file named after the page plus -fj.txt.
		PostWithFile(b, new() { [title] = "附件" + page, [unit] = "研究生院" }, "cmdAdd", page + "-fj.txt");
		b.Get($"Graduation/{page}.aspx");
		// Saved again with no file; the link must still name the first file.
		PostWithFile(b, new() { [title] = "再改" + page, [unit] = "研究生院" }, "cmdAdd", null);
		Assert.Contains($"点击查看附件:{page}-fj.txt</a>", b.Get($"Graduation/{page}.aspx"));
	}

	/// <summary>NoticeEditPage, ArticleEditPage: saving twice from the page opened before the notice existed keeps one notice.</summary>
	[Theory]
	[InlineData("NoticeEditPage", "3")]
	[InlineData("ArticleEditPage", "4")]
	public void NoticePagesSavedTwiceKeepOneNotice(string page, string lxm)
	{
		// Clears the page's notices (lxm from the theory) so that exactly one must exist after the
		// two saves.
		Site.Sql("delete from fbxx where lxm = @p0", lxm);
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get($"Graduation/{page}.aspx");
		// Neither save reloads the page in between, so both scrape their form from the HTML of the
		// Get above.
		PostWithFile(b, new() { ["txtTitle"] = "一条" + page, ["txtPublishUnit"] = "研究生院" }, "cmdAdd", null);
		PostWithFile(b, new() { ["txtTitle"] = "一条" + page, ["txtPublishUnit"] = "研究生院" }, "cmdAdd", null);
		// The count is checked in SQL, where raiserror with severity 16 reports more or fewer than
		// one notice.
		Site.Sql("if (select count(*) from fbxx where lxm = @p0) <> 1 raiserror(N'通知不止一条', 16, 1)", lxm);
	}

	// posts the form as multipart/form-data (the pages read their file input), with a small file in filefj when fileName is given
	static void PostWithFile(Browser b, Dictionary<string, string> fields, string target, string fileName)
	{
		// Collects every named input except buttons, images, files, checkboxes and radios, with
		// its value attribute HTML-decoded; an input without one posts an empty string.
		var form = new Dictionary<string, string>();
		foreach (Match m in Regex.Matches(b.Html, @"<input\b[^>]*\bname=""([^""]*)""[^>]*>"))
			if (!Regex.IsMatch(m.Value, @"type=""(submit|image|button|file|checkbox|radio)""")) form[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(Regex.Match(m.Value, @"value=""([^""]*)""").Groups[1].Value);
		// Textareas are taken with their content, matched lazily and across lines so that
		// multi-line text is kept.
		foreach (Match m in Regex.Matches(b.Html, @"<textarea\b[^>]*\bname=""([^""]*)""[^>]*>(.*?)</textarea>", RegexOptions.Singleline)) form[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(m.Groups[2].Value);
		// The caller's fields override the scraped ones, and fields absent from the page are
		// added.
		foreach (var f in fields) form[f.Key] = f.Value;
		// The target is the bare control name; no $ prefix is added here.
		form["__EVENTTARGET"] = target;
		var content = new MultipartFormDataContent();
		foreach (var f in form) content.Add(new StringContent(f.Value), f.Key);
		// The file part is always sent: two bytes when a name is given, and an empty body when it
		// is null.
		var file = new ByteArrayContent(fileName == null ? new byte[0] : new byte[] { 65, 66 });
		// The part is named filefj; with a null name the filename is an empty quoted string.
		file.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"filefj\"", FileName = "\"" + fileName + "\"" };
		content.Add(file);
		// Posts to the current page URL, blocking on Result; only the status is checked, with the
		// body as the message on failure.
		var resp = b.Http.PostAsync(b.Url, content).Result;
		Assert.True(resp.IsSuccessStatusCode, resp.Content.ReadAsStringAsync().Result);
	}

	/// <summary>ThesisAbstractListPage: the abstracts of masters (xsfl 10, 12) whose defence passed, by number; exports them.</summary>
	[Fact]
	public void ThesisAbstractsOfDefendedMastersAreListedAndExported()
	{
		Site.Sql("insert into xj (xh, xm, nj, xsfl) values ('G1ZY01', N'摘要一', '2097', '10'), ('G1ZY02', N'摘要二', '2097', '10')");
		// G1ZY01's defence passed (bydbtg 1) and G1ZY02's did not, so only one is listed.
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwztc, lwzy, bydbtg) values ('G1ZY01', N'摘要论文', N'主题', N'摘要内容', '1'), ('G1ZY02', N'未过论文', N'主题', N'摘要', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ThesisAbstractListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ThesisAbstractListPage.aspx");
		b.Post(new() { ["drpCode1"] = "like", ["txtxhValue"] = "G1ZY" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		// The thesis title, subject words and abstract fill the last three cells.
		Assert.Contains("<td>G1ZY01</td><td>摘要一</td><td>2097</td><td>&nbsp;</td><td>&nbsp;</td><td>摘要论文</td><td>主题</td><td>摘要内容</td>", b.Html);
		// The export's CSV sits under Byyxwgl/uploadfiles in a folder whose name varies.
		Assert.Matches("window.open\\('../exportfile.aspx\\?url=/Gmis/Byyxwgl/uploadfiles/\\w+/temp学历硕士生学位论文摘要.csv", b.Post(new(), "$lnkToExcel"));
	}

	/// <summary>CampusUnitListPage: the committees of a department, each opening its member page; 添加 opens an empty one; deletes a committee with its members.</summary>
	[Fact]
	public void CommitteeListShowsTheDepartmentsCommitteesAndDeletesOne()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G1WL', N'列表学院')");
		// Two member rows share committee number G1WL1, and the list shows them as one committee.
		Site.Sql("insert into by_dbwyhxx (bh, mc, zcry, ssyx) values ('G1WL1', N'列表委员会', N'甲', 'G1WL'), ('G1WL1', N'列表委员会', N'乙', 'G1WL')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/CampusUnitListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/CampusUnitListPage.aspx");
		// LinkButton1 searches the chosen department.
		b.Post(new() { ["dlistDept"] = "G1WL" }, "$LinkButton1");
		Assert.Contains("(共有1条)", b.Html);
		// The number links to DefenseCommitteePage with that id.
		Assert.Contains("<a href=\"DefenseCommitteePage.aspx?id=G1WL1\">G1WL1</a></td><td>列表委员会</td><td>列表学院</td>", b.Html);
		// LinkButton3 deletes the committee, and the count of 0 shows both member rows went with
		// it.
		b.Post(new(), Cmd(b, "G1WL1", "LinkButton3"));
		Assert.Contains("(共有0条)", b.Html);
		// cmdAdd redirects to DefenseCommitteePage without an id, which opens it empty.
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("Graduation/DefenseCommitteePage.aspx", b.Url.ToString());
	}

	/// <summary>CertificateNoListPage: the students with a certificate number in a number range; prints the list.</summary>
	[Fact]
	public void CertificateNumbersOfTheRangeAreListedAndPrinted()
	{
		// G1ZH02 has no certificate number, so the range of both finds one student.
		Site.Sql("insert into xj (xh, xm, byzh, bysj) values ('G1ZH01', N'证号一', 'ZH0001', '2099-06-30'), ('G1ZH02', N'无证号', null, null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/CertificateNoListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/CertificateNoListPage.aspx");
		// StartNumberBox and txtexh bound the number range.
		b.Post(new() { ["StartNumberBox"] = "G1ZH01", ["txtexh"] = "G1ZH02" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>G1ZH01</td><td>证号一</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>2099-06-30</td><td>ZH0001</td>", b.Html);
		// Printing goes through cmdAdd to the same report id as the doctoral graduate list.
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$cmdAdd"));
		Assert.Contains("<td>G1ZH01</td><td>证号一</td>", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
	}

	/// <summary>DoctoralThesisAbstractPage: the abstracts of doctors (xsfl 11, 13) whose defence passed, by name; exports them.</summary>
	[Fact]
	public void DoctoralThesisAbstractsAreListedAndExported()
	{
		// A doctor of xsfl 13 and a master of xsfl 10, both with a passed defence.
		Site.Sql("insert into xj (xh, xm, nj, xsfl) values ('G1BZ01', N'博摘一', '2097', '13'), ('G1BZ02', N'博摘二', '2097', '10')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, bydbtg) values ('G1BZ01', N'博士摘要论文', '1'), ('G1BZ02', N'硕士论文', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/DoctoralThesisAbstractPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/DoctoralThesisAbstractPage.aspx");
		// drpCode2 and txtxmvalue search by name with like 博摘, which matches both students.
		b.Post(new() { ["drpCode2"] = "like", ["txtxmvalue"] = "博摘" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>G1BZ01</td><td>博摘一</td><td>2097</td><td>&nbsp;</td><td>&nbsp;</td><td>博士摘要论文</td>", b.Html);
		// The CSV sits under a temp folder whose name varies.
		Assert.Matches("window.open\\('../exportfile.aspx\\?url=/Gmis/Byyxwgl/uploadfiles/temp/\\w+/学历博士生学位论文摘要.csv", b.Post(new(), "$lnkToExcel"));
	}

	/// <summary>DoctoralThesisAbstractPage, ThesisAbstractListPage: an abstract of two paragraphs is exported as one CSV field.</summary>
	[Theory]
	[InlineData("DoctoralThesisAbstractPage", "13", "drpCode2", "txtxmvalue", "学历博士生学位论文摘要.csv")]
	[InlineData("ThesisAbstractListPage", "10", "drpCode1", "txtxhValue", "学历硕士生学位论文摘要.csv")]
	public void ThesisAbstractsOfTwoParagraphsAreExportedAsOneField(string page, string xsfl, string code, string box, string file)
	{
		// The number is G1D plus the xsfl (G1D13 or G1D10), so the two cases use different
		// students.
		var xh = "G1D" + xsfl;
		// @p0 serves as both the number and the name.
		Site.Sql("insert into xj (xh, xm, nj, xsfl) values (@p0, @p0, '2097', @p1)", xh, xsfl);
		// The abstract holds a newline between its two paragraphs, passed as a parameter so it
		// reaches the database as is.
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwzy, bydbtg) values (@p0, N'分段论文', @p1, '1')", xh, "第一段\n第二段");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get($"Graduation/{page}.aspx");
		b.Post(new() { [code] = "like", [box] = xh }, "Image2.x");
		// Takes the url value of the export link up to and including the CSV name.
		var url = Regex.Match(b.Post(new(), "$lnkToExcel"), @"url=([^&']*" + file + ")").Groups[1].Value;
		// The CSV must hold the abstract in quotes with the newline inside, so that it reads as
		// one field.
		Assert.Contains("\"第一段\n第二段\"", b.Get("exportfile.aspx?url=" + url + "&filename=a.csv"));
	}

	/// <summary>RecordListPage: the records of a date range or with a number or title containing the keyword; deletes one.</summary>
	[Fact]
	public void RecordListFindsTheRecordsAndDeletesOne()
	{
		// Two records: G1LX1 in March at 某大学 and G1LX2 in August with the title 合作课题.
		Site.Sql("insert into LXGCXXB (XH, XM, DW, KTMC, SJ) values ('G1LX1', N'留学一', N'某大学', N'访学课题', '2099-03-01'), ('G1LX2', N'留学二', N'某所', N'合作课题', '2099-08-01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/RecordListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/RecordListPage.aspx");
		// Opening the page lists records before any search.
		Assert.Contains(">G1LX2</a>", b.Html);
		// A range ending in June with keyword type 1 on G1LX keeps only the March record.
		b.Post(new() { ["txtFDate"] = "2099-01-01", ["txtTDate"] = "2099-06-30", ["dropKeyword"] = "1", ["txtKeyword"] = "G1LX" }, "cmdQuery.x");
		Assert.Contains("<a href=\"TrainingRecordEditPage.aspx?id=G1LX1\">G1LX1</a></td><td>留学一</td><td>某大学</td><td>访学课题</td><td>&nbsp;</td><td>2099-03-01</td>", b.Html);
		Assert.DoesNotContain("G1LX2", b.Html);
		// With the dates cleared, keyword type 2 on 合作 matches only G1LX2's title.
		b.Post(new() { ["txtFDate"] = "", ["txtTDate"] = "", ["dropKeyword"] = "2", ["txtKeyword"] = "合作" }, "cmdQuery.x");
		Assert.Contains(">G1LX2</a>", b.Html);
		Assert.DoesNotContain("G1LX1", b.Html);
		// LinkButton1 on G1LX2's row deletes it.
		b.Post(new(), Cmd(b, "G1LX2", "LinkButton1"));
		Assert.DoesNotContain("G1LX2", b.Html);
	}

	/// <summary>DefenseCommitteeEditPage (opened with a student's number from the defence review lists): shows the defence and keeps the committee (name, phone and workplace required), counting the members by title.</summary>
	[Fact]
	public void DefenseCommitteeEditKeepsTheStudentsCommittee()
	{
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G1WE01', N'委员会生', '11')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm) values ('G1WE01', N'委员会论文')");
		// A defence record with date, grade 良好 and committee number 0.
		Site.Sql("insert into xw_lwdbxx (xh, dbrq, cjbjs, tys, qqs, fds, dbcj, dbwyhbh) values ('G1WE01', '2099-06-06', 5, 5, 0, 0, N'良好', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		// exit=tdxls makes the page's return link point to ThesisDefenseResultReview.
		b.Get("Graduation/DefenseCommitteeEditPage.aspx?id=G1WE01&exit=tdxls");
		Assert.Contains("委员会论文", b.Html);
		Assert.Contains("value=\"2099-06-06\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"良好\">", b.Html);
		Assert.Contains("href=\"../Degree/ThesisDefenseResultReview.aspx\"", b.Html);
		// A member with title 1 and type 2, with the phone left empty at first.
		var add = new Dictionary<string, string> { ["txtmc"] = "孙委员", ["drozw"] = "1", ["drpdslb"] = "2", ["txtlxdh"] = "", ["txtgzdw"] = "某大学" };
		Assert.Contains("alert('请输入成员联系电话!')", b.Post(add, Cmd(b, "", "lnkAdd")));
		add["txtlxdh"] = "777";
		// With phone 777 the member is added, shown as 正高 and 博导.
		b.Post(add, Cmd(b, "", "lnkAdd"));
		Assert.Contains("<td>孙委员</td><td>正高</td><td>博导</td><td>777</td><td>某大学</td>", b.Html);
		// txtjsrs counts the members of title 1 and holds 1 after the add.
		Assert.Contains("value=\"1\" name=\"txtjsrs\"", b.Html);
		b.Post(new(), Cmd(b, "孙委员", "lnkEdit"));
		// Only chksfzx1 is ticked in edit mode, and the flag turns to 是.
		b.Post(new() { ["chksfzx1"] = "on" }, Cmd(b, "", "lnkUpdate"));
		Assert.Contains("<td>孙委员</td><td>正高</td><td>博导</td><td>777</td><td>某大学</td><td>&nbsp;</td><td>是</td>", b.Html);
		// LinkButton1 on the member's row deletes it.
		b.Post(new(), Cmd(b, "孙委员", "LinkButton1"));
		Assert.DoesNotContain("孙委员", b.Html);
	}

	/// <summary>DefenseCommitteeEditPage, DefenseEntryPage: a defence record without a date opens with the date box empty.</summary>
	[Theory]
	[InlineData("DefenseCommitteeEditPage.aspx?id=", "G1WD01")]
	[InlineData("DefenseEntryPage.aspx?xh=", "G1WD02")]
	public void DefencePagesOpenARecordWithoutADate(string page, string xh)
	{
		// The theory's own number keeps the two cases apart.
		Site.Sql("insert into xj (xh, xm, xsfl) values (@p0, N'无日期生', '10')", xh);
		// The record has no dbrq, so the date box has nothing to show.
		Site.Sql("insert into xw_lwdbxx (xh, cjbjs, tys, dbcj, dbwyhbh) values (@p0, 5, 5, N'良好', '0')", xh);
		var b = new Browser();
		b.Login("admin", "admin123");
		// Each page takes the student's number in its own query parameter, id or xh.
		b.Get("Graduation/" + page + xh);
		Assert.Contains("无日期生", b.Html);
		// The page still opens and shows the name and the selected grade.
		Assert.Contains("<option selected=\"selected\" value=\"良好\">", b.Html);
	}

	// the LinkButton id of the first grid row after the text after
	static string Cmd(Browser b, string after, string id) => "$" + Regex.Match(b.Html, Regex.Escape(after) + ".*?\\b(dgData\\$ctl\\d+\\$" + id + ")\\b", RegexOptions.Singleline).Groups[1].Value;
}
