/*
 * Drives the degree-management pages end to end. Each test seeds its own rows through Site.Sql,
 * logs in with a Browser, walks the pages with Get and Post, and checks the rendered HTML, the
 * redirect URL or, in a few places, the database itself. All tests share the one database of the
 * "site" collection, and xUnit runs the tests of one collection one after another. Rows are mostly
 * left in place, so each test picks its own codes, student numbers and years, and its filters then
 * pick up only its own rows. Where a test changes something global (syspara.xxdm, committee 启用
 * flags, admin's supervisor link), it resets it at the start or restores it in a finally block.
 * The Browser keeps the last page, so a Post with few or no fields resubmits the form as rendered,
 * with the given fields overriding it.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>Degree pages.</summary>
[Collection("site")]
public class Degree1Tests
{
	/// <summary>ThesisAuditPage2 (学历生, xsfl 1..) passes status 3 to 4, ThesisAuditPage (专业学位, xsfl 3..) status 2 to 4; only theses whose defence passed (bydbtg 1).</summary>
	[Theory]
	[InlineData("ThesisAuditPage2", "CategoryList", "11", "3")]
	[InlineData("ThesisAuditPage", "drpxslb", "31", "2")]
	public void ThesisAuditListsTheDefendedThesesOfTheCategoryAndApprovesThem(string page, string list, string xsfl, string status)
	{
		// lb and k build the category code and the student-number stem from xsfl. For example,
		// xsfl 11 gives category L11 and students T111, T112 and T113, while the second case's 31
		// gives L31 and T311..T313, so the two cases never share rows.
		string lb = "L" + xsfl, k = "T" + xsfl;
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values (@p0, @p1, @p2)", lb, "类别" + lb, xsfl);
		// Of the three theses, only the first should list. T..1 has the page's status and a passed
		// defence (bydbtg 1). T..2 has status 1, which neither page lists. T..3 has the right
		// status but bydbtg 0.
		foreach (var (xh, st, tg) in new[] { (k + "1", status, "1"), (k + "2", "1", "1"), (k + "3", status, "0") })
		{
			Site.Sql("insert into xj (xh, xm, xb, xslb) values (@p0, @p1, N'女', @p2)", xh, "答辩" + xh, lb);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwksrq, lwjsrq, lwdbrq, status, bydbtg) values (@p0, @p1, '2030-01-05', '2030-06-01', '2030-06-20', @p2, @p3)", xh, "论文" + xh, st, tg);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		// The admin's left menu for ma=14 must link the page into the main frame, so the page is
		// shown to be reachable from the menu and not only by URL; the menu checks in later tests
		// do the same.
		Assert.Contains($"<a href=\"Degree/{page}.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get($"Degree/{page}.aspx");
		// The category drop-down's name differs between the two pages, hence the list parameter;
		// posting LinkButton1 runs the query for that category.
		b.Post(new() { [list] = lb }, "$LinkButton1");
		Assert.Contains("(共有1条)", b.Html);
		Assert.Contains($"<td>{k}1</td>", b.Html);
		Assert.Contains($"<td>论文{k}1</td>", b.Html);
		// The thesis period is rendered by month, so lwksrq 2030-01-05 and lwjsrq 2030-06-01 show
		// as 2030/01-2030/06, and the defence date 2030-06-20 shows as 2030/06/20.
		Assert.Contains("<td>2030/01-2030/06</td><td>2030/06/20</td>", b.Html);
		Assert.DoesNotContain(k + "2", b.Html);
		Assert.DoesNotContain(k + "3", b.Html);
		// The approve link carries a confirm prompt. Replacing ' with &#39; in the page makes the
		// check hold whether the page writes the quotes raw or encoded.
		Assert.Contains("return confirm(&#39;是否确认?&#39;)", b.Html.Replace("'", "&#39;"));
		// The regex finds the grid's control name for the only row's LinkButton1, since its ctl
		// number depends on the grid. Posting it approves that thesis, and the count then drops to
		// 0 because the approved thesis no longer has the status the list shows.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.Contains("(共有0条)", b.Html);
	}
	/// <summary>StudentTechQuery: a department must be chosen; lists the department's records (学号/姓名 等于 or 包含), deletes one.</summary>
	[Fact]
	public void StudentTechQueryListsTheRecordsOfTheDepartmentAndDeletesOne()
	{
		// Department D1X and supervisor D1DS are looked up by code, to back the department filter
		// and the supervisor-name column.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('D1X', N'科技学院')");
		Site.Sql("insert into xk_dsxx (dsbh, dsxm) values ('D1DS', N'钱导师')");
		// KJ01 and KJ02 are in D1X and KJ03 is in D1Y, so the D1X query must list two records and
		// hide KJ03. Each student gets one award dated 2030-03-04 with rank 1.
		foreach (var (xh, xm, yx) in new[] { ("KJ01", "张科技", "D1X"), ("KJ02", "李科技", "D1X"), ("KJ03", "王科技", "D1Y") })
		{
			Site.Sql("insert into xj (xh, xm, yxsh, nj, dsbh) values (@p0, @p1, @p2, '2030', 'D1DS')", xh, xm, yx);
			Site.Sql("insert into xw_lwcghjqk (xh, hjsj, pm, cgmc) values (@p0, '2030-03-04', '1', @p1)", xh, "成果" + xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/StudentTechQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		// Before any query the page shows an empty count rather than every record.
		Assert.Contains("共0条信息", b.Get("Degree/StudentTechQuery.aspx"));
		// Querying with no department picked is refused with an alert instead of listing
		// everything.
		Assert.Contains("alert('请选择院系!')", b.Post(new(), "$cmdQuery"));
		b.Post(new() { ["drpyx"] = "D1X" }, "$cmdQuery");
		Assert.Contains("共2条信息", b.Html);
		// The columns run student number, name, supervisor name (through dsbh), award title, award
		// date and rank.
		Assert.Contains("<td>KJ01</td><td>张科技</td><td>钱导师</td><td>成果KJ01</td><td>2030-03-04</td><td>1</td>", b.Html);
		Assert.DoesNotContain("KJ03", b.Html);
		// drpyx is not sent again, yet the department still applies because the rendered form is
		// resubmitted. The like mode (包含) with 李 narrows the list to KJ02.
		b.Post(new() { ["drpCode2"] = "like", ["txtxmvalue"] = "李" }, "$cmdQuery");
		Assert.Contains("共1条信息", b.Html);
		Assert.Contains("<td>KJ02</td>", b.Html);
		Assert.Contains("确定要删除该学生的科技成果记录吗?", b.Html);	// 删除 asks first
		// Deleting KJ02's award leaves nothing for the still-active name filter, so the count is
		// 0. Clearing the name then lists the department's remaining record, KJ01.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton2").Value);
		Assert.Contains("共0条信息", b.Html);
		b.Post(new() { ["txtxmvalue"] = "" }, "$cmdQuery");
		Assert.Contains("共1条信息", b.Html);
		Assert.Contains("<td>KJ01</td>", b.Html);
	}
	/// <summary>DefenseApplicationQuery: the defence applications of a department, one day or a date range, the student's number; deletes one.</summary>
	[Fact]
	public void DefenseApplicationQueryFindsTheApplicationsOfTheDatesAndDeletesOne()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('D1Q', N'答辩学院')");
		// The dates separate the queries. 1 May to 31 May holds DA01 (05-10) and DA02 (05-20), and
		// 1 July holds only DA03.
		foreach (var (xh, rq) in new[] { ("DA01", "2031-05-10"), ("DA02", "2031-05-20"), ("DA03", "2031-07-01") })
		{
			Site.Sql("insert into xj (xh, xm, yxsh) values (@p0, @p1, 'D1Q')", xh, "申请" + xh);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwdbrq, dbdd) values (@p0, @p1, @p2, N'一号楼')", xh, "论文" + xh, rq);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/DefenseApplicationQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/DefenseApplicationQuery.aspx");
		// cmdQuery is an image button, so its click goes as the cmdQuery.x coordinate field, as
		// HTML does for image inputs.
		b.Post(new() { ["drpyx"] = "D1Q", ["txtdbrq"] = "2031-05-01", ["txtdbrq1"] = "2031-05-31" }, "cmdQuery.x");
		Assert.Contains("(共2条)", b.Html);
		// The row shows number, name, department name from py_xs, thesis title and defence place.
		Assert.Contains("<td>DA01</td><td>申请DA01</td><td>答辩学院</td><td>论文DA01</td><td>一号楼</td>", b.Html);
		Assert.DoesNotContain("DA03", b.Html);
		// With the end date cleared and only 2031-07-01 as the start, one application is listed:
		// DA03.
		b.Post(new() { ["txtdbrq"] = "2031-07-01", ["txtdbrq1"] = "" }, "cmdQuery.x");
		Assert.Contains("(共1条)", b.Html);
		Assert.Contains("<td>DA03</td>", b.Html);
		// Clearing the date and giving DA02's number lists only DA02. After deleting it and
		// clearing the number, DA01 and DA03 remain in the department, 2 in all.
		b.Post(new() { ["txtdbrq"] = "", ["txtxh"] = "DA02" }, "cmdQuery.x");
		Assert.Contains("(共1条)", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton2").Value);
		Assert.Contains("(共0条)", b.Html);
		b.Post(new() { ["txtxh"] = "" }, "cmdQuery.x");
		Assert.Contains("(共2条)", b.Html);
	}
	/// <summary>EditdbxxInfo: opened read-only from DefenseApplicationQuery (修改), editable by the office (user=gly): saves a thesis, adds one whose start date is the proposal's.</summary>
	[Fact]
	public void EditdbxxInfoShowsEditsAndAddsTheThesisOfAStudent()
	{
		// Two thesis types, so the saved type can be seen to change from E1 to E2.
		Site.Sql("insert into dm_lwlx (lwlxm, lwlx) values ('E1', N'理论研究'), ('E2', N'应用研究')");
		Site.Sql("insert into xj (xh, xm, xsfl) values ('ED01', N'编辑一', '10'), ('ED02', N'编辑二', '10')");
		// ED01 already has an application with type E1 and place 二号楼. ED02 has no application,
		// only a proposal date in py_ktbg.
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwlx, lwdbrq, dbdd, status) values ('ED01', N'旧题目', 'E1', '2031-06-01', N'二号楼', '2')");
		Site.Sql("insert into py_ktbg (xh, ktrq) values ('ED02', '2031-02-03')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/DefenseApplicationQuery.aspx");
		b.Post(new() { ["txtxh"] = "ED01", ["txtdbrq"] = "" }, "cmdQuery.x");
		// LinkButton1 on the query page is 修改. It must land on EditdbxxInfo with user=cx, the mode
		// with no 保存.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.Contains("EditdbxxInfo.aspx?xh=ED01&user=cx", b.Url.ToString());
		Assert.Contains("value=\"旧题目\"", b.Html);
		Assert.DoesNotContain("保存", b.Html);
		// Opening the same student with user=gly gives the editable form, with the stored type E1
		// preselected.
		b.Get("Degree/EditdbxxInfo.aspx?xh=ED01&user=gly");
		Assert.Contains("<option selected=\"selected\" value=\"E1\">", b.Html);
		// Only title, type and date are posted. The place 二号楼 is not posted, yet it is still there
		// after the save because the rendered form value is resubmitted with the rest.
		Assert.Contains("alert('保存成功!')", b.Post(new() { ["txttm"] = "新题目", ["drplx"] = "E2", ["dbrq"] = "2031-06-15" }, "$cmdAdd"));
		b.Get("Degree/EditdbxxInfo.aspx?xh=ED01&user=gly");
		Assert.Contains("value=\"新题目\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"E2\">", b.Html);
		Assert.Contains("value=\"2031-06-15\"", b.Html);
		Assert.Contains("value=\"二号楼\"", b.Html);
		// ED02 has no application yet, so its start date is filled from the proposal date in
		// py_ktbg. Saving creates the application, and reloading shows both the new title and that
		// start date.
		Assert.Contains("value=\"2031-02-03\"", b.Get("Degree/EditdbxxInfo.aspx?xh=ED02&user=gly"));
		Assert.Contains("alert('保存成功!')", b.Post(new() { ["txttm"] = "新增题目", ["dbrq"] = "2031-06-20" }, "$cmdAdd"));
		b.Get("Degree/EditdbxxInfo.aspx?xh=ED02&user=gly");
		Assert.Contains("value=\"新增题目\"", b.Html);
		Assert.Contains("value=\"2031-02-03\"", b.Html);
	}
	/// <summary>EditdbxxInfo and EditdbxxInfo_bs: user=gly lets only a user with 答辩申请信息维护 (Edit_lwdbxx) save; one with 学生答辩申请查询 alone reads.</summary>
	[Fact]
	public void EditdbxxInfoSavesOnlyForAUserWhoMaintainsTheDefenceApplications()
	{
		Site.Sql("insert into xj (xh, xm, xsfl) values ('ED11', N'编辑三', '10')");
		// One SQL batch creates user ed1cx, creates a group of the same name that grants only
		// module 1404, and puts the user in that group; the login with password pw follows.
		Site.Sql("insert into sys_user (userid, username, passwd, ssyx, role, status) values ('ed1cx', N'答辩查询', 'pw', '', '', '0') insert into t_comm_groupmodule (groupcode, modulecode) values ('ed1cx', '1404') insert into t_comm_useringroup (userid, groupcode) values ('ed1cx', 'ed1cx')");
		var b = new Browser();
		b.Login("ed1cx", "pw");
		// The menu link shows that the grant took effect before the two edit pages are checked.
		Assert.Contains("<a href=\"Degree/DefenseApplicationQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		// Even with user=gly in the URL, neither editor renders 保存 for this user, so the query
		// parameter alone does not unlock editing.
		Assert.DoesNotContain("保存", b.Get("Degree/EditdbxxInfo.aspx?xh=ED11&user=gly"));
		Assert.DoesNotContain("保存", b.Get("Degree/EditdbxxInfo_bs.aspx?xh=ED11&user=gly"));
	}
	/// <summary>DegreeCommitteeInfo: the committees of the chosen term (codes sharing its first two characters), deletes one.</summary>
	[Fact]
	public void DegreeCommitteeInfoListsTheCommitteesOfATermAndDeletesOne()
	{
		// Z900 pairs with Z901 and Z800 pairs with Z801 by their first two characters. The page
		// opens on the Z9 term, so Z901 shows and Z801 does not.
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, zxxm) values ('Z900', N'第九届学位委员会', N'赵主席'), ('Z901', N'理学分委会', N'钱主席'), ('Z800', N'第八届学位委员会', N'孙主席'), ('Z801', N'工学分委会', N'李主席')");
		// Z801 is the committee with a department attached, and it is the one deleted below.
		Site.Sql("insert into xw_fwh_yx (fwhbh, yxsh) values ('Z801', 'D1X')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/DegreeCommitteeInfo.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/DegreeCommitteeInfo.aspx");
		Assert.Contains("<td>Z901</td><td>理学分委会</td><td>钱主席</td>", b.Html);
		Assert.DoesNotContain("Z801", b.Html);
		b.Post(new() { ["degreeUnitDropDown"] = "Z800" }, "cmdQuery.x");
		Assert.Contains("<td>Z800</td>", b.Html);
		Assert.Contains("<td>Z801</td><td>工学分委会</td><td>李主席</td>", b.Html);
		Assert.DoesNotContain("Z901", b.Html);
		// ctl03 is fixed here instead of matched with \d+. The asserts show it is Z801's row:
		// after the post Z800 is still listed and Z801 is gone.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl03\$LinkButton1").Value);
		Assert.Contains("<td>Z800</td>", b.Html);
		Assert.DoesNotContain("Z801", b.Html);
	}
	/// <summary>PublishedArticleList: the papers of the students a committee discusses in a year and batch, of a degree type; 打印 hands the list and its title to PublishedArticleListPrint.</summary>
	[Fact]
	public void PublishedArticleListListsThePapersOfACommitteesBatch()
	{
		// qybz '1' is the 启用 flag, set on every committee that these list pages pick from a
		// drop-down.
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz) values ('Y901', N'文学分委会', '1')");
		Site.Sql("insert into xw_fwh_yx (fwhbh, yxsh) values ('Y901', 'D1W')");
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('P1', N'文学硕士')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xwlx) values ('PAL', N'文学', 'P1')");
		Site.Sql("insert into dm_lwfblb (fblbm, fblb) values ('P1', N'核心期刊')");
		Site.Sql("insert into xk_dsxx (dsbh, dsxm) values ('PADS', N'周导师')");
		// PA01 is in batch 1 and PA02 in batch 2 of 2031 for committee Y901. Both are in
		// department D1W, which Y901 covers, and in category PAL of degree type P1.
		foreach (var (xh, pc) in new[] { ("PA01", "1"), ("PA02", "2") })
		{
			Site.Sql("insert into xj (xh, xm, yxsh, xslb, dsbh) values (@p0, @p1, 'D1W', 'PAL', 'PADS')", xh, "作者" + xh);
			// The values go in by the table's column order: year 2031, the batch, the student and
			// committee Y901.
			Site.Sql("insert into xw_fwh_tlmdscb values ('2031', @p0, @p1, 'Y901')", pc, xh);
			Site.Sql("insert into xw_lwcg (xh, lwmc, kwm, fbnh, fbqh, fbnb) values (@p0, @p1, N'文学评论', '2031', '3', 'P1')", xh, "论文" + xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/PublishedArticleList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/PublishedArticleList.aspx");
		// Committee and degree type each post back when changed. After both are chosen, the
		// starting batch lists PA01 only.
		b.Post(new() { ["CommitteeList"] = "Y901" }, "$CommitteeList");
		b.Post(new() { ["DegreeTypeList"] = "P1" }, "$DegreeTypeList");
		Assert.Contains("(共1篇文章)", b.Html);
		Assert.Contains("<td>PA01</td><td>作者PA01</td><td>周导师</td><td>文学硕士</td><td>论文PA01</td><td>文学评论</td><td>2031</td><td>3</td><td>核心期刊</td>", b.Html);
		b.Post(new() { ["BatchList"] = "2" }, "$BatchList");
		Assert.Contains("(共1篇文章)", b.Html);
		Assert.Contains("<td>PA02</td>", b.Html);
		Assert.DoesNotContain("PA01", b.Html);
		// 打印 only answers with a script that opens the print page. That page is then fetched in
		// the same session.
		Assert.Contains("window.open('PublishedArticleListPrint.aspx')", b.Post(new(), "$Linkbutton1"));
		b.Get("Degree/PublishedArticleListPrint.aspx");
		// The title joins the committee name, 2031年度, batch 2, the degree type name 文学硕士 and
		// 发表文章清单.
		Assert.Contains("文学分委会2031年度2文学硕士发表文章清单", b.Html);
		Assert.Contains("(共1篇文章)", b.Html);
		Assert.Contains("<td>PA02</td><td>作者PA02</td>", b.Html);
	}
	/// <summary>DefenseResultsPage (学历生, xsfl 1..) and ThesisDefenseResultReview (同等学力, xsfl 3..): the defence votes of a category, unreviewed ones with 审核, reviewed ones with 修改.</summary>
	[Theory]
	[InlineData("DefenseResultsPage", "drpxslb", "12", "xls")]
	[InlineData("ThesisDefenseResultReview", "StudentCategoryList", "32", "tdxls")]
	public void DefenseResultsListTheVotesOfACategoryByReview(string page, string list, string xsfl, string exit)
	{
		// xsfl 12 gives category R12 and students V121 and V122, and 32 gives R32 with V321 and
		// V322, which keeps the two cases apart.
		string lb = "R" + xsfl, k = "V" + xsfl;
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values (@p0, @p1, @p2)", lb, "类别" + lb, xsfl);
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, N'答辩学院')", "Y" + xsfl);
		Site.Sql("insert into py_zy (zydm, mc) values (@p0, N'答辩专业')", "Z" + xsfl);
		// V..1 has dbwyhbh 0 and V..2 has 1. The default list shows V..1 as 未审核, and the reviewed
		// filter shows V..2.
		foreach (var (xh, sh) in new[] { (k + "1", "0"), (k + "2", "1") })
		{
			Site.Sql("insert into xj (xh, xm, xslb, xsfl, yxsh, zydm, status) values (@p0, @p1, @p2, @p3, @p4, @p5, '1')", xh, "答辩" + xh, lb, xsfl, "Y" + xsfl, "Z" + xsfl);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm) values (@p0, @p1)", xh, "论文" + xh);
			// Both votes have 7 voters with 6 agreeing, which appear as the 7 and 6 columns.
			Site.Sql("insert into xw_lwdbxx (xh, dbrq, cjbjs, tys, dbwyhbh) values (@p0, '2031-06-20', 7, 6, @p1)", xh, sh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains($"<a href=\"Degree/{page}.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get($"Degree/{page}.aspx");
		// Image2 is the query image button, posted by its .x field.
		b.Post(new() { [list] = lb }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains($"<td>{k}1</td><td>答辩{k}1</td><td>类别{lb}</td><td>答辩学院</td><td>答辩专业</td><td>论文{k}1</td><td>2031/06/20</td><td>7</td><td>6</td><td>未审核</td>", b.Html);
		// Unreviewed rows link to dbtljgsh, the 审核 page, and none links to dbtljgxg.
		Assert.Contains($"dbtljgsh.aspx?id=", b.Html);
		Assert.DoesNotContain("dbtljgxg.aspx", b.Html);
		// drostatus 1 switches to reviewed rows. These link to dbtljgxg with exit set to the
		// case's value (xls or tdxls), written as &amp;exit= inside the href.
		b.Post(new() { ["drostatus"] = "1" }, "$drostatus");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains($"<td>{k}2</td>", b.Html);
		Assert.Contains("<td>己审核</td>", b.Html);
		Assert.Contains($"&amp;exit={exit}\">修改</a>", b.Html);
		Assert.DoesNotContain("dbtljgsh.aspx", b.Html);
	}
	/// <summary>Edit_lwdbxx: the office's list of defence applications; an application whose defence result is in (xw_lwdbxx) can't be deleted, another can; 修改 opens EditdbxxInfo to save.</summary>
	[Fact]
	public void EditLwdbxxDeletesOnlyApplicationsWithoutAResultAndOpensTheEditor()
	{
		// Both students have an application, but only EL01 also has a row in xw_lwdbxx.
		Site.Sql("insert into xj (xh, xm, xsfl) values ('EL01', N'维护一', '20'), ('EL02', N'维护二', '20')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm) values ('EL01', N'有结果'), ('EL02', N'无结果')");
		Site.Sql("insert into xw_lwdbxx (xh, dbwyhbh) values ('EL01', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/Edit_lwdbxx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/Edit_lwdbxx.aspx");
		b.Post(new() { ["StudentIdBox"] = "EL01" }, "cmdQuery.x");
		Assert.Contains("<td>EL01</td><td>维护一</td>", b.Html);
		// Deleting EL01 answers with the alert, and the next query still counts 1, so nothing was
		// removed.
		Assert.Contains("alert('该学生已提交答辩讨论结果，答辩申请信息不可以删除！')", b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton2").Value));
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("(共1条)", b.Html);
		b.Post(new() { ["StudentIdBox"] = "EL02" }, "cmdQuery.x");
		// EL02 has no result row, so its 删除 goes through and the query for it comes back empty.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton2").Value);
		Assert.Contains("(共0条)", b.Html);
		b.Post(new() { ["StudentIdBox"] = "EL01" }, "cmdQuery.x");
		// 修改 from this page opens EditdbxxInfo with user=gly, the editable mode, which shows 保存,
		// unlike the query page's user=cx.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.Contains("EditdbxxInfo.aspx?xh=EL01&user=gly", b.Url.ToString());
		Assert.Contains("value=\"有结果\"", b.Html);
		Assert.Contains(">保存</a>", b.Html);
	}
	/// <summary>ReviewSummaryPage: per committee, the students discussed in a year's batch and how many passed (p_xwtlhzb_proc); 明细 opens ReviewSummaryDetailPage, the committee's students and results (p_xwtlhzb_ssmx_proc).</summary>
	[Fact]
	public void ReviewSummaryPageCountsTheDiscussionOfEachCommittee()
	{
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc) values ('X901', N'汇总分委会')");
		// Batch 1 of 2091 has HZ01, HZ02 and HZ03 with xwtltg 1, 0 and 1, so the summary row reads
		// 3 discussed, 2 passed and 1 not. Batch 2 holds only HZ04 (passed), giving 1, 1 and 0. No
		// other test here uses 2091.
		foreach (var (xh, pc, tg) in new[] { ("HZ01", "1", "1"), ("HZ02", "1", "0"), ("HZ03", "1", "1"), ("HZ04", "2", "1") })
		{
			Site.Sql("insert into xj (xh, xm) values (@p0, @p1)", xh, "汇总" + xh);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, xwtltg) values (@p0, @p1, @p2)", xh, "论文" + xh, tg);
			Site.Sql("insert into xw_fwh_tlmdscb values ('2091', @p0, @p1, 'X901')", pc, xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/ReviewSummaryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/ReviewSummaryPage.aspx");
		// The batch list starts on batch 1, so choosing year 2091 alone counts HZ01..HZ03.
		b.Post(new() { ["YearDropDown"] = "2091" }, "cmdQuery.x");
		Assert.Contains("(共1条)", b.Html);
		Assert.Contains("<td>X901</td><td>汇总分委会</td><td>3</td><td>2</td><td>1</td>", b.Html);
		b.Post(new() { ["BatchDropDown"] = "2" }, "$BatchDropDown");
		Assert.Contains("<td>X901</td><td>汇总分委会</td><td>1</td><td>1</td><td>0</td>", b.Html);
		// 明细 answers with a window.open whose URL carries the committee code and name, the year
		// and the batch. The name must be encoded as HttpUtility.UrlEncode does, and pc=2 follows
		// the batch just chosen.
		Assert.Contains("window.open('ReviewSummaryDetailPage.aspx?fwhbh=X901&fwhmc=" + System.Web.HttpUtility.UrlEncode("汇总分委会") + "&nd=2091&pc=2'", b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value));
		// The detail for batch 1 is fetched directly. Uri.EscapeDataString percent-encodes the
		// name's UTF-8 bytes, and the page shows the name decoded.
		b.Get("Degree/ReviewSummaryDetailPage.aspx?fwhbh=X901&fwhmc=" + Uri.EscapeDataString("汇总分委会") + "&nd=2091&pc=1");
		Assert.Contains("汇总分委会", b.Html);
		Assert.Contains("(共3条)", b.Html);
		// The third column renders empty as &nbsp; for these rows. xwtltg 1 shows as 通过 and 0 as
		// 未通过, and HZ04 of batch 2 stays out.
		Assert.Contains("<td>HZ01</td><td>汇总HZ01</td><td>&nbsp;</td><td>论文HZ01</td><td>通过</td>", b.Html);
		Assert.Contains("<td>HZ02</td><td>汇总HZ02</td><td>&nbsp;</td><td>论文HZ02</td><td>未通过</td>", b.Html);
		Assert.DoesNotContain("HZ04", b.Html);
	}
	/// <summary>ReviewSummaryPage: 明细 opens the detail of a committee whose name holds an ampersand.</summary>
	[Fact]
	public void ReviewSummaryPageOpensTheDetailOfACommitteeWithAnAmpersand()
	{
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc) values ('X902', N'理&工分委会')");
		// One student passed in batch 1 of 2088 puts the committee with & in its name on the
		// summary.
		Site.Sql("insert into xj (xh, xm) values ('HZ11', N'汇总HZ11') insert into xj_dblwxxb (xh, lwtm, xwtltg) values ('HZ11', N'论文HZ11', '1') insert into xw_fwh_tlmdscb values ('2088', '1', 'HZ11', 'X902')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/ReviewSummaryPage.aspx");
		b.Post(new() { ["YearDropDown"] = "2088" }, "cmdQuery.x");
		// The URL is taken from the window.open script exactly as the page wrote it and requested
		// unchanged. An unescaped & in a query string would end the fwhmc value there, so the
		// heading check below depends on the page's escaping.
		var url = Regex.Match(b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value), @"window.open\('([^']*)'").Groups[1].Value;
		// The detail page HTML-encodes the name, hence the &amp; in the match.
		Assert.Contains("理&amp;工分委会", b.Get("Degree/" + url));
	}
	/// <summary>GraduateDefensePage: defended theses (status 2) of a category with their blind review (p_db_yjsyshsj_proc); 通过 moves one to status 3, 重新答辩 clears its result, 全部通过 passes the rest.</summary>
	[Fact]
	public void GraduateDefensePageShowsTheBlindReviewAndPassesOrSendsBack()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('GDL', N'答辩审核类', '13')");
		// Four theses of category GDL, all with status 2 and a passed defence, so all four list.
		// They differ only in the blind-review and result rows that follow.
		foreach (var xh in new[] { "GD01", "GD02", "GD03", "GD04" })
		{
			Site.Sql("insert into xj (xh, xm, xslb) values (@p0, @p1, 'GDL')", xh, "审核" + xh);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, status, bydbtg) values (@p0, @p1, '2', '1')", xh, "论文" + xh);
		}
		// GD01 was drawn for blind review and passed it (msjg 1), and GD02 was drawn and failed it
		// (0). GD03 was not drawn but has a result row in xw_lwdbxx, and GD04 has neither.
		Site.Sql("insert into db_msxsxx (xh, msjg) values ('GD01', '1'), ('GD02', '0')");
		Site.Sql("insert into xw_lwdbxx (xh) values ('GD03')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/GraduateDefensePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/GraduateDefensePage.aspx");
		b.Post(new() { ["CategoryList"] = "GDL" }, "$LinkButton1");
		Assert.Contains("(共有4条)", b.Html);
		Assert.Contains("该学生抽中盲审，盲审通过,可以审核", b.Html);
		Assert.Contains("该学生抽中盲审，盲审未通过", b.Html);
		Assert.Contains("该学生未抽中盲审，答辩通过,可以审核", b.Html);
		// ctl02 is the first data row, GD01, whose blind review passed. Linkbutton2 is 通过, which
		// takes it off the list.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$Linkbutton2").Value);
		Assert.Contains("(共有3条)", b.Html);
		Assert.DoesNotContain("GD01", b.Html);
		// With GD01 gone, ctl03 is now the second row, GD03. Linkbutton3 is 重新答辩: it clears GD03's
		// result and drops it, leaving GD02 and GD04.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl03\$Linkbutton3").Value);
		Assert.Contains("alert('该学生答辩讨论结果已清除,请重新参加答辩讨论!')", b.Html);
		Assert.Contains("(共有2条)", b.Html);
		Assert.DoesNotContain("GD03", b.Html);
		// RejectAllButton is the 全部通过 button here. It passes GD02, whose blind review failed,
		// together with GD04, as the count on ThesisAuditPage2 shows next.
		b.Post(new(), "$RejectAllButton");
		Assert.Contains("(共有0条)", b.Html);
		// ThesisAuditPage2 lists status 3 theses with bydbtg 1. It now counts GD01, GD02 and GD04,
		// so 3, while GD03 has been sent back.
		b.Get("Degree/ThesisAuditPage2.aspx");
		b.Post(new() { ["CategoryList"] = "GDL" }, "$LinkButton1");
		Assert.Contains("(共有3条)", b.Html);
		// A fresh category GDM keeps the twelve theses GM10..GM21 apart from GD01..GD04.
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('GDM', N'答辩多页类', '13')");
		for (int i = 10; i <= 21; i++)	// more than the grid's page of 10
		{
			Site.Sql("insert into xj (xh, xm, xslb) values (@p0, N'多页', 'GDM')", "GM" + i);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, status, bydbtg) values (@p0, N'论文', '2', '1')", "GM" + i);
		}
		b.Get("Degree/GraduateDefensePage.aspx");
		Assert.Contains("(共有12条)", b.Post(new() { ["CategoryList"] = "GDM" }, "$LinkButton1"));
		Assert.Contains("(共有0条)", b.Post(new(), "$RejectAllButton"));	// 全部通过 passes every page
	}
	/// <summary>DegreeReportPage2: the 学历 students given their degree in the date range (p_xwsb_xlss_proc1), exported as dBase; no photos to export for an empty range.</summary>
	[Fact]
	public void DegreeReportPage2ListsTheMastersOfTheDateRangeAndExports()
	{
		// XS01 is xsfl 11 with a degree date inside the range. XS02 has xsfl 31 and the same date,
		// and XS03 is xsfl 11 but a year later, so only XS01 should list.
		Site.Sql("insert into xj (xh, xm, xb, xsfl, sfzh, xwzh, sxwrq) values ('XS01', N'上报一', N'男', '11', 'ID01', 'XW01', '2032-06-30'), ('XS02', N'上报二', N'女', '31', 'ID02', 'XW02', '2032-06-30'), ('XS03', N'上报三', N'女', '11', 'ID03', 'XW03', '2033-06-30')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/DegreeReportPage2.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/DegreeReportPage2.aspx");
		b.Post(new() { ["txtksrq"] = "2032-06-01", ["txtjzrq"] = "2032-07-01" }, "$cmdQuery");
		Assert.Contains("共1条信息", b.Html);
		Assert.Contains("<td>XS01</td><td>上报一</td><td>男</td><td>ID01</td>", b.Html);
		Assert.DoesNotContain("XS02", b.Html);
		Assert.DoesNotContain("XS03", b.Html);
		// Both export links answer with a script pointing at sb_xlss.dbf under /out/, in a folder
		// whose name the pattern leaves open.
		Assert.Matches("/out/\\w+/sb_xlss.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		Assert.Matches("/out/\\w+/sb_xlss.dbf'\\)", b.Post(new(), "$Linkbutton1"));
		// A 2040 range holds no degrees, and the photo export then answers with its alert instead
		// of a file.
		b.Post(new() { ["txtksrq"] = "2040-01-01", ["txtjzrq"] = "2040-12-31" }, "$cmdQuery");
		Assert.Contains("共0条信息", b.Html);
		Assert.Contains("alert('没有学生照片可以导出！')", b.Post(new(), "$Linkbutton2"));
		Assert.Contains("共0条信息", b.Post(new() { ["txtksrq"] = "" }, "$cmdQuery"));	// a cleared date matches no one
		// With the list empty, both exports still answer with the dbf link, while the photo export
		// keeps refusing.
		Assert.Matches("/out/\\w+/sb_xlss.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		Assert.Matches("/out/\\w+/sb_xlss.dbf'\\)", b.Post(new(), "$Linkbutton1"));
		Assert.Contains("alert('没有学生照片可以导出！')", b.Post(new(), "$Linkbutton2"));
	}
	/// <summary>DegreeDeclarationPage: the students a committee discusses in a year's batch (p_fwhtlxwsbb_proc), all degree types or one; 打印 hands the list on.</summary>
	[Fact]
	public void DegreeDeclarationPageListsTheBatchOfACommitteeByDegreeType()
	{
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz) values ('W901', N'申报分委会', '1')");
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('S1', N'申报硕士'), ('S2', N'申报博士')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xwlx) values ('SBL1', N'申报一类', 'S1'), ('SBL2', N'申报二类', 'S2')");
		// SB01 is in category SBL1 (degree type S1) and SB02 in SBL2 (S2). Both are in batch 1 of
		// 2092 for W901, so all types lists 2 and S2 alone lists only SB02.
		foreach (var (xh, lb) in new[] { ("SB01", "SBL1"), ("SB02", "SBL2") })
		{
			Site.Sql("insert into xj (xh, xm, xb, xslb) values (@p0, @p1, N'男', @p2)", xh, "申报" + xh, lb);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm) values (@p0, @p1)", xh, "论文" + xh);
			Site.Sql("insert into xw_fwh_tlmdscb values ('2092', '1', @p0, 'W901')", xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/DegreeDeclarationPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/DegreeDeclarationPage.aspx");
		b.Post(new() { ["DisciplineDrop"] = "W901" }, "$DisciplineDrop");
		Assert.Contains("(共2人)", b.Html);
		// After the degree type name come two empty columns, then the thesis title.
		Assert.Contains("<td>SB01</td><td>申报SB01</td><td>男</td><td>申报硕士</td><td>&nbsp;</td><td>&nbsp;</td><td>论文SB01</td>", b.Html);
		b.Post(new() { ["DegreeTypeDrop"] = "S2" }, "$DegreeTypeDrop");
		Assert.Contains("(共1人)", b.Html);
		Assert.Contains("<td>SB02</td>", b.Html);
		Assert.DoesNotContain("SB01", b.Html);
		// Linkbutton2 is 打印. It answers with a script opening dyxwsbPrint.aspx.
		Assert.Contains("window.open('dyxwsbPrint.aspx')", b.Post(new(), "$Linkbutton2"));
	}
	/// <summary>ProposalReviewPage and ProposalReviewExtendedPage (with 评阅意见): proposals of 同等学力 students (xsfl 30/31) whose topic passed (sftg 1) or that passed (2); 通过 passes one, 全部通过 with 审核通过即开题 passes all and opens their topics (py_ktbg, read back as EditdbxxInfo's start date), 退回 sends one back.</summary>
	[Theory]
	[InlineData("ProposalReviewPage", "KT")]
	[InlineData("ProposalReviewExtendedPage", "KE")]
	public void ProposalReviewPagePassesAndFailsProposals(string page, string k)
	{
		Site.Sql("update xw_lwktbgsqb set sftg='9' delete from jsbh_dsbh where jsbh='admin'");	// the other case's proposals out of every list; admin no supervisor (Scheduling1Tests make it one)
		// Each case has three proposals, KT01..KT03 or KE01..KE03. All are xsfl 30, status 1 and
		// sftg 1, with 5 attending, 4 for and 1 against, and a seven-character review remark.
		foreach (var xh in new[] { k + "01", k + "02", k + "03" })
		{
			Site.Sql("insert into xj (xh, xm, xsfl, status, yxsh) values (@p0, @p1, '30', '1', 'KTY')", xh, "开题" + xh);
			Site.Sql("insert into xw_lwktbgsqb (xh, lwtm, sqrq, cxrs, tgrs, btgrs, sftg, pyyj) values (@p0, @p1, '2033-03-01', 5, 4, 1, '1', N'选题有意义很好')", xh, "题目" + xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains($"<a href=\"Degree/{page}.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get($"Degree/{page}.aspx");
		Assert.Contains("(共有3人)", b.Html);
		Assert.Contains($"<td>{k}01</td>", b.Html);
		Assert.Contains($"<td>题目{k}01</td>", b.Html);
		Assert.Contains("<td>2033-03-01</td>", b.Html);
		// Only the extended page shows the remark, cut to its first five characters plus "...", so
		// 选题有意义很好 becomes 选题有意义....
		if (page != "ProposalReviewPage") Assert.Contains("<td>选题有意义...</td>", b.Html);
		b.Post(new() { ["StudentIdStart"] = k + "02" }, "Image2.x");	// 查询 with a student number
		Assert.Contains("(共有1人)", b.Html);
		Assert.DoesNotContain($"<td>{k}01</td>", b.Html);
		b.Post(new() { ["StudentIdStart"] = "" }, "$cmdRefresh");	// 刷新 with the number cleared
		Assert.Contains("(共有3人)", b.Html);
		// ctl02 is the first row, K..01. LinkButton1 is 通过, so K..01 leaves the sftg 1 list and
		// two remain.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton1").Value);
		Assert.Contains("(共有2人)", b.Html);
		// Ticking 审核通过即开题 posts back and shows the warning that approval opens the topic at once.
		// The 全部通过 that follows therefore passes K..02 and K..03 with their topics opened.
		b.Post(new() { ["ApproveAllCheck"] = "on" }, "$ApproveAllCheck");
		Assert.Contains("审核通过后系统立即开题", b.Html);
		b.Post(new(), "$ApproveAllButton");
		Assert.Contains("(共有0人)", b.Html);
		// drostatus 2 lists the passed proposals, all three. LinkButton3 on the first row, K..01,
		// is 退回, which leaves two passed and puts K..01 back on the status 1 list.
		b.Post(new() { ["drostatus"] = "2" }, "$drostatus");
		Assert.Contains("(共有3人)", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton3").Value);
		Assert.Contains("(共有2人)", b.Html);
		b.Post(new() { ["drostatus"] = "1" }, "$drostatus");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains($"<td>{k}01</td>", b.Html);
		// K..02 was passed by 全部通过 with the box ticked, so EditdbxxInfo shows today's date as its
		// start date (ksrq). K..01, passed on its own and later sent back, shows no such date. The
		// expected date is read from the clock when the assertion runs.
		Assert.Contains($"value=\"{DateTime.Now:yyyy-MM-dd}\" name=\"ksrq\"", b.Get($"Degree/EditdbxxInfo.aspx?xh={k}02&user=gly"));
		Assert.DoesNotContain($"value=\"{DateTime.Now:yyyy-MM-dd}\" name=\"ksrq\"", b.Get($"Degree/EditdbxxInfo.aspx?xh={k}01&user=gly"));
		b.Get($"Degree/{page}.aspx");
		Assert.Contains($"/StudentRecords/tdxlsjbxx.aspx?xh={k}01", b.Html);	// the name's link
		// The name's link opens the 同等学力 record page, which shows the name stored in xj.
		Assert.Contains($"value=\"开题{k}01\"", b.Get($"StudentRecords/tdxlsjbxx.aspx?xh={k}01&Action=view"));
		// The school switch below concerns ProposalReviewPage only, so the extended case stops
		// here.
		if (page != "ProposalReviewPage") return;
		// The try makes sure xxdm is reset to 10000 even when an assert inside fails, so other
		// tests do not run with the switched school code.
		try
		{
			Site.Sql("update syspara set xxdm='10462'");	// that school reviews with 评阅意见
			b.Get("Degree/ProposalReviewPage.aspx");
			// With xxdm set to 10462, ProposalReviewPage redirects to the extended page, which
			// shows the shortened remark.
			Assert.EndsWith("/Degree/ProposalReviewExtendedPage.aspx", b.Url.AbsolutePath);
			Assert.Contains("<td>选题有意义...</td>", b.Html);
		}
		finally { Site.Sql("update syspara set xxdm='10000'"); }
	}
	/// <summary>
	/// Six proposals with sftg 1, KU01..KU06 or KX01..KX06, and one 全部通过 must pass all six however
	/// the grid pages them, leaving the count at 0.
	/// </summary>
	[Theory]
	[InlineData("ProposalReviewPage", "KU")]
	[InlineData("ProposalReviewExtendedPage", "KX")]
	public void ProposalReviewPagePassesAllPagesOfTheList(string page, string k)
	{
		Site.Sql("update xw_lwktbgsqb set sftg='9' delete from jsbh_dsbh where jsbh='admin'");
		for (int i = 1; i <= 6; i++)
		{
			Site.Sql("insert into xj (xh, xm, xsfl, status, yxsh) values (@p0, @p1, '30', '1', 'KTY')", k + "0" + i, "全过" + i);
			Site.Sql("insert into xw_lwktbgsqb (xh, lwtm, sqrq, sftg) values (@p0, N'题目', '2033-03-01', '1')", k + "0" + i);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		// The page lists the sftg 1 proposals on the first Get without a query, so the count is
		// already there.
		Assert.Contains("(共有6人)", b.Get($"Degree/{page}.aspx"));
		Assert.Contains("(共有0人)", b.Post(new(), "$ApproveAllButton"));
	}
	/// <summary>ProposalReviewPage2: topics of 同等学力 proposals (xsfl 30/31) not yet reviewed (sftg 0) or reviewed (1); 通过 passes one, 全部通过 all of them, over every page (with 审核通过即开题 opening their topics: py_ktbg, read back as EditdbxxInfo's start date), 打回 (reviewed ones) sends one back.</summary>
	[Fact]
	public void ProposalReviewPage2PassesTopicsAndSendsOneBack()
	{
		// Only admin's supervisor link is removed here. Other tests' proposals stay, and the
		// student-number range keeps them out of these lists.
		Site.Sql("delete from jsbh_dsbh where jsbh='admin'");
		// TM01..TM03 are xsfl 31 with sftg 0, so their topics are not yet reviewed.
		foreach (var xh in new[] { "TM01", "TM02", "TM03" })
		{
			Site.Sql("insert into xj (xh, xm, xsfl, yxsh) values (@p0, @p1, '31', 'TMY')", xh, "题目" + xh);
			Site.Sql("insert into xw_lwktbgsqb (xh, lwtm, sqrq, sftg) values (@p0, @p1, '2034-03-01', '0')", xh, "论文" + xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/ProposalReviewPage2.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/ProposalReviewPage2.aspx");
		// The From and To boxes bound the student numbers, TM01 to TM03 inclusive, and the range
		// stays in the form for the posts that follow.
		b.Post(new() { ["StudentIdFromBox"] = "TM01", ["StudentIdToBox"] = "TM03" }, "Image2.x");
		Assert.Contains("(共有3人)", b.Html);
		Assert.Contains("<td>TM01</td>", b.Html);
		// The name links to StudentBasicInfoPage in view mode, which a later test opens.
		Assert.Contains("StudentBasicInfoPage.aspx?xh=TM01&amp;Action=view", b.Html);
		Assert.Contains("<td>论文TM01</td>", b.Html);
		// 打回 belongs to reviewed rows only, so the unreviewed list has none.
		Assert.DoesNotContain("打回", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton1").Value);
		Assert.Contains("(共有2人)", b.Html);
		Assert.DoesNotContain("<td>TM01</td>", b.Html);
		// 全部通过 without 审核通过即开题 passes TM02 and TM03 but opens no topic. The ksrq check on TM02
		// further down relies on that.
		b.Post(new(), "$ApproveAllButton");
		Assert.Contains("(共有0人)", b.Html);
		b.Post(new() { ["drostatus"] = "1" }, "$drostatus");
		Assert.Contains("(共有3人)", b.Html);
		// On the reviewed list the first row is TM01. LinkButton3 is 打回, which returns it to the
		// unreviewed list.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton3").Value);
		Assert.Contains("(共有2人)", b.Html);
		b.Post(new() { ["drostatus"] = "0" }, "$drostatus");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>TM01</td>", b.Html);
		// With the box ticked, 全部通过 passes TM01 again and opens its topic, so its start date is
		// today. TM02, passed earlier without the box, has no such date.
		b.Post(new() { ["ImmediateOpenCheck"] = "on" }, "$ImmediateOpenCheck");
		Assert.Contains("(共有0人)", b.Post(new(), "$ApproveAllButton"));
		Assert.Contains($"value=\"{DateTime.Now:yyyy-MM-dd}\" name=\"ksrq\"", b.Get("Degree/EditdbxxInfo.aspx?xh=TM01&user=gly"));	// 审核通过即开题 opened the topic
		Assert.DoesNotContain($"value=\"{DateTime.Now:yyyy-MM-dd}\" name=\"ksrq\"", b.Get("Degree/EditdbxxInfo.aspx?xh=TM02&user=gly"));
		for (int i = 1; i <= 6; i++)	// more than the page of 5
		{
			Site.Sql("insert into xj (xh, xm, xsfl, yxsh) values (@p0, N'多页', '31', 'TMY')", "TP0" + i);
			Site.Sql("insert into xw_lwktbgsqb (xh, lwtm, sqrq, sftg) values (@p0, N'论文', '2034-03-01', '0')", "TP0" + i);
		}
		// TP01..TP06 are six unreviewed topics in a fresh number range, and the query must list
		// all six before the pass-all.
		b.Get("Degree/ProposalReviewPage2.aspx");
		Assert.Contains("(共有6人)", b.Post(new() { ["StudentIdFromBox"] = "TP01", ["StudentIdToBox"] = "TP06" }, "Image2.x"));
		Assert.Contains("(共有0人)", b.Post(new(), "$ApproveAllButton"));	// 全部通过 passes every page
	}
	/// <summary>ProposalReviewEditPage: where the school is 10462, ProposalReviewPage2 sends one here; the same review (全部通过 with 审核通过即开题 opening the topics), and 详细 opens the proposal's detail.</summary>
	[Fact]
	public void ProposalReviewEditPageReviewsTopicsAndOpensTheDetail()
	{
		Site.Sql("delete from jsbh_dsbh where jsbh='admin'");
		// TE01 and TE02 are xsfl 30 with sftg 0 and no department.
		foreach (var xh in new[] { "TE01", "TE02" })
		{
			Site.Sql("insert into xj (xh, xm, xsfl) values (@p0, @p1, '30')", xh, "详细" + xh);
			Site.Sql("insert into xw_lwktbgsqb (xh, lwtm, sftg) values (@p0, @p1, '0')", xh, "论文" + xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		// The school code is switched only for the one Get that triggers the redirect, and
		// restored in finally before any assert, so a failing assert cannot leave xxdm at 10462.
		// The Browser stays on ProposalReviewEditPage for the later posts.
		try
		{
			Site.Sql("update syspara set xxdm='10462'");
			b.Get("Degree/ProposalReviewPage2.aspx");
		}
		finally { Site.Sql("update syspara set xxdm='10000'"); }
		Assert.EndsWith("Degree/ProposalReviewEditPage.aspx", b.Url.ToString());
		// Only the start number TE02 is given, and the list holds that student alone.
		b.Post(new() { ["StudentIdFromBox"] = "TE02", ["StudentIdToBox"] = "" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		b.Post(new() { ["StudentIdFromBox"] = "TE01", ["StudentIdToBox"] = "TE02" }, "$cmdRefresh");	// 刷新 lists with the numbers given
		Assert.Contains("(共有2人)", b.Html);
		// LinkButton2 on the first row, TE01, is 详细. It answers with a script opening the
		// Scheduling module's detail page for that student.
		Assert.Contains("window.open('../Scheduling/ktbgshdetail.aspx?xh=TE01'", b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton2").Value));
		// LinkButton1 on the same row passes TE01, leaving TE02 unreviewed.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl02\$LinkButton1").Value);
		Assert.Contains("(共有1人)", b.Html);
		b.Post(new() { ["drostatus"] = "1" }, "$drostatus");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>TE01</td>", b.Html);
		// The reviewed list offers 打回 for TE01.
		Assert.Contains("打回", b.Html);
		b.Post(new() { ["drostatus"] = "0" }, "$drostatus");
		// Back on the unreviewed rows, ticking 审核通过即开题 and passing all opens TE02's topic with
		// today's date. TE01, passed singly without the box, has none.
		b.Post(new() { ["ImmediateOpenCheck"] = "on" }, "$ImmediateOpenCheck");
		Assert.Contains("(共有0人)", b.Post(new(), "$ApproveAllButton"));
		Assert.Contains($"value=\"{DateTime.Now:yyyy-MM-dd}\" name=\"ksrq\"", b.Get("Degree/EditdbxxInfo.aspx?xh=TE02&user=gly"));	// 审核通过即开题 opened the topic
		Assert.DoesNotContain($"value=\"{DateTime.Now:yyyy-MM-dd}\" name=\"ksrq\"", b.Get("Degree/EditdbxxInfo.aspx?xh=TE01&user=gly"));
		for (int i = 1; i <= 6; i++)	// more than the page of 5
		{
			Site.Sql("insert into xj (xh, xm, xsfl) values (@p0, N'多页', '30')", "TF0" + i);
			Site.Sql("insert into xw_lwktbgsqb (xh, lwtm, sftg) values (@p0, N'论文', '0')", "TF0" + i);
		}
		b.Get("Degree/ProposalReviewEditPage.aspx");
		Assert.Contains("(共有6人)", b.Post(new() { ["StudentIdFromBox"] = "TF01", ["StudentIdToBox"] = "TF06" }, "Image2.x"));
		Assert.Contains("(共有0人)", b.Post(new(), "$ApproveAllButton"));	// 全部通过 passes every page
	}
	/// <summary>StudentBasicInfoPage: the student's record (department, major, supervisor, codes) and thesis, opened from a name in ProposalReviewPage2.</summary>
	[Fact]
	public void StudentBasicInfoPageShowsTheRecordAndThesisOfAStudent()
	{
		// Every code of the record is set so each drop-down can be checked for its selected
		// option. Major SBZ1 is tied to department SBY through py_xs_zy, supervisor SBDS belongs
		// to SBY, B1 is used for political status, ethnicity and education, and B2 for the degree
		// held on entry.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('SBY', N'基本学院')");
		Site.Sql("insert into py_zy (zydm, mc) values ('SBZ1', N'基本专业')");
		Site.Sql("insert into py_xs_zy (xslb, xsbh, zydm) values ('0', 'SBY', 'SBZ1')");
		Site.Sql("insert into xk_dsxx (dsbh, dsxm, yxsh) values ('SBDS', N'吴导师', 'SBY')");
		Site.Sql("insert into dm_zzmm (zzmmm, zzmm) values ('B1', N'党员')");
		Site.Sql("insert into dm_mz (mzm, mz) values ('B1', N'汉族')");
		Site.Sql("insert into dm_whcd (whcdm, whcd) values ('B1', N'本科')");
		Site.Sql("insert into dm_zgxw (xwm, xw) values ('B1', N'博士'), ('B2', N'硕士'), ('B3', N'学士')");
		Site.Sql("insert into xj (xh, xm, xb, yxsh, zydm, dsbh, zzmmm, mzm, whcdm, rxqxwm, csrq, jtdz, xsfl) values ('SB11', N'基本一', N'女', 'SBY', 'SBZ1', 'SBDS', 'B1', 'B1', 'B1', 'B2', '1990-02-03', N'三号路', '31')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwztc, lwksrq, lwzy) values ('SB11', N'基本论文', N'主题', '2034-01-02', N'摘要内容')");
		// The proposal row with sftg 0 puts SB11 on ProposalReviewPage2's unreviewed list, the
		// page its record is opened from.
		Site.Sql("insert into xw_lwktbgsqb (xh, sftg) values ('SB11', '0')");
		Site.Sql("insert into xj_tkxxb (xh, tkwymc, tkwyrq, zhksmc) values ('SB11', N'基本英语', '2033-06-01', N'基本综合')");	// no date of the 综合考试
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/ProposalReviewPage2.aspx");
		b.Post(new() { ["StudentIdFromBox"] = "SB11" }, "Image2.x");
		// The grid writes the link with &amp;, and HtmlDecode turns it into the real query string
		// before it is requested.
		b.Get(WebUtility.HtmlDecode(Regex.Match(b.Html, @"Degree/StudentBasicInfoPage\.aspx\?xh=SB11&amp;Action=view").Value));
		Assert.Contains("value=\"基本一\"", b.Html);
		// Each entry is the value and text of an option that must be selected. For example,
		// SBY">基本学院 checks <option selected="selected" value="SBY">基本学院.
		foreach (var o in new[] { "SBY\">基本学院", "SBZ1\">基本专业", "SBDS\">吴导师", "女\">女", "B1\">党员", "B1\">汉族", "B1\">本科", "B2\">硕士" })
			Assert.Contains("<option selected=\"selected\" value=\"" + o, b.Html);
		Assert.Contains("value=\"1990-02-03\"", b.Html);
		Assert.Contains("value=\"三号路\"", b.Html);
		Assert.Contains("value=\"基本论文\"", b.Html);
		Assert.Contains("value=\"2034-01-02\"", b.Html);
		Assert.Contains("摘要内容</textarea>", b.Html);
		Assert.Contains("value=\"基本英语\"", b.Html);	// the exams of the student shown, not of the user logged in
		Assert.Contains("value=\"2033-06-01\"", b.Html);
		Assert.Contains("value=\"基本综合\"", b.Html);
		// lnkExit answers with window.close() instead of navigating.
		Assert.Contains("window.close()", b.Post(new(), "$lnkExit"));
	}
	/// <summary>DefenseResultPage: the defence votes of the chosen students with their result (通过 when the thesis passed, bydbtg 1), all, passed or failed, by name or date; 打印 prints the list.</summary>
	[Fact]
	public void DefenseResultPageListsTheResultsAndPrintsThem()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('RSL', N'结果类', '11')");
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('RSY', N'结果学院')");
		Site.Sql("insert into py_zy (zydm, mc) values ('RSZ', N'结果专业')");
		// RP01 has status 3 and bydbtg 1 and was defended on 2035-06-10. RP02 has status 1 and
		// bydbtg 0 and was defended on 2035-06-20. Both have 5 voters, 4 agreeing and 1 against,
		// so only the result column and the date tell them apart.
		foreach (var (xh, xm, st, tg, rq) in new[] { ("RP01", "甲结果", "3", "1", "2035-06-10"), ("RP02", "乙结果", "1", "0", "2035-06-20") })
		{
			Site.Sql("insert into xj (xh, xm, xslb, xsfl, yxsh, zydm, nj) values (@p0, @p1, 'RSL', '11', 'RSY', 'RSZ', '2032')", xh, xm);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, status, bydbtg) values (@p0, @p1, @p2, @p3)", xh, "论文" + xh, st, tg);
			Site.Sql("insert into xw_lwdbxx (xh, dbrq, cjbjs, tys, fds) values (@p0, @p1, 5, 4, 1)", xh, rq);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/DefenseResultPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/DefenseResultPage.aspx");
		b.Post(new() { ["DrpStudentType"] = "RSL" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);
		// The year 2032 comes from xj.nj and the major from py_zy, and the date shows with
		// slashes.
		Assert.Contains("<td>RP01</td><td>甲结果</td><td>2032</td><td>结果学院</td><td>论文RP01</td><td>2035/06/10</td><td>5</td><td>4</td><td>1</td><td>结果专业</td><td>通过</td>", b.Html);
		Assert.Contains("<td>RP02</td><td>乙结果</td><td>2032</td><td>结果学院</td><td>论文RP02</td><td>2035/06/20</td><td>5</td><td>4</td><td>1</td><td>结果专业</td><td>未通过</td>", b.Html);
		// The three radio buttons share the group jg. Each posts back on change, so the posted
		// value and the event target name the same button.
		b.Post(new() { ["jg"] = "RadioFailed" }, "$RadioFailed");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>RP02</td>", b.Html);
		b.Post(new() { ["jg"] = "rdotg" }, "$rdotg");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>RP01</td>", b.Html);
		// RadioAll together with 包含 on the name 乙 lists RP02 only.
		b.Post(new() { ["jg"] = "RadioAll", ["drpCode2"] = "like", ["TxtStudentName"] = "乙" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>RP02</td>", b.Html);
		// With the name cleared, 2035-06-01 to 2035-06-15 covers RP01's 06-10 but not RP02's
		// 06-20.
		b.Post(new() { ["TxtStudentName"] = "", ["TxtDate"] = "2035-06-01", ["TxtDateEnd"] = "2035-06-15" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>RP01</td>", b.Html);
		// 打印 answers with a doPrint link for wjxstjReport. The report, fetched in the same
		// session, shows the last list and its title.
		Assert.Contains("doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$Linkbutton2"));
		Assert.Contains("甲结果", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
		Assert.Contains("毕业答辩结果", b.Html);
	}
	/// <summary>SubcommitteeDiscussionListPage: the defended students of a committee's departments and degree type; 生成名单 puts the chosen ones on the year's batch (not one with a disciplinary record), 取消名单 takes one off (not one already discussed).</summary>
	[Fact]
	public void SubcommitteeDiscussionListPageGeneratesAndCancelsTheList()
	{
		// F901 covers department FMY, degree type F1 is reached through category FML, and dm_cf
		// code 5 names the penalty FM03 carries.
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz) values ('F901', N'名单分委会', '1')");
		Site.Sql("insert into xw_fwh_yx (fwhbh, yxsh) values ('F901', 'FMY')");
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('F1', N'名单硕士')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xwlx) values ('FML', N'名单类', 'F1')");
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('FMY', N'名单学院')");
		Site.Sql("insert into py_zy (zydm, mc) values ('FMZ', N'名单专业')");
		Site.Sql("insert into dm_cf (cfm, cf) values ('5', N'留校察看')");
		foreach (var xh in new[] { "FM01", "FM02", "FM03" })
		{
			Site.Sql("insert into xj (xh, xm, xsfl, zydm, yxsh, xslb) values (@p0, @p1, '11', 'FMZ', 'FMY', 'FML')", xh, "名单" + xh);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values (@p0, @p1, '2')", xh, "论文" + xh);
		}
		// A row in xw_fwhxx is what marks FM02 as already discussed, shown as 已讨论 in blue.
		Site.Sql("insert into xw_fwhxx (xh) values ('FM02')");
		// FM03 has a penalty row with code 5 and zfbz 0. When FM03 is chosen, the page reports it
		// by the penalty's name.
		Site.Sql("insert into xj_cfxx (xh, cfm, zfbz) values ('FM03', '5', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/SubcommitteeDiscussionListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/SubcommitteeDiscussionListPage.aspx");
		b.Post(new() { ["DegreeCommitteeList"] = "F901", ["DegreeTypeList"] = "F1" }, "cmdQuery.x");
		Assert.Contains("(共3人)", b.Html);
		Assert.Contains("<td>FM01</td><td>名单FM01</td><td>名单学院</td><td>名单专业</td><td>&nbsp;</td><td>名单硕士</td><td>&nbsp;</td><td>未讨论</td>", b.Html);
		Assert.Contains("<td>FM02</td><td>名单FM02</td><td>名单学院</td><td>名单专业</td><td>&nbsp;</td><td>名单硕士</td><td>&nbsp;</td><td style=\"color:Blue;\">已讨论</td>", b.Html);
		// Generating with nothing ticked is refused.
		Assert.Contains("alert('请选择需要生成名单的学生!')", b.Post(new(), "GenerateImage.x"));
		// The checkbox of ctl03 is FM03's. The alert names the student and gives the penalty text
		// from dm_cf.
		Assert.Contains("alert('姓名为名单FM03的学生有<<留校察看>>的违纪信息，不能生成上会讨论名单!')", b.Post(new() { ["dgData$ctl03$chkSel"] = "on" }, "GenerateImage.x"));
		// The page is reloaded so the refused selection does not carry over.
		b.Get("Degree/SubcommitteeDiscussionListPage.aspx");
		b.Post(new() { ["DegreeCommitteeList"] = "F901", ["DegreeTypeList"] = "F1", ["BatchList"] = "2" }, "cmdQuery.x");
		// With batch 2 chosen, FM01 and FM02 are ticked (ctl01 and ctl02) and the list is
		// generated.
		b.Post(new() { ["dgData$ctl01$chkSel"] = "on", ["dgData$ctl02$chkSel"] = "on" }, "GenerateImage.x");
		// FM01 now shows the current year followed by 年 2, and the expected year comes from
		// DateTime.Now when the test runs. FM02 keeps 已讨论.
		Assert.Contains($"<td>FM01</td><td>名单FM01</td><td>名单学院</td><td>名单专业</td><td>&nbsp;</td><td>名单硕士</td><td>{DateTime.Now:yyyy}年 2</td>", b.Html);
		Assert.Contains($"<td>{DateTime.Now:yyyy}年 2</td><td style=\"color:Blue;\">已讨论</td>", b.Html);
		// Cancelling FM02 is refused because it has already been discussed.
		Assert.Contains("alert('姓名为名单FM02的学生已经讨论过，不能取消分委会名单！')", b.Post(new() { ["dgData$ctl02$chkSel"] = "on" }, "CancelImage.x"));
		b.Get("Degree/SubcommitteeDiscussionListPage.aspx");
		b.Post(new() { ["DegreeCommitteeList"] = "F901", ["DegreeTypeList"] = "F1" }, "cmdQuery.x");
		b.Post(new() { ["dgData$ctl01$chkSel"] = "on" }, "CancelImage.x");
		// Cancelling FM01 on a fresh query returns its year-and-batch column to &nbsp;.
		Assert.Contains("<td>FM01</td><td>名单FM01</td><td>名单学院</td><td>名单专业</td><td>&nbsp;</td><td>名单硕士</td><td>&nbsp;</td>", b.Html);
	}
	/// <summary>SubcommitteeReviewPage: a committee's discussion results of a year's batch, passed or not, of a degree type; 打回 sends a student back to the next batch (its result moves to xw_fwhxx_wtg, off the list).</summary>
	[Fact]
	public void SubcommitteeReviewPageListsTheResultsAndSendsOneBack()
	{
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz) values ('G901', N'结果分委会', '1')");
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('G1', N'结果硕士')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xwlx) values ('GRL', N'结果类', 'G1')");
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('GRY', N'讨论学院')");
		// SQ01 and SQ02 passed (shjg 1) and SQ03 did not, all in batch 1 of 2036 for G901. Each
		// row stores its own degree type, supervisor and major names, and the page shows them as
		// stored.
		foreach (var (xh, jg) in new[] { ("SQ01", "1"), ("SQ02", "1"), ("SQ03", "0") })
		{
			Site.Sql("insert into xj (xh, xm, xslb, yxsh) values (@p0, @p1, 'GRL', 'GRY')", xh, "讨论" + xh);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values (@p0, @p1, '2')", xh, "论文" + xh);
			Site.Sql("insert into xw_fwhxx (xh, xm, xwhdm, xwlx, dsxm, zymc, synd, pc, shjg) values (@p0, @p1, 'G901', N'结果硕士', N'郑导师', N'讨论专业', '2036', '1', @p2)", xh, "讨论" + xh, jg);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/SubcommitteeReviewPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/SubcommitteeReviewPage.aspx");
		// Committee and year each post back to refill the lists that depend on them, and the
		// degree type is then chosen with the query button.
		b.Post(new() { ["DegreeDropDown"] = "G901" }, "$DegreeDropDown");
		b.Post(new() { ["YearDropDown"] = "2036" }, "$YearDropDown");
		b.Post(new() { ["DegreeTypeDropDown"] = "G1" }, "cmdQuery.x");
		// The result filter starts on passed, so 2 of the 3 are listed.
		Assert.Contains("(共2人)", b.Html);
		Assert.Contains("<td>SQ01</td><td>讨论SQ01</td><td>讨论学院</td><td>讨论专业</td><td>郑导师</td><td>结果硕士</td><td>2036 1</td><td>通过</td>", b.Html);
		b.Post(new() { ["droshjg"] = "0" }, "$droshjg");
		Assert.Contains("(共1人)", b.Html);
		Assert.Contains("<td>SQ03</td><td>讨论SQ03</td><td>讨论学院</td><td>讨论专业</td><td>郑导师</td><td>结果硕士</td><td>2036 1</td><td>未通过</td>", b.Html);
		b.Post(new() { ["droshjg"] = "1" }, "$droshjg");
		// With passed rows showing, LinkButton1 on the first row, SQ01, is 打回. SQ01 leaves the
		// list and SQ02 stays.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.Contains("(共1人)", b.Html);
		Assert.DoesNotContain("SQ01", b.Html);
		Assert.Contains("<td>SQ02</td>", b.Html);
	}
	/// <summary>DegreeCommitteeVotePage: the students a committee (a school committee, code ..00: all its committees) passed in a year's batch; the votes filled in for all (批量填入) and saved with their result, not more votes than members; 打回 sends one back.</summary>
	[Fact]
	public void DegreeCommitteeVotePageSavesTheVotesOfABatch()
	{
		// H900 has 9 members (zrs) and H901 has 5. H900's code ends in 00, so choosing it covers
		// H901's students HV01 and HV02.
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz, zrs) values ('H900', N'表决校委会', '1', 9), ('H901', N'表决分委会', '1', 5)");
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('H1', N'表决硕士')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xwlx) values ('HVL', N'表决类', 'H1')");
		foreach (var xh in new[] { "HV01", "HV02" })
		{
			Site.Sql("insert into xj (xh, xm, xslb) values (@p0, @p1, 'HVL')", xh, "表决" + xh);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values (@p0, @p1, '2')", xh, "论文" + xh);
			// Each student has passed (shjg 1) in xw_fwhxx and is on the discussion list of batch
			// 1 of 2037.
			Site.Sql("insert into xw_fwhxx (xh, xm, xwhdm, xwlx, synd, pc, shjg) values (@p0, @p1, 'H901', N'表决硕士', '2037', '1', '1')", xh, "表决" + xh);
			Site.Sql("insert into xw_fwh_tlmdscb values ('2037', '1', @p0, 'H901')", xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/DegreeCommitteeVotePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/DegreeCommitteeVotePage.aspx");
		b.Post(new() { ["DegreeCommitteeDrop"] = "H900" }, "$DegreeCommitteeDrop");
		b.Post(new() { ["YearDrop"] = "2037" }, "$YearDrop");
		b.Post(new() { ["DegreeTypeDrop"] = "H1" }, "$DegreeTypeDrop");
		Assert.Contains("学生清单(共2人)", b.Html);
		Assert.Contains("<td>HV01</td><td>表决HV01</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>表决硕士</td><td>2037 1</td>", b.Html);
		// plsave fills the batch values into every row: committee 9, 8 agreeing, 1 against and 0
		// absent. The first row's vote box then holds 8.
		b.Post(new() { ["CommitteeSizeBox"] = "9", ["txttyrs"] = "8", ["DisagreeCountBox"] = "1", ["AbsentCountBox"] = "0" }, "plsave");
		Assert.Matches(@"value=""8""[^>]*name=""dgData\$ctl01\$TextBox1""", b.Html);
		// cmdRefresh saves. Raising the second row's agreeing votes to 9, with 1 against and 0
		// absent, is refused as not matching the 9-member committee.
		Assert.Contains("表决HV02表决票数与校委会人数不符", b.Post(new() { ["dgData$ctl02$TextBox1"] = "9" }, "$cmdRefresh"));
		// With 8 agreeing, the save succeeds and HV02 is stored as 不通过. The passed filter then
		// shows HV01 with its 8, and the not-passed filter shows HV02.
		Assert.Contains("保存成功!", b.Post(new() { ["dgData$ctl02$TextBox1"] = "8", ["dgData$ctl02$drpbjjg"] = "不通过" }, "$cmdRefresh"));
		b.Post(new() { ["bjjg"] = "rdotg" }, "$rdotg");
		Assert.Contains("学生清单(共1人)", b.Html);
		Assert.Contains("<td>HV01</td>", b.Html);
		Assert.Contains("value=\"8\"", b.Html);
		b.Post(new() { ["bjjg"] = "NotPassedRadio" }, "$NotPassedRadio");
		Assert.Contains("学生清单(共1人)", b.Html);
		// 打回 on HV02 empties the not-passed list.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.Contains("学生清单(共0人)", b.Html);
	}
	/// <summary>dbtljgsh (审核, from DefenseResultsPage): the defence committee's members are added, edited and removed (name and phone required, counts by title follow); the votes are submitted once (a 硕士 needs 3 members, no more voters than members, 2/3 agreeing), then locked.</summary>
	[Fact]
	public void DbtljgshKeepsTheCommitteeAndSubmitsTheVotesOnce()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('DBL', N'审核类', '10')");
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('DBY', N'审核学院')");
		Site.Sql("insert into py_zy (zydm, mc) values ('DBZ', N'审核专业')");
		// DB01 is xsfl 10, the case the 硕士生 minimum-attendance alert applies to. It has an
		// unreviewed result (dbwyhbh 0) and no committee members yet.
		Site.Sql("insert into xj (xh, xm, xslb, xsfl, yxsh, zydm, status) values ('DB01', N'答辩甲', 'DBL', '10', 'DBY', 'DBZ', '1')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values ('DB01', N'委员会论文', '1')");
		Site.Sql("insert into xw_lwdbxx (xh, dbrq, dbwyhbh) values ('DB01', '2038-06-01', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/DefenseResultsPage.aspx");
		b.Post(new() { ["drpxslb"] = "DBL" }, "Image2.x");
		// The 审核 link is taken from the list and HTML-decoded, and its exit=xls decides where a
		// submit returns.
		b.Get("Degree/" + WebUtility.HtmlDecode(Regex.Match(b.Html, @"dbtljgsh\.aspx\?id=DB01&amp;exit=xls").Value));
		Assert.Contains("<span id=\"lbllwtm\">委员会论文</span>", b.Html);
		Assert.Contains("value=\"2038-06-01\"", b.Html);
		// Add posts a member's name, title code, phone and a fixed workplace through the grid
		// footer's lnkAdd. The footer control's name is matched from the current page on each
		// call.
		string Add(string mc, string zw, string lxdh) => b.Post(new() { ["txtmc"] = mc, ["drozw"] = zw, ["txtlxdh"] = lxdh, ["txtgzdw"] = "某大学" }, "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkAdd").Value);
		// The name is checked first, then the phone.
		Assert.Contains("alert('请输入姓名!')", Add("", "1", "1"));
		Assert.Contains("alert('请输入成员联系电话!')", Add("王委员", "1", ""));
		// Title code 1 shows as 正高 and 2 as 副高.
		Add("王委员", "1", "111");
		Add("李委员", "2", "222");
		Assert.Contains("<td>李委员</td><td>副高</td>", b.Html);
		// With only two members, 2 attending is refused by the three-member minimum.
		Assert.Contains("alert('硕士生答辩出席人数至少3人!')", b.Post(new() { ["txtcxrs"] = "2", ["txttyrs"] = "2", ["txtbtyrs"] = "0", ["txtqqrs"] = "0" }, "$cmdAdd"));
		// A third member makes three. The first row is then edited to rename it and tick the chair
		// box chksfzx1.
		Add("赵委员", "3", "333");
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkEdit").Value);
		b.Post(new() { ["txtmc1"] = "王主席", ["chksfzx1"] = "on" }, "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkUpdate").Value);
		Assert.Contains("<td>王主席</td><td>正高</td>", b.Html);
		// txtjsrs shows 1, matching the one member with title code 1 after the edit.
		Assert.Matches(@"value=""1""[^>]*name=""txtjsrs""", b.Html);
		// 4 voters against 3 members is refused.
		Assert.Contains("alert('参加表决人数不能大于总人数,请修改后保存！')", b.Post(new() { ["txtcxrs"] = "4", ["txttyrs"] = "4", ["txtbtyrs"] = "0", ["txtqqrs"] = "0" }, "$cmdAdd"));
		// 1 of 3 agreeing is refused, since 1/3 is under two thirds.
		Assert.Contains("alert('同意人数未超过总人数的2/3,不能提交保存!')", b.Post(new() { ["txtcxrs"] = "3", ["txttyrs"] = "1", ["txtbtyrs"] = "2", ["txtqqrs"] = "0" }, "$cmdAdd"));
		// 3 of 3 with grade 良好 is accepted, and the page returns to DefenseResultsPage as exit=xls
		// says.
		b.Post(new() { ["txtcxrs"] = "3", ["txttyrs"] = "3", ["txtbtyrs"] = "0", ["txtqqrs"] = "0", ["drpdbcj"] = "良好" }, "$cmdAdd");
		Assert.EndsWith("Degree/DefenseResultsPage.aspx", b.Url.ToString());
		// Reopening shows the lock message, the saved grade selected and no edit links.
		b.Get("Degree/dbtljgsh.aspx?id=DB01&exit=xls");
		Assert.Contains("该信息己提交分委会，不可以修改", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"良好\">", b.Html);
		Assert.DoesNotContain("lnkEdit", b.Html);
		// dbtljgxg lists the same members. Its LinkButton1 on the first row removes the chair and
		// leaves the others.
		b.Get("Degree/dbtljgxg.aspx?id=DB01&exit=xls");
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.DoesNotContain("王主席", b.Html);
		Assert.Contains("<td>李委员</td>", b.Html);
	}
	/// <summary>dbtljgxg (修改, from DefenseResultsPage): the submitted votes shown and saved again (2/3 agreeing), back to DefenseResultPage where the result shows.</summary>
	[Fact]
	public void DbtljgxgSavesTheVotesAgain()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('DXL', N'修改类', '12')");
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('DXY', N'修改学院')");
		Site.Sql("insert into py_zy (zydm, mc) values ('DXZ', N'修改专业')");
		Site.Sql("insert into xj (xh, xm, xslb, xsfl, yxsh, zydm, status) values ('DX01', N'修改甲', 'DXL', '12', 'DXY', 'DXZ', '1')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, status, bydbtg) values ('DX01', N'修改论文', '2', '1')");
		// DX01 already has a reviewed result (dbwyhbh 1) of 3 voters all agreeing, and three
		// members with title 1.
		Site.Sql("insert into xw_lwdbxx (xh, dbrq, cjbjs, tys, fds, qqs, dbcj, dbwyhbh) values ('DX01', '2038-06-02', 3, 3, 0, 0, N'良好', '1')");
		foreach (var m in new[] { "一", "二", "三" })
			Site.Sql("insert into by_dbwyhxx (bh, zcry, zw) values ('DX01', @p0, '1')", "委员" + m);
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/DefenseResultsPage.aspx");
		// Posting category and status 1 together, with drostatus as the target, lists DX01 with
		// its 修改 link.
		b.Post(new() { ["drpxslb"] = "DXL", ["drostatus"] = "1" }, "$drostatus");
		b.Get("Degree/" + WebUtility.HtmlDecode(Regex.Match(b.Html, @"dbtljgxg\.aspx\?id=DX01&amp;exit=xls").Value));
		Assert.Contains("<span id=\"ThesisTitleLabel\">修改论文</span>", b.Html);
		Assert.Contains("<td>委员三</td><td>正高</td>", b.Html);
		// TeacherCount shows 3, the members with title 1.
		Assert.Matches(@"value=""3""[^>]*name=""TeacherCount""", b.Html);
		// 1 agreeing and 2 against out of 3 is refused.
		Assert.Contains("alert('同意人数未超过总人数的2/3,不能提交保存!')", b.Post(new() { ["txttyrs"] = "1", ["DisagreeCount"] = "2" }, "$cmdAdd"));
		// 2 of 3 with the new date 2038-06-09 is accepted. The attendee count of 3 is not posted
		// and stays from the form.
		b.Post(new() { ["DefenseDateText"] = "2038-06-09", ["txttyrs"] = "2", ["DisagreeCount"] = "1" }, "$cmdAdd");
		Assert.EndsWith("Degree/DefenseResultPage.aspx", b.Url.ToString());
		b.Post(new() { ["txtxhValue"] = "DX01" }, "Image2.x");
		// DefenseResultPage then shows the new date and the counts 3, 2 and 1. nj is not set,
		// hence the &nbsp;.
		Assert.Contains("<td>DX01</td><td>修改甲</td><td>&nbsp;</td><td>修改学院</td><td>修改论文</td><td>2038/06/09</td><td>3</td><td>2</td><td>1</td><td>修改专业</td><td>通过</td>", b.Html);
	}
	/// <summary>dbtljgsh and dbtljgxg: the votes pass with two thirds agreeing (2 of 3) and not with 3 of 5.</summary>
	[Fact]
	public void DbtljgshAndDbtljgxgNeedTwoThirdsAgreeing()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('D3TL', N'三分类', '10')");
		Site.Sql("insert into xj (xh, xm, xslb, xsfl, status) values ('D3T01', N'三分甲', 'D3TL', '10', '1')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values ('D3T01', N'三分论文', '1')");
		Site.Sql("insert into xw_lwdbxx (xh, dbrq, dbwyhbh) values ('D3T01', '2038-06-03', '0')");
		// Five members are stored so that five attendees pass the member-count checks and only the
		// two-thirds rule decides.
		foreach (var m in new[] { "一", "二", "三", "四", "五" })
			Site.Sql("insert into by_dbwyhxx (bh, zcry, zw) values ('D3T01', @p0, '1')", "三分委员" + m);
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/dbtljgsh.aspx?id=D3T01&exit=xls");
		Assert.Contains("三分委员五", b.Html);
		// 3 of 5 is 60%, under two thirds, so it is refused.
		Assert.Contains("alert('同意人数未超过总人数的2/3,不能提交保存!')", b.Post(new() { ["txtcxrs"] = "5", ["txttyrs"] = "3", ["txtbtyrs"] = "2", ["txtqqrs"] = "0" }, "$cmdAdd"));
		// 2 of 3 is exactly two thirds and is accepted, returning to DefenseResultsPage.
		b.Post(new() { ["txtcxrs"] = "3", ["txttyrs"] = "2", ["txtbtyrs"] = "1", ["txtqqrs"] = "0", ["drpdbcj"] = "良好" }, "$cmdAdd");
		Assert.EndsWith("Degree/DefenseResultsPage.aspx", b.Url.ToString());
		b.Get("Degree/dbtljgxg.aspx?id=D3T01&exit=xls");
		// dbtljgxg applies the same rule under its own field names: 3 of 5 is refused and 2 of 3
		// is accepted, returning to DefenseResultPage.
		Assert.Contains("alert('同意人数未超过总人数的2/3,不能提交保存!')", b.Post(new() { ["AttendeeCount"] = "5", ["txttyrs"] = "3", ["DisagreeCount"] = "2" }, "$cmdAdd"));
		b.Post(new() { ["AttendeeCount"] = "3", ["txttyrs"] = "2", ["DisagreeCount"] = "1" }, "$cmdAdd");
		Assert.EndsWith("Degree/DefenseResultPage.aspx", b.Url.ToString());
	}
	/// <summary>DoctoralDegreeAnnouncement: the doctors (学位类型 2 or 4) a committee (..00: all of its committees) passed in a year's batch; printed and exported.</summary>
	[Fact]
	public void DoctoralDegreeAnnouncementListsTheDoctorsOfABatch()
	{
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz) values ('B900', N'公示校委会', '1'), ('B901', N'公示分委会', '1')");
		// All four rows belong to B901. BS01 (type 2, passed, batch 1) should list. BS02 is type
		// 1, BS04 did not pass (shjg 0), and BS03 is type 4 in batch 2.
		foreach (var (xh, lx, jg, pc) in new[] { ("BS01", "2", "1", "1"), ("BS02", "1", "1", "1"), ("BS03", "4", "1", "2"), ("BS04", "2", "0", "1") })
			Site.Sql("insert into xw_fwhxx (xh, xm, xwhdm, xwlxm, xwlx, zymc, lwtm, synd, pc, shjg) values (@p0, @p1, 'B901', @p2, N'博士', N'公示专业', @p3, '2039', @p4, @p5)", xh, "公示" + xh, lx, "论文" + xh, pc, jg);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/DoctoralDegreeAnnouncement.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/DoctoralDegreeAnnouncement.aspx");
		// B900 ends in 00 and covers B901. Button1 runs the query.
		b.Post(new() { ["SubjectList"] = "B900", ["YearList"] = "2039" }, "Button1");
		Assert.Contains("(共1人)", b.Html);
		Assert.Contains("<td>BS01</td><td>公示BS01</td><td>博士</td><td>公示专业</td><td>论文BS01</td>", b.Html);
		// Batch 2 lists BS03, the type 4 doctor.
		b.Post(new() { ["BatchList"] = "2" }, "Button1");
		Assert.Contains("(共1人)", b.Html);
		Assert.Contains("<td>BS03</td>", b.Html);
		Assert.Contains("doPrint.aspx?reportID=bssxxgsReport", b.Post(new(), "$Linkbutton1"));
		// The report title joins 2039年, batch 2 and 博士学位授予公示名单.
		Assert.Contains("2039年2博士学位授予公示名单", b.Get("NsoftReport/doPrint.aspx?reportID=bssxxgsReport"));
		Assert.Contains("公示BS03", b.Html);
		b.Get("Degree/DoctoralDegreeAnnouncement.aspx");
		b.Post(new() { ["SubjectList"] = "B901", ["YearList"] = "2039" }, "Button1");
		// The export answers with a window.open to a CSV whose name ends in 博士生公示名单.csv.
		Assert.Matches("window.open\\('[^']*博士生公示名单.csv", b.Post(new(), "$lnkToExcel"));
		b.Post(new() { ["YearList"] = "" }, "$YearList");	// back to all years: all batches again, the blank one first
		// The regex requires the blank option to come right after the select's opening tag,
		// selected or not, and a non-empty option to follow it.
		Assert.Matches("name=\"BatchList\"[^>]*>\\s*<option( selected=\"selected\")? value=\"\"></option>\\s*<option value=\"[^\"]+\">", b.Html);
		// With no year chosen, printing still answers with the report link.
		Assert.Contains("doPrint.aspx?reportID=bssxxgsReport", b.Post(new(), "$Linkbutton1"));
	}
	/// <summary>DegreeRosterPrint: the students of a degree type holding a degree certificate, of a year's batch (xw_fwhxx), with their discipline (门类 of 学术学位 xwlx 1/2); printed and exported.</summary>
	[Fact]
	public void DegreeRosterPrintListsTheCertificatesOfABatch()
	{
		Site.Sql("delete from dm_xwlx where xwlxm='1' insert into dm_xwlx (xwlxm, xwlx) values ('R1', N'名册硕士')");	// no name for xwlx 1 (SysMsgTests give it one)
		Site.Sql("insert into dm_xslb (xslbm, xslb, xwlx) values ('RRL', N'名册类', 'R1')");
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('RRY', N'名册学院')");
		// Major RRZ has jwzydm R70101, and R7, the only 门类 code added, is its first two
		// characters.
		Site.Sql("insert into py_zy (zydm, mc, jwzydm) values ('RRZ', N'名册专业', 'R70101')");
		Site.Sql("insert into xk_ml (mldm, mlmc) values ('R7', N'名册门类')");
		// RM01 has certificate ZS01 in batch 1, RM02 has a blank certificate in batch 1, and RM03
		// has ZS03 in batch 2. All received their degree on 2040-06-30.
		foreach (var (xh, zh, pc) in new[] { ("RM01", "ZS01", "1"), ("RM02", "", "1"), ("RM03", "ZS03", "2") })
		{
			Site.Sql("insert into xj (xh, xm, xslb, xsfl, zydm, yxsh, xwlx, xwzh, csrq, sxwrq) values (@p0, @p1, 'RRL', '11', 'RRZ', 'RRY', '1', @p2, '2000-01-02', '2040-06-30')", xh, "名册" + xh, zh);
			Site.Sql("insert into xw_fwhxx (xh, synd, pc) values (@p0, '2040', @p1)", xh, pc);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/DegreeRosterPrint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/DegreeRosterPrint.aspx");
		// Degree type R1 and year 2040 with the starting batch list RM01 only, since RM02 has no
		// certificate number.
		b.Post(new() { ["cboXWLX"] = "R1", ["drond"] = "2040" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Matches("<td>RM01</td><td>名册RM01</td><td>2000-01-02</td><td>ZS01</td><td>[^<]*</td><td>名册专业</td><td>名册门类</td><td>2040-06-30</td><td>名册学院</td>", b.Html);	// 学位类型 of xj.xwlx 1 (dm_xwlx), as SysMsgTests may have entered it
		// Batch 2 lists RM03.
		b.Post(new() { ["dropc"] = "2" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>RM03</td>", b.Html);
		Assert.DoesNotContain("RM02", b.Html);
		Assert.Contains("doPrint.aspx?reportID=gxwzsmdReport", b.Post(new(), "$Linkbutton1"));
		// The title joins 2040年, batch 2, the type name 名册硕士 and 学位证书名单.
		Assert.Contains("2040年2名册硕士学位证书名单", b.Get("NsoftReport/doPrint.aspx?reportID=gxwzsmdReport"));
		Assert.Contains("名册RM03", b.Html);
		b.Get("Degree/DegreeRosterPrint.aspx");
		b.Post(new() { ["cboXWLX"] = "R1", ["drond"] = "2040" }, "cmdQuery.x");
		// The CSV name is the type name followed by 证书名单.csv.
		Assert.Matches("window.open\\('[^']*名册硕士证书名单.csv", b.Post(new(), "$lnkToExcel"));
	}
	/// <summary>ProposalReviewQueryPage: proposals by student number range, application date and status (题目未审核 0, 题目已审核 1, 开题通过 2); 删除 removes the application and its topic.</summary>
	[Fact]
	public void ProposalReviewQueryPageFindsAndDeletesProposals()
	{
		// KQ01 and KQ02 have passed (sftg 2), in March and April. KQ03 is unreviewed (0) and dated
		// in March.
		foreach (var (xh, st, rq) in new[] { ("KQ01", "2", "2041-03-01"), ("KQ02", "2", "2041-04-01"), ("KQ03", "0", "2041-03-01") })
		{
			Site.Sql("insert into xj (xh, xm, yxsh) values (@p0, @p1, 'KQY')", xh, "查询" + xh);
			Site.Sql("insert into xw_lwktbgsqb (xh, lwtm, sqrq, sftg, cxrs, tgrs, btgrs) values (@p0, @p1, @p2, @p3, 5, 5, 0)", xh, "题目" + xh, rq, st);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/ProposalReviewQueryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/ProposalReviewQueryPage.aspx");
		// The status list starts on 2, so KQ01..KQ03 lists only KQ01 and KQ02.
		b.Post(new() { ["StudentIdFrom"] = "KQ01", ["StudentIdTo"] = "KQ03" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);
		Assert.Contains("<td>KQ01</td>", b.Html);
		// The empty cells sit between the title and the date and after the date. The three numbers
		// are attending, for and against.
		Assert.Contains("<td>题目KQ01</td><td>&nbsp;</td><td>2041-03-01</td><td>&nbsp;</td><td>5</td><td>5</td><td>0</td>", b.Html);
		// From 2041-04-01 on, only KQ02 is left.
		b.Post(new() { ["DateFrom"] = "2041-04-01" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>KQ02</td>", b.Html);
		// March with status 0 lists KQ03.
		b.Post(new() { ["DateFrom"] = "2041-03-01", ["DateTo"] = "2041-03-31", ["drostatus"] = "0" }, "$drostatus");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>KQ03</td>", b.Html);
		b.Post(new() { ["DateFrom"] = "", ["DateTo"] = "", ["drostatus"] = "2" }, "$drostatus");
		Assert.Contains("(共有2人)", b.Html);
		// LinkButton2 on the first row, KQ01, is 删除.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton2").Value);
		Assert.Contains("(共有1人)", b.Html);
		Assert.DoesNotContain("<td>KQ01</td>", b.Html);
	}
	/// <summary>PublishedPaperRegistration (?xh=): a student's published papers added, edited (修改 loads one into the form) and deleted; 打印 opens the print page.</summary>
	[Fact]
	public void PublishedPaperRegistrationAddsEditsAndDeletesPapers()
	{
		Site.Sql("insert into xj (xh, xm) values ('PP01', N'论文作者')");
		Site.Sql("insert into dm_lwfblb (fblbm, fblb) values ('PQ', N'登记期刊')");
		Site.Sql("insert into dm_lwslqk (slqkm, slqk) values ('PQ', N'登记收录')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/PublishedPaperRegistration.aspx?xh=PP01");
		Assert.Contains("<span id=\"lblxm\">论文作者</span>", b.Html);
		Assert.Contains("(共:0条记录)", b.Html);
		// cmdAdd saves a new paper: title, journal, year 2042, issue 3, author rank 1, pages 10 to
		// 20, journal category PQ and indexing PQ.
		Assert.Contains("alert('保存成功!')", b.Post(new() { ["txtlwmc"] = "登记论文", ["txtkwm"] = "登记学报", ["txtfbnh"] = "2042", ["txtfbqh"] = "3", ["txtzzpm"] = "1", ["txtksys"] = "10", ["txtjsys"] = "20", ["txtfbnb"] = "PQ", ["txtslqk"] = "PQ" }, "$cmdAdd"));
		Assert.Contains("(共:1条记录)", b.Html);
		// The last column reads 发表 for this first save.
		Assert.Contains("<td>登记论文</td><td>登记学报</td><td>&nbsp;</td><td>2042</td><td>3</td><td>1</td><td>10</td><td>20</td><td>登记期刊</td><td>登记收录</td><td>发表</td>", b.Html);
		// 修改 (LinkButton1) loads the paper into the form with its journal category preselected.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.Contains("value=\"登记学报\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"PQ\">登记期刊</option>", b.Html);
		// Saving with the form loaded updates the same paper instead of adding one. The count
		// stays 1, with the new journal and the 录用通知 status.
		b.Post(new() { ["txtkwm"] = "改后学报", ["drofbqk"] = "录用通知" }, "$cmdAdd");
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("<td>登记论文</td><td>改后学报</td>", b.Html);
		Assert.Contains("<td>录用通知</td>", b.Html);
		// LinkButton3 answers with a script opening the personal print page for PP01.
		Assert.Contains("window.open('../Pyxx/Personal/PublishedPaperRegistrationPrint.aspx?xh=PP01')", b.Post(new(), "$LinkButton3"));
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton2").Value);
		Assert.Contains("(共:0条记录)", b.Html);
	}
	/// <summary>StudentTechEntry (?xh=): a student's research awards, edited (修改 loads one into the form, its name fixed) and deleted; 打印 opens the print page.</summary>
	[Fact]
	public void StudentTechEntryEditsAndDeletesAwards()
	{
		Site.Sql("insert into xj (xh, xm) values ('TQ01', N'成果作者')");
		Site.Sql("insert into dm_lwhjjb (lwhjjbm, lwhjjb) values ('TQ', N'登记省级')");
		Site.Sql("insert into dm_lwhjdc (lwhjdcm, lwhjdc) values ('TQ1', N'登记一等'), ('TQ2', N'登记二等')");
		// One award with level TQ and grade TQ1. sfhzl 1 shows as 是.
		Site.Sql("insert into xw_lwcghjqk (xh, hjsj, pm, cgmc, hjjb, hjdc, sfhzl) values ('TQ01', '2042-05-06', '1', N'登记成果', 'TQ', 'TQ1', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/StudentTechEntry.aspx?xh=TQ01");
		Assert.Contains("<span id=\"lblxm\">成果作者</span>", b.Html);
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("<td>登记成果</td><td>2042-05-06</td><td>1</td><td>登记省级</td><td>登记一等</td><td>是</td>", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.Contains("value=\"登记成果\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"TQ1\">", b.Html);
		// The edit changes the grade from TQ1 to TQ2 and adds a remark, and the grid shows both on
		// the one record.
		Assert.Contains("alert('保存成功!')", b.Post(new() { ["txthjdc"] = "TQ2", ["txtbz"] = "改等次" }, "$cmdAdd"));
		Assert.Contains("<td>登记成果</td><td>2042-05-06</td><td>1</td><td>登记省级</td><td>登记二等</td><td>是</td><td>改等次</td>", b.Html);
		Assert.Contains("window.open('../Pyxx/Personal/StudentTechEntryPrint.aspx?xh=TQ01')", b.Post(new(), "$LinkButton3"));
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton2").Value);
		Assert.Contains("(共:0条记录)", b.Html);
	}
	/// <summary>DegreeCommitteeAdd (新增 and 修改 from DegreeCommitteeInfo): a committee takes the next code of the term, its departments (xw_fwh_yx) and members; saving enables the term's committees (the others' 启用 is put back after).</summary>
	[Fact]
	public void DegreeCommitteeAddAddsAndEditsACommittee()
	{
		// Saving a committee changes the 启用 flags, so the codes of every enabled committee are
		// copied into d1_qybz first. The finally sets them back to 1 and drops the table.
		Site.Sql("select xwhbh into d1_qybz from xk_xwh where qybz='1'");
		try
		{
			Site.Sql("insert into xk_xwh (xwhbh, xwhmc) values ('A900', N'新增校委会')");
			Site.Sql("insert into py_xs (xsbh, xsmc) values ('CAY', N'委员会学院')");
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("Degree/DegreeCommitteeInfo.aspx");
			// cmdAdd with term A900 redirects to the add page with MaxBH=A901, the next code after
			// A900.
			b.Post(new() { ["degreeUnitDropDown"] = "A900" }, "$cmdAdd");
			Assert.EndsWith("Degree/DegreeCommitteeAdd.aspx?MaxBH=A901", b.Url.ToString());
			Assert.Contains("value=\"A901\"", b.Html);
			// Adding a department with none chosen is refused.
			Assert.Contains("alert('请选取院系！')", b.Post(new() { ["listYx"] = "" }, "Button1"));
			// Button1 moves CAY into listYx1, the chosen departments, shown as code and name.
			b.Post(new() { ["listYx"] = "CAY" }, "Button1");
			Assert.Contains("<option value=\"CAY\">CAY 委员会学院</option>", Regex.Match(b.Html, "<select[^>]*listYx1.*?</select>", RegexOptions.Singleline).Value);
			// Saving with name, chair and zrs 7 returns to the list, where A901 appears with two
			// empty columns and 7.
			b.Post(new() { ["txtMC"] = "新增分委会", ["txtZX"] = "孔主席", ["txtzrs"] = "7" }, "$cmdAdd");
			Assert.EndsWith("Degree/DegreeCommitteeInfo.aspx", b.Url.ToString());
			b.Post(new() { ["degreeUnitDropDown"] = "A900" }, "cmdQuery.x");
			Assert.Contains("<td>A901</td><td>新增分委会</td><td>孔主席</td><td>&nbsp;</td><td>&nbsp;</td><td>7</td>", b.Html);
			// The edit link carries id and Action=edit and is HTML-decoded before use. The form
			// comes back with the chair and the department.
			b.Get("Degree/" + WebUtility.HtmlDecode(Regex.Match(b.Html, @"DegreeCommitteeAdd\.aspx\?id=A901&amp;Action=edit").Value));
			Assert.Contains("value=\"孔主席\"", b.Html);
			Assert.Contains("<option value=\"CAY\">CAY 委员会学院</option>", Regex.Match(b.Html, "<select[^>]*listYx1.*?</select>", RegexOptions.Singleline).Value);
			// Changing only the chair and saving updates A901 in place.
			b.Post(new() { ["txtZX"] = "曾主席" }, "$cmdAdd");
			b.Post(new() { ["degreeUnitDropDown"] = "A900" }, "cmdQuery.x");
			Assert.Contains("<td>A901</td><td>新增分委会</td><td>曾主席</td>", b.Html);
		}
		finally { Site.Sql("update xk_xwh set qybz='1' where xwhbh in (select xwhbh from d1_qybz) drop table d1_qybz"); }
	}
	/// <summary>DegreeAwardList: the masters (学位类型 not 2/4) a committee passed in a year's batch with 2/3 of the votes (tyrs/cjtprs); printed and exported.</summary>
	[Fact]
	public void DegreeAwardListListsTheMastersWithTwoThirdsOfTheVotes()
	{
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, qybz) values ('M901', N'公示硕士分委会', '1')");
		// Each row had 6 votes cast. MA01 got 5 (5/6 is over two thirds), MA02 got 3 (half), and
		// MA03 got 6 but is type 2, a doctor. Only MA01 lists.
		foreach (var (xh, lx, ty) in new[] { ("MA01", "1", 5), ("MA02", "1", 3), ("MA03", "2", 6) })
			Site.Sql("insert into xw_fwhxx (xh, xm, xwhdm, xwlxm, xwlx, zymc, lwtm, synd, pc, shjg, cjtprs, tyrs) values (@p0, @p1, 'M901', @p2, N'硕士', N'公示专业', @p3, '2043', '1', '1', 6, @p4)", xh, "授予" + xh, lx, "论文" + xh, ty);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/DegreeAwardList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/DegreeAwardList.aspx");
		b.Post(new() { ["CommitteeList"] = "M901", ["YearList"] = "2043" }, "Button1");
		Assert.Contains("(共1人)", b.Html);
		Assert.Contains("<td>MA01</td><td>授予MA01</td><td>硕士</td><td>公示专业</td><td>论文MA01</td>", b.Html);
		Assert.Contains("doPrint.aspx?reportID=sssxxgsReport", b.Post(new(), "$Linkbutton1"));
		// The title joins 2043年, batch 1 and 硕士学位授予公示名单.
		Assert.Contains("2043年1硕士学位授予公示名单", b.Get("NsoftReport/doPrint.aspx?reportID=sssxxgsReport"));
		Assert.Contains("授予MA01", b.Html);
		b.Get("Degree/DegreeAwardList.aspx");
		b.Post(new() { ["CommitteeList"] = "M901", ["YearList"] = "2043" }, "Button1");
		// The CSV name starts with --请选择--, the text of a list left unchosen, followed by
		// 公示名单.csv.
		Assert.Matches("window.open\\('[^']*--请选择--公示名单.csv", b.Post(new(), "$lnkToExcel"));
	}
	/// <summary>EditdbxxInfo_bs (修改 of a doctor's application in Edit_lwdbxx): the application's conditions (p_xsdbsqcheck), 3-5 representative papers before the thesis saves, the academic reports and conferences added, edited and removed.</summary>
	[Fact]
	public void EditdbxxInfoBsKeepsADoctorsApplication()
	{
		Site.Sql("insert into dm_lwlx (lwlxm, lwlx) values ('BL', N'博士应用')");
		Site.Sql("insert into xj (xh, xm, xsfl) values ('BD01', N'博士甲', '11')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwlx, lwdbrq) values ('BD01', N'博士论文', 'BL', '2044-06-01')");
		Site.Sql("insert into py_ktbg (xh, ktrq) values ('BD01', '2043-01-02')");
		// BD01 is xsfl 11, with a thesis, a proposal date and four papers, one more than the three
		// needed.
		foreach (var n in new[] { "一", "二", "三", "四" })
			Site.Sql("insert into xw_lwcg (xh, lwmc) values ('BD01', @p0)", "代表作" + n);
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/Edit_lwdbxx.aspx");
		b.Post(new() { ["StudentIdBox"] = "BD01" }, "cmdQuery.x");
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		// Edit_lwdbxx's 修改 opens EditdbxxInfo_bs for this student, the form that takes a doctor's
		// representative papers.
		Assert.Contains("EditdbxxInfo_bs.aspx?xh=BD01&user=gly", b.Url.ToString());
		Assert.Contains("value=\"博士论文\"", b.Html);
		// The conditions table shows each requirement, its range and the current count. No papers
		// are chosen yet.
		Assert.Contains("<td>代表作品</td><td>3-5篇</td><td>0篇</td>", b.Html);
		// Saving with 0 papers chosen is refused.
		Assert.Contains("alert('代表作品必须选择3-5篇')", b.Post(new() { ["txttm"] = "博士新题目" }, "$cmdAdd"));
		foreach (var n in new[] { "一", "二", "三" })
			b.Post(new() { ["listLw"] = Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">代表作" + n).Groups[1].Value }, "btnAdd");
		Assert.Contains("代表作三</option>", Regex.Match(b.Html, "<select[^>]*ListLw1.*?</select>", RegexOptions.Singleline).Value);
		Assert.Contains("alert('保存成功!')", b.Post(new() { ["txttm"] = "博士新题目" }, "$cmdAdd"));
		// Xstl adds an academic report through the dgDataXstl footer. The name of the place box is
		// matched from the grid on each call.
		string Xstl(string sj) => b.Post(new() { ["txtzbdw"] = "研究院", ["txtxsltsj"] = sj, [Regex.Match(b.Html, @"dgDataXstl\$ctl\d+\$txtdd").Value] = "报告厅", ["txtbgr"] = "周教授", ["txtbgzt"] = "前沿" }, "$" + Regex.Match(b.Html, @"dgDataXstl\$ctl\d+\$lnkXstlAdd").Value);
		Assert.Contains("alert('时间必须输入!')", Xstl(""));
		Assert.Contains("<td>研究院</td><td>2044-03-04</td><td>报告厅</td><td>周教授</td><td>前沿</td>", Xstl("2044-03-04"));
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgDataXstl\$ctl\d+\$lnkXstlEdit").Value);
		b.Post(new() { ["txtbgr1"] = "吴教授" }, "$" + Regex.Match(b.Html, @"dgDataXstl\$ctl\d+\$lnkXstlUpdate").Value);
		Assert.Contains("<td>吴教授</td>", b.Html);
		// Xshy adds a conference. With drpsfbrbg set to 是, the own report title becomes required.
		string Xshy(string brbg, string tm) => b.Post(new() { ["txthymc"] = "年会", ["txtxshysj"] = "2044-04-05", ["txtxshydd"] = "北京", ["drpsfbrbg"] = brbg, ["txtbrbgtm"] = tm }, "$" + Regex.Match(b.Html, @"dgDataXshy\$ctl\d+\$lnkXshyAdd").Value);
		Assert.Contains("alert('本人报告题目必须输入!')", Xshy("是", ""));
		Assert.Contains("<td>年会</td><td>2044-04-05</td><td>北京</td><td>是</td><td>我的报告</td>", Xshy("是", "我的报告"));
		b.Get("Degree/EditdbxxInfo_bs.aspx?xh=BD01&user=gly");
		Assert.Contains("value=\"博士新题目\"", b.Html);
		Assert.Contains("value=\"2043-01-02\"", b.Html);
		// Reloaded, the table counts the 3 chosen papers and 1 conference, and the start date
		// comes from py_ktbg.
		Assert.Contains("<td>代表作品</td><td>3-5篇</td><td>3篇</td>", b.Html);
		Assert.Contains("<td>学术会议</td><td>至少1次</td><td>1次</td>", b.Html);
		// LinkDel removes the report.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgDataXstl\$ctl\d+\$LinkDel").Value);
		Assert.DoesNotContain("吴教授", b.Html);
	}
	/// <summary>DegreeReportPage: the 学历 doctors (xsfl 11) given their degree in the date range (p_xwsb_xlbs_proc1), exported as dBase; no photos to export for an empty range.</summary>
	[Fact]
	public void DegreeReportPageListsTheDoctorsOfTheDateRangeAndExports()
	{
		// XB01 is xsfl 11 and is listed. XB02 is 12 with the same date and is left out.
		Site.Sql("insert into xj (xh, xm, xb, xsfl, sfzh, xwzh, sxwrq) values ('XB01', N'博报一', N'男', '11', 'IDB1', 'XWB1', '2045-06-30'), ('XB02', N'博报二', N'女', '12', 'IDB2', 'XWB2', '2045-06-30')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/DegreeReportPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/DegreeReportPage.aspx");
		b.Post(new() { ["StartDateEdit"] = "2045-06-01", ["EndDateEdit"] = "2045-07-01" }, "$cmdQuery");
		Assert.Contains("共1条信息", b.Html);
		Assert.Contains("<td>XB01</td><td>博报一</td><td>男</td><td>IDB1</td>", b.Html);
		Assert.DoesNotContain("XB02", b.Html);
		// Both exports point to sb_xlbs.dbf.
		Assert.Matches("/out/\\w+/sb_xlbs.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		Assert.Matches("/out/\\w+/sb_xlbs.dbf'\\)", b.Post(new(), "$Linkbutton1"));
		b.Post(new() { ["StartDateEdit"] = "2046-01-01", ["EndDateEdit"] = "2046-12-31" }, "$cmdQuery");
		Assert.Contains("共0条信息", b.Html);
		Assert.Contains("alert('没有学生照片可以导出！')", b.Post(new(), "$Linkbutton2"));
	}
	/// <summary>byzInfoListDel: the degree certificate numbers of a degree type, by student and certificate number; 删除 clears one (and its degree date), 全部删除 those listed.</summary>
	[Fact]
	public void ByzInfoListDelClearsCertificateNumbers()
	{
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('ZQ', N'证号学位')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xwlx) values ('ZDL', N'证号类', 'ZQ')");
		// ZD03's certificate number is blank, and ZD03 does not list.
		foreach (var (xh, zh) in new[] { ("ZD01", "XZ001"), ("ZD02", "XZ002"), ("ZD03", "") })
			Site.Sql("insert into xj (xh, xm, xb, nj, xslb, xwzh, sxwrq) values (@p0, @p1, N'男', '2040', 'ZDL', @p2, '2045-06-30')", xh, "证号" + xh, zh);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/byzInfoListDel.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/byzInfoListDel.aspx");
		// Linkbutton2 is the query. ZD01's row links to the student's info page.
		b.Post(new() { ["droXWLX"] = "ZQ" }, "$Linkbutton2");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("Student/student_info1.aspx?studentid=ZD01", b.Html);
		Assert.Matches("value=\"XZ001\"", b.Html);
		// txtxwzh1 filters by certificate number.
		b.Post(new() { ["txtxwzh1"] = "XZ002" }, "$Linkbutton2");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>ZD02</td>", b.Html);
		b.Post(new() { ["txtxwzh1"] = "" }, "$Linkbutton2");
		// LinkButton3 on the first row, ZD01, clears its number. The query then counts 1.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton3").Value);
		Assert.DoesNotContain("value=\"XZ001\"", b.Html);
		b.Post(new(), "$Linkbutton2");
		Assert.Contains("(共:1人)", b.Html);
		// btnDel clears every listed number.
		b.Post(new(), "btnDel");
		Assert.Contains("(共:0人)", b.Html);
	}
	/// <summary>byzInfoList: the discussed students (xwtltg 1) of a year's batch and degree type without a certificate; the next number after the type's prefix (YYYY the year) and its highest one, 分配 gives one student a number, 自动编排 all listed (not before a query).</summary>
	[Fact]
	public void ByzInfoListNumbersTheCertificates()
	{
		// In the prefix 100002YYYY, YYYY is replaced by the chosen year, so 2047 gives 1000022047.
		// A six-digit sequence follows, making 16 characters.
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx, xwzhqz) values ('ZP', N'编排学位', '100002YYYY')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xwlx) values ('ZPL', N'编排类', 'ZP')");
		// ZP00 already holds 1000022047000005, the highest number with this prefix, so the next
		// one proposed is ...000006.
		Site.Sql("insert into xj (xh, xm, xslb, xwzh) values ('ZP00', N'编排零', 'ZPL', '1000022047000005')");
		foreach (var xh in new[] { "ZP01", "ZP02" })
		{
			Site.Sql("insert into xj (xh, xm, xb, nj, xslb) values (@p0, @p1, N'女', '2044', 'ZPL')", xh, "编排" + xh);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, xwtltg) values (@p0, N'论文', '1')", xh);
			Site.Sql("insert into xw_fwhxx (xh, synd, pc) values (@p0, '2047', '1')", xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/byzInfoList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/byzInfoList.aspx");
		// Button2 (自动编排) before a query is refused.
		Assert.Contains("alert('请先查询，再自动编排！')", b.Post(new(), "Button2"));
		// The year posts back first. Type ZP and the degree date 2047-06-30 then query ZP01 and
		// ZP02.
		b.Post(new() { ["drpnf"] = "2047" }, "$drpnf");
		b.Post(new() { ["droXWLX"] = "ZP", ["txtBYSJ"] = "2047-06-30" }, "Image1.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Matches("value=\"1000022047000006\"[^>]*name=\"txtxwzh\"", b.Html);
		// 分配 on ZP01 takes ...000006, and the proposed number moves on to ...000007.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.Matches("value=\"1000022047000007\"[^>]*name=\"txtxwzh\"", b.Html);
		b.Post(new(), "Image1.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>ZP02</td>", b.Html);
		// 自动编排 numbers ZP02 with ...000007. Nobody is left, and the proposal becomes ...000008.
		b.Post(new(), "Button2");
		b.Post(new(), "Image1.x");
		Assert.Contains("(共:0人)", b.Html);
		Assert.Matches("value=\"1000022047000008\"[^>]*name=\"txtxwzh\"", b.Html);
		b.Get("Degree/byzInfoListDel.aspx");
		// byzInfoListDel shows both numbers given.
		b.Post(new() { ["droXWLX"] = "ZP", ["txtksxhSearch"] = "ZP01", ["txtjsxhSearch"] = "ZP02" }, "$Linkbutton2");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("value=\"1000022047000006\"", b.Html);
		Assert.Contains("value=\"1000022047000007\"", b.Html);
	}
	/// <summary>byzInfoList: 自动编排 right after 分配, without a new query, leaves the number just given and numbers the rest from the next one.</summary>
	[Fact]
	public void ByzInfoListBulkAfterOneKeepsTheNumberGiven()
	{
		// No number with prefix 100003YYYY exists yet, so year 2046 starts at 1000032046000001.
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx, xwzhqz) values ('ZU', N'续排学位', '100003YYYY')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xwlx) values ('ZUL', N'续排类', 'ZU')");
		foreach (var xh in new[] { "ZU01", "ZU02" })
		{
			Site.Sql("insert into xj (xh, xm, xb, nj, xslb) values (@p0, @p1, N'女', '2044', 'ZUL')", xh, "续排" + xh);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, xwtltg) values (@p0, N'论文', '1')", xh);
			Site.Sql("insert into xw_fwhxx (xh, synd, pc) values (@p0, '2046', '1')", xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/byzInfoList.aspx");
		b.Post(new() { ["drpnf"] = "2046" }, "$drpnf");
		b.Post(new() { ["droXWLX"] = "ZU", ["txtBYSJ"] = "2046-06-30" }, "Image1.x");
		Assert.Contains("(共:2人)", b.Html);
		// 分配 gives ZU01 the first number, and 自动编排 runs without a new query. ZU02 must get
		// ...000002 and no ...000003 may appear, so ZU01 is not numbered twice.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		b.Post(new(), "Button2");
		b.Get("Degree/byzInfoListDel.aspx");
		b.Post(new() { ["droXWLX"] = "ZU", ["txtksxhSearch"] = "ZU01", ["txtjsxhSearch"] = "ZU02" }, "$Linkbutton2");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("value=\"1000032046000001\"", b.Html);
		Assert.Contains("value=\"1000032046000002\"", b.Html);
		Assert.DoesNotContain("1000032046000003", b.Html);
	}
	/// <summary>byzInfoList: a type prefix of six characters (YYYY and two more) leaves ten digits to the sequence; the query proposes the first number.</summary>
	[Fact]
	public void ByzInfoListProposesANumberAfterASixCharacterPrefix()
	{
		// YYYY13 with year 2045 gives 204513. Six characters plus ten sequence digits keep the
		// length at 16, so the first number is 2045130000000001.
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx, xwzhqz) values ('ZR', N'短前缀学位', 'YYYY13')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xwlx) values ('ZRL', N'短前缀类', 'ZR')");
		Site.Sql("insert into xj (xh, xm, xb, nj, xslb) values ('ZR01', N'短前缀', N'男', '2044', 'ZRL')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, xwtltg) values ('ZR01', N'论文', '1')");
		Site.Sql("insert into xw_fwhxx (xh, synd, pc) values ('ZR01', '2045', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/byzInfoList.aspx");
		b.Post(new() { ["drpnf"] = "2045" }, "$drpnf");
		b.Post(new() { ["droXWLX"] = "ZR", ["txtBYSJ"] = "2045-06-30" }, "Image1.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Matches("value=\"2045130000000001\"[^>]*name=\"txtxwzh\"", b.Html);
	}
	/// <summary>DegreeApplicationView (?xh=): a student's degree application: the record's codes, the thesis and the counts of papers and awards (p_xwlwinfo_proc).</summary>
	[Fact]
	public void DegreeApplicationViewShowsTheRecordThesisAndCounts()
	{
		Site.Sql("insert into dm_xxfs (xxfsm, xxfs) values ('DA', N'申请全日制')");
		Site.Sql("insert into dm_gdyxdw (yxdm, yxmc) values ('DAU', N'申请大学')");
		Site.Sql("insert into xk_ml (mldm, mlmc) values ('DM', N'申请门类')");
		Site.Sql("insert into dm_lwfblb (fblbm, fblb) values ('DAK', N'国内刊物')");
		Site.Sql("insert into dm_lwslqk (slqkm, slqk) values ('DAS', 'SCI')");
		Site.Sql("insert into dm_lwhjjb (lwhjjbm, lwhjjb) values ('DAJ', N'国家级')");
		Site.Sql("insert into dm_lwhjdc (lwhjdcm, lwhjdc) values ('DAD', N'二等奖')");
		Site.Sql("insert into xj (xh, xm, xb, sfzh, xxfsm, ybyyxm, hxsxkmlm, xwzh, sxwrq) values ('DV01', N'申请人', N'女', 'IDDV01', 'DA', 'DAU', 'DM', 'DVZ1', '2048-06-30')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwztc, lwdbrq, lwzs) values ('DV01', N'申请论文', N'主题甲', '2048-05-20', N'五万')");
		// One paper has journal category DAK and indexing DAS and one has neither. The single
		// award has level DAJ and grade DAD.
		Site.Sql("insert into xw_lwcg (xh, lwmc, fbnb, slqk) values ('DV01', N'论文一', 'DAK', 'DAS'), ('DV01', N'论文二', '', '')");
		Site.Sql("insert into xw_lwcghjqk (xh, cgmc, hjjb, hjdc) values ('DV01', N'成果一', 'DAJ', 'DAD')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/DegreeApplicationView.aspx?xh=DV01");
		// Each pair is a label id and its expected text. The paper total is 2, with one domestic
		// paper (DAK), none foreign and one SCI (DAS), plus one national second prize and no
		// first.
		foreach (var (id, v) in new[] { ("StudentName", "申请人"), ("Gender", "女"), ("IdCardNumber", "IDDV01"), ("DegreeCertificateNo", "DVZ1"), ("ThesisTitle", "申请论文"), ("ThesisWordCount", "主题甲"),
			("ThesisPageCount", "五万"), ("DefenseDate", "2048-05-20"), ("AchievementTotal", "2"), ("DomesticJournalPaperCount", "1"), ("ForeignJournalPaperCount", "0"), ("lblsci", "1"), ("NationalSecondPrizeCount", "1"), ("NationalFirstPrizeCount", "0") })
			Assert.Contains($"<span id=\"{id}\">{v}</span>", b.Html);
		// The degree date is shown in an input rather than a label.
		Assert.Contains("value=\"2048-06-30\"", b.Html);
		foreach (var o in new[] { "DA\">申请全日制", "DAU\">申请大学", "DM\">申请门类" })
			Assert.Contains("<option selected=\"selected\" value=\"" + o, b.Html);
		Assert.Contains("window.close()", b.Post(new(), "$linkExit"));
	}
	/// <summary>EquivalentEducationDegreeView (?xh=): a 同等学力 applicant's record, work, recommenders, exams (xj_tkxxb), credits (p_xscjcx_proc) and thesis counts (p_xwlwinfo_proc).</summary>
	[Fact]
	public void EquivalentEducationDegreeViewShowsTheApplication()
	{
		Site.Sql("insert into dm_zyjszw (zyjszwm, zyjszw) values ('EQ', N'同等副教授')");
		Site.Sql("insert into dm_gbzwmc (gbzwm, gbzw) values ('EQ', N'同等处长')");
		Site.Sql("insert into py_zy (zydm, mc, jwzydm) values ('EQZ', N'同等专业', 'EQ0100')");
		Site.Sql("insert into xk_dsxx (dsbh, dsxm, jszcm) values ('EQDS', N'同等导师', 'EQ')");
		Site.Sql("insert into xj (xh, xm, xb, xsfl, zydm, dsbh, zyjszcm, gbzwm, gznx, gzdw, gzdwtxdz, gzdwym, xwzh, rxrq, bz) values ('EQ01', N'同等甲', N'男', '31', 'EQZ', 'EQDS', 'EQ', 'EQ', '6', N'同等单位', N'同等路1号', '100081', 'EQZS', '2040-03-01', N'同等备注')");
		Site.Sql("insert into xj_tdxlsb_fjxx (xh, tjr1, tjr1dw, tjr1zw, tjr2) values ('EQ01', N'推荐甲', N'推荐单位', 'EQ', N'推荐乙')");
		Site.Sql("insert into xj_tkxxb (xh, tkwymc, tkwycj, tkwyrq) values ('EQ01', N'英语', '72', '2041-05-06')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwztc) values ('EQ01', N'同等论文', N'同等主题')");
		// Two courses: EQK1, worth 3 credits, scored 80, and EQK2, worth 2 credits, scored 50.
		Site.Sql("insert into py_cj (xh, kcbh, kcxf, cj) values ('EQ01', 'EQK1', 3, 80), ('EQ01', 'EQK2', 2, 50)");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/EquivalentEducationDegreeView.aspx?xh=EQ01");
		foreach (var (id, v) in new[] { ("NameLabel", "同等甲"), ("GenderLabel", "男"), ("ApplyDateLabel", "2040-03-01"), ("SupervisorNameLabel", "同等导师"), ("SupervisorTitleLabel", "同等副教授"),
			("ForeignLangNameLabel", "英语"), ("ForeignLangScoreLabel", "72"), ("ForeignLangDateLabel", "2041-05-06"), ("ThesisTitleLabel", "同等论文"), ("ThesisKeywordsLabel", "同等主题"), ("RemarkLabel", "同等备注") })
			Assert.Contains($"<span id=\"{id}\">{v}</span>", b.Html);
		// The credits show 3, so only the 3-credit course scoring 80 counts. The pattern accepts 3
		// or 3.0 and the like.
		Assert.Matches("<span id=\"CreditsLabel\">3(\\.0+)?</span>", b.Html);
		foreach (var v in new[] { "6", "同等单位", "同等路1号", "100081", "EQZS", "推荐甲", "推荐单位", "推荐乙" })
			Assert.Contains($"value=\"{v}\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"EQ\">同等副教授</option>", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"EQ\">同等处长</option>", b.Html);
		// The primary-discipline box is ticked for this record.
		Assert.Matches("<input id=\"PrimaryDisciplineCheckBox\" type=\"checkbox\" name=\"PrimaryDisciplineCheckBox\" checked=\"checked\"", b.Html);
	}

	/// <summary>StudentTechQueryList lists the SQL of Session["xskjcgglsql"], which no page sets: it opens from the menu with no list.</summary>
	[Fact]
	public void StudentTechQueryListOpensWithoutAList()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/StudentTechQueryList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/StudentTechQueryList.aspx");
		Assert.Contains("lnkExit", b.Html);
		Assert.DoesNotContain("记录总数", b.Html);
		Assert.DoesNotContain("是否获专利", b.Html);
	}

	/// <summary>byzInfoListcp lists the numbered students of a year, batch, degree type and award date from prefix + txtzh on, and renumbers them from txtxwzh in order; a start number shorter than prefix + sequence gives a message.</summary>
	[Fact]
	public void DegreeNumberRenumberingListsFromTheStartNumberAndRenumbersInOrder()
	{
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx, xwzhqz) values ('LCP', N'重排学位', 'yyyy77')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xwlx) values ('LCP', N'重排类别', 'LCP')");
		// The prefix yyyy77 with year 2093 gives 209377. LCP01, LCP02 and LCP03 hold sequences 9,
		// 5 and 1, and LCP is used as the batch code.
		foreach (var (xh, xwzh) in new[] { ("LCP01", "2093770000000009"), ("LCP02", "2093770000000005"), ("LCP03", "2093770000000001") })
		{
			Site.Sql("insert into xj (xh, xm, xslb, xwzh, sxwrq) values (@p0, @p1, 'LCP', @p2, '2093-06-30')", xh, "重排" + xh, xwzh);
			Site.Sql("insert into xw_fwhxx (xh, synd, pc) values (@p0, '2093', 'LCP')", xh);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/byzInfoListcp.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/byzInfoListcp.aspx");
		b.Post(new() { ["drpnf"] = "2093" }, "$drpnf");
		// txtzh 0000000003 makes the start 2093770000000003. LCP01 (..09) and LCP02 (..05) are at
		// or above it and LCP03 (..01) is not, so 2 are listed, LCP02 first.
		b.Post(new() { ["dropc"] = "LCP", ["droXWLX"] = "LCP", ["txtBYSJ"] = "2093-06-30", ["txtzh"] = "0000000003" }, "Image2.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("value=\"2093770000000003\"", b.Html);
		Assert.Matches("LCP02(.|\n)*LCP01", b.Html);
		// Button1 renumbers from the start, so LCP02 gets ..003 and LCP01 gets ..004, which the
		// database check below confirms.
		b.Post(new(), "Button1");
		Assert.DoesNotContain("分配出错", b.Html);
		Assert.Contains("value=\"2093770000000004\"", b.Html);
		// raiserror at severity 16 makes the statement fail unless both numbers are as expected.
		Site.Sql("if (select xwzh from xj where xh='LCP02') = '2093770000000003' and (select xwzh from xj where xh='LCP01') = '2093770000000004' return else raiserror('renumbered', 16, 1)");
		// The start number 2093 is shorter than prefix plus sequence, so renumbering answers with
		// 分配出错.
		b.Post(new() { ["txtxwzh"] = "2093", ["txtzh"] = "" }, "Button1");
		Assert.Contains("分配出错", b.Html);
	}

	/// <summary>EquivalentDegreeApplicationReview: an application (xj_tdxlssqb) approved with a new student number is copied into xj as an 同等学力 student (xsfl 30); a number already taken or none is refused; an application is deleted.</summary>
	[Fact]
	public void ApprovesAnEquivalentDegreeApplicationIntoXj()
	{
		CoreTests.Codes();
		// Two applications differing in name, ID, dates and background, both with xwbsh 0,
		// department DQY and major DQZ.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('DQY', N'同等审核院') insert into py_zy (zydm, mc) values ('DQZ', N'同等专业')
			insert into dm_whcd (whcdm, whcd) values ('DQW', N'本科测') insert into dm_zgxw (xwm, xw) values ('DQX', N'学士测')
			insert into xj_tdxlssqb (xm, xb, csrq, sfzh, jg, mzm, zzmmm, yzbm, jtdz, xlm, rxqxw, ybyyx, ybyrq, hxszy, gzdw, yxsh, zydm, sqrq, xwbsh) values
			(N'同等申甲', N'男', '1980-04-05', 'DQ110', N'江苏', '01', '13', '210000', N'南京路1号', 'DQW', 'DQX', N'某大学', '2002-07-01', N'机械', N'某公司', 'DQY', 'DQZ', '2038-03-01', '0'),
			(N'同等申乙', N'女', '1981-01-01', 'DQ111', N'浙江', '01', '13', '310000', N'杭州路2号', 'DQW', 'DQX', N'某学院', '2003-07-01', N'化工', N'某厂', 'DQY', 'DQZ', '2038-03-02', '0')");
		// The try spans the whole walk so that the finally always deletes DQ2038001 and the number
		// is free on another run.
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Degree/EquivalentDegreeApplicationReview.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
			b.Get("Degree/EquivalentDegreeApplicationReview.aspx");
			b.Post(new() { ["NameBox"] = "同等申" }, "cmdQuery.x");
			Assert.Contains("(共:2人)", b.Html);
			Assert.Contains("<td>同等申甲</td><td>2038-03-01</td><td>DQ110</td><td>某公司</td><td>某大学</td><td>本科测</td><td>2002-07-01</td><td>学士测</td><td>机械</td><td>同等专业</td>", b.Html);
			// The lazy match from 同等申甲's name to the first TextBox1 after it captures that row's
			// control prefix. The prefix is then used for the row's number box and buttons.
			var row = Regex.Match(b.Html, @"同等申甲.*?(dgData\$ctl\d+\$)TextBox1", RegexOptions.Singleline).Groups[1].Value;
			// LinkButton1 is 通过. With the number box empty it is refused.
			Assert.Contains("alert('分配的学号不可为空，请输入学号!')", b.Post(new(), "$" + row + "LinkButton1"));
			// C0001 is taken by a student already in xj, so it is refused. The alert escapes its
			// quotes as \'.
			Assert.Contains("alert('学号\\'C0001\\'已存在", b.Post(new() { [row + "TextBox1"] = "C0001" }, "$" + row + "LinkButton1"));
			b.Post(new() { [row + "TextBox1"] = "DQ2038001" }, "$" + row + "LinkButton1");	// 通过
			Assert.Contains("alert('审核通过!')", b.Html);
			Assert.Contains("(共:1人)", b.Html);
			Assert.DoesNotContain("同等申甲", b.Html);
			// The check covers the copy. passwd is the birth date without dashes (1980-04-05 gives
			// 19800405), nj is the application year 2038 and jtdqm is the postcode 210000. Both
			// ygzdw and gzdw take the workplace, and the student is xsfl 30 with status 1.
			Site.Sql(@"if not exists (select * from xj where xh = 'DQ2038001' and xm = N'同等申甲' and passwd = '19800405' and xslb = '5' and nj = '2038' and sfzh = 'DQ110'
				and csrq = '1980-04-05' and gbm = '156' and jtdqm = '210000' and jtdz = N'南京路1号' and whcdm = 'DQW' and rxqxwm = 'DQX' and ybyyx = N'某大学' and ybyrq = '2002-07-01'
				and ygzdw = N'某公司' and gzdw = N'某公司' and yxsh = 'DQY' and zydm = 'DQZ' and qfbj = '0' and xsfl = '30' and status = '1') raiserror('not copied', 16, 1)");
			b.Get("Student/student_info1.aspx?studentid=DQ2038001&Action=view");
			Assert.Contains("value=\"同等申甲\"", b.Html);
			// The new student is found through the 同等学力 list by department.
			b.Get("StudentRecords/tdxlslist.aspx");	// 同等学力人员学籍管理
			b.Post(new() { ["SearchYxZy1$drpyx"] = "DQY" }, "$SearchYxZy1$drpyx");
			b.Post(new(), "cmdQuery.x");
			Assert.Contains(">同等申甲</a>", b.Html);
			b.Get("Degree/EquivalentDegreeApplicationReview.aspx");
			b.Post(new() { ["NameBox"] = "同等申" }, "cmdQuery.x");
			// LinkButton2 on 同等申乙's row deletes that application.
			b.Post(new(), "$" + Regex.Match(b.Html, @"同等申乙.*?(dgData\$ctl\d+\$LinkButton2)", RegexOptions.Singleline).Groups[1].Value);	// 删除
			Assert.Contains("(共:0人)", b.Html);
		}
		finally { Site.Sql("delete from xj where xh = 'DQ2038001'"); }
	}

	/// <summary>EquivalentDegreeApplicationReview: an application that can't be copied into xj (no birth date) is not approved and stays in the list.</summary>
	[Fact]
	public void AnEquivalentDegreeApplicationThatFailsToCopyStaysPending()
	{
		// The application has no birth date, which makes its copy into xj fail.
		Site.Sql("insert into xj_tdxlssqb (xm, xb, sfzh, sqrq, xwbsh) values (N'同等无生日', N'男', 'DQ120', '2038-03-05', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Degree/EquivalentDegreeApplicationReview.aspx");
		b.Post(new() { ["NameBox"] = "同等无生日" }, "cmdQuery.x");
		var row = Regex.Match(b.Html, @"(dgData\$ctl\d+\$)TextBox1").Groups[1].Value;
		// Approving answers with 保存出错.
		Assert.Contains("保存出错", b.Post(new() { [row + "TextBox1"] = "DQ2038009" }, "$" + row + "LinkButton1"));
		// A second query still counts the application, so the failed copy left it unapproved.
		b.Post(new() { ["NameBox"] = "同等无生日" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
	}
}
