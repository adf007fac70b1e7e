/*
 * Drives the student-records pages of the web site through a Browser that logs in as admin, gets
 * pages and posts their forms, then checks the HTML that comes back. Each test seeds rows with
 * Site.Sql, most of them after CoreTests.Codes. It then opens a page, usually after checking that
 * its link is in leftmenu.aspx?ma=11, and filters, edits, imports or prints. Assertions read
 * counts such as (共:N人), grid cells, alert scripts, export links or the SetCellString calls of a
 * print page. The class sits in xUnit's "site" collection, so it never runs in parallel with other
 * tests of that collection, which matters because they all share one database and several counts
 * depend on which rows exist. Many tests delete their seeded rows in a finally block, and
 * RowControl and RowCheck find the form names of a grid row's controls from text in that row.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>StudentLoanPage, SupervisorTaskNotice with SupervisorTaskNoticePrint, student_cfxx (学生处分),
/// VisitingStudentQueryPage (进修生查询), ptslist, pts (进修生管理, 登记), RegistrationFieldControl (信息录入字段控制), ExamScoreListPage, StudentTestScoreList (统考成绩), changeds, changedsView (导师变更, 变更记录), StudentInfoListPage with StudentInfoPrintPage (学籍卡打印), PoliticalStatusPage (政治面貌修改), dabsgl with dabsprint (档案报送管理, 信封打印) and student_dadj (档案材料登记), DadjGl with student_dadj1 (档案登记管理, 批量登记), exportfile (下载导出的 xj.dbf), StudentRosterPrint (学历生名单打印) with xlsmddy1 (its print page, of studentrecords-2), qfxxtj (欠费信息统计), dkxxtj (贷款信息统计), jfmxSearch (缴费明细查询), StudentListPage (同等学力人员名单), StudentList (专业学位研究生名单), byzInfoList (毕业证信息, empty page), FundAllocationPage (学费分配设置), jffpqkSearch (学费分配情况查询), StatusChangeReport (学籍异动信息查询), StudentDisciplineStatistics (学生违纪处分统计), StatusChangeSummary (学生异动情况统计), PunishmentStatistics (奖惩合计统计), MajorRegAudit (专业学位研究生注册审核), StudentRegAuditList (学历生注册审核), VisitingStudentPage (进修生信息转入), apzyxwsds, apzyxwsds_xls (安排专业学位/学历研究生导师), StudentArrearsImportPage (学生欠费信息导入), StudentFeeImportPage (学生交费信息导入), StudentExportXlsPage (学历生注册名单导出), ZyxwsStudentListPage (专业学位研究生名单导出), kskmsc (博士招生考试科目导入), Pelvaro/StudentRecords/StudentSummaryPage (专业学位研究生信息统计), FeePaymentPage with FeePaymentEdit (专业学位研究生交费登记), StudentIdAssignPage (专业学位研究生学号编排).</summary>
[Collection("site")]
public class StudentRecords1Tests
{
	[Fact]
	public void LoanListFiltersByDepartmentGradeAndNumber()
	{
		CoreTests.Codes();
		// Seeds two loans for C0001 and C0002, whose names and departments the list shows through
		// the student record. The amount 8000 comes back with two decimals, as 8000.00.
		Site.Sql("insert into xj_xszxdk (xh, bynf, dkje, qx, jkrhkzh, jkrlxdh) values ('C0001', '2027', 8000, N'6年', '6222001', '1381'), ('C0002', '2028', 6000, N'6年', '6222002', '1382')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/StudentLoanPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/StudentLoanPage.aspx");
		Assert.Contains("<td>张一</td><td>测试一院</td><td>2027</td><td>8000.00</td>", b.Html);
		Assert.Contains("(共:2人)", b.Html);
		// Choosing department C2 and clicking the image button leaves one loan, and 李二 is the
		// student on it. Image buttons post name.x for a click, which is why query buttons
		// throughout are named with .x.
		b.Post(new() { ["drpyx"] = "C2" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("李二", b.Html);
		// The department is cleared with an empty value so the filter no longer applies. The grade
		// and the number range, from StudentIdStart to txtexh, together leave 张一 alone.
		b.Post(new() { ["drpyx"] = "", ["drpnj"] = "2024", ["StudentIdStart"] = "C0001", ["txtexh"] = "C0002" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("张一", b.Html);
	}

	[Fact]
	public void TaskNoticeListsTheSupervisorsStudentsAndPrintsTheChosen()
	{
		CoreTests.Codes();
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/SupervisorTaskNotice.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/SupervisorTaskNotice.aspx");
		// With no filter the notice list counts 2 students, so this count depends on the rows
		// other tests leave for this page.
		Assert.Contains("(共:2人)", b.Html);
		b.Post(new() { ["drpyx"] = "C1" }, "$SearchYxDs1$drpyx");	// the supervisor list follows the department
		Assert.Contains("王导师", CoreTests.Select(b.Html, "drpds"));
		// Choosing supervisor CD1 narrows the list to one student, C0003 赵三. The row shows number,
		// name, sex, a date and department in that order.
		b.Post(new() { ["drpds"] = "CD1" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>C0003</td><td>赵三</td><td>女</td><td>2024-09-01</td><td>测试一院</td>", b.Html);
		// Posting the print link with no box ticked gives the alert and nothing to print, and Post
		// returns the page so the alert can be read directly.
		Assert.Contains("alert('请选择要打印的学生信息!')", b.Post(new(), "$Linkbutton1"));
		// With one row on the page, the single chkSel name ticks that row, and the print link then
		// opens SupervisorTaskNoticePrint in a new window.
		b.Post(new() { ["chkSel"] = "on" }, "$Linkbutton1");
		Assert.Contains("window.open('SupervisorTaskNoticePrint.aspx'", b.Html);
		b.Get("StudentRecords/SupervisorTaskNoticePrint.aspx");	// the notice of the chosen student
		// The print page fills its form with SetCellString(column, row, sheet, text) calls, here
		// the supervisor, 2024 and the student's name, followed by PrintPreview. The whole run,
		// including its double spaces, is matched as one string.
		Assert.Contains("cWeb.SetCellString(2,2,0,'王导师');  cWeb.SetCellString(2,4,0,'2024');  cWeb.SetCellString(6,4,0,'赵三'); cWeb.PrintPreview(0,0);", b.Html);
	}

	[Fact]
	public void TaskNoticePagerPagesThroughTheList()
	{
		CoreTests.Codes();
		// 15 students of 测试二院, one more than a page holds; gone at the end, as other tests count the list
		Site.Sql("insert into xj (xh, xm, yxsh, xsfl, status) values " + string.Join(",", Enumerable.Range(1, 15).Select(i => $"('CP{i:00}', N'翻页{i:00}', 'C2', '20', '1')")));
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("StudentRecords/SupervisorTaskNotice.aspx");
			b.Post(new() { ["drpyx"] = "C2" }, "cmdQuery.x");
			// 15 rows at 14 per page make 2 pages, and the page counter starts at 1.
			Assert.Contains("记录总数：<font color='blue'><b>15</b></font> 总页数：<font color='blue'><b>2</b></font> 当前页：<font color='red'><b>1</b></font>", b.Html);
			// Counting the cells that start with <td>CP gives the rows on this page: 14 of the 15.
			Assert.Equal(14, Regex.Matches(b.Html, "<td>CP").Count);
			Assert.Contains("<td>CP14</td><td>翻页14</td>", b.Html);
			// The pager writes a __doPostBack link for page 2 with its quotes HTML-encoded as
			// &#39;. The next post sends "2" as the event argument, just as that link would.
			Assert.Contains("__doPostBack(&#39;pager&#39;,&#39;2&#39;)\">2</a>", b.Html);
			b.Post(new() { ["__EVENTARGUMENT"] = "2" }, "$pager");	// clicks it
			Assert.Contains("当前页：<font color='red'><b>2</b></font>", b.Html);
			// The second page holds the one remaining row, CP15.
			Assert.Single(Regex.Matches(b.Html, "<td>CP"));
			Assert.Contains("<td>CP15</td><td>翻页15</td>", b.Html);
		}
		finally { Site.Sql("delete from xj where xh like 'CP%'"); }
	}

	// the form name of a grid row's control, the row found by a text in it
	static string RowControl(string html, string key, string id) =>
		Regex.Match(html, Regex.Escape(key) + @".*?(dgData\$ctl\d+\$" + id + ")", RegexOptions.Singleline).Groups[1].Value;

	[Fact]
	public void ListsRecordsAndDeletesPunishments()
	{
		CoreTests.Codes();
		// Seeds one kind of punishment, R1J, one student in department C2, and one punishment of
		// that student dated 2037-03-01.
		Site.Sql(@"insert into dm_cf (cfm, cf) values ('R1J', N'测警告一')
			insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('R1C01', N'处分甲', 'C2', 'C201', '2026', 'C', '11', '1')
			insert into xj_cfxx (xh, cfm, cfyy, cfwh, cfrq, zfbz) values ('R1C01', 'R1J', N'作弊', N'校发1号', '2037-03-01', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/student_cfxx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/student_cfxx.aspx");
		// The list joins the student's name, the department's name and the punishment's name to
		// the punishment row itself.
		Assert.Contains("<td>R1C01</td><td>处分甲</td><td>测试二院</td><td>测警告一</td><td>2037-03-01</td><td>作弊</td><td>校发1号</td>", b.Html);
		// Department C1 together with the number prefix R1C finds nothing, since the seeded
		// student belongs to C2.
		b.Post(new() { ["SearchYx1$drpyx"] = "C1", ["txtxh"] = "R1C" }, "btnSearch.x");
		Assert.Contains("记录数：0", b.Html);
		// Department C2, kind R1J and a start date of 2037-02-01 match the punishment dated
		// 2037-03-01, so the count is 1.
		b.Post(new() { ["SearchYx1$drpyx"] = "C2", ["dlistcf"] = "R1J", ["txtRq1"] = "2037-02-01" }, "btnSearch.x");
		Assert.Contains("记录数：1", b.Html);
		// The export link opens exportfile.aspx on a generated .csv file, and the regex allows any
		// folder in the url.
		Assert.Matches("window.open\\('[^']*exportfile.aspx\\?url=[^']*奖惩情况统计.csv", b.Post(new(), "$lnkToExcel"));
		b.Post(new(), "$cmdAdd");	// 添加: the entry page, back to the list when saved
		Assert.EndsWith("student_jlxxAction.aspx?Action=0", b.Url.PathAndQuery);
		// Posting with txtxh as the event target makes the number box post back by itself before
		// the rest of the entry form is filled.
		b.Post(new() { ["txtxh"] = "R1C01" }, "$txtxh");
		b.Post(new() { ["dlistcf"] = "R1J", ["txtcfrq"] = "2037-04-01", ["txtcfyy"] = "旷课", ["txtcfwh"] = "校发2号" }, "$cmdAdd");
		// After the save the browser is back on student_cfxx.aspx, and the new punishment is
		// listed next to the old one.
		Assert.Contains("student_cfxx.aspx", b.Url.PathAndQuery);
		Assert.Contains("<td>R1C01</td><td>处分甲</td><td>测试二院</td><td>测警告一</td><td>2037-04-01</td><td>旷课</td>", b.Html);
		// RowControl finds the first dgData$ctlNN$LinkButton1 that follows the text 旷课, so the
		// delete is sent for the new row only. It returns an empty name when nothing matches.
		b.Post(new(), "$" + RowControl(b.Html, "旷课", "LinkButton1"));
		Assert.DoesNotContain("旷课", b.Html);
		// The punishment entered earlier, 作弊, is still listed, so the delete touched one row only.
		Assert.Contains("作弊", b.Html);
	}

	[Fact]
	public void ListsTheRosterOfAGradeAndCategoryAndPrintsIt()
	{
		CoreTests.Codes();
		// Seeds category 9, 名单博士, and three students of grade 2038. R1M03 has status 2, and only
		// R1M01 has a supervisor.
		Site.Sql(@"insert into dm_xslb (xslbm, xslb, xsfl) values ('9', N'名单博士', '13')
			insert into xj (xh, xm, xb, yxsh, zydm, nj, xslb, xsfl, status, dsbh, rxrq) values
			('R1M01', N'名单甲', N'男', 'C1', 'C101', '2038', '9', '13', '1', 'CD1', '2038-09-01'),
			('R1M02', N'名单乙', N'女', 'C2', 'C201', '2038', '9', '13', '1', null, '2038-09-01'),
			('R1M03', N'名单丙', N'女', 'C2', 'C201', '2038', '9', '13', '2', null, '2038-09-01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/StudentRosterPrint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/StudentRosterPrint.aspx");
		// Exporting before a grade has been chosen gives the alert instead of a print link.
		Assert.Contains("alert('请选择年级!')", b.Post(new(), "$lnkToExcel"));
		b.Post(new() { ["SearchNj1$drpnj"] = "2038", ["CategoryFilter$drpxslb"] = "9" }, "Image2.x");
		Assert.Contains("(共:2人)", b.Html);	// 名单丙 left (status 2)
		// The cell after the supervisor reads 3, and the period runs from rxrq 2038-09-01 to
		// 2041-09-01, three years later.
		Assert.Contains("<td>R1M01</td><td>名单甲</td><td>男</td><td>一院专业</td><td>王导师</td><td>3</td><td>2038-09-01--2041-09-01</td>", b.Html);
		// The link has a space after nj=2038 and before the closing quote, and it is matched
		// exactly as written.
		Assert.Contains("window.open('xlsmddy1.aspx?xslb=9&nj=2038 ')", b.Post(new(), "$lnkToExcel"));
		b.Get("StudentRecords/xlsmddy1.aspx?xslb=9&nj=2038");
		// The title cell joins a school name, the grade 2038 with 级, and the category name 名单博士.
		Assert.Contains("cWeb.SetCellString(2,2,0,'示范学院2038级名单博士研究生名单');", b.Html);
		// Each student gets one row of the print form starting at row 5: R1M01 is in row 5, with
		// the number in column 3 and the name in column 4.
		Assert.Contains("cWeb.SetCellString(3,5,0,'R1M01'); cWeb.SetCellString(4,5,0,'名单甲');", b.Html);
		// The second student, R1M02, is on row 6, with its serial 2 in column 2, so R1M03 (status
		// 2) does not take a row between them.
		Assert.Contains("cWeb.SetCellString(2,6,0,'2'); cWeb.SetCellString(3,6,0,'R1M02');", b.Html);
		Assert.Contains("cWeb.PrintPreview(0,0);", b.Html);
	}

	[Fact]
	public void ListsVisitingStudentsWithTheirOtherRecords()
	{
		CoreTests.Codes();
		// Each visiting student (category 22, grade 2039) shares an sfzh with a student of another
		// grade. R1V03 and R1V04 are also paired in xj_jxs_zy.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, sfzh) values
			('R1V01', N'进修甲', 'C1', 'C101', '2039', '22', '11', '1', 'R1SF1'), ('R1V02', N'在校甲', 'C2', 'C201', '2036', 'C', '11', '1', 'R1SF1'),
			('R1V03', N'进修乙', 'C1', 'C101', '2039', '22', '11', '1', 'R1SF2'), ('R1V04', N'在校乙', 'C1', 'C101', '2035', 'C', '11', '1', 'R1SF2')
			insert into xj_jxs_zy values ('R1V03', 'R1V04')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/VisitingStudentQueryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/VisitingStudentQueryPage.aspx");
		b.Post(new() { ["dronj"] = "2039" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		// One row joins the visiting student to the record with the same sfzh. R1V01 has no
		// xj_jxs_zy pair, so its last cell reads 未转.
		Assert.Contains("<td>R1V01</td><td>进修甲</td><td>测试一院</td><td>一院专业</td><td>R1SF1</td><td>&nbsp;</td><td>2039</td><td>R1V02</td><td>在校甲</td><td>测试二院</td><td>二院专业</td><td>R1SF1</td><td>测试硕士</td><td>2036</td><td>未转</td>", b.Html);
		// The paired R1V03 and R1V04 read 已转 instead, which shows that the pair row decides this
		// cell.
		Assert.Contains("<td>R1V04</td><td>在校乙</td><td>测试一院</td><td>一院专业</td><td>R1SF2</td><td>测试硕士</td><td>2035</td><td>已转</td>", b.Html);
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "cmdQuery.x");	// the visiting student's department
		// The department filter applies to the visiting students, who are all in C1. R1V02 of C2
		// does not bring its partner back.
		Assert.Contains("(共:0人)", b.Html);
	}

	[Fact]
	public void AddsEditsFindsAndDeletesAnAdvancedStudent()
	{
		// A category with xsfl 40 shows up in the category list of the entry form, as the option
		// R1P.
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('R1P', N'测进修生', '40')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/ptslist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/ptslist.aspx");
		b.Post(new(), "$cmdAdd");
		Assert.Contains("<option value=\"R1P\">测进修生</option>", b.Html);
		// The add form is posted with all its fields, and the list shows number, name, sex,
		// registration date, workplace and phone.
		b.Post(new() { ["txtxh"] = "R1P01", ["txtxm"] = "进修丁", ["droxb"] = "女", ["txtsfzh"] = "R1S", ["drpxslb"] = "R1P", ["txtnj"] = "2040", ["txtdjrq"] = "2040-03-01", ["txtgzdw"] = "某医院", ["txtlxdh"] = "139" }, "$cmdAdd");
		Assert.Contains("<td>R1P01</td><td>进修丁</td><td>女</td><td>2040-03-01</td><td>某医院</td><td>139</td>", b.Html);
		b.Get("StudentRecords/pts.aspx");
		// A second add with an existing number is refused with the alert, and the first record is
		// left as it was.
		b.Post(new() { ["txtxh"] = "R1P01", ["txtxm"] = "重号", ["txtnj"] = "2040" }, "$cmdAdd");
		Assert.Contains("alert('已存在该学号,请重新输入!')", b.Html);
		// Opening pts.aspx with id loads the stored record into the form, including the date
		// 2040-03-01.
		b.Get("StudentRecords/pts.aspx?id=R1P01");
		Assert.Contains("value=\"2040-03-01\"", b.Html);
		// Only name and phone are posted, yet the list shows the other fields unchanged after the
		// save.
		b.Post(new() { ["txtxm"] = "进修丁改", ["txtlxdh"] = "138" }, "$cmdAdd");
		Assert.Contains("<td>R1P01</td><td>进修丁改</td><td>女</td><td>2040-03-01</td><td>某医院</td><td>138</td>", b.Html);
		// drpCode2 = like turns the name condition into a partial match, so 修丁 finds 进修丁改.
		b.Post(new() { ["drpCode2"] = "like", ["txtxmvalue"] = "修丁" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		// Deleting through the row's LinkButton1 removes R1P01 from the list.
		b.Post(new(), "$" + RowControl(b.Html, "R1P01", "LinkButton1"));
		Assert.DoesNotContain("R1P01", b.Html);
	}

	[Fact]
	public void SavesWhichFieldsStudentsMayEnterAndMustFill()
	{
		// Seeds two field-control rows: R1F1 is allowed but not required, and R1F2 is neither.
		Site.Sql("insert into xxlr_zdkz (xh, zdm, zdmc, sfyx, sfbt) values ('R1F1', 'mzm', N'测民族', '1', '0'), ('R1F2', 'jg', N'测籍贯', '0', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/RegistrationFieldControl.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/RegistrationFieldControl.aspx");
		// Each row carries two radio lists, rdozt and rdozt1. The regex checks that R1F1 has 1
		// ticked in the first list and 0 ticked in the second.
		Assert.Matches("R1F1.*?测民族.*?value=\"1\" checked.*?value=\"0\" checked", b.Html);
		// Both of R1F2's radio lists are set to 1 by their row form names and saved together with
		// cmdAdd.
		b.Post(new() { [RowControl(b.Html, "R1F2", "rdozt")] = "1", [RowControl(b.Html, "R1F2", "rdozt1")] = "1" }, "$cmdAdd");
		Assert.Contains("alert('保存成功！')", b.Html);
		b.Get("StudentRecords/RegistrationFieldControl.aspx");
		// On reload R1F2 shows 1 ticked, an unticked 0, and then 1 ticked again, so both values
		// were stored.
		Assert.Matches("R1F2.*?测籍贯.*?value=\"1\" checked.*?value=\"0\".*?value=\"1\" checked", b.Html);
	}

	/// <summary>
	/// The same steps run against two pages, one per kind: xsfl 2 and xsfl 3. Each case seeds
	/// students numbered R1T2 and R1T2X, or R1T3 and R1T3X.
	/// </summary>
	[Theory]
	[InlineData("ExamScoreListPage.aspx", "2")]
	[InlineData("StudentTestScoreList.aspx", "3")]
	public void ListsTheUnifiedExamScoresOfAStudentKind(string page, string xsfl)
	{
		CoreTests.Codes();
		var xh = "R1T" + xsfl;
		// xh and xsfl are passed after the SQL and fill @p0 and @p1. The X student has only a
		// foreign-language score, with empty or null comprehensive fields.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values (@p0, N'统考' + @p1, 'C2', 'C201', '2030', 'C', @p1, '1'), (@p0 + 'X', N'统考别' + @p1, 'C2', 'C201', '2030', 'C', @p1, '1')
			insert into xj_tkxxb (xh, tkwymc, tkwycj, tkwyrq, tkwyzh, zhksmc, zhksrq, zhkscj, zhkshgzh) values (@p0, N'英语', '72', '2030-05-01', 'W1', N'综合', '2030-06-01', '65', 'Z1'), (@p0 + 'X', N'日语', '60', null, '', '', null, '', '')", xh, xsfl);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains($"<a href=\"StudentRecords/{page}\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/" + page);
		// Dates come back as 2030/05/01 with slashes. The name links to student_info1.aspx in view
		// mode, and the cell for the missing supervisor is &nbsp;.
		Assert.Contains($"<td>{xh}</td><td><a href=student_info1.aspx?studentid={xh}&Action=view target=_blank>统考{xsfl}</a></td><td>测试二院</td><td>二院专业</td><td>&nbsp;</td><td>英语</td><td>72</td><td>2030/05/01</td><td>W1</td><td>综合</td><td>2030/06/01</td><td>65</td><td>Z1</td>", b.Html);
		Assert.Contains("统考别" + xsfl, b.Html);
		// Each page lists only its own kind, so the other case's student never appears, whichever
		// case ran first.
		Assert.DoesNotContain(xsfl == "2" ? "R1T3" : "R1T2", b.Html);
		// Changing the search field to xm posts back first, so the value box that follows searches
		// by name.
		b.Post(new() { ["SeachSel1$drpField"] = "xm" }, "$SeachSel1$drpField");
		b.Post(new() { ["SeachSel1$txtValue"] = "统考" + xsfl }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		// The department change posts back on its own. The query button is then clicked with the
		// C1 filter, which matches none of the C2 students.
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C1" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("(共:0人)", b.Html);
	}

	[Fact]
	public void ChangesTheSupervisorOfChosenStudentsAndKeepsARecord()
	{
		CoreTests.Codes();
		// Adds a new supervisor of C2 and two C2 students who both have CD1 as their supervisor.
		Site.Sql(@"insert into xk_dsxx (dsbh, dsxm, yxsh) values ('R1DS', N'新导师甲', 'C2')
			insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, dsbh) values ('R1D01', N'换导甲', 'C2', 'C201', '2030', 'C', '11', '1', 'CD1'), ('R1D02', N'换导乙', 'C2', 'C201', '2030', 'C', '11', '1', 'CD1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/changeds.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/changeds.aspx");
		b.Post(new() { ["SearchYx1$drpyx"] = "C2" }, "cmdQuery.x");
		Assert.DoesNotContain("张一", b.Html);
		// Changing with no supervisor chosen stops with the first alert, before any student is
		// checked.
		Assert.Contains("alert('请选择导师!')", b.Post(new(), "ImageButton1.x"));
		// With a supervisor but no ticked student, the second alert follows, so the two checks run
		// in that order.
		Assert.Contains("alert('请选择要更改导师的学生信息!')", b.Post(new() { ["txtdsbh"] = "R1DS" }, "ImageButton1.x"));
		// Both row boxes are ticked by name, and TextBox1 carries the reason that the record
		// keeps.
		b.Post(new() { ["txtdsbh"] = "R1DS", ["TextBox1"] = "导师调离", [RowControl(b.Html, "R1D01", "chkSel")] = "on", [RowControl(b.Html, "R1D02", "chkSel")] = "on" }, "ImageButton1.x");
		Assert.Matches("R1D01</td><td>.*?换导甲.*?新导师甲</a>", b.Html);
		Assert.Matches("R1D02</td><td>.*?换导乙.*?新导师甲</a>", b.Html);
		b.Get("StudentRecords/changedsView.aspx");
		b.Post(new() { ["drpCode1"] = "like", ["txtxhValue"] = "R1D0" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		// The record row holds the old supervisor 王导师, the new 新导师甲, today's date and the reason.
		// The fourth cell may be anything without a tag.
		Assert.Matches($"<td>R1D01</td><td>换导甲</td><td>测试二院</td><td>[^<]*</td><td>王导师</td><td>新导师甲</td><td>{DateTime.Now:yyyy-MM-dd}</td><td>导师调离</td>", b.Html);
		// LinkButton2 in a record row deletes that record only. The count drops from 2 to 1, and
		// the students' new supervisor is not touched.
		b.Post(new(), "$" + RowControl(b.Html, "R1D01", "LinkButton2"));
		Assert.Contains("(共:1人)", b.Html);
		Assert.DoesNotContain("换导甲", b.Html);
	}

	[Fact]
	public void PrintsTheRecordCardsOfChosenStudents()
	{
		CoreTests.Codes();
		Site.Sql("insert into xj (xh, xm, xb, yxsh, zydm, nj, xslb, xsfl, status, dsbh, csrq, rxrq, sfzh) values ('R1K01', N'学籍甲', N'男', 'C2', 'C201', '2031', 'C', '11', '1', 'CD1', '1998-02-03', '2031-09-01', 'R1KS')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/StudentInfoListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/StudentInfoListPage.aspx");
		b.Post(new() { ["SearchYx1$drpyx"] = "C2" }, "cmdQuery.x");
		// The birth date 1998-02-03 is shown as 1998/02/03, and the name cell is a link.
		Assert.Matches("<td>R1K01</td><td><a [^>]*>学籍甲</a></td><td>男</td><td>1998/02/03</td><td>测试二院</td><td>王导师</td>", b.Html);
		Assert.DoesNotContain("张一", b.Html);
		// Printing with no box ticked gives the alert, and no print window is opened.
		Assert.Contains("alert('请选择学生!')", b.Post(new(), "$linkPrint"));
		b.Post(new() { [RowControl(b.Html, "R1K01", "chkSel")] = "on" }, "$linkPrint");
		Assert.Contains("window.open('StudentInfoPrintPage.aspx')", b.Html);
		b.Get("StudentRecords/StudentInfoPrintPage.aspx");
		// Every value goes to row 4 of the form, at its own column: number at 4, name at 5, sfzh
		// at 9, up to the supervisor at 16.
		foreach (var c in new[] { "(4,4,0,'R1K01')", "(4,5,0,'学籍甲')", "(4,9,0,'R1KS')", "(4,10,0,'测试二院')", "(4,11,0,'二院专业')", "(4,12,0,'测试硕士')", "(4,14,0,'1998/02/03')", "(4,16,0,'王导师')" })
			Assert.Contains("cWeb.SetCellString" + c, b.Html);
		Assert.Contains("cWeb.PrintPreview(0,0);", b.Html);
	}

	[Fact]
	public void ChangesTheStudentsPoliticalStatus()
	{
		CoreTests.Codes();
		// Seeds two political-status codes and a student who holds the first, R1Z1.
		Site.Sql(@"insert into dm_zzmm (zzmmm, zzmm) values ('R1Z1', N'测团员'), ('R1Z2', N'测党员')
			insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, zzmmm) values ('R1Z01', N'政治甲', 'C2', 'C201', '2031', 'C', '11', '1', 'R1Z1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/PoliticalStatusPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/PoliticalStatusPage.aspx");
		// Before a number is queried the list is empty, at 0 students.
		Assert.Contains("(共:0人)", b.Html);
		b.Post(new() { ["txtxh"] = "R1Z01" }, "cmdQuery.x");
		Assert.Contains("姓名：政治甲", b.Html);
		Assert.Contains("<td>R1Z01</td><td>政治甲</td><td>测试二院</td>", b.Html);
		// The student's current code is the selected option of the row's dropdown.
		Assert.Contains("<option selected=\"selected\" value=\"R1Z1\">测团员</option>", b.Html);
		// The row's dropdown drozzmm is set to R1Z2, and Linkbutton2 saves every row of the grid.
		b.Post(new() { [RowControl(b.Html, "R1Z01", "drozzmm")] = "R1Z2" }, "$Linkbutton2");
		Assert.Contains("alert('保存成功')", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"R1Z2\">测党员</option>", b.Html);
	}

	[Fact]
	public void RecordsWhereTheFilesGoAndPrintsTheEnvelopes()
	{
		CoreTests.Codes();
		// R1B01 has pylbm 12 and R1B02 has pylbm 11, and only the first belongs on this page.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, pylbm, ygzdw) values ('R1B01', N'档案甲', 'C2', 'C201', '2032', 'C', '11', '1', '12', N'原单位甲'),
			('R1B02', N'档案乙', 'C2', 'C201', '2032', 'C', '11', '1', '11', N'原单位乙')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/dabsgl.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/dabsgl.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("原单位甲", b.Html);
		Assert.DoesNotContain("档案乙", b.Html);	// 非定向/委培(pylbm 11)
		// lnkEdit turns the row into edit mode. Its text boxes only exist in the HTML after this
		// post, so their names are looked up next.
		b.Post(new(), "$" + RowControl(b.Html, "R1B01", "lnkEdit"));
		b.Post(new() { [RowControl(b.Html, "R1B01", "txtdwdz")] = "某路1号", [RowControl(b.Html, "R1B01", "txtjyh")] = "JY01", [RowControl(b.Html, "R1B01", "txtjcsj")] = "2040-03-01" }, "$" + RowControl(b.Html, "R1B01", "lnkUpdate"));
		// The date entered as 2040-03-01 is shown as 20400301, without dashes. The \s* allows
		// whitespace inside the cells.
		Assert.Matches("<td>\\s*某路1号\\s*</td><td>\\s*JY01\\s*</td><td>\\s*20400301\\s*</td>", b.Html);
		Assert.Contains("alert('请选择需要打印的记录！')", b.Post(new(), "$linkPrint"));
		b.Post(new() { [Regex.Match(b.Html, @"(dgData\$ctl\d+\$chkSel)""[^<]*<span[^>]*>R1B01<").Groups[1].Value] = "on" }, "$linkPrint");	// the box before the number
		Assert.Contains("window.open('dabsprint.aspx')", b.Html);
		b.Get("StudentRecords/dabsprint.aspx");
		// The envelope form puts the address and the former workplace in row 1, and the name and
		// number lower down in column 6.
		Assert.Contains("cWeb.SetCellString(1,2,0,'某路1号');  cWeb.SetCellString(1,4,0,'原单位甲');  cWeb.SetCellString(4,6,0,'档案甲');  cWeb.SetCellString(7,6,0,'R1B01'); cWeb.PrintPreview(0,0);", b.Html);
		b.Get("StudentRecords/dabsgl.aspx");
		// The export writes 档案报送.dbf into a generated folder under /out and opens it.
		Assert.Matches("/out/\\w+/档案报送.dbf'\\)", b.Post(new(), "$lnkToExcel"));
	}

	[Fact]
	public void RegistersTheFileMaterialsOfAStudentAndSubmitsThem()
	{
		CoreTests.Codes();
		// pylbm 12 is the case whose form shows CheckBox10 but not CheckBox12.
		Site.Sql("insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, pylbm) values ('R1G01', N'材料甲', 'C2', 'C201', '2032', 'C', '11', '1', '12')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("StudentRecords/student_dadj.aspx?studentid=R1G01&Action=view");	// 定向: the certificates, not the file
		Assert.Contains("name=\"CheckBox10\"", b.Html);
		Assert.DoesNotContain("name=\"CheckBox12\"", b.Html);
		// Saving stores the ticked boxes 1 and 5 and the remark without submitting them.
		b.Post(new() { ["CheckBox1"] = "on", ["CheckBox5"] = "on", ["txtbz"] = "缺报到证" }, "$cmdAdd");
		Assert.Contains("alert('保存成功！')", b.Html);
		b.Get("StudentRecords/student_dadj.aspx?studentid=R1G01&Action=view");
		Assert.Contains("name=\"CheckBox1\" checked", b.Html);
		Assert.Contains("value=\"缺报到证\"", b.Html);
		// Submitting with the materials incomplete lists what is still missing, such as
		// 授予学位决定书未接收, and refuses with 不可以提交！.
		b.Post(new(), "$Linkbutton1");
		Assert.Contains("授予学位决定书未接收", b.Html);
		Assert.Contains("不可以提交！", b.Html);
		// Ticking boxes 6 to 11 completes the set for this kind, and the submit succeeds.
		b.Post(new() { ["CheckBox6"] = "on", ["CheckBox7"] = "on", ["CheckBox8"] = "on", ["CheckBox9"] = "on", ["CheckBox10"] = "on", ["CheckBox11"] = "on" }, "$Linkbutton1");
		Assert.Contains("alert('提交成功！')", b.Html);
	}

	[Fact]
	public void RegistersAndSubmitsTheFileMaterialsOfChosenStudents()
	{
		CoreTests.Codes();
		// Two students with pylbm 11 and one with 12, all of grade 2033, so the choice of type
		// splits them.
		Site.Sql("insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, pylbm) values ('R1H01', N'登记甲', 'C2', 'C201', '2033', 'C', '11', '1', '11'), ('R1H02', N'登记乙', 'C2', 'C201', '2033', 'C', '11', '1', '11'), ('R1H03', N'登记丙', 'C2', 'C201', '2033', 'C', '11', '1', '12')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/DadjGl.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/DadjGl.aspx");
		// Button1 with no type chosen gives the alert, and nothing is listed yet.
		Assert.Contains("alert('请选择培养类别!')", b.Post(new(), "Button1"));
		b.Post(new() { ["pylb"] = "rdofdx" }, "$rdofdx");
		b.Post(new() { ["zt"] = "rdow" }, "$rdow");	// 非定向, not registered yet
		// With rdofdx and rdow, the pylbm 11 students are listed, and R1H03 (pylbm 12) is not.
		Assert.Contains("<td>R1H01</td>", b.Html);
		Assert.DoesNotContain("R1H03", b.Html);
		Assert.Contains("alert('请选择学生!')", b.Post(new(), "Button1"));
		// Box finds the row box whose cell is followed straight by the number's cell. It returns
		// an empty name if the markup differs.
		string Box(string xh) => Regex.Match(b.Html, @"(dgData\$ctl\d+\$chkSel)"" /></td><td>" + xh + "<").Groups[1].Value;
		// Ticking two students and clicking Button1 moves to the batch entry page. Its url carries
		// the type and the page to return to.
		b.Post(new() { [Box("R1H01")] = "on", [Box("R1H02")] = "on" }, "Button1");
		Assert.Contains("student_dadj1.aspx?pylbm=11", b.Url.PathAndQuery);
		Assert.Contains("returnPage=DadjGl.aspx", b.Url.PathAndQuery);
		Assert.Contains("name=\"CheckBox12\"", b.Html);	// 非定向: the file itself
		// The batch save applies the posted boxes and remark to every chosen student.
		b.Post(new() { ["CheckBox1"] = "on", ["RemarkTextBox"] = "批量" }, "$cmdAdd");
		Assert.Contains("alert('保存成功!')", b.Html);
		// This submit lacks CheckBox1 and CheckBox12, so the message names the missing file
		// (档案未接收) and refuses.
		b.Post(new() { ["CheckBox5"] = "on", ["CheckBox6"] = "on", ["CheckBox7"] = "on", ["CheckBox8"] = "on", ["CheckBox9"] = "on" }, "$Linkbutton1");
		Assert.Contains("档案未接收", b.Html);
		Assert.Contains("不可以提交！", b.Html);
		// With boxes 1, 5 to 9 and 12 all posted, the submit succeeds for both students.
		b.Post(new() { ["CheckBox1"] = "on", ["CheckBox5"] = "on", ["CheckBox6"] = "on", ["CheckBox7"] = "on", ["CheckBox8"] = "on", ["CheckBox9"] = "on", ["CheckBox12"] = "on" }, "$Linkbutton1");
		Assert.Contains("alert('提交成功!')", b.Html);
		b.Get("StudentRecords/DadjGl.aspx");
		b.Post(new() { ["pylb"] = "rdofdx" }, "$rdofdx");
		// The submitted view lists both students with today's date as the submit date.
		b.Post(new() { ["zt"] = "rdotj" }, "$rdotj");	// submitted
		Assert.Matches("<td>R1H01</td><td><a [^>]*>登记甲</a></td>", b.Html);
		Assert.Contains($"<td>{DateTime.Now:yyyy-MM-dd}</td>", b.Html);
		Assert.Contains("<td>R1H02</td>", b.Html);
	}

	[Fact]
	public void HandsOverTheExportedFileOfAFolder()
	{
		var src = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(src, "start.sh"))) src = Path.GetDirectoryName(src);
		// The file goes under src/out, which the site serves as /out, so the url /out/r1exp
		// reaches it.
		var dir = Path.Combine(src, "src", "out", "r1exp");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "xj.dbf"), "R1DBF-CONTENT");
		var b = new Browser();
		b.Login("admin", "admin123");
		// The download returns the file's bytes as the body, so the whole page equals the text
		// that was written.
		Assert.Equal("R1DBF-CONTENT", b.Get("StudentRecords/exportfile.aspx?url=/out/r1exp&filename=xj.dbf"));
		// A folder that does not exist gives the not-found alert instead of an error page.
		Assert.Contains("alert('未找到相关的文件！该文件可能已被移动或删除。')", b.Get("StudentRecords/exportfile.aspx?url=/out/r1none&filename=xj.dbf"));
		Directory.Delete(dir, true);
	}

	[Fact]
	public void ArrearsListShowsMarkedStudentsAndPrints()
	{
		CoreTests.Codes();
		// Only R1Q01 is marked (qfbj '1'). R1Q02's null mark keeps it off the list.
		Site.Sql("insert into xj (xh, xm, yxsh, zydm, dsbh, qfbj) values ('R1Q01', N'欠费甲', 'C1', 'C101', 'CD1', '1'), ('R1Q02', N'未欠乙', 'C1', 'C101', null, null)");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/qfxxtj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/qfxxtj.aspx");
			// The name and the supervisor are links, and the supervisor comes from dsbh CD1.
			Assert.Matches("<td>R1Q01</td><td><a [^>]*>欠费甲</a></td><td>测试一院</td><td>一院专业</td><td><a [^>]*>王导师</a></td>", b.Html);
			Assert.DoesNotContain("R1Q02", b.Html);
			b.Post(new() { ["drpyx"] = "C2" }, "cmdQuery.x");
			Assert.DoesNotContain("R1Q01", b.Html);
			b.Post(new() { ["drpyx"] = "C1" }, "cmdQuery.x");
			// The print link opens doPrint.aspx with reportID wjxstjReport, and the report then
			// holds the listed student.
			Assert.Contains("doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$Linkbutton1"));
			Assert.Contains("欠费甲", b.Get("BelbedorReport/doPrint.aspx?reportID=wjxstjReport"));
		}
		finally { Site.Sql("delete from xj where xh like 'R1Q%'"); }
	}

	[Fact]
	public void LoanStatisticsFilterByTypeAndDateAndPrint()
	{
		CoreTests.Codes();
		// Two loans of different types (dklx 1 and 2) starting in 2024 and 2025. The reason texts
		// start with R1贷 so that the finally block can find them.
		Site.Sql("insert into xj_dkxxb (xh, dklx, dkyy, dkksrq, dkjzrq, dkje, nd1, nd1je, bz) values ('C0001', '1', N'R1贷甲', '2024-09-01', '2027-07-01', 8000, '2024', 8000, N'备注甲'), ('C0002', '2', N'R1贷乙', '2025-09-01', '2028-07-01', 6000, '2025', 6000, null)");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/dkxxtj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/dkxxtj.aspx");
			// Amounts show two decimals, and the dates show in the yyyy-MM-dd form they were
			// stored in.
			Assert.Contains("<td>8000.00</td><td>2024-09-01</td><td>2027-07-01</td><td>2024</td><td>8000.00</td>", b.Html);
			Assert.Contains("<td>当地贷款</td><td>R1贷甲</td><td>备注甲</td>", b.Html);
			Assert.Contains("R1贷乙", b.Html);
			// droTJ chooses the loan type, and type 2 leaves only R1贷乙.
			b.Post(new() { ["droTJ"] = "2" }, "cmdQuery.x");
			Assert.DoesNotContain("R1贷甲", b.Html);
			Assert.Contains("<td>到校贷款</td><td>R1贷乙</td>", b.Html);
			// Clearing the type and setting 2025-01-01 as the start date drops the loan that began
			// on 2024-09-01.
			b.Post(new() { ["droTJ"] = "", ["txtRqb"] = "2025-01-01" }, "cmdQuery.x");	// begun since
			Assert.DoesNotContain("R1贷甲", b.Html);
			Assert.Contains("R1贷乙", b.Html);
			Assert.Contains("doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$Linkbutton1"));
			// The report printed after the filter carries the 6000 loan.
			Assert.Contains("6000", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
			b.Get("StudentRecords/dkxxtj.aspx");
			Assert.Matches("window.open\\('[^']*exportfile.aspx\\?url=[^']*学生贷款信息.csv", b.Post(new(), "$lnkToExcel"));
		}
		finally { Site.Sql("delete from xj_dkxxb where dkyy like N'R1贷%'"); }
	}

	[Fact]
	public void PaymentDetailsListPaidFeesByYearAndKind()
	{
		CoreTests.Codes();
		// Two payments of fee kind R1F in year 2091: 5000 for C0001 and 7000 for C0003.
		Site.Sql("insert into dm_xffylb (dm, dmmc) values ('R1F', N'R1学费') insert into xj_xsjfjlb (xh, fylb, jfrq, jfje, nd) values ('C0001', 'R1F', '2091-03-01', 5000, '2091'), ('C0003', 'R1F', '2091-04-01', 7000, '2091')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/jfmxSearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/jfmxSearch.aspx");
			b.Post(new() { ["drpnd"] = "2091", ["drpfylb"] = "R1F" }, "cmdQuery.x");
			// The count here is in 条 (payments), not in students.
			Assert.Contains("(共:2条)", b.Html);
			Assert.Contains("<td>C0001</td><td>张一</td><td>测试一院</td><td>一院专业</td><td>2091</td><td>2091-03-01</td><td>5000.00</td><td>R1学费</td>", b.Html);
			b.Post(new() { ["lb"] = "rdozyxws" }, "$rdozyxws");	// 专业学位生 only
			Assert.Contains("(共:1条)", b.Html);
			// C0003's major 一院工程硕士 is the one kind left after rdozyxws.
			Assert.Contains("<td>C0003</td><td>赵三</td><td>测试一院</td><td>一院工程硕士</td>", b.Html);
			// This print uses its own report, zyxwsjfmxReport, and the report holds the 7000
			// payment.
			Assert.Contains("doPrint.aspx?reportID=zyxwsjfmxReport", b.Post(new(), "$Linkbutton1"));
			Assert.Contains("7000", b.Get("NsoftReport/doPrint.aspx?reportID=zyxwsjfmxReport"));
		}
		finally { Site.Sql("delete from xj_xsjfjlb where fylb = 'R1F' delete from dm_xffylb where dm = 'R1F'"); }
	}

	[Fact]
	public void EquivalentStudentListFiltersAndDeletes()
	{
		CoreTests.Codes();
		// Two students with xsfl 30 in different departments and without a grade, so department
		// alone separates them.
		Site.Sql("insert into xj (xh, xm, xb, yxsh, zydm, xsfl, status) values ('R1L01', N'同等甲', N'男', 'C1', 'C101', '30', '1'), ('R1L02', N'同等乙', N'女', 'C2', 'C201', '30', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/StudentListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/StudentListPage.aspx");
			Assert.Matches("<td>R1L01</td><td><a [^>]*>同等甲</a></td><td>男</td>", b.Html);
			Assert.DoesNotContain("C0001", b.Html);	// only 同等学力 (xsfl 3x)
			b.Post(new() { ["drpyx"] = "C2" }, "cmdQuery.x");
			Assert.DoesNotContain("R1L01", b.Html);
			Assert.Contains("<td>R1L02</td>", b.Html);
			// The grid's delete removes R1L02, and the list reloads with the same department
			// filter.
			b.Post(new(), "$" + RowControl(b.Html, "R1L02", "LinkButton1"));
			Assert.DoesNotContain("R1L02", b.Html);
			b.Post(new() { ["drpyx"] = "" }, "cmdQuery.x");
			// With the filter cleared, R1L01 is back while R1L02 stays gone, so the delete removed
			// the record and did not just hide it.
			Assert.Contains("<td>R1L01</td>", b.Html);
			Assert.DoesNotContain("R1L02", b.Html);
			Assert.Contains("<title>学生基本信息</title>", b.Post(new(), "$cmdAdd"));	// on to the add page
		}
		finally { Site.Sql("delete from xj where xh like 'R1L%'"); }
	}

	[Fact]
	public void ProfessionalDegreeStudentListFiltersAndDeletes()
	{
		CoreTests.Codes();
		// Both students have xsfl 20 and major C185, in departments C1 and C2.
		Site.Sql("insert into xj (xh, xm, xb, yxsh, zydm, nj, xsfl, status) values ('R1W01', N'专学甲', N'男', 'C1', 'C185', '2090', '20', '1'), ('R1W02', N'专学乙', N'女', 'C2', 'C185', '2090', '20', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/StudentList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/StudentList.aspx");
			Assert.Matches("<td>R1W01</td><td><a [^>]*>专学甲</a></td><td>男</td>", b.Html);
			Assert.Contains("<td>测试一院</td><td>一院工程硕士</td>", b.Html);
			Assert.DoesNotContain("C0001", b.Html);	// only 专业学位 (xsfl 2x)
			b.Post(new() { ["drpyx"] = "C2" }, "cmdQuery.x");
			Assert.DoesNotContain("R1W01", b.Html);
			// Deleting R1W02 reports 删除成功！ and reloads without that student.
			b.Post(new(), "$" + RowControl(b.Html, "R1W02", "LinkButton1"));
			Assert.Contains("删除成功！", b.Html);
			Assert.DoesNotContain("R1W02", b.Html);
			b.Post(new(), "$cmdAdd");	// student_info1.aspx?returnPage=StudentList.aspx, in Student/ now
			// The add page is opened with returnPage=StudentList.aspx and xsfl=20, and that
			// decides where its exit goes.
			Assert.EndsWith("/Student/student_info1.aspx?returnPage=StudentList.aspx&xsfl=20", b.Url.PathAndQuery);
			b.Post(new(), "cmdExit.x");
			// cmdExit on the add page goes back to StudentList.aspx, as its returnPage names.
			Assert.EndsWith("/StudentRecords/StudentList.aspx", b.Url.AbsolutePath);
		}
		finally { Site.Sql("delete from xj where xh like 'R1W%'"); }
	}

	[Fact]
	public void GraduateCertificatePageOpensFromTheMenu()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/byzInfoList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		// The page only has to load with its title, because it lists nothing.
		Assert.Contains("<title>毕业证信息</title>", b.Get("StudentRecords/byzInfoList.aspx"));
	}

	[Fact]
	public void FeeAllocationsOfAClassAreAddedEditedAndDeleted()
	{
		CoreTests.Codes();
		// A class of grade 2024, whose allocations are stored in xj_xsjf_fpszb by bjid.
		Site.Sql("insert into xj_zyxwbjxx (bjbh, bjmc, nj) values ('R1B1', N'R1一班', '2024')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/FundAllocationPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/FundAllocationPage.aspx");
			// Grade and class are chosen one after the other, each by its own postback, since the
			// class list depends on the grade.
			b.Post(new() { ["GradeDropDown"] = "2024" }, "$GradeDropDown");
			b.Post(new() { ["ClassDropDown"] = "R1B1" }, "$ClassDropDown");
			Assert.Contains("信息共有：(0)条", b.Html);
			// RowControl with an empty key matches the first btnAdd on the page, the add row's
			// button. A ratio that is not a number gives the input-error alert.
			Assert.Contains("alert('输入错误，请查看！')", b.Post(new() { ["txtfpdwmc"] = "R1学院", ["txtfpbl"] = "三成" }, "$" + RowControl(b.Html, "", "btnAdd")));
			// An empty ratio gives a different alert, so emptiness is checked apart from the
			// number format.
			Assert.Contains("alert('比例不可为空!')", b.Post(new() { ["txtfpdwmc"] = "R1学院", ["txtfpbl"] = "" }, "$" + RowControl(b.Html, "", "btnAdd")));
			// The ratio 30 is stored and shown as 30.00, next to the class's grade 2024.
			b.Post(new() { ["txtfpdwmc"] = "R1学院", ["txtfpbl"] = "30" }, "$" + RowControl(b.Html, "", "btnAdd"));
			Assert.Contains("<td>R1学院</td><td>30.00</td><td>2024</td>", b.Html);
			b.Post(new(), "$" + RowControl(b.Html, "R1学院", "btnEdit"));
			// In edit mode the ratio box is named txtfpbl1, and 40 replaces 30.
			b.Post(new() { ["txtfpbl1"] = "40" }, "$" + RowControl(b.Html, "", "btnUpdate"));
			Assert.Contains("<td>R1学院</td><td>40.00</td><td>2024</td>", b.Html);
			// Deleting the only allocation brings the count back to 0.
			b.Post(new(), "$" + RowControl(b.Html, "R1学院", "LinkButton1"));
			Assert.Contains("信息共有：(0)条", b.Html);
		}
		finally { Site.Sql("delete from xj_xsjf_fpszb where bjid = 'R1B1' delete from xj_zyxwbjxx where bjbh = 'R1B1'"); }
	}

	[Fact]
	public void FeeAllocationSearchSharesAClassesFeesOfTheYear()
	{
		// Two students of class R1B3, with allocations of 30 and 70 to two parties. There are
		// payments of 5000 and 3000 in 2093, and 1000 in 2092.
		Site.Sql(@"insert into xj (xh, xm, nj, bjbh) values ('R1J01', N'分一', '2024', 'R1B3'), ('R1J02', N'分二', '2024', 'R1B3')
			insert into xj_zyxwbjxx (bjbh, bjmc, nj) values ('R1B3', N'R1三班', '2024')
			insert into xj_xsjf_fpszb (fpdwmc, fpbl, fpnd, bjid) values (N'R1学院', 30, '2024', 'R1B3'), (N'R1学校', 70, '2024', 'R1B3')
			insert into xj_xsjfjlb (xh, jfrq, jfje, nd) values ('R1J01', '2093-03-01', 5000, '2093'), ('R1J02', '2093-05-01', 3000, '2093'), ('R1J02', '2092-05-01', 1000, '2092')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/jffpqkSearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/jffpqkSearch.aspx");
			b.Post(new() { ["YearDropDown"] = "2093" }, "cmdQuery.x");
			// For 2093 the class paid 5000 + 3000 = 8000, and 70% of 8000 is 5600.
			Assert.Contains("<td>R1学校</td><td>2024</td><td>R1三班</td><td>70.00</td><td>8000.00</td><td>5600.00</td>", b.Html);
			// The 30% party gets 2400 of the same 8000.
			Assert.Contains("<td>R1学院</td><td>2024</td><td>R1三班</td><td>30.00</td><td>8000.00</td><td>2400.00</td>", b.Html);
			b.Post(new() { ["YearDropDown"] = "2092" }, "cmdQuery.x");
			// For 2092 only the 1000 payment counts, and 30% of it is 300.00.
			Assert.Contains("<td>R1学院</td><td>2024</td><td>R1三班</td><td>30.00</td><td>1000.00</td><td>300.00</td>", b.Html);
		}
		finally { Site.Sql("delete from xj_xsjfjlb where xh like 'R1J%' delete from xj_xsjf_fpszb where bjid = 'R1B3' delete from xj_zyxwbjxx where bjbh = 'R1B3' delete from xj where xh like 'R1J%'"); }
	}

	[Fact]
	public void StatusChangesAreFoundByKindAndDateAndPrinted()
	{
		CoreTests.Codes();
		// All three students have changes of kind R1Y, but R1Y03's xjydbj is null.
		Site.Sql(@"insert into dm_xjyd (ydlbm, ydlb) values ('R1Y', N'R1休学')
			insert into xj (xh, xm, yxsh, zydm, dsbh, xjydbj) values ('R1Y01', N'异一', 'C1', 'C101', 'CD1', '1'), ('R1Y02', N'异二', 'C1', 'C101', null, '1'), ('R1Y03', N'未标', 'C1', 'C101', null, null)
			insert into xj_xjyd (xh, ydm, ydyy, ydwh, ydrq) values ('R1Y01', 'R1Y', N'因病', N'R1文1', '2093-03-01'), ('R1Y02', 'R1Y', N'出国', N'R1文2', '2093-09-01'), ('R1Y03', 'R1Y', N'不列', N'R1文3', '2093-03-01')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/StatusChangeReport.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/StatusChangeReport.aspx");
			b.Post(new() { ["TransferTypeList"] = "R1Y" }, "cmdQuery.x");
			Assert.Contains("(共:2人)", b.Html);	// R1Y03 is not marked as changed in xj
			// The row starts with the change (kind, reason, document, date) and then the student,
			// department, major and supervisor. The date shows as 2093/03/01.
			Assert.Contains("<td>R1休学</td><td>因病</td><td>R1文1</td><td>2093/03/01</td><td>&nbsp;</td><td>R1Y01</td><td>异一</td><td>测试一院</td><td>一院专业</td><td>CD1</td><td>王导师</td>", b.Html);
			// A range from 2093-08-01 to 2093-12-31 keeps only R1Y02's change of 2093-09-01.
			b.Post(new() { ["txtRqb"] = "2093-08-01", ["txtRqe"] = "2093-12-31" }, "cmdQuery.x");
			Assert.Contains("(共:1人)", b.Html);
			Assert.Contains("<td>R1Y02</td><td>异二</td>", b.Html);
			Assert.Contains("doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$Linkbutton1"));
			var print = b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport");
			// The report header shows the range joined with a dash, and the kind's name.
			Assert.Contains("<td>异动日期:2093-08-01-2093-12-31</td><td align=center></td><td align=right>异动类别:R1休学</td>", print);
			Assert.Contains("<td>R1Y02</td>", print);
			// The printed report follows the last query, so R1Y01 is not in it.
			Assert.DoesNotContain("R1Y01", print);
			b.Get("StudentRecords/StatusChangeReport.aspx");
			// The CSV goes to a generated folder under the upload temp path and is handed out
			// through exportfile.aspx.
			Assert.Matches("/exportfile.aspx\\?url=/Gmis/zs/uploadfiles/temp/\\w+/学生学籍异动信息.csv", b.Post(new() { ["TransferTypeList"] = "R1Y" }, "$lnkToExcel"));
		}
		finally { Site.Sql("delete from xj_xjyd where xh like 'R1Y%' delete from xj where xh like 'R1Y%' delete from dm_xjyd where ydlbm = 'R1Y'"); }
	}

	[Fact]
	public void PunishmentsAreFoundByKindAndDateAndPrinted()
	{
		CoreTests.Codes();
		// Two punishments of kind R1W, for C0001 on 2093-03-01 and for C0002 on 2093-06-01.
		Site.Sql(@"insert into dm_cf (cfm, cf) values ('R1W', N'R1警告')
			insert into xj_cfxx (xh, cfm, cfyy, cfwh, cfrq) values ('C0001', 'R1W', N'R1旷课', N'W1', '2093-03-01'), ('C0002', 'R1W', N'R1作弊', N'W2', '2093-06-01')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/StudentDisciplineStatistics.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/StudentDisciplineStatistics.aspx");
			b.Post(new() { ["droTJ"] = "R1W" }, "cmdQuery.x");
			Assert.Contains("(共:2人)", b.Html);
			// The grid shows the punishment first, then three empty cells, then student,
			// department, major and supervisor, with links for name and supervisor.
			Assert.Contains("<td>R1警告</td><td>R1旷课</td><td>W1</td><td>2093-03-01</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>C0001</td><td><a href=student_info1.aspx?studentid=C0001&Action=view target=_blank>张一</a></td><td>测试一院</td><td>一院专业</td><td>CD1</td><td><a href=../xkjsb/ssdsjbxx/ssdsjbxx.aspx?id=CD1&Action=view target=_blank>王导师</a></td>", b.Html);
			// A start date of 2093-05-01 drops the March punishment, and the kind R1W is still
			// chosen from before.
			b.Post(new() { ["txtRqb"] = "2093-05-01" }, "cmdQuery.x");
			Assert.Contains("(共:1人)", b.Html);
			Assert.Contains("<td>C0002</td>", b.Html);
			Assert.Contains("doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$Linkbutton1"));
			var print = b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport");
			// With no end date the header reads 2093-05-01- and has nothing after the dash.
			Assert.Contains("<td>违纪日期:2093-05-01-</td><td align=center></td><td align=right>违纪类别:R1警告</td>", print);
			// The report shows the date as 2093/06/01, writes empty cells, and has no link around
			// the name.
			Assert.Contains("<td>R1警告</td><td>R1作弊</td><td>W2</td><td>2093/06/01</td><td></td><td></td><td></td><td>C0002</td><td>李二</td>", print);
		}
		finally { Site.Sql("delete from xj_cfxx where cfm = 'R1W' delete from dm_cf where cfm = 'R1W'"); }
	}

	[Fact]
	public void StatusChangeSummaryCountsPerKindAndGroupAndPrints()
	{
		// A department R1S with two students of grades 2091 and 2092. There are three changes with
		// named kinds and one with kind R1Q, which dm_xjyd does not hold.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('R1S', N'R1异动院')
			insert into dm_xjyd (ydlbm, ydlb) values ('R1S', N'R1休学'), ('R1T', N'R1退学')
			insert into xj (xh, xm, yxsh, nj, xjydbj) values ('R1S01', N'异一', 'R1S', '2091', '1'), ('R1S02', N'异二', 'R1S', '2092', '1')
			insert into xj_xjyd (xh, ydm, ydrq) values ('R1S01', 'R1S', '2093-03-01'), ('R1S02', 'R1S', '2093-06-01'), ('R1S02', 'R1T', '2093-07-01'), ('R1S02', 'R1Q', '2093-07-01')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/StatusChangeSummary.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/StatusChangeSummary.aspx");
			b.Post(new() { ["SearchYxZy1$drpyx"] = "R1S" }, "$SearchYxZy1$drpyx");
			b.Post(new(), "cmdQuery.x");	// R1Q has no name: 其他
			var alt = StudentRecords2Tests.Alt(b.Html);
			// The counts by kind across the department: 休学 2 (R1S01 in March and R1S02 in June),
			// 退学 1 and 其他 1.
			foreach (var p in new[] { "; R1休学: 2", "; R1退学: 1", "; 其他: 1" }) Assert.Contains(p, alt);
			b.Post(new() { ["drpGroup"] = "xj.nj", ["txtRqb"] = "2093-05-01" }, "cmdQuery.x");
			// Grouped by grade and from 2093-05-01, grade 2092 gets R1S02's three changes (June,
			// July and July), one per column.
			Assert.Matches("<td>2092</td>(<td>1</td>){3}", b.Html);
			// R1S01's only change is from March, before the start date, so grade 2091 gets no row.
			Assert.DoesNotContain("<td>2091</td>", b.Html);
			Assert.Contains("/NsoftReport/doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$LinkButton1"));
			var print = b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport");
			// The print header names the department chosen on the page.
			Assert.Contains("<h3 align=center>学生异动情况统计</h3><table width=100%><tr><td>院系:R1异动院</td>", print);
			Assert.Contains("起始时间2093-05-01", print);
			Assert.Matches("<td>2092</td>(<td>1</td>){3}</tr>", print);
		}
		finally { Site.Sql("delete from xj_xjyd where xh like 'R1S%' delete from xj where xh like 'R1S%' delete from dm_xjyd where ydlbm in ('R1S', 'R1T') delete from py_xs where xsbh = 'R1S'"); }
	}

	[Fact]
	public void PunishmentTotalsSumTheStudentsPointsAndExport()
	{
		CoreTests.Codes();
		// Three punishment rows whose bz holds 3, -1 and 5. The totals add these per student.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, xsfl, nj, status) values ('R1U01', N'合一', 'C1', 'C101', '11', '2094', '1'), ('R1U02', N'合二', 'C2', 'C201', '11', '2094', '1')
			insert into xj_cfxx (xh, cfm, bz) values ('R1U01', 'R1U', '3'), ('R1U01', 'R1U', '-1'), ('R1U02', 'R1U', '5')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/PunishmentStatistics.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/PunishmentStatistics.aspx");
			// R1U01's points add to 3 + (-1) = 2.
			Assert.Contains("<td>R1U01</td><td>合一</td><td>测试一院</td><td>一院专业</td><td>2</td>", b.Html);
			// Grade 2094 with department C2 leaves R1U02, with its single 5.
			b.Post(new() { ["drpnj"] = "2094", ["SearchYxZy1$drpyx"] = "C2" }, "Image2.x");
			Assert.Contains("(共:1人)", b.Html);
			Assert.Contains("<td>R1U02</td><td>合二</td><td>测试二院</td><td>二院专业</td><td>5</td>", b.Html);
			// Clearing the department and giving the number R1U01 leaves one student again, R1U01.
			b.Post(new() { ["SearchYxZy1$drpyx"] = "", ["StudentIdBox"] = "R1U01" }, "Image2.x");
			Assert.Contains("(共:1人)", b.Html);
			// The export writes jchj.dbf into a generated folder under /out.
			Assert.Matches("/out/\\w+/jchj.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		}
		finally { Site.Sql("delete from xj_cfxx where cfm = 'R1U' delete from xj where xh like 'R1U%'"); }
	}

	[Fact]
	public void ProfessionalRegistrationsAreApprovedAndRevokedOneByOne()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, xsfl, nj, status, qfbj) values ('R1R01', N'注一', 'C1', 'C185', '21', '2095', '1', null), ('R1R02', N'注二', 'C1', 'C185', '21', '2095', '1', '1'), ('R1R03', N'学历', 'C1', 'C101', '11', '2095', '1', null)
			insert into xj_xszcxx (xh, termcode, zcxq, zclx, shzt) select xh, (select max(termCode) from py_tabterm), N'R1秋', '1', '0' from xj where xh like 'R1R%'");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/MajorRegAudit.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/MajorRegAudit.aspx");
			b.Post(new() { ["GradeTextBox"] = "2095" }, "cmdQuery.x");
			Assert.Contains("(共:2人)", b.Html);	// R1R03 is no professional student
			// zclx '1' shows as 正常注册.
			Assert.Contains(">注一</a></td><td>测试一院</td><td>一院工程硕士</td><td>R1秋</td><td>正常注册</td>", b.Html);
			Assert.Matches("style=\"color:Red;\">\\s*<td>R1R02</td>", b.Html);	// in arrears
			// The number opens the registration detail in a new window, in view mode.
			Assert.Contains("window.open('/StudentRecords/student_zcinfo.aspx?xh=R1R01&Action=view'", b.Html);
			// The remark is typed into the row, and LinkButton1 approves that row alone. The
			// pending list then drops to one.
			b.Post(new() { [RowControl(b.Html, "R1R01", "txtbz")] = "同意" }, "$" + RowControl(b.Html, "R1R01", "LinkButton1"));
			Assert.Contains("(共:1人)", b.Html);
			// The approved view shows R1R01 with the remark entered at approval.
			b.Post(new() { ["sh"] = "rdosh1" }, "$rdosh1");
			Assert.Contains("(共:1人)", b.Html);
			Assert.Contains("value=\"同意\"", b.Html);
			// LinkButton2 revokes the approval and stores the new remark, so the approved list is
			// empty.
			b.Post(new() { [RowControl(b.Html, "R1R01", "txtbz")] = "R1撤" }, "$" + RowControl(b.Html, "R1R01", "LinkButton2"));
			Assert.Contains("(共:0人)", b.Html);
			b.Post(new() { ["sh"] = "rdosh" }, "$rdosh");
			Assert.Contains("(共:2人)", b.Html);
			// Back in the pending list both students show, and the remark of the revoke is kept.
			Assert.Contains("value=\"R1撤\"", b.Html);
		}
		finally { Site.Sql("delete from xj_xszcxx where xh like 'R1R%' delete from xj where xh like 'R1R%'"); }
	}

	[Fact]
	public void RegistrationsAreApprovedAndRevokedForTheCheckedStudents()
	{
		CoreTests.Codes();
		// R1E01 and R1E02 registered in the latest term with zclx '2'. R1E03 has no registration
		// at all.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, xsfl, nj, status) values ('R1E01', N'审一', 'C2', 'C201', '11', '2096', '1'), ('R1E02', N'审二', 'C2', 'C201', '11', '2096', '1'), ('R1E03', N'未注', 'C2', 'C201', '11', '2096', '1')
			insert into xj_xszcxx (xh, termcode, zcxq, zclx, shzt) select xh, (select max(termCode) from py_tabterm), N'R1春', '2', '0' from xj where xh in ('R1E01', 'R1E02')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/StudentRegAuditList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/StudentRegAuditList.aspx");
			b.Post(new() { ["GradeTextBox"] = "2096" }, "cmdQuery.x");
			Assert.Contains("(共:2人)", b.Html);
			Assert.Contains("<td>R1E01</td><td><a href=# onclick=javascript:window.open('/StudentRecords/student_zcinfo.aspx?xh=R1E01&Action=view'", b.Html);
			// zclx '2' shows as 注册请假.
			Assert.Contains(">审一</a></td><td>测试二院</td><td>二院专业</td><td>R1春</td><td>注册请假</td>", b.Html);
			// Approving with no box ticked gives the alert.
			Assert.Contains("alert('请选择要审核的对象!')", b.Post(new(), "$Linkbutton3"));
			// Only the ticked row is approved, and its remark R1准 is saved with it.
			b.Post(new() { [RowControl(b.Html, "R1E01", "txtbz")] = "R1准", [RowControl(b.Html, "R1E01", "chkSel")] = "on" }, "$Linkbutton3");
			b.Post(new() { ["sh"] = "rdosh1" }, "$rdosh1");
			Assert.Contains("(共:1人)", b.Html);
			Assert.Contains("value=\"R1准\"", b.Html);
			// Revoking the ticked row empties the approved view.
			b.Post(new() { [RowControl(b.Html, "R1E01", "chkSel")] = "on" }, "$Linkbutton4");
			Assert.Contains("(共:0人)", b.Html);
			b.Post(new() { ["sh"] = "rdosh" }, "$rdosh");
			Assert.Contains("(共:2人)", b.Html);
			b.Post(new() { ["sh"] = "rdosh2" }, "$rdosh2");	// not registered in the term
			Assert.Contains("(共:1人)", b.Html);
			Assert.Matches(">未注</a></td><td>测试二院</td><td>二院专业</td>\\s*</tr>", b.Html);	// no registration columns, nothing to check
			// An empty grade stops the query with an alert.
			Assert.Contains("alert('年级不能为空!')", b.Post(new() { ["GradeTextBox"] = "" }, "cmdQuery.x"));
		}
		finally { Site.Sql("delete from xj_xszcxx where xh like 'R1E%' delete from xj where xh like 'R1E%'"); }
	}

	[Fact]
	public void VisitingStudentsGradesAreMovedToTheirOtherRecord()
	{
		CoreTests.Codes();
		// The visiting student R1N01 and the record R1N02 share sfzh R1NSF. R1N01 has scores for
		// R1K1 and R1K2 and a plan row for R1K1, and R1N02 already holds R1K2.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, sfzh) values ('R1N01', N'进修丙', 'C1', 'C101', '2097', '22', '11', '1', 'R1NSF'), ('R1N02', N'在校丙', 'C2', 'C201', '2093', 'C', '11', '1', 'R1NSF')
			insert into py_cj (xh, kcbh, cj) values ('R1N01', 'R1K1', 88), ('R1N01', 'R1K2', 70), ('R1N02', 'R1K2', 90)
			insert into py_pyjh (xh, kcbh) values ('R1N01', 'R1K1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/VisitingStudentPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/VisitingStudentPage.aspx");
			b.Post(new() { ["dronj"] = "2097" }, "cmdQuery.x");
			Assert.Contains("(共:1人)", b.Html);
			Assert.Contains("<td>R1N01</td><td>进修丙</td><td>测试一院</td><td>一院专业</td><td>R1NSF</td><td>&nbsp;</td><td>2097</td><td>R1N02</td><td>在校丙</td><td>测试二院</td><td>二院专业</td><td>R1NSF</td><td>测试硕士</td><td>2093</td>", b.Html);
			// MajorDropDown is posted as "1" with the row's transfer button, which gives the
			// success alert.
			Assert.Contains("alert('进修生信息转入成功！')", b.Post(new() { ["MajorDropDown"] = "1" }, "$" + RowControl(b.Html, "R1N01", "btnZr")));
			// R1K1's score moved, R1K2 stays (the other record has it), the plan stays (成绩 only)
			Site.Sql(@"if not exists (select * from py_cj where xh = 'R1N02' and kcbh = 'R1K1' and cj = 88) or not exists (select * from py_cj where xh = 'R1N01' and kcbh = 'R1K2')
				or not exists (select * from py_pyjh where xh = 'R1N01') raiserror('not moved as chosen', 16, 1)");
			b.Post(new(), "cmdQuery.x");
			Assert.Contains("(共:0人)", b.Html);	// transferred: no longer listed
		}
		finally { Site.Sql("delete from py_cj where xh like 'R1N%' delete from py_pyjh where xh like 'R1N%' delete from xj_jxs_zy where jxsxh like 'R1N%' delete from xj where xh like 'R1N%'"); }
	}

	[Fact]
	public void ProfessionalStudentsGetTheChosenSupervisor()
	{
		CoreTests.Codes();
		// Two professional students (xsfl 21, category E) and one with xsfl 11, all in department
		// C1.
		Site.Sql(@"insert into xk_dsxx (dsbh, dsxm, yxsh) values ('R1AD', N'安排导师', 'C1')
			insert into xj (xh, xm, xb, yxsh, zydm, nj, xslb, xsfl, status) values ('R1A01', N'安甲', N'男', 'C1', 'C185', '2030', 'E', '21', '1'), ('R1A02', N'安乙', N'女', 'C1', 'C185', '2030', 'E', '21', '1'), ('R1A03', N'学历丙', N'女', 'C1', 'C101', '2030', 'C', '11', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/apzyxwsds.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/apzyxwsds.aspx");
			b.Post(new() { ["SearchYxZy1$drpyx"] = "C1" }, "cmdQuery.x");
			Assert.Contains("<td>R1A01</td><td><a href=# onclick=javascript:window.open('/Student/student_info1.aspx?studentid=R1A01&Action=view','','toolbar=yes,scrollbar=yes;status=yes,resizable=yes') >安甲</a></td><td>男</td>", b.Html);
			Assert.DoesNotContain("R1A03", b.Html);	// no professional student
			// As on changeds.aspx, a missing supervisor is checked before a missing student.
			Assert.Contains("alert('请选择导师!')", b.Post(new(), "ImageButton1.x"));
			Assert.Contains("alert('请选择要更改导师的学生信息!')", b.Post(new() { ["txtdsbh"] = "R1AD" }, "ImageButton1.x"));
			// Only R1A01 is ticked, so only that student gets R1AD.
			b.Post(new() { ["txtdsbh"] = "R1AD", [RowControl(b.Html, "R1A01", "chkSel")] = "on" }, "ImageButton1.x");
			// The supervisor's name links to the tutor detail page, with the number as id.
			Assert.Contains("<td>测试一院</td><td>一院工程硕士</td><td>R1AD</td><td><a href=# onclick=javascript:window.open('/DisciplineBuild/TutorInfo/ssdsjbxx.aspx?id=R1AD&Action=view','','toolbar=yes,scrollbar=yes;status=yes,resizable=yes') >安排导师</a></td>", b.Html);
			Assert.Single(Regex.Matches(b.Html, ">安排导师</a>"));	// R1A02 keeps none
		}
		finally { Site.Sql("delete from xj where xh like 'R1A%' delete from xk_dsxx where dsbh = 'R1AD'"); }
	}

	[Fact]
	public void AcademicStudentsGetTheChosenSupervisor()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xk_dsxx (dsbh, dsxm, yxsh) values ('R1AX', N'学历导师', 'C2')
			insert into xj (xh, xm, xb, yxsh, zydm, nj, xslb, xsfl, status) values ('R1A11', N'安丁', N'男', 'C2', 'C201', '2030', 'C', '11', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/apzyxwsds_xls.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/apzyxwsds_xls.aspx");
			b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "cmdQuery.x");
			// The same assignment flow for a student of xsfl 11, on the page that lists that kind.
			b.Post(new() { ["txtdsbh"] = "R1AX", [RowControl(b.Html, "R1A11", "chkSel")] = "on" }, "ImageButton1.x");
			Assert.Matches("<td>R1A11</td>.*<td>测试二院</td><td>二院专业</td><td>R1AX</td><td><a [^>]*>学历导师</a></td>", b.Html);
		}
		finally { Site.Sql("delete from xj where xh like 'R1A%' delete from xk_dsxx where dsbh = 'R1AX'"); }
	}

	[Fact]
	public void ArrearsImportMarksTheListedStudentsOnly()
	{
		CoreTests.Codes();
		// R1X01 starts without arrears (qfbj '0') and R1X02 with arrears ('1'). The imported file
		// lists R1X01 only.
		Site.Sql("insert into xj (xh, xm, xb, yxsh, zydm, xsfl, status, qfbj) values ('R1X01', N'欠一', N'男', 'C1', 'C101', '11', '1', '0'), ('R1X02', N'欠二', N'女', 'C2', 'C201', '11', '1', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/StudentArrearsImportPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/StudentArrearsImportPage.aspx");
			// The u8 suffix gives the UTF-8 bytes of the literal, and ToArray copies them into the
			// byte[] that Upload sends.
			var xml = "<NewDataSet><Table><xh>R1X01</xh></Table></NewDataSet>"u8.ToArray();
			// A .txt name is refused by its extension before the content is read.
			Assert.Contains("alert('请选择正确的ACCESS/EXCEL/DBF/XML文件!')", ScholarshipEnglishTests.Upload(b, "btnInsert", "qf.txt", xml));
			Assert.Contains("alert('导入失败：", ScholarshipEnglishTests.Upload(b, "btnInsert", "qf.xml", "<NewDataSet><Table><学号>R1X01</学号></Table></NewDataSet>"u8.ToArray()));	// 没有 xh 列: 提示, 不是错误页
			// After the import the list shows R1X01, marked as in arrears.
			Assert.Contains("alert('导入成功')", ScholarshipEnglishTests.Upload(b, "btnInsert", "qf.xml", xml));
			Assert.Contains("R1X01", b.Html);
			Assert.Contains("欠一", b.Html);
			Assert.DoesNotContain("R1X02", b.Html);	// no longer in arrears
			// The marks are set from the file: R1X01, which it lists, becomes '1', and R1X02,
			// which it does not, becomes '0'.
			Site.Sql("if not exists (select * from xj where xh = 'R1X01' and qfbj = '1') or not exists (select * from xj where xh = 'R1X02' and qfbj = '0') raiserror('not marked', 16, 1)");
		}
		finally { Site.Sql("delete from xj where xh like 'R1X%'"); }
	}

	[Fact]
	public void FeeImportAddsTheFilesPaymentsToTheGradeAndClearsThem()
	{
		Site.Sql("insert into xj (xh, xm, nj, status) values ('R1FI1', N'交一', '2098', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/StudentFeeImportPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/StudentFeeImportPage.aspx");
			// Clearing grade 2098 first removes any payments a previous run left, so D98 can only
			// come from this import.
			b.Post(new() { ["gradeList"] = "2098" }, "btnClear.x");
			var xml = "<NewDataSet><Table><xh>R1FI1</xh><djh>D98</djh><fylb>R1FL</fylb><fkfs>1</fkfs><jfrq>2098-03-01 00:00:00</jfrq><jfje>4500</jfje><bz>R1备</bz><sfjbx>0</sfjbx></Table></NewDataSet>"u8.ToArray();
			// An empty upload counts as no file chosen.
			Assert.Contains("alert('请选择上传的数据文件!')", ScholarshipEnglishTests.Upload(b, "btnInsert", "jf.xml", new byte[0]));
			Assert.Contains("alert('导入失败：", ScholarshipEnglishTests.Upload(b, "btnInsert", "jf.xml", System.Text.Encoding.UTF8.GetBytes(System.Text.Encoding.UTF8.GetString(xml).Replace(">4500<", ">四千五<"))));	// 插不进的行
			Assert.Contains("alert('导入成功')", ScholarshipEnglishTests.Upload(b, "btnInsert", "jf.xml", xml));
			Assert.Contains("D98", b.Html);
			Assert.Contains("4500.00", b.Html);
			// Every column of the file row is stored, and nd is 2098.
			Site.Sql("if not exists (select * from xj_xsjfjlb where xh = 'R1FI1' and djh = 'D98' and fylb = 'R1FL' and jfrq = '2098-03-01' and jfje = 4500 and nd = '2098' and bz = N'R1备' and sfjbx = '0') raiserror('not imported', 16, 1)");
			b.Post(new(), "btnClear.x");	// the grade's payments go
			Assert.DoesNotContain("D98", b.Html);
		}
		finally { Site.Sql("delete from xj_xsjfjlb where xh = 'R1FI1' delete from xj where xh = 'R1FI1'"); }
	}

	[Fact]
	public void RegisteredStudentsExportListsOnlyAuditedRegistrations()
	{
		CoreTests.Codes();
		Site.Sql("insert into xj (xh, xm, xb, yxsh, xsfl, status) values ('R1E01', N'注册甲', N'男', 'C2', '11', '1'), ('R1E02', N'注册乙', N'女', 'C2', '11', '1') insert into xj_xszcxx (xh, shzt) values ('R1E01', '1'), ('R1E02', '0')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/StudentExportXlsPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/StudentExportXlsPage.aspx");
			// CoreTests.Box gives the form name of the field box labelled 姓名, which is ticked so
			// that the name column is exported.
			b.Post(new() { ["SearchYx1$drpyx"] = "C2", [CoreTests.Box(b.Html, "姓名")] = "on" }, "cmdQuery.x");	// the first six shipped fields are ticked, 姓名 is not among them
			// Names are shown in styled cells, so the match starts at the end of the style
			// attribute.
			Assert.Contains(";\">注册甲</td>", b.Html);
			Assert.DoesNotContain("注册乙", b.Html);	// registration not audited
			Assert.DoesNotContain("李二", b.Html);	// not registered
			// The export writes xls.dbf into a generated folder under /out.
			Assert.Matches("window.open\\('/out/\\w+/xls.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		}
		finally { Site.Sql("delete from xj where xh like 'R1E%' delete from xj_xszcxx where xh like 'R1E%'"); }
	}

	[Fact]
	public void ProfessionalDegreeExportListsEnrolledOrLeftStudents()
	{
		CoreTests.Codes();
		// A professional student of C1 with status 2, which the default choice of RadioButtonList1
		// leaves out.
		Site.Sql("insert into xj (xh, xm, yxsh, xsfl, status) values ('R1Z01', N'出档丙', 'C1', '21', '2')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/ZyxwsStudentListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/ZyxwsStudentListPage.aspx");
			b.Post(new() { ["SearchYx1$drpyx"] = "C1", [CoreTests.Box(b.Html, "姓名")] = "on" }, "cmdQuery.x");
			Assert.Contains(";\">赵三</td>", b.Html);
			Assert.DoesNotContain("张一", b.Html);	// xsfl 1x
			Assert.DoesNotContain("出档丙", b.Html);
			// RadioButtonList1 = 2 switches the list to students with status 2, so 出档丙 replaces
			// 赵三.
			b.Post(new() { ["RadioButtonList1"] = "2" }, "cmdQuery.x");
			Assert.Contains(";\">出档丙</td>", b.Html);
			Assert.DoesNotContain("赵三", b.Html);
			// The export writes zyxws.dbf into a generated folder under /out.
			Assert.Matches("window.open\\('/out/\\w+/zyxws.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		}
		finally { Site.Sql("delete from xj where xh like 'R1Z%'"); }
	}

	[Fact]
	public void ExamSubjectImportAddsTheFilesRowsToTheYearAndClearsThem()
	{
		// Makes sure that year 2096 exists, and adds it only when missing so that repeated runs do
		// not duplicate it.
		Site.Sql("if not exists (select * from zs_bszsbmsz1 where zsnd = '2096') insert into zs_bszsbmsz1 (zsnd) values ('2096')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/kskmsc.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/kskmsc.aspx");
		// Clearing year 2096 first removes rows a previous run imported.
		b.Post(new() { ["drpnj"] = "2096" }, "btnClear.x");
		var xml = System.Text.Encoding.UTF8.GetBytes("<NewDataSet><Table><yxsdm>C1</yxsdm><zydm>C101</zydm><yjfxdm>01</yjfxdm><yjfxmc>方向一</yjfxmc><dsbh>CD1</dsbh><dssx>1</dssx><kskmdm>2001</kskmdm><kskmmc>科目甲</kskmmc></Table></NewDataSet>");
		Assert.Contains("alert('请选择正确的ACCESS/EXCEL/DBF/XML文件!')", ScholarshipEnglishTests.Upload(b, "btnInsert", "km.txt", xml));
		// Removing the kskmmc element leaves the file without that column, and the import fails
		// with an alert instead of an error page.
		Assert.Contains("alert('导入失败：", ScholarshipEnglishTests.Upload(b, "btnInsert", "km.xml", System.Text.Encoding.UTF8.GetBytes(System.Text.Encoding.UTF8.GetString(xml).Replace("<kskmmc>科目甲</kskmmc>", ""))));	// 缺科目名称列
		Assert.Contains("alert('导入成功')", ScholarshipEnglishTests.Upload(b, "btnInsert", "km.xml", xml));
		Assert.Contains("科目甲", b.Html);
		// The row is stored under year 2096 with department C1 and subject 2001. Its dsxm is null
		// even though the file gives dsbh CD1.
		Site.Sql("if not exists (select * from bszs_km where nd = '2096' and yxsh = 'C1' and kskmdm = '2001' and dsxm is null) raiserror('not imported', 16, 1)");
		// Clearing the year again removes the imported subject from the list.
		b.Post(new() { ["drpnj"] = "2096" }, "btnClear.x");
		Assert.DoesNotContain("科目甲", b.Html);
	}

	[Fact]
	public void ProfessionalDegreeSummaryCountsEnrolledStudentsAndDrawsTheChart()
	{
		// Department R1S with two professional students (xsfl 20, status 1), one with xsfl 11 and
		// one with status 2.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('R1S', N'综合统计院') insert into xj (xh, xm, xb, yxsh, xsfl, status) values ('R1S01', N'统甲', N'男', 'R1S', '20', '1'), ('R1S02', N'统乙', N'女', 'R1S', '20', '1'), ('R1S03', N'统丙', N'女', 'R1S', '11', '1'), ('R1S04', N'统丁', N'女', 'R1S', '20', '2')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Pelvaro/StudentRecords/StudentSummaryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("Pelvaro/StudentRecords/StudentSummaryPage.aspx");
			b.Post(new() { ["SearchYxZy1$drpyx"] = "R1S" }, "$SearchYxZy1$drpyx");
			b.Post(new() { ["drpSum"] = "xb", ["drpGroup"] = "py_xs.xsmc" }, "cmdQuery.x");	// 统丙 is no professional degree student, 统丁 left
			// Summed by sex and grouped by department, 综合统计院 counts one man and one woman.
			Assert.Contains("<td>综合统计院</td><td>1</td><td>1</td>", b.Html);
			// The chart's text, read by StudentRecords2Tests.Alt, holds the same count of 1 for
			// women.
			Assert.Contains("; 女: 1", StudentRecords2Tests.Alt(b.Html));
		}
		finally { Site.Sql("delete from xj where xh like 'R1S%' delete from py_xs where xsbh = 'R1S'"); }
	}

	[Fact]
	public void AddsListsEditsAndDeletesAProfessionalStudentsPayment()
	{
		// Sets up a department, a degree major, the link between them with xslb '1', and one
		// student of that major.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('R1F', N'交费院') insert into xk_sbxwzy (xwzydm, xwzymc) values ('R1FZ', N'交费专业')
			insert into py_xs_zy (xslb, xsbh, zydm) values ('1', 'R1F', 'R1FZ')
			insert into xj (xh, xm, yxsh, zydm, xsfl, status) values ('R1F01', N'交费甲', 'R1F', 'R1FZ', '20', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/FeePaymentPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/FeePaymentPage.aspx");
			// cmdAdd with no number in the box gives the alert instead of opening the form.
			Assert.Contains("alert('学号必须输入!')", b.Post(new(), "$cmdAdd"));
			b.Post(new() { ["SearchYxZy1$drpyx"] = "R1F" }, "$SearchYxZy1$drpyx");
			b.Post(new() { ["drpzy"] = "R1FZ", ["txtxh"] = "R1F01" }, "cmdQuery.x");
			// A student without payments is listed with empty date and amount cells.
			Assert.Contains("<td>R1F01</td><td>交费甲</td><td>&nbsp;</td><td>&nbsp;</td>", b.Html);	// no payment yet
			b.Post(new(), "$cmdAdd");	// 添加: the payment form of the student
			// Adding opens the payment form for the queried number, with the name already filled
			// in.
			Assert.EndsWith("FeePaymentEdit.aspx?xh=R1F01", b.Url.PathAndQuery);
			Assert.Contains("value=\"交费甲\"", b.Html);
			// Saving returns to the list page with the number still in its box.
			b.Post(new() { ["txtjfrq"] = "2037-05-01", ["txtjfje"] = "3000", ["txtbz"] = "首期" }, "$cmdAdd");
			Assert.EndsWith("FeePaymentPage.aspx", b.Url.AbsolutePath);
			Assert.Contains("value=\"R1F01\"", b.Html);	// the number queried is kept
			b.Post(new() { ["SearchYxZy1$drpyx"] = "R1F" }, "$SearchYxZy1$drpyx");
			b.Post(new() { ["drpzy"] = "R1FZ" }, "cmdQuery.x");
			Assert.Contains("<td>R1F01</td><td>交费甲</td><td>2037-05-01</td><td>3000.00</td>", b.Html);
			b.Get("StudentRecords/xsjfdj.aspx");	// the payments list of studentrecords-2 shows it, marked 减免
			b.Post(new() { ["txtxh"] = "R1F01" }, "cmdQuery.x");
			// The same payment shows in xsjfdj.aspx with 是, its date and its remark.
			Assert.Contains("<td>是</td><td>2037-05-01</td><td>首期</td>", b.Html);
			b.Get("StudentRecords/FeePaymentPage.aspx");
			b.Post(new() { ["SearchYxZy1$drpyx"] = "R1F" }, "$SearchYxZy1$drpyx");
			b.Post(new() { ["drpzy"] = "R1FZ", ["txtxh"] = "R1F01" }, "cmdQuery.x");
			// LinkButton2 opens the form by the payment's id, loaded with the amount 3000.00.
			b.Post(new(), "$" + RowControl(b.Html, "R1F01", "LinkButton2"));	// 修改
			Assert.Contains("FeePaymentEdit.aspx?id=", b.Url.PathAndQuery);
			Assert.Contains("value=\"3000.00\"", b.Html);
			// New amount and date are saved over the same payment, so there is still one row, now
			// 3500.00.
			b.Post(new() { ["txtjfje"] = "3500", ["txtjfrq"] = "2037-05-02" }, "$cmdAdd");
			b.Post(new() { ["SearchYxZy1$drpyx"] = "R1F" }, "$SearchYxZy1$drpyx");
			b.Post(new() { ["drpzy"] = "R1FZ" }, "cmdQuery.x");
			Assert.Contains("<td>R1F01</td><td>交费甲</td><td>2037-05-02</td><td>3500.00</td>", b.Html);
			Assert.Contains("(共:1人)", b.Html);
			// LinkButton1 deletes the payment, and the student is listed again with empty cells.
			b.Post(new(), "$" + RowControl(b.Html, "R1F01", "LinkButton1"));	// 删除
			Assert.Contains("<td>R1F01</td><td>交费甲</td><td>&nbsp;</td><td>&nbsp;</td>", b.Html);
		}
		finally { Site.Sql("delete from xj_xsjfjlb where xh = 'R1F01' delete from xj where xh = 'R1F01'"); }
	}

	[Fact]
	public void NumbersProfessionalFreshmenAndCopiesThemIntoXj()
	{
		CoreTests.Codes();
		// Seeds a department, category R1X (xsfl 21) with numbering pattern R1YYYY, and two
		// unnumbered admissions of grade 2092 in zs_xj.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('R1B', N'专硕编排院')
			insert into dm_xslb (xslbm, xslb, xsfl) values ('R1X', N'编排专硕', '21')
			insert into dm_xhbpdmb (xslbm, xhbm) values ('R1X', 'R1YYYY')
			insert into zs_xj (xm, xb, nj, xslb, xsfl, yxsh, zydm, status, sfzh, gzdw) values
			(N'专编甲', N'男', '2092', 'R1X', '21', 'R1B', 'C185', '1', 'R1S1', N'某厂'), (N'专编乙', N'女', '2092', 'R1X', '21', 'R1B', 'C185', '1', 'R1S2', N'某所')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"StudentRecords/StudentIdAssignPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("StudentRecords/StudentIdAssignPage.aspx");
			// Grade and category are posted with the filter image, which lists the two admissions.
			b.Post(new() { ["GradeDropDown"] = "2092", ["StudentCategoryDropDown"] = "R1X" }, "Image2.x");
			Assert.Contains("(共:2人)", b.Html);
			b.Post(new(), "GenerateNoButton.x");	// 编排学号: prefix R1 + the grade, four serial digits
			b.Post(new() { ["bp"] = "rdoyp" }, "$rdoyp");
			// The first seeded student gets serial 0001, so 专编甲 becomes R120920001 and 专编乙 becomes
			// R120920002.
			Assert.Contains("<td>R120920001</td><td>专编甲</td><td>男</td><td>2092</td>", b.Html);
			Assert.Contains("<td>R120920002</td><td>专编乙</td>", b.Html);
			b.Post(new(), "$btnSave");	// 保存: every numbered student into xj
			Assert.Contains("alert('保存成功')", b.Html);
			b.Post(new(), "$btnSave");	// a second save adds nothing
			Assert.Contains("alert('保存成功')", b.Html);
			// The copied record keeps the name and the sfzh from zs_xj.
			b.Get("Student/student_info1.aspx?studentid=R120920001&Action=view");
			Assert.Contains("value=\"专编甲\"", b.Html);
			Assert.Contains("value=\"R1S1\"", b.Html);
			b.Get("StudentRecords/StudentList.aspx");	// 专业学位研究生名单
			b.Post(new() { ["drpyx"] = "R1B" }, "cmdQuery.x");
			// The new numbers are listed on the professional degree list of department R1B.
			Assert.Matches("<td>R120920001</td><td><a [^>]*>专编甲</a></td><td>男</td>", b.Html);
			Assert.Matches("<td>R120920002</td><td><a [^>]*>专编乙</a></td><td>女</td>", b.Html);
		}
		finally { Site.Sql("delete from xj where xh like 'R12092%' delete from zs_xj where xslb = 'R1X'"); }
	}

	// the form name of the check box that starts the grid row with the text key
	static string RowCheck(string html, string key) =>
		Regex.Matches(html[..html.IndexOf(key)], @"dgData\$ctl\d+\$chkSel").Last().Value;

	[Fact]
	public void ClearsTheChosenNumbersAndDeletesAdmittedStudents()
	{
		// Category R1Y with two numbered admissions and one admission with a null number.
		Site.Sql(@"insert into dm_xslb (xslbm, xslb, xsfl) values ('R1Y', N'清号专硕', '22')
			insert into zs_xj (xh, xm, nj, xslb, xsfl, yxsh, zydm) values ('R1Y0001', N'清号甲', '2093', 'R1Y', '22', 'R1B', 'C185'), ('R1Y0002', N'清号乙', '2093', 'R1Y', '22', 'R1B', 'C185'), (null, N'清号丙', '2093', 'R1Y', '22', 'R1B', 'C185')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("StudentRecords/StudentIdAssignPage.aspx");
			// Grade, category and the numbered view are posted in one go, so one postback lists
			// the numbered admissions.
			b.Post(new() { ["GradeDropDown"] = "2093", ["StudentCategoryDropDown"] = "R1Y", ["bp"] = "rdoyp" }, "$rdoyp");
			// 清号丙 has no number and stays out of the numbered view.
			Assert.Contains("(共:2人)", b.Html);
			Assert.Contains("alert('请选择学生!')", b.Post(new(), "btnDel.x"));	// 清除学号 with none ticked
			// RowCheck takes the page up to the first occurrence of R1Y0002 and uses the last
			// chkSel name before it, which is that row's box. It throws if the text is not on the
			// page.
			b.Post(new() { [RowCheck(b.Html, "R1Y0002")] = "on" }, "btnDel.x");
			// Clearing the number moves 清号乙 out of the numbered view.
			Assert.Contains("(共:1人)", b.Html);
			Assert.DoesNotContain("清号乙", b.Html);
			// Linkbutton2 in the row deletes R1Y0001 outright, so the numbered view is empty.
			b.Post(new(), "$" + RowControl(b.Html, "R1Y0001", "Linkbutton2"));	// 删除
			Assert.Contains("(共:0人)", b.Html);
			b.Post(new() { ["bp"] = "rdowp" }, "$rdowp");	// the unnumbered: the cleared one with the one never numbered
			Assert.Contains("(共:2人)", b.Html);
			Assert.Contains("清号乙", b.Html);
			// Both unnumbered rows are ticked, and btnDelXs deletes them.
			b.Post(new() { [RowCheck(b.Html, "清号乙")] = "on", [RowCheck(b.Html, "清号丙")] = "on" }, "btnDelXs.x");	// 删除学生, those ticked
			Assert.Contains("(共:0人)", b.Html);
		}
		finally { Site.Sql("delete from zs_xj where xslb = 'R1Y'"); }
	}

	[Fact]
	public void ProfessionalRegistrationAuditListsOnlyTheChosenTermsRegistrations()
	{
		CoreTests.Codes();
		// One registration in the latest term and one with termcode 0, both still pending.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, xsfl, nj, status) values ('R1T01', N'两期', 'C1', 'C185', '21', '2097', '1')
			insert into xj_xszcxx (xh, termcode, zcxq, zclx, shzt) select 'R1T01', max(termCode), N'R1本期', '1', '0' from py_tabterm
			insert into xj_xszcxx (xh, termcode, zcxq, zclx, shzt) values ('R1T01', 0, N'R1上期', '1', '0')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("StudentRecords/MajorRegAudit.aspx");
			b.Post(new() { ["GradeTextBox"] = "2097" }, "cmdQuery.x");
			// The page starts on the latest term, so only the registration with the highest
			// termCode counts.
			Assert.Contains("(共:1人)", b.Html);
			Assert.Contains("R1本期", b.Html);
			Assert.DoesNotContain("R1上期", b.Html);	// the term before, not chosen
		}
		finally { Site.Sql("delete from xj_xszcxx where xh = 'R1T01' delete from xj where xh = 'R1T01'"); }
	}

	[Fact]
	public void ApprovingARegistrationLeavesTheStudentsOtherTermAlone()
	{
		CoreTests.Codes();
		// The first registration is inserted before the new term exists, so it takes the old
		// highest termCode. The second one takes the new term's code.
		Site.Sql(@"insert into xj_xszcxx (xh, termcode, zcxq, zclx, shzt) select 'R1V01', max(termCode), N'R1旧', '1', '0' from py_tabterm
			insert into py_tabterm (termName, year, term, currentxq) values (N'R1新学期', '2099', '1', '0')
			insert into xj_xszcxx (xh, termcode, zcxq, zclx, shzt) select 'R1V01', max(termCode), N'R1新', '1', '0' from py_tabterm
			insert into xj (xh, xm, yxsh, zydm, xsfl, nj, status) values ('R1V01', N'两期审', 'C2', 'C201', '11', '2098', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("StudentRecords/StudentRegAuditList.aspx");	// the new term comes first
			// Takes the TermDropDown select element and reads the value of its second option,
			// which is the older term's code. It throws if there are fewer than two options.
			var old = Regex.Matches(Regex.Match(b.Html, "<select[^>]*TermDropDown.*?</select>", RegexOptions.Singleline).Value, "value=\"(\\d+)\"")[1].Groups[1].Value;
			b.Post(new() { ["GradeTextBox"] = "2098" }, "cmdQuery.x");
			Assert.Contains("(共:1人)", b.Html);
			// On the default term only the new registration shows.
			Assert.DoesNotContain("R1旧", b.Html);
			// Approves the registration of the new term, the one that is listed.
			b.Post(new() { [RowControl(b.Html, "R1V01", "chkSel")] = "on" }, "$Linkbutton3");
			b.Post(new() { ["sh"] = "rdosh", ["TermDropDown"] = old }, "$rdosh");
			Assert.Contains("(共:1人)", b.Html);	// still to be approved in the term before
			// Switched to the older term, the pending list still holds R1旧, so the approval went
			// to one term only.
			Assert.Contains("R1旧", b.Html);
		}
		finally { Site.Sql("delete from xj_xszcxx where xh = 'R1V01' delete from xj where xh = 'R1V01' delete from py_tabterm where termName = N'R1新学期'"); }
	}

	[Fact]
	public void FindsSupervisorChangesByAPartOfTheName()
	{
		CoreTests.Codes();
		// A change record whose old and new supervisor are both CD1, dated 2030-05-01.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, dsbh) values ('R1N01', N'名查甲', 'C2', 'C201', '2030', 'C', '11', '1', 'CD1')
			insert into xj_changeds (xh, olddsbh, dsbh, bdrq, bz) values ('R1N01', 'CD1', 'CD1', '2030-05-01', N'R1查')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("StudentRecords/changedsView.aspx");
			b.Post(new() { ["drpCode2"] = "like", ["txtxmvalue"] = "查甲" }, "cmdQuery.x");	// 学号 stays 等于
			Assert.Contains("(共:1人)", b.Html);
			// The name condition alone finds the record, while the number condition stays at its
			// default.
			Assert.Contains("<td>R1N01</td><td>名查甲</td>", b.Html);
		}
		finally { Site.Sql("delete from xj_changeds where xh = 'R1N01' delete from xj where xh = 'R1N01'"); }
	}

	[Fact]
	public void EditingAnAdvancedStudentKeepsTheChangedCategory()
	{
		// Two categories with xsfl 40 and a student of the first one.
		Site.Sql(@"insert into dm_xslb (xslbm, xslb, xsfl) values ('R1X1', N'测进修一', '40'), ('R1X2', N'测进修二', '40')
			insert into xj (xh, xm, xb, rxrq, xslb, xsfl, nj, status) values ('R1X01', N'进修类', N'男', '2040-03-01', 'R1X1', '40', '2040', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("StudentRecords/pts.aspx?id=R1X01");
			Assert.Contains("<option selected=\"selected\" value=\"R1X1\">测进修一</option>", b.Html);
			// Only the category is posted on save, set to R1X2.
			b.Post(new() { ["drpxslb"] = "R1X2" }, "$cmdAdd");
			b.Get("StudentRecords/pts.aspx?id=R1X01");
			// Reloading shows R1X2 selected, so the edit stored the new category.
			Assert.Contains("<option selected=\"selected\" value=\"R1X2\">测进修二</option>", b.Html);
		}
		finally { Site.Sql("delete from xj where xh = 'R1X01' delete from dm_xslb where xslbm in ('R1X1', 'R1X2')"); }
	}

	[Fact]
	public void SubmitsTheFileMaterialsOfANonDirectedStudentOfType24()
	{
		CoreTests.Codes();
		// pylbm 24 with the same department and grade as the pylbm 12 student above.
		Site.Sql("insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, pylbm) values ('R1G24', N'材料乙', 'C2', 'C201', '2032', 'C', '11', '1', '24')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("StudentRecords/student_dadj.aspx?studentid=R1G24&Action=view");	// 非定向: the file, not the certificates
			Assert.Contains("name=\"CheckBox12\"", b.Html);
			Assert.DoesNotContain("name=\"CheckBox10\"", b.Html);
			// The set of the kind with CheckBox12, posted together with the submit, succeeds
			// without a save first.
			b.Post(new() { ["CheckBox1"] = "on", ["CheckBox5"] = "on", ["CheckBox6"] = "on", ["CheckBox7"] = "on", ["CheckBox8"] = "on", ["CheckBox9"] = "on", ["CheckBox12"] = "on" }, "$Linkbutton1");
			Assert.Contains("alert('提交成功！')", b.Html);
		}
		finally { Site.Sql("delete from xj_dadj where xh = 'R1G24' delete from xj where xh = 'R1G24'"); }
	}

	[Fact]
	public void TaskNoticePrintOpensAgainAfterPrinting()
	{
		CoreTests.Codes();
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("StudentRecords/SupervisorTaskNotice.aspx");
		// With no filter, the row of C0003 is ticked by its name before printing.
		b.Post(new() { [RowControl(b.Html, "C0003", "chkSel")] = "on" }, "$Linkbutton1");
		Assert.Contains("cWeb.SetCellString(6,4,0,'赵三')", b.Get("StudentRecords/SupervisorTaskNoticePrint.aspx"));
		Assert.DoesNotContain("cWeb.SetCellString", b.Get("StudentRecords/SupervisorTaskNoticePrint.aspx"));	// reloaded: the choice is used up
	}
}
