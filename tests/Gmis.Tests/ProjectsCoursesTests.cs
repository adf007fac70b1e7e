/*
 * Drives the graduate-management site through a scripted `Browser` to exercise the key-discipline,
 * degree-point and supervisor-application pages, asserting on the HTML each request returns. Each
 * test logs in as admin, seeds what it needs with `Site.Sql`, and walks one feature: add (often
 * after an alert for bad input), list or search, edit, and delete. Postback targets are taken from
 * the live page by the regex helpers `Cmd`, `Click` and `RowInput`, so each call reads `b.Html`
 * from the previous response and the order of requests matters. Seeded codes and ids differ per
 * test (PC1…PCC, SH01…, P4…) so rows from different tests stay apart in the shared database.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>学位点类别代码维护(DegreeCodePage), 学科类别代码维护(DisciplineCodePage), 学位点基本信息(DegreePointInfoPage, xwdjbxx_edit), 重点学科信息录入(zdxkjbxx_edit), 重点学科信息查询(zdxkjbxxSearch), 重点学科经费(zdxkjbxx_xkjf, zdxkjbxx_xkjf_edit, zdxkjbxx_xkjf_view), 年度计划与总结(zdxkjbxx_ndjhzjwh, zdxkjbxx_ndjhzjwhdbd, CourseYearPlanListPage), 学科队伍(zdxkjbxx_xkddqk, _edit, _view), 学科项目(zdxkjbxx_xkxm, _edit, _view), 队伍/项目/经费导入(zdxkjbxx_xkddqkxxdr, zdxkjbxx_xkxmxxdr, zdxkjbxx_xkjfdr), 学位点学术团队(xwdjbxx_xstdqk), 重点学科维护(CourseSelectionPage), 验证码图片(checkimage); 硕士生指导教师申请(SummaryPrint/ssdssqblist, SupervisorApplicationPage with its tab bar ssdssqbTab and the tabs PersonalSummaryPage, WorkExperiencePage, PublicationsPage, PublicationsPage2, AwardsPage, ResultRecordPage, ProjectRecordPage, TeachingCoursePage, CurrentMembersPage), its review: 分委员会表决(CommitteeReviewPage), 学位会审查(ssdssqbxwhsc), 学位委员会表决(ssdssqbyjsysh), 批准(ssdssqbsh, ssdssqbshedit), its summaries and ballots: 材料汇总(SummaryReportPage, printed by ssdssqbhzprint1 = ssdssqbhzprint; SummaryPrintPage and ssdssqbhzprint_lormetro = ApplicationSummaryPrintPage as cell reports), 院系汇总(ssdssqbhz_yx, ssdssqbhzprint_yx = SupervisorSummaryPrint), 表决票(jsbjpPrint, jsbjpPrint1), 专家表决汇总(jsbjp_xwbPrint, jsbjp_xwbPrint1), 专家组表决票(zjbjpPint, zjbjpPint1).</summary>
[Collection("site")]
public class ProjectsCoursesTests
{
	/// <summary>
	/// Finds the first `__doPostBack` whose HTML-encoded control name ends in `$id` and lies after
	/// the first occurrence of `after`, then prefixes `$` for `Post`. `Singleline` lets `.*?` cross
	/// lines, and laziness picks the nearest match after the anchor. With `after` = "" it takes the
	/// first such button on the page. For example, `after` = "&gt;P1&lt;" and `id` = "btnEdit"
	/// yield the name of the edit button in or after the row showing P1. If nothing matches, the
	/// group is empty and the result is just "$".
	/// </summary>
	static string Cmd(Browser b, string after, string id) => "$" + Regex.Match(b.Html, Regex.Escape(after) + ".*?__doPostBack\\(&#39;([^&]*\\$" + id + ")&#39;", RegexOptions.Singleline).Groups[1].Value;

	/// <summary>
	/// Both code pages use the same control ids (txtdm, txtmc, btnAdd, btnEdit, btnUpdate,
	/// LinkButton1), so one test covers both with a different code each.
	/// </summary>
	[Theory]
	[InlineData("DegreeCodePage", "P1")]
	[InlineData("DisciplineCodePage", "P2")]
	public void CodesAreAddedEditedAndDeleted(string page, string code)
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		// The menu for module 12 must link the page into the main frame before it is opened
		// directly.
		Assert.Contains($"<a href=\"DesignatedCourses/{page}.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get($"DesignatedCourses/{page}.aspx");
		// Only a code is sent, so the save is refused with the empty-name alert.
		Assert.Contains("alert('名称不可为空!')", b.Post(new() { ["txtdm"] = code }, Cmd(b, "", "btnAdd")));
		// The page is fetched again so that the next `Cmd` lookup reads the form rather than the
		// alert response.
		b.Get($"DesignatedCourses/{page}.aspx");
		b.Post(new() { ["txtdm"] = code, ["txtmc"] = "测试类别" }, Cmd(b, "", "btnAdd"));
		// A second add with the code just saved must raise the duplicate-code alert.
		Assert.Contains("alert('代码不可重复，请确定后输入!')", b.Post(new() { ["txtdm"] = code, ["txtmc"] = "重复" }, Cmd(b, "", "btnAdd")));
		b.Get($"DesignatedCourses/{page}.aspx");
		// The list is reloaded to check that code and name appear together in one row; the codes
		// P1 and P2 hold no regex metacharacters.
		Assert.Matches($"lbldm\">{code}</span></td><td>测试类别</td>", b.Html);
		// Anchoring on ">P1<" (or ">P2<") picks the edit button of that row, not the first row's.
		b.Post(new(), Cmd(b, $">{code}<", "btnEdit"));
		// The edit row uses the fields txtdm1 and txtmc1, and the code itself can change, here
		// from P1 to P1X.
		b.Post(new() { ["txtdm1"] = code + "X", ["txtmc1"] = "改后类别" }, Cmd(b, "", "btnUpdate"));
		Assert.Matches($"lbldm\">{code}X</span></td><td>改后类别</td>", b.Html);
		// LinkButton1 is the delete button of the row anchored on the changed code.
		b.Post(new(), Cmd(b, $">{code}X<", "LinkButton1"));
		Assert.DoesNotContain($">{code}X<", b.Html);
	}

	[Fact]
	public void DegreePointsAreAddedQueriedEditedAndDeleted()
	{
		// Seeds the major, college and point-type rows that the drpzy, drplb and drpyx lists
		// offer; the three inserts run as one batch.
		Site.Sql("insert into py_zy (zydm, mc) values ('PC0101', N'测试学位点专业') insert into py_xs (xsbh, xsmc) values ('PC1', N'测试学院') insert into dm_xwdlb (dm, dmmc) values ('PL', N'测试点类')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"DesignatedCourses/DegreePointInfoPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("DesignatedCourses/DegreePointInfoPage.aspx");
		// An empty cmdAdd post comes before the data posts here, as in the other add tests of this
		// file.
		b.Post(new(), "$cmdAdd");
		// A research direction of 101 characters is one over the 100 allowed, so the save is
		// refused with an alert.
		Assert.Contains("alert('请调整研究方向内容，控制在100字以内！')", b.Post(new() { ["drpzy"] = "PC0101", ["txtyjfx"] = new string('方', 101) }, "$cmdAdd"));
		// The approval date is typed as text and comes back unchanged in the list row below.
		b.Post(new() { ["drpzy"] = "PC0101", ["drplb"] = "PL", ["drpyx"] = "PC1", ["txtyjfx"] = "测试方向", ["txtlxr"] = "联系人甲", ["txtpzsj"] = "2020-05-06" }, "$cmdAdd");
		// `btnSearch.x` posts the search image button, filtered by the seeded major.
		b.Post(new() { ["drpzy"] = "PC0101" }, "btnSearch.x");
		// `&nbsp;` marks an empty cell; the remaining cells echo the seed names and the values
		// typed above.
		Assert.Matches("<td>PC0101</td><td>测试学位点专业</td><td>&nbsp;</td><td>测试点类</td><td>2020-05-06</td><td>测试方向</td><td>测试学院</td><td>联系人甲</td>", b.Html);
		// The edit form opens prefilled, as the contact value checked next shows.
		b.Post(new(), Cmd(b, ">PC0101<", "btnEdit"));
		Assert.Contains("value=\"联系人甲\"", b.Html);
		// On the edit form cmdAdd saves the change; only the contact field is sent.
		b.Post(new() { ["txtlxr"] = "联系人乙" }, "$cmdAdd");
		b.Post(new() { ["drpzy"] = "PC0101" }, "btnSearch.x");
		Assert.Contains("<td>联系人乙</td>", b.Html);
		// LinkButton1 deletes the row, after which the major code no longer appears.
		b.Post(new(), Cmd(b, ">PC0101<", "LinkButton1"));
		Assert.DoesNotContain(">PC0101<", b.Html);
	}

	/// <summary>Adds a key discipline (重点学科) through zdxkjbxx_edit, finds it by its college, edits it; returns its id.</summary>
	static string AddDiscipline(Browser b, string name, string college)
	{
		// Each caller passes its own college code, and the college name is derived from the
		// discipline name, so the later search by college finds only this discipline.
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, @p1)", college, name + "学院");
		Assert.Contains("<a href=\"DesignatedCourses/zdxkjbxx_edit.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("DesignatedCourses/zdxkjbxx_edit.aspx");
		// The discipline code is always 0701; callers assert on it in list rows.
		b.Post(new() { ["txtxkmc"] = name, ["txtxkdm"] = "0701", ["txtYXSH"] = college, ["txtpc"] = "第一批", ["txtxkfzr"] = "负责人甲" }, "$cmdAdd");
		// A successful save redirects to the search page, which the next post filters.
		Assert.EndsWith("zdxkjbxxSearch.aspx", b.Url.AbsolutePath);
		// Returns the id from the first edit link in the results, or "" when the search lists
		// nothing.
		return Regex.Match(b.Post(new() { ["drpyx"] = college }, "btnSearch.x"), "zdxkjbxx_edit.aspx\\?id=(\\d+)").Groups[1].Value;
	}

	[Fact]
	public void KeyDisciplinesAreAddedFoundByCollegeAndEdited()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		var id = AddDiscipline(b, "测试重点学科", "PC2");
		// The two empty cells sit between the college and the batch "第一批".
		Assert.Matches("<td>0701</td><td>测试重点学科</td><td>测试重点学科学院</td><td>&nbsp;</td><td>&nbsp;</td><td>第一批</td>", b.Html);
		b.Get("DesignatedCourses/zdxkjbxx_edit.aspx?id=" + id);
		Assert.Contains("value=\"负责人甲\"", b.Html);
		// Only the batch is changed, and a new search by college shows "第二批".
		b.Post(new() { ["txtpc"] = "第二批" }, "$cmdAdd");
		Assert.Contains("<td>第二批</td>", b.Post(new() { ["drpyx"] = "PC2" }, "btnSearch.x"));
		b.Get("DesignatedCourses/zdxkjbxx_edit.aspx");
		// A fresh GUID name keeps each run's upload from meeting an earlier file.
		var sqs = System.Guid.NewGuid().ToString("N") + ".txt";
		// A multipart post whose event target is cmdAdd carries the form fields and a two-byte
		// file in file1.
		Grades1Tests.Upload(b, new() { ["__EVENTTARGET"] = "cmdAdd", ["txtxkmc"] = "附件重点学科", ["txtYXSH"] = "PC2" }, "file1", sqs, new byte[] { 65, 66 }, "cmdAdd");
		// The stored file is served under zdxk/UpLoadFiles with "A" put before the uploaded name;
		// the bytes 65 and 66 read back as the ASCII text "AB".
		Assert.Equal("AB", b.Get("zdxk/UpLoadFiles/A" + sqs));
	}

	[Fact]
	public void DisciplineFundsAreAddedListedEditedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		var id = AddDiscipline(b, "经费重点学科", "PC3");
		Assert.Contains("<a href=\"DesignatedCourses/zdxkjbxx_xkjf.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("DesignatedCourses/zdxkjbxx_xkjf.aspx");
		b.Post(new(), "$cmdAdd");
		// drpzdxk takes the discipline id returned by `AddDiscipline`; the amount is free text
		// such as "50万".
		b.Post(new() { ["drpzdxk"] = id, ["txtdwjf"] = "50万", ["txtbkrq"] = "2021-03-04", ["txtnd"] = "2021", ["txtjbr"] = "经办甲" }, "$cmdAdd");
		// After the save the browser is back on the fund list page.
		Assert.EndsWith("zdxkjbxx_xkjf.aspx", b.Url.AbsolutePath);
		b.Post(new() { ["drpzdxk"] = id }, "btnSearch.x");
		// The empty cell is the fund source, which is not filled in here.
		Assert.Matches("<td>50万</td><td>2021-03-04</td><td>&nbsp;</td><td>2021</td><td>经办甲</td>", b.Html);
		b.Post(new(), Cmd(b, ">50万<", "btnEdit"));
		b.Post(new() { ["txtdwjf"] = "60万" }, "$cmdAdd");
		// The view page is addressed by discipline id and shows the edited amount with the
		// original date.
		Assert.Contains("<td>60万</td><td>2021-03-04</td>", b.Get("DesignatedCourses/zdxkjbxx_xkjf_view.aspx?id=" + id));
		// The list is searched again because the view request replaced `b.Html`, and the delete
		// button is found from it.
		b.Get("DesignatedCourses/zdxkjbxx_xkjf.aspx");
		b.Post(new() { ["drpzdxk"] = id }, "btnSearch.x");
		b.Post(new(), Cmd(b, ">60万<", "LinkButton1"));
		Assert.DoesNotContain(">60万<", b.Html);
	}

	[Fact]
	public void AnnualPlansAreAddedListedEditedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		var id = AddDiscipline(b, "计划重点学科", "PC4");
		Assert.Contains("<a href=\"DesignatedCourses/zdxkjbxx_ndjhzjwh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("DesignatedCourses/zdxkjbxx_ndjhzjwh.aspx");
		b.Post(new(), "$cmdAdd");
		// txturl1 carries the plan file name as plain text, which the list turns into a link under
		// ../zdxk/UpLoadFiles.
		b.Post(new() { ["CourseDropDownList"] = id, ["YearTextBox"] = "2031", ["txturl1"] = "A计划.doc", ["RemarkTextBox"] = "备注甲" }, "$cmdAdd");
		Assert.EndsWith("zdxkjbxx_ndjhzjwh.aspx", b.Url.AbsolutePath);
		b.Post(new() { ["drpzdxk"] = id }, "btnSearch.x");
		// The second link, for the summary file, is empty because only a plan was given.
		Assert.Matches("<td>2031</td><td><a href=\"../zdxk/UpLoadFiles/A计划.doc\" target=\"_blank\">A计划.doc</a></td><td><a[^>]*></a></td><td>备注甲</td>", b.Html);
		b.Post(new(), Cmd(b, ">2031<", "btnEdit"));
		Assert.Contains("value=\"A计划.doc\"", b.Html);
		// DeleteFileButton1 clears the plan file on the edit form before the save.
		b.Post(new(), "$DeleteFileButton1");
		b.Post(new() { ["YearTextBox"] = "2032", ["txturl2"] = "B总结.doc" }, "$cmdAdd");
		// After the save the plan link is empty, the summary link shows B总结.doc, the year is 2032
		// and the remark is kept.
		Assert.Matches("<td>2032</td><td><a[^>]*></a></td><td><a[^>]*>B总结.doc</a></td><td>备注甲</td>", b.Get("DesignatedCourses/CourseYearPlanListPage.aspx?id=" + id));
		b.Get("DesignatedCourses/zdxkjbxx_ndjhzjwh.aspx");
		b.Post(new() { ["drpzdxk"] = id }, "btnSearch.x");
		b.Post(new(), Cmd(b, ">2032<", "LinkButton1"));
		Assert.DoesNotContain(">2032<", b.Html);
	}

	[Fact]
	public void TeamMembersAreAddedListedEditedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		var id = AddDiscipline(b, "队伍重点学科", "PC5");
		Assert.Contains("<a href=\"DesignatedCourses/zdxkjbxx_xkddqk.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("DesignatedCourses/zdxkjbxx_xkddqk.aspx");
		b.Post(new(), "$cmdAdd");
		// The form picks the discipline with drpzdxk, while the list search below uses
		// CourseDropDownList.
		b.Post(new() { ["txtxm"] = "队员甲", ["txtcsrq"] = "1970-05-06", ["drpzdxk"] = id, ["txtzc"] = "教授", ["txtbd"] = "是" }, "$cmdAdd");
		Assert.EndsWith("zdxkjbxx_xkddqk.aspx", b.Url.AbsolutePath);
		b.Post(new() { ["CourseDropDownList"] = id }, "btnSearch.x");
		Assert.Matches("<td>队员甲</td><td>1970-05-06</td><td>&nbsp;</td><td>教授</td>", b.Html);
		b.Post(new(), Cmd(b, ">队员甲<", "btnEdit"));
		b.Post(new() { ["txtzc"] = "副教授" }, "$cmdAdd");
		// `.*` lets the check skip the cells between the title and the "是" entered in txtbd.
		Assert.Matches("<td>队员甲</td><td>1970-05-06</td><td>&nbsp;</td><td>副教授</td>.*<td>是</td>", b.Get("DesignatedCourses/zdxkjbxx_xkddqk_view.aspx?id=" + id));
		b.Get("DesignatedCourses/zdxkjbxx_xkddqk.aspx");
		b.Post(new() { ["CourseDropDownList"] = id }, "btnSearch.x");
		// On this grid the delete button is LinkButton4, not LinkButton1.
		b.Post(new(), Cmd(b, ">队员甲<", "LinkButton4"));
		Assert.DoesNotContain(">队员甲<", b.Html);
	}

	[Fact]
	public void ProjectsAreAddedListedEditedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		var id = AddDiscipline(b, "项目重点学科", "PC6");
		Assert.Contains("<a href=\"DesignatedCourses/zdxkjbxx_xkxm.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("DesignatedCourses/zdxkjbxx_xkxm.aspx");
		b.Post(new(), "$cmdAdd");
		// Start 2020/3 and end 2022/12 show as "2020.3-2022.12", 12.5 shows as "12.50", and
		// drpsfjt 1 shows as "是".
		b.Post(new() { ["drpzdxk"] = id, ["txtxmpzh"] = "PZ-01", ["txtxmmc"] = "测试项目", ["txtqsn"] = "2020", ["drpqsy"] = "3", ["txtzzn"] = "2022", ["drpzzy"] = "12", ["txtxmzjf"] = "12.5", ["drpsfjt"] = "1" }, "$cmdAdd");
		Assert.EndsWith("zdxkjbxx_xkxm.aspx", b.Url.AbsolutePath);
		b.Post(new() { ["drpzdxk"] = id }, "btnSearch.x");
		Assert.Matches("<td>PZ-01</td><td>测试项目</td><td>&nbsp;</td><td>&nbsp;</td><td>2020.3-2022.12</td><td>12.50</td><td>是</td>", b.Html);
		b.Post(new(), Cmd(b, ">PZ-01<", "btnEdit"));
		Assert.Contains("alert('项目总经费栏，请输入数值！')", b.Post(new() { ["txtxmzjf"] = "很多", ["drpsfjt"] = "0" }, "$cmdAdd"));	// a non-numeric amount is not saved
		// The refused save changed nothing: the amount is still 12.50 and the flag still 是.
		Assert.Matches("<td>PZ-01</td><td>测试项目</td>.*<td>12.50</td><td>是</td>", b.Get("DesignatedCourses/zdxkjbxx_xkxm_view.aspx?id=" + id));
		b.Get("DesignatedCourses/zdxkjbxx_xkxm.aspx");
		b.Post(new() { ["drpzdxk"] = id }, "btnSearch.x");
		// The edit form is opened again because the alert response and the view page replaced the
		// grid.
		b.Post(new(), Cmd(b, ">PZ-01<", "btnEdit"));
		// A blank amount is accepted and listed as 0.00, and drpsfjt 0 shows as 否.
		b.Post(new() { ["txtxmzjf"] = "", ["drpsfjt"] = "0" }, "$cmdAdd");
		Assert.Matches("<td>PZ-01</td><td>测试项目</td>.*<td>0.00</td><td>否</td>", b.Get("DesignatedCourses/zdxkjbxx_xkxm_view.aspx?id=" + id));
		b.Get("DesignatedCourses/zdxkjbxx_xkxm.aspx");
		b.Post(new() { ["drpzdxk"] = id }, "btnSearch.x");
		b.Post(new(), Cmd(b, ">PZ-01<", "LinkButton1"));
		Assert.DoesNotContain(">PZ-01<", b.Html);
	}

	/// <summary>
	/// Each case gives the import page, an XML row template with {0} for the discipline id, the
	/// page that views the imported row by discipline id, and the cells expected there.
	/// </summary>
	[Theory]
	[InlineData("zdxkjbxx_xkddqkxxdr", "<xm>导入队员</xm><csny>1969-01-02</csny><xlxw>博士</xlxw><xkdm>{0}</xkdm><zc>教授</zc><yjfx/><lxdh/><email/><ys/><bd/><sd/><xkfzr/><fxfzr/><xkzjz/><bz/>", "zdxkjbxx_xkddqk_view", "<td>导入队员</td><td>1969-01-02</td><td>博士</td>")]
	[InlineData("zdxkjbxx_xkxmxxdr", "<xkdm>{0}</xkdm><xmpzh>DR-01</xmpzh><xmmc>导入项目</xmmc><xmfzr/><fzrszdw/><qsn>2019</qsn><qsy>1</qsy><zzn>2021</zzn><zzy>6</zzy><xmzjf>8</xmzjf><sfjt>1</sfjt><jtn/><jty/><xmdkqk/><xmzcy/><bz/>", "zdxkjbxx_xkxm_view", "<td>DR-01</td><td>导入项目</td><td>&nbsp;</td><td>&nbsp;</td><td>2019.1-2021.6</td><td>8.00</td><td>是</td>")]
	[InlineData("zdxkjbxx_xkjfdr", "<xkdm>{0}</xkdm><dwjf>70万</dwjf><bkrq>2022-07-08</bkrq><jfly>导入来源</jfly><nd>2022</nd><jbr/><bz/>", "zdxkjbxx_xkjf_view", "<td>70万</td><td>2022-07-08</td><td>导入来源</td><td>2022</td>")]
	public void DisciplineDataAreImported(string page, string row, string view, string shown)
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		// The college code is "P", the page name's length and three of its letters:
		// "zdxkjbxx_xkddqkxxdr" has 19 characters and letters 9–11 "xkd", giving "P19xkd"; the
		// other cases give "P17xkx" and "P15xkj".
		var id = AddDiscipline(b, page + "学科", "P" + page.Length + page[9..12]);
		Assert.Contains($"<a href=\"DesignatedCourses/{page}.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get($"DesignatedCourses/{page}.aspx");
		// The import page lists the discipline id next to its name so the id can be used in the
		// file.
		Assert.Contains($"<td>{id}</td><td>{page}学科</td>", b.Html);
		// A .txt upload is turned away by its extension, whatever its content.
		Assert.Contains("alert('请选择正确的ACCESS/EXCEL/DBF/XML文件!')", ScholarshipEnglishTests.Upload(b, "btnInsert", "d.txt", "x"u8.ToArray()));
		// `string.Format` fills the id into the template, which holds no other braces; dropping
		// `<bz/>` removes the remark column from the file.
		Assert.Contains("alert('导入失败：", ScholarshipEnglishTests.Upload(b, "btnInsert", page + ".xml", System.Text.Encoding.UTF8.GetBytes("<NewDataSet><r>" + string.Format(row, id).Replace("<bz/>", "") + "</r></NewDataSet>")));	// 缺备注列: 提示, 不是错误页
		// The same file with every column imports with a success alert.
		Assert.Contains("alert('导入成功')", ScholarshipEnglishTests.Upload(b, "btnInsert", page + ".xml", System.Text.Encoding.UTF8.GetBytes("<NewDataSet><r>" + string.Format(row, id) + "</r></NewDataSet>")));
		Assert.Contains(shown, b.Get($"DesignatedCourses/{view}.aspx?id=" + id));
	}

	[Fact]
	public void DegreePointTeamsAreListedAndDeleted()
	{
		// The degree point is inserted straight into xwdxx_jbxx, so its numeric key is read back
		// from the page's option list.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('PC7', N'团队学院') insert into xwdxx_jbxx (zydm, zymc) values ('PC0701', N'团队学位点')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"DesignatedCourses/xwdjbxx_xstdqk.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("DesignatedCourses/xwdjbxx_xstdqk.aspx");
		// Takes the value of the option labelled with the seeded degree-point name.
		var xwd = Regex.Match(b.Html, "<option value=\"(\\d+)\">团队学位点</option>").Groups[1].Value;
		b.Post(new() { ["drpxwd"] = xwd }, "btnSearch.x");
		b.Post(new(), "$cmdAdd");
		// Saving a member with no degree point chosen raises the choose-a-degree-point alert.
		Assert.Contains("alert('请选择学位点!')", b.Post(new() { ["txtxm"] = "团队成员" }, "$cmdAdd"));
		// Two members are saved so that deleting one can be shown to leave the other.
		foreach (var xm in new[] { "团队成员", "团队成员乙" })
		{
			// The edit page is reloaded before each member so every save starts from an empty
			// form.
			b.Get("DesignatedCourses/xwdjbxx_xstdqk_edit.aspx");
			b.Post(new() { ["drpxwd"] = xwd, ["txtyjfx"] = "团队方向", ["txtxm"] = xm, ["txtcsny"] = "1975-01", ["drpszxy"] = "PC7", ["txtzc"] = "讲师", ["txtxl"] = "研究生", ["txtxw"] = "博士" }, "$cmdAdd");
		}
		// After the second save the list shows the last member with direction, birth month,
		// college name and title.
		Assert.Contains("<td>团队方向</td><td>团队成员乙</td><td>1975-01</td><td>团队学院</td><td>讲师</td>", b.Html);
		// ">团队成员<" cannot match ">团队成员乙<", so the anchor picks the first member's row.
		b.Post(new(), Cmd(b, ">团队成员<", "btnEdit"));
		Assert.Contains("value=\"团队成员\"", b.Html);
		b.Post(new() { ["txtzc"] = "教授" }, "$cmdAdd");
		// The title is now 教授 and the education and degree cells follow it.
		Assert.Matches("<td>团队方向</td><td>团队成员</td><td>1975-01</td><td>团队学院</td><td>教授</td><td>研究生</td><td>博士</td>", b.Html);
		// LinkButton4 deletes the anchored member; the other member stays listed.
		b.Post(new(), Cmd(b, ">团队成员<", "LinkButton4"));
		Assert.DoesNotContain(">团队成员<", b.Html);
		Assert.Contains(">团队成员乙<", b.Html);
	}

	[Fact]
	public void KeyDisciplinesAreListedByCollegeAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		// The returned id is not needed; this page is searched by college.
		AddDiscipline(b, "维护重点学科", "PC8");
		Assert.Contains("<a href=\"DesignatedCourses/CourseSelectionPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("DesignatedCourses/CourseSelectionPage.aspx");
		b.Post(new() { ["drpyx"] = "PC8" }, "btnSearch.x");
		Assert.Matches("<td>0701</td><td>维护重点学科</td><td>维护重点学科学院</td>", b.Html);
		// The edit button of this list leads to the discipline form zdxkjbxx_edit.
		b.Post(new(), Cmd(b, ">维护重点学科<", "btnEdit"));
		Assert.Contains("zdxkjbxx_edit.aspx", b.Url.AbsolutePath);
		b.Get("DesignatedCourses/CourseSelectionPage.aspx");
		b.Post(new() { ["drpyx"] = "PC8" }, "btnSearch.x");
		// The list is searched again so the delete button is read from the grid, not from the edit
		// form.
		b.Post(new(), Cmd(b, ">维护重点学科<", "LinkButton1"));
		Assert.DoesNotContain(">维护重点学科<", b.Html);
	}

	[Fact]
	public void CheckImageIsAPng()
	{
		var b = new Browser();
		// The raw HttpClient is used without logging in, and the response is read as bytes rather
		// than as HTML.
		var resp = b.Http.GetAsync("DesignatedCourses/checkimage.aspx").Result;
		Assert.Equal("image/png", resp.Content.Headers.ContentType.MediaType);
		// The first four bytes must be the start of the PNG signature: 0x89 followed by "PNG".
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, resp.Content.ReadAsByteArrayAsync().Result[..4]);
	}

	// clicks a LinkButton of the grid dgData (the first of that id)
	static string Click(Browser b, string id, Dictionary<string, string> fields = null) =>
		b.Post(fields ?? new(), "$" + Regex.Match(b.Html, @"__doPostBack\(&#39;(dgData\$ctl\d+\$" + id + ")&#39;").Groups[1].Value);

	[Fact]
	public void SupervisorApplicationIsFilledThroughItsTabsListedAndDeleted()
	{
		// Makes admin an applicant teacher named 申请甲 with no supervisor number, and seeds a
		// college and a first-level discipline, second-level discipline and major that link to
		// each other.
		Site.Sql(@"delete from jsbh_dsbh where jsbh='admin' delete from py_rkjs where jsbh='admin' insert into py_rkjs (jsbh, jsxm) values ('admin', N'申请甲')
			insert into py_xs (xsbh, xsmc) values ('PC9', N'申请学院') insert into xk_yjxk (xkdm, xkmc) values ('P901', N'申请一级学科')
			insert into xk_xwzydm (jwzydm, jwzymc, yjxkdm) values ('P90101', N'申请二级学科', 'P901') insert into py_zy (zydm, mc, jwzydm) values ('PC9Z', N'申请专业', 'P90101')");
		// The finally block removes the teacher row and the application so later tests meet a
		// clean admin.
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			var menu = b.Get("leftmenu.aspx?ma=12");
			Assert.Contains("<a href=\"ProjectApplication/SummaryPrint/ssdssqblist.aspx\" target=\"main\">", menu);
			Assert.Contains("<a href=\"ProjectApplication/SummaryPrint/SupervisorApplicationPage.aspx\" target=\"main\">", menu);
			b.Get("ProjectApplication/SummaryPrint/ssdssqblist.aspx");
			b.Post(new(), "$cmdAdd");
			// The new application is prefilled with the teacher name from py_rkjs.
			Assert.Contains("value=\"申请甲\"", b.Html);
			// Posting the first-level list as the event target fills the second-level list that
			// the next post chooses from.
			b.Post(new() { ["FirstLevelDisciplineList"] = "P901" }, "$FirstLevelDisciplineList");
			// Imagebutton1 saves the basic data and moves on to the personal summary tab.
			b.Post(new() { ["CollegeList"] = "PC9", ["SecondLevelDisciplineList"] = "P90101", ["ApplicationDisciplineList"] = "PC9Z", ["IdNumberBox"] = "110101197001020011", ["BirthDateBox"] = "1970-01-02", ["txtJG"] = "北京", ["ResearchDirectionBox"] = "申请方向", ["GenderList"] = "1", ["ApplicationDateBox"] = "2024-03-05" }, "Imagebutton1.x");
			Assert.EndsWith("PersonalSummaryPage.aspx", b.Url.AbsolutePath);
			b.Post(new() { ["SocialInsuranceAmountBox"] = "2项" }, "Imagebutton1.x");
			// The application is keyed by the login id, so the tab pages open with id=admin.
			Assert.Contains("value=\"2项\"", b.Get("ProjectApplication/SummaryPrint/PersonalSummaryPage.aspx?id=admin"));
			// cmdMr32 on the tab bar opens the work-experience tab and cmdMr3 returns to the basic
			// data.
			b.Post(new(), "$SsdssqbTab1$cmdMr32");	// 主要学历与工作经历
			Assert.EndsWith("WorkExperiencePage.aspx", b.Url.AbsolutePath);
			// `lnkAdd` in the footer of dgData adds a row from the posted fields.
			Click(b, "lnkAdd", new() { ["txtqsny"] = "2001-09", ["txtjzny"] = "2005-07", ["txtgzbm"] = "申请部门", ["txtrz"] = "讲师" });
			Assert.Contains(">申请部门<", b.Html);
			b.Post(new(), "$SsdssqbTab1$cmdMr3");	// 基本信息
			Assert.Contains("value=\"110101197001020011\"", b.Html);
			// The major chosen before is shown selected on the basic-data tab.
			Assert.Contains("<option selected=\"selected\" value=\"PC9Z\">申请专业</option>", b.Html);
			b.Get("ProjectApplication/SummaryPrint/ssdssqblist.aspx");
			b.Post(new() { ["drpyx"] = "PC9" }, "cmdQuery.x");
			// GenderList 1 is listed as 男; the empty cell precedes the major.
			Assert.Matches("<td>admin</td><td>申请甲</td><td>男</td><td>&nbsp;</td><td>申请专业</td><td>2024-03-05</td>", b.Html);
			// Deleting the application also drops its work-experience rows, as the last check
			// shows.
			Click(b, "LinkButton1");
			Assert.DoesNotContain("<td>申请甲</td>", b.Html);
			Assert.DoesNotContain(">申请部门<", b.Get("ProjectApplication/SummaryPrint/WorkExperiencePage.aspx?id=admin"));
		}
		finally { Site.Sql("delete from py_rkjs where jsbh='admin' delete from xk_ssdssqb_jbxx where userid='admin'"); }
	}

	/// <summary>
	/// Each case gives a tab page, its add fields as "name=value;…", the field to blank, the alert
	/// expected and the text that marks the added row.
	/// </summary>
	[Theory]
	[InlineData("WorkExperiencePage", "txtqsny=2001-09;txtjzny=2005-07;txtgzbm=P3部门;txtrz=P3讲师", "txtjzny", "请输入至何年月!", "P3部门")]
	[InlineData("PublicationsPage", "txtlwtm=P4论文;txtzz=P4作者;txtkwmc=P4学报;drpgnw=P4;txtjq=3(2);txtpm=1", "txtkwmc", "请输入刊物名称!", "P4论文")]
	[InlineData("PublicationsPage2", "txtmc=P5著作;drolb=2;txtcbdw=P5出版社;txtrq=2020-01-02;txtpm=1", "txtcbdw", "请输入出版单位!", "P5著作")]
	[InlineData("AwardsPage", "txtcgmc=P6成果;drbjbm=2;drodj=P6;drojx=3;txtrq=2020-05-01;txtzsh=Z6;txtpm=2", "txtzsh", "请输入证书号", "P6成果")]
	[InlineData("ResultRecordPage", "txtxmmc=P7工程;drorwly=P7;txtwcxs=报告;txtjdysdw=P7单位;txtzyjl=合格;txtsj=2021;dropm=1", "txtjdysdw", "请输入鉴定验收单位!", "P7工程")]
	[InlineData("ProjectRecordPage", "txtxmmc=P8项目;droxmly=P7;droxmlb=P8;txtqzsj=2020-2022;txtkyjf=30万;txtbrcdrw=负责", "txtkyjf", "请输入科研经费!", "P8项目")]
	[InlineData("TeachingCoursePage", "txtsj=2021;txtkcmc=P9课程;txtxs=48", "txtkcmc", "请输入课程名称!", "P9课程")]
	[InlineData("CurrentMembersPage", "txtxm=P0协作;txtzc=副教授;txtcdgznr=实验", "txtzc", "请输入职称!", "P0协作")]
	public void SupervisorApplicationGridsAddAndDeleteRows(string page, string fields, string missing, string message, string shown)
	{
		// The code rows are inserted only if absent, because this batch runs once per case of this
		// theory and the next one.
		Site.Sql(@"insert into dm_dsfblwqklx (dm, dmmc) select 'P4', N'P4刊物' where not exists (select * from dm_dsfblwqklx where dm='P4')
			insert into dm_lwhjdc (lwhjdcm, lwhjdc) select 'P6', N'P6等' where not exists (select * from dm_lwhjdc where lwhjdcm='P6')
			insert into dm_lwxtly (lwxtlym, lwxtly) select 'P7', N'P7来源' where not exists (select * from dm_lwxtly where lwxtlym='P7')
			insert into dm_xmlb (dm, dmmc) select 'P8', N'P8类别' where not exists (select * from dm_xmlb where dm='P8')");
		// Splits "txtpm=1" into key txtpm and value 1; no value holds ';' or '='.
		var add = fields.Split(';').ToDictionary(f => f.Split('=')[0], f => f.Split('=')[1]);
		var b = new Browser();
		b.Login("admin", "admin123");
		// The applicant id is "SQ", the page name's length and its first three letters, e.g.
		// "SQ18Wor"; PublicationsPage and PublicationsPage2 get SQ16Pub and SQ17Pub.
		b.Get($"ProjectApplication/SummaryPrint/{page}.aspx?id=SQ{page.Length}{page[..3]}");
		// `new(add)` copies the fields and then blanks the required one, so the add is refused
		// with `message`.
		Click(b, "lnkAdd", new(add) { [missing] = "" });
		Assert.Contains("alert('" + message + "')", b.Html);
		Click(b, "lnkAdd", add);
		Assert.Contains(">" + shown + "<", b.Html);
		// LinkButton1 deletes the first grid row, the only one added here.
		Click(b, "LinkButton1");
		Assert.DoesNotContain(shown, b.Html);
	}

	[Theory]
	[InlineData("WorkExperiencePage", "txtqsny=2001-09;txtjzny=2005-07;txtgzbm=E3部门;txtrz=讲师", "E3部门")]
	[InlineData("PublicationsPage", "txtlwtm=E4论文;txtzz=E4作者;txtkwmc=E4学报;drpgnw=P4;txtjq=3(2);txtpm=1", "E4论文")]
	[InlineData("PublicationsPage2", "txtmc=E5著作;drolb=2;txtcbdw=E5出版社;txtrq=2020-01-02;txtpm=1", "E5著作")]
	[InlineData("AwardsPage", "txtcgmc=E6成果;drbjbm=2;drodj=P6;drojx=3;txtrq=2020-05-01;txtzsh=Z6;txtpm=2", "E6成果")]
	[InlineData("ResultRecordPage", "txtxmmc=E7工程;drorwly=P7;txtwcxs=报告;txtjdysdw=E7单位;txtzyjl=合格;txtsj=2021;dropm=1", "E7工程")]
	[InlineData("ProjectRecordPage", "txtxmmc=E8项目;droxmly=P7;droxmlb=P8;txtqzsj=2020-2022;txtkyjf=30万;txtbrcdrw=负责", "E8项目")]
	[InlineData("TeachingCoursePage", "txtsj=2021;txtkcmc=E9课程;txtxs=48", "E9课程")]
	[InlineData("CurrentMembersPage", "txtxm=E0协作;txtzc=副教授;txtcdgznr=实验", "E0协作")]
	public void SupervisorApplicationGridsAddARowWhileAnotherIsInEdit(string page, string fields, string shown)
	{
		// Same code rows as the previous theory, inserted only if absent.
		Site.Sql(@"insert into dm_dsfblwqklx (dm, dmmc) select 'P4', N'P4刊物' where not exists (select * from dm_dsfblwqklx where dm='P4')
			insert into dm_lwhjdc (lwhjdcm, lwhjdc) select 'P6', N'P6等' where not exists (select * from dm_lwhjdc where lwhjdcm='P6')
			insert into dm_lwxtly (lwxtlym, lwxtly) select 'P7', N'P7来源' where not exists (select * from dm_lwxtly where lwxtlym='P7')
			insert into dm_xmlb (dm, dmmc) select 'P8', N'P8类别' where not exists (select * from dm_xmlb where dm='P8')");
		var add = fields.Split(';').ToDictionary(f => f.Split('=')[0], f => f.Split('=')[1]);
		var b = new Browser();
		b.Login("admin", "admin123");
		// The "SE" prefix gives ids apart from the "SQ" ids of the previous theory.
		b.Get($"ProjectApplication/SummaryPrint/{page}.aspx?id=SE{page.Length}{page[..3]}");
		Click(b, "lnkAdd", add);
		// The first row is put into edit mode before a second row is added.
		Click(b, "lnkEdit");
		// The second row's values are those of the first with the marker text followed by 乙, so it
		// can be told apart.
		Click(b, "lnkAdd", add.ToDictionary(f => f.Key, f => f.Value.Replace(shown, shown + "乙")));
		Assert.Contains(">" + shown + "乙<", b.Html);
	}

	// the name of the input id in the grid row that shows rowText
	static string RowInput(Browser b, string rowText, string id) =>
		Regex.Match(b.Html, Regex.Escape(rowText) + ".*?name=\"([^\"]*\\$" + id + ")\"", RegexOptions.Singleline).Groups[1].Value;

	[Fact]
	public void SupervisorApplicationsAreVotedReviewedAndApproved()
	{
		// Seeds a committee of 9 members tied to the college, two applicants in that college with
		// status '0', and a course for SH01 that is checked after approval.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('PCB', N'审核学院') insert into xk_xwh (xwhbh, xwhmc, zrs, qybz) values ('PW01', N'审核分委会', 9, '1') insert into xw_fwh_yx (fwhbh, yxsh) values ('PW01', 'PCB')
			insert into xk_ssdssqb_jbxx (userid, xm, xbm, dw, sqxkzymc, sqrq, status) values ('SH01', N'审核甲', '1', 'PCB', N'审核专业', '2031-04-05', '0')
			insert into xk_ssdssqb_jbxx (userid, xm, xbm, dw, sqxkzymc, sqrq, status) values ('SH02', N'审核乙', '1', 'PCB', N'审核专业', '2031-04-05', '0')
			insert into xk_ssdssqb_zjkc (userid, kcmc) values ('SH01', N'审核课程')");
		var b = new Browser();
		b.Login("admin", "admin123");
		var menu = b.Get("leftmenu.aspx?ma=12");
		foreach (var p in new[] { "CommitteeReviewPage", "ssdssqbxwhsc", "ssdssqbyjsysh", "ssdssqbsh" })
			Assert.Contains($"<a href=\"ProjectApplication/SummaryPrint/{p}.aspx\" target=\"main\">", menu);
		// 分委员会表决: 票数多于总人数不存; 同意超过 2/3 的进学位会
		b.Get("ProjectApplication/SummaryPrint/CommitteeReviewPage.aspx");
		// Choosing the committee posts back and fills in its member count.
		b.Post(new() { ["drpxwhdm"] = "PW01" }, "$drpxwhdm");
		Assert.Contains("value=\"9\"", b.Html);
		// 7 + 2 + 1 votes make 10, not the committee's 9, so nothing is saved.
		Assert.Contains("alert('审核甲表决票数与分委会人数不符,请确定后保存!')", b.Post(new() { [RowInput(b, ">审核甲<", "TextBox1")] = "7", [RowInput(b, ">审核甲<", "TextBox2")] = "2", [RowInput(b, ">审核甲<", "TextBox3")] = "1" }, "$cmdRefresh"));
		b.Get("ProjectApplication/SummaryPrint/CommitteeReviewPage.aspx");
		b.Post(new() { ["drpxwhdm"] = "PW01" }, "$drpxwhdm");
		// Both rows now total 9 (7 + 1 + 1 and 7 + 2 + 0), and 7 of 9 agree for each.
		Assert.Contains("alert('保存成功!')", b.Post(new() { [RowInput(b, ">审核甲<", "TextBox1")] = "7", [RowInput(b, ">审核甲<", "TextBox2")] = "1", [RowInput(b, ">审核甲<", "TextBox3")] = "1", [RowInput(b, ">审核乙<", "TextBox1")] = "7", [RowInput(b, ">审核乙<", "TextBox2")] = "2", [RowInput(b, ">审核乙<", "TextBox3")] = "0" }, "$cmdRefresh"));
		// 学位会审查: 打回的回到分委会
		b.Get("ProjectApplication/SummaryPrint/ssdssqbxwhsc.aspx");
		b.Post(new() { ["drpnd"] = "2031" }, "cmdQuery.x");
		// The stored committee votes come back as agree 7, against 1, abstain 1, total 9.
		Assert.Matches("<td>审核甲</td>.*?<td>7</td><td>1</td><td>1</td><td>9</td>", b.Html);
		// LinkButton1 sends SH02 back, and it leaves this list.
		b.Post(new(), Cmd(b, ">审核乙<", "LinkButton1"));
		Assert.DoesNotContain(">审核乙<", b.Html);
		// 学位委员会表决
		b.Get("ProjectApplication/SummaryPrint/ssdssqbyjsysh.aspx");
		b.Post(new() { ["drpnd"] = "2031" }, "cmdQuery.x");
		// The council total is typed in as 10, and 8 + 1 + 1 match it.
		Assert.Contains("alert('保存成功!')", b.Post(new() { ["txtzrs"] = "10", [RowInput(b, ">审核甲<", "TextBox1")] = "8", [RowInput(b, ">审核甲<", "TextBox2")] = "1", [RowInput(b, ">审核甲<", "TextBox3")] = "1" }, "$cmdRefresh"));
		// 批准: 给导师编号, 申请及其各表改用导师编号, 成为导师
		b.Get("ProjectApplication/SummaryPrint/ssdssqbsh.aspx");
		b.Post(new() { ["drpnd"] = "2031" }, "cmdQuery.x");
		// The row shows the committee's 7 agree, the council's 8 agree and the council total 10.
		Assert.Matches("<td>审核甲</td>.*?<td>7</td><td>8</td><td>10</td>", b.Html);
		// TextBox1 of the row takes the new supervisor number; after the save the applicant leaves
		// the list.
		b.Post(new() { [RowInput(b, ">审核甲<", "TextBox1")] = "DSN01" }, "$cmdRefresh");
		Assert.DoesNotContain(">审核甲<", b.Html);
		b.Get("ProjectApplication/SummaryPrint/TeachingCoursePage.aspx?id=DSN01");	// the tab bar keeps the id for the next request
		// The course first stored under SH01 is now found under DSN01.
		Assert.Contains(">审核课程<", b.Get("ProjectApplication/SummaryPrint/TeachingCoursePage.aspx?id=DSN01"));
	}

	[Fact]
	public void ApprovalNeedsTwoThirdsOfTheVotes()
	{
		// SH03 starts at status '2', so it can be approved without passing through the voting
		// pages.
		Site.Sql("insert into xk_ssdssqb_jbxx (userid, xm, dw, sqrq, status) values ('SH03', N'审批丙', 'PCB', '2032-01-02', '2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("ProjectApplication/SummaryPrint/ssdssqbsh.aspx");
		b.Post(new() { ["drpnd"] = "2032" }, "cmdQuery.x");
		// Opens SH03's edit link; if it is not found the request goes to "x" and the next check
		// fails.
		b.Get(Regex.Match(b.Html, "href=\"(ssdssqbshedit.aspx\\?id=SH03)\"").Groups[1].Value is var u && u != "" ? "ProjectApplication/SummaryPrint/" + u : "x");
		Assert.Contains("value=\"审批丙\"", b.Html);
		// 5 agree out of 9 is under two thirds, so approval is refused with this message.
		Assert.Contains("同意人数必须占总表决人数的2/3以上才能批准通过", b.Post(new() { ["isPz"] = "on", ["txtdsbh"] = "DSN03", ["txtpzrq"] = "2032-02-03", ["txtbjrs"] = "9", ["txttyrs"] = "5" }, "$cmdAdd"));
		// 7 of 9 is over two thirds, so this save goes through and returns to the list.
		b.Post(new() { ["isPz"] = "on", ["txtdsbh"] = "DSN03", ["txtpzrq"] = "2032-02-03", ["txtbjrs"] = "9", ["txttyrs"] = "7" }, "$cmdAdd");
		Assert.EndsWith("ssdssqbsh.aspx", b.Url.AbsolutePath);
		b.Post(new() { ["drpnd"] = "2032" }, "cmdQuery.x");
		Assert.Contains("<td>DSN03</td><td>审批丙</td>", b.Html);	// 批准后以导师编号列出
	}

	[Fact]
	public void ApprovalWithOneNumberGivenToTwoApplicantsSavesNeither()
	{
		// Two applicants of one year, both at status '2', both shown on the approval page.
		Site.Sql("insert into xk_ssdssqb_jbxx (userid, xm, dw, sqrq, status) values ('SH05', N'同号甲', 'PCB', '2036-01-02', '2'), ('SH06', N'同号乙', 'PCB', '2036-01-02', '2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("ProjectApplication/SummaryPrint/ssdssqbsh.aspx");
		b.Post(new() { ["drpnd"] = "2036" }, "cmdQuery.x");
		// Giving both rows DSN05 is refused with a message that the number already exists.
		Assert.Contains("已存在", b.Post(new() { [RowInput(b, ">同号甲<", "TextBox1")] = "DSN05", [RowInput(b, ">同号乙<", "TextBox1")] = "DSN05" }, "$cmdRefresh"));
		// Neither row was applied: no supervisor DSN05 exists and SH05 still has status '2'.
		Grades1Tests.Check("not exists (select * from xk_dsxx where dsbh='DSN05') and exists (select * from xk_ssdssqb_jbxx where userid='SH05' and status='2')");
	}

	[Fact]
	public void SummaryPrintsAnApplicantWithoutABirthDate()
	{
		// The applicant has no csrq, and printing must still work.
		Site.Sql("insert into xk_ssdssqb_jbxx (userid, xm, dw, sqxkzymc, sqrq, status) values ('SP09', N'无生日甲', 'PCB', N'汇总专业', '2035-04-05', '2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("ProjectApplication/SummaryPrint/SummaryReportPage.aspx");
		// Linkbutton1 builds the print for the year range before the print page is requested.
		b.Post(new() { ["drpnd"] = "2035", ["drpnd1"] = "2035" }, "$Linkbutton1");
		// The cell-report script must contain a `SetCellString` call with the applicant's name.
		Assert.Contains("cWeb.SetCellString(2,6,0,'无生日甲')", b.Get("ProjectApplication/SummaryPrint/SummaryPrintPage.aspx"));
	}

	[Fact]
	public void SupervisorApplicationSummariesAndBallotsArePrinted()
	{
		// Seeds a committee, an applicant at status '2' with committee votes 6/2/1 of 9 and
		// council votes 5/1/0 of 8, and one book ranked first.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('PCC', N'汇总学院') insert into xk_xwh (xwhbh, xwhmc, zrs, qybz) values ('PW02', N'汇总分委会', 9, '1') insert into xw_fwh_yx (fwhbh, yxsh) values ('PW02', 'PCC')
			insert into xk_ssdssqb_jbxx (userid, xm, xbm, dw, sqxkzymc, csrq, sqrq, status, fwhbjty, fwhbjbty, fwhbjqq, fwhbjrs, bjty, bjbty, bjqq, bjrs) values ('SP01', N'汇总甲', '1', 'PCC', N'汇总专业', '1970-03-04', '2033-04-05', '2', 6, '2', '1', 9, 5, '1', '0', 8)
			insert into xk_ssdssqb_cbzzjcqk (userid, mc, lb, pm) values ('SP01', N'汇总著作', '1', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		var menu = b.Get("leftmenu.aspx?ma=12");
		foreach (var p in new[] { "SummaryReportPage", "ssdssqbhz_yx", "jsbjpPrint", "jsbjp_xwbPrint", "zjbjpPint" })
			Assert.Contains($"<a href=\"ProjectApplication/SummaryPrint/{p}.aspx\" target=\"main\">", menu);
		// 材料汇总: 列出, 打印(表格与华表)
		b.Get("ProjectApplication/SummaryPrint/SummaryReportPage.aspx");
		b.Post(new() { ["drpnd"] = "2033", ["drpnd1"] = "2033" }, "cmdQuery.x");
		Assert.Contains("<td>汇总甲</td><td>汇总专业</td>", b.Html);
		// Linkbutton1 answers with a script that opens the printable summary in a new window.
		Assert.Contains("window.open('ssdssqbhzprint1.aspx')", b.Post(new() { ["drpnd"] = "2033", ["drpnd1"] = "2033" }, "$Linkbutton1"));
		Assert.Contains("2033年硕士生指导教师申请材料审核汇总表", b.Get("ProjectApplication/SummaryPrint/ssdssqbhzprint1.aspx"));
		Assert.Contains("<td>汇总甲</td><td>汇总专业</td>", b.Html);
		Assert.Contains("<td>1/1</td>", b.Html);	// 著作 1 部, 排名第 1
		// 6/9 is the committee's agree count over its total vote count.
		Assert.Contains("<td>6/9</td>", b.Html);
		b.Get("ProjectApplication/SummaryPrint/SummaryReportPage.aspx");
		b.Post(new() { ["drpnd"] = "2033", ["drpnd1"] = "2033" }, "$Linkbutton1");
		// The same print also feeds the cell report on SummaryPrintPage.
		Assert.Contains("cWeb.SetCellString(2,6,0,'汇总甲')", b.Get("ProjectApplication/SummaryPrint/SummaryPrintPage.aspx"));
		Assert.Contains("汇总甲", b.Get("ProjectApplication/SummaryPrint/ssdssqbhzprint_lormetro.aspx"));
		// 院系汇总: 打印按登录人的院系
		b.Get("ProjectApplication/SummaryPrint/ssdssqbhz_yx.aspx");
		// No filter is posted; the print takes the logged-in user's college.
		Assert.Contains("window.open('ssdssqbhzprint_yx.aspx')", b.Post(new(), "$Linkbutton1"));
		// The college print page is a cell report whose script logs in with cWeb.Login.
		Assert.Contains("cWeb.Login(", b.Get("ProjectApplication/SummaryPrint/ssdssqbhzprint_yx.aspx"));
		// 表决票
		b.Get("ProjectApplication/SummaryPrint/jsbjpPrint.aspx");
		// The committee is chosen first and the year second, each by its own postback, before the
		// grid lists the applicant.
		b.Post(new() { ["drpxwhdm"] = "PW02" }, "$drpxwhdm");
		b.Post(new() { ["drpnd"] = "2033" }, "$drpnd");
		// The row shows the committee's agree count 6 and its total 9.
		Assert.Contains("<td>SP01</td><td>汇总甲</td><td>汇总专业</td><td>6</td><td>9</td>", b.Html);
		Assert.Contains("window.open('jsbjpPrint1.aspx')", b.Post(new(), "$cmdRefresh"));
		Assert.Contains("汇总分委会2033年度硕士生指导教师表决票", b.Get("ProjectApplication/SummaryPrint/jsbjpPrint1.aspx"));
		Assert.Contains("<td>汇总甲</td>", b.Html);
		// 专家表决汇总, 专家组表决票
		b.Get("ProjectApplication/SummaryPrint/jsbjp_xwbPrint.aspx");
		b.Post(new() { ["drpnd"] = "2033" }, "cmdQuery.x");
		Assert.Contains("window.open('jsbjp_xwbPrint1.aspx')", b.Post(new(), "$cmdRefresh"));
		// The council votes 5 agree, 1 against, 0 abstain and 8 in all appear in the expert
		// summary.
		Assert.Contains("<td>汇总甲</td><td>汇总专业</td><td>5</td><td>1</td><td>0</td><td>8</td>", b.Get("ProjectApplication/SummaryPrint/jsbjp_xwbPrint1.aspx"));
		Assert.Contains("2033年度硕导申请专家表决汇总表", b.Html);
		b.Get("ProjectApplication/SummaryPrint/zjbjpPint.aspx");
		b.Post(new() { ["drpnd"] = "2033" }, "cmdQuery.x");
		// The expert-panel ballot lists the committee votes 6, 2 and 1.
		Assert.Contains("<td>SP01</td><td>汇总甲</td><td>汇总专业</td><td>6</td><td>2</td><td>1</td>", b.Html);
		Assert.Contains("window.open('zjbjpPint1.aspx')", b.Post(new(), "$cmdRefresh"));
		// The ballot page opened by the script lists the applicant.
		Assert.Contains("<td>汇总甲</td>", b.Get("ProjectApplication/SummaryPrint/zjbjpPint1.aspx"));
	}
}
