/*
 * Drives the running site through Browser the way a user would, one test per page group. Most
 * tests seed their rows with Site.Sql, log in, check that the left menu links the page into the
 * main frame, then walk the pages by posting forms and asserting on the returned HTML, and at the
 * end delete what they seeded. Some also check the database directly through Grades1Tests.Check or
 * a raiserror batch. Seeded keys carry test-specific prefixes such as DK90 or R1W0 so the cleanup
 * can remove them by pattern. All tests share one Site and one database through the "site"
 * collection, so seeded rows stay visible until a test deletes them. Browser.Post always posts the
 * form of the last page fetched, so every Post must follow a Get or another Post on the right
 * page. Cmd finds the postback name of a control inside a grid row.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>zxdkInfo (its date box takes and returns a date); 宿舍管理: 宿舍楼维护(dmwh_ssl), 宿舍信息维护(ssxxwh, ssxxwhedit), 学生宿舍分配(StudentDormAssign), 宿舍已分配学生(StudentDormAssignedList), 学生住宿查询(StudentDormSearch); 学科专业查询: 学科门类(xkmlSearch), 一级学科(yjxkSearch), 二级学科(ejxksearch), 学历硕士专业(xlszySearch), 专业学位专业(fxlszySearch1), 专业学位类别(gclySearch); 学生创业管理(xscygl, xscyglInfo, xscyglcyInfo), 学生社团管理(xsstgl, xsstglinfo, xsstglcyInfo); 党建: 党支部维护(dzblist, dzbadd), 党支部学生分配(dzb_xhadd), 学生党团信息录入(xsdtxxlrlist, xsdtxxlredit); 助学贷款: 助学贷款审核(LoanAuditPage, studentInfo_zxdk), 助学贷款汇总(zxdkhz, zxdkhzprint); 注册: 学生注册控制(xsxqzckz), 院系批量注册(xsyxplzc), 学生注册审核(xszcsh_xls), 学生注册名单(xszcmdcx); 财务: 欠费名单导入(ArrearsImportPage), 助学金导入(GrantImport), 学籍异动审核(StatusChangeReview); 学生论文与科技成果的打印(PublishedPaperRegistrationPrint, StudentTechEntryPrint, 由学位管理的登记页打开); 本科教务编码对照(bklpxx); 统计: 研究生分专业学生数(GraduateMajorStudentCountPage), 研究生分培养类别统计(GraduateTrainingTypeStatsPage), 学生变动情况统计(StudentChangeStatisticsPage); EAS/Degree: 分委员会讨论学生清单(SubcommitteeDiscussionPage), 分委员会讨论信息修改(fwhtlxxxgedit, 由 ?id=学号 打开, 存后回到 Degree/fwhtlxxxg); 导师所带学生查询(dssdxsSearch); 导师基本信息(ssdsjbxx, 由导师信息维护的添加打开)与其页签 BasicInfoTab: 已指导学生(yzdxs), 在学学生(zxxs); 统计: 研究生指导教师情况(GraduateSupervisorStats), 在校学生中其他情况(CampusStudentOtherStats), 来源(StudentSourceStats), 年龄(StudentAgeStats), 在职人员攻读学位分科学学生数(InServiceDegreeStats); 通知公告管理(NoticeDeletePage, 标题打开 NoticeDetailPage); 导师申请表打印(xkjsb/sdsqb_print, 由 Enrollment/sdsqb_list 打开).</summary>
[Collection("site")]
public class SmallModulesTests
{
	/// <summary>
	/// An empty message is refused with an alert. A date typed with dots is shown back zero-padded
	/// with dashes. A second save replaces both the text and the date rather than adding a row.
	/// </summary>
	[Fact]
	public void LoanNoticeSavesItsTextAndDateAndShowsThemBack()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		// Menu 16 must offer the page with target="main". Without this check, a page that only
		// works when opened by its URL would still pass.
		Assert.Contains("<a href=\"StudentLoan/zxdkInfo.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("StudentLoan/zxdkInfo.aspx");
		// "$cmdAdd" makes Post put cmdAdd's form name into __EVENTTARGET, as a LinkButton's
		// postback does, instead of sending a button value.
		Assert.Contains("alert('信息内容必须输入!')", b.Post(new() { ["txtfbrq"] = "2026-09-01", ["message"] = "" }, "$cmdAdd"));
		b.Get("StudentLoan/zxdkInfo.aspx");
		// Fetched again so the post starts from the freshly loaded form and not from the page that
		// carried the alert.
		b.Post(new() { ["txtfbrq"] = "2026.9.1", ["message"] = "申请须知" }, "$cmdAdd");
		b.Get("StudentLoan/zxdkInfo.aspx");
		// The stored date comes back in the input's value attribute, so matching the whole
		// attribute checks both the field and its format.
		Assert.Contains("name=\"txtfbrq\" value=\"2026-09-01\"", b.Html);
		Assert.Contains(">申请须知</textarea>", b.Html);
		b.Post(new() { ["txtfbrq"] = "2027-03-15", ["message"] = "新须知" }, "$cmdAdd");	// saved again: one row, the new date
		b.Get("StudentLoan/zxdkInfo.aspx");
		Assert.Contains("name=\"txtfbrq\" value=\"2027-03-15\"", b.Html);
		Assert.Contains(">新须知</textarea>", b.Html);
	}

	/// <summary>
	/// Returns "$" plus the postback target of the first control whose name ends in "$" + id and
	/// that appears after the text in after. Post turns that into __EVENTTARGET. Quotes inside the
	/// page's javascript: links are HTML-encoded as &amp;#39;, which is why the pattern looks for
	/// that. Singleline lets .*? cross lines, and being lazy it stops at the first match. For
	/// example, after "&gt;L71&lt;" with id "btnEdit" gives the row's full name, such as
	/// "$grid$ctl03$btnEdit". An empty after gives the first such control on the page. When nothing
	/// matches, the result is just "$".
	/// </summary>
	static string Cmd(Browser b, string after, string id) => "$" + Regex.Match(b.Html, Regex.Escape(after) + ".*?__doPostBack\\(&#39;([^&]*\\$" + id + ")&#39;", RegexOptions.Singleline).Groups[1].Value;

	/// <summary>
	/// Covers the building list's inline grid: add with validation, duplicate number, editing in
	/// the row, search and delete.
	/// </summary>
	[Fact]
	public void DormBuildingsAreAddedEditedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"ssgl/dmwh_ssl.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("ssgl/dmwh_ssl.aspx");
		// Without a name the add is refused. The button is found with an empty after, that is, the
		// first btnAdd on the page.
		Assert.Contains("alert('宿舍楼名称不可为空!')", b.Post(new() { ["txtsslbh"] = "L71" }, Cmd(b, "", "btnAdd")));
		b.Post(new() { ["txtsslbh"] = "L71", ["txtsslmc"] = "七一楼", ["txtssldz"] = "东区" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("lblsslbh\">L71</span></td><td>七一楼</td><td>东区</td>", b.Html);
		// Adding the same building number again is refused, even with a different name.
		Assert.Contains("alert('宿舍楼编号己经存在,请重新输入!')", b.Post(new() { ["txtsslbh"] = "L71", ["txtsslmc"] = "又一" }, Cmd(b, "", "btnAdd")));
		b.Get("ssgl/dmwh_ssl.aspx");
		// Clicking the row's btnEdit turns that row into input boxes whose ids end in 1, which the
		// next post fills.
		b.Post(new(), Cmd(b, ">L71<", "btnEdit"));
		b.Post(new() { ["txtsslbh1"] = "L72", ["txtsslmc1"] = "七二楼" }, Cmd(b, "", "btnUpdate"));	// 改编号: 按原编号更新
		Assert.Contains("lblsslbh\">L72</span></td><td>七二楼</td>", b.Html);
		Assert.DoesNotContain(">L71<", b.Html);
		// The image button "Image2.x" runs the search on part of the name. The count text shows
		// one match.
		b.Post(new() { ["txtsslbhmc"] = "七二" }, "Image2.x");
		Assert.Contains("信息共有：(1)条", b.Html);
		// Deletes through the LinkButton1 that follows ">L72<", that is, the delete link in that
		// building's row.
		b.Post(new(), Cmd(b, ">L72<", "LinkButton1"));
		Assert.DoesNotContain(">L72<", b.Html);
	}

	/// <summary>
	/// A room is entered on a separate edit page, found by query, edited by its link, exported and
	/// deleted. Building L81 and room type R1 are seeded first so the dropdowns can offer them.
	/// </summary>
	[Fact]
	public void DormRoomsAreEnteredListedEditedExportedAndDeleted()
	{
		Site.Sql("insert into xg_ssgl_slw (sslbh, sslmc) values ('L81', N'八一楼'); insert into xg_ssgl_sslb (sslb, sslbmc) values ('R1', N'双人间')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"ssgl/ssxxwh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("ssgl/ssxxwh.aspx");
		// The list's cmdAdd opens the entry form. The next cmdAdd posts that form, and the URL
		// check shows that saving returns to the list.
		b.Post(new(), "$cmdAdd");
		b.Post(new() { ["txtssbh"] = "R811", ["txtssdz"] = "八一楼101", ["drpssl"] = "L81", ["drpsslb"] = "R1", ["txtfybz"] = "1200", ["txtrnrs"] = "2" }, "$cmdAdd");
		Assert.EndsWith("ssgl/ssxxwh.aspx", b.Url.AbsolutePath);
		b.Post(new() { ["txtssbhdz"] = "R811" }, "cmdQuery.x");
		// The row joins the room to the building name and the room-type name through the seeded
		// codes.
		Assert.Matches(">R811</a></td><td>八一楼101</td><td>八一楼</td><td>双人间</td><td>1200</td><td>2</td>", b.Html);
		// Links in HTML carry &amp;, which must become & before the URL is fetched.
		var edit = Regex.Match(b.Html, "href=\"(ssxxwhedit.aspx\\?id=\\d+&amp;Action=edit)\"").Groups[1].Value.Replace("&amp;", "&");
		b.Get("ssgl/" + edit);
		Assert.Contains("value=\"八一楼101\"", b.Html);
		// Only the fee is given. The other fields go back with the values the edit page loaded,
		// because Post resends every input it finds.
		b.Post(new() { ["txtfybz"] = "1500" }, "$cmdAdd");
		b.Post(new() { ["txtssbhdz"] = "八一楼" }, "cmdQuery.x");
		Assert.Contains("<td>1500</td>", b.Html);
		// The export answers with a link to a dbf file under /out/<folder>/, which the assertion
		// matches with \w+.
		b.Post(new(), "$lnkToExcel");
		Assert.Matches("/out/\\w+/ssxxb.dbf", b.Html);
		b.Get("ssgl/ssxxwh.aspx");
		b.Post(new() { ["txtssbhdz"] = "R811" }, "cmdQuery.x");
		// Runs the query again first, so that the R811 row and its delete link are on the page.
		b.Post(new(), Cmd(b, ">R811<", "LinkButton1"));
		Assert.DoesNotContain(">R811<", b.Html);
		Site.Sql("delete xg_ssgl_slw where sslbh='L81'; delete xg_ssgl_sslb where sslb='R1'");
	}

	/// <summary>
	/// Assigns a student to a room, then sees the student in the assigned list and in the student
	/// search, and removes the assignment there. Room R912 is seeded with qybj '0', and the two
	/// students share grade 2186.
	/// </summary>
	[Fact]
	public void StudentsAreAssignedToARoomListedSearchedAndRemoved()
	{
		Site.Sql(@"insert into xg_ssgl_slw (sslbh, sslmc) values ('L91', N'九一楼'); insert into xg_ssgl_sslb (sslb, sslbmc) values ('R9', N'四人间');
			insert into xg_ssgl_ssxx (ssbh, ssdz, sslbh, sslb, ssdh, fybz, qybj) values ('R911', N'九一楼101', 'L91', 'R9', '8811', '900', '1'), ('R912', N'停用间', 'L91', 'R9', '8812', '900', '0');
			insert into xj (xh, xm, xb, nj, xslb) values ('SS901', N'住甲', N'男', '2186', 'S9'), ('SS902', N'住乙', N'女', '2186', 'S9')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"ssgl/StudentDormAssign.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("ssgl/StudentDormAssign.aspx");
		// Posting with "$drpssl" fires the list's auto-postback, which refills the dependent
		// lists. The room list only holds rooms after both the building and the room type are
		// chosen.
		b.Post(new() { ["drpssl"] = "L91" }, "$drpssl");
		b.Post(new() { ["drpsslb"] = "R9" }, "$drpsslb");
		Assert.Contains(">R911 九一楼101</option>", b.Html);
		Assert.DoesNotContain("R912", b.Html);	// 未启用的宿舍不可分配
		// Lists the students of grade 2186. Both seeded students match.
		b.Post(new() { ["drpnj"] = "2186" }, "Image2.x");
		Assert.Contains("(共:2人)", b.Html);
		// Assigning with no student ticked is refused.
		Assert.Contains("alert('请选择学生！')", b.Post(new(), "Image1.x"));
		// Captures the first chkSel name that has SS901 anywhere after it in the page. The
		// checkbox comes before the student number in each row.
		var chk = Regex.Match(b.Html, "name=\"([^\"]*chkSel)\"[^>]*>.*?SS901", RegexOptions.Singleline).Groups[1].Value;
		// The start date is sent with the assignment. It comes back in the assigned list.
		b.Post(new() { [chk] = "on", ["txtksrq"] = "2026-09-01" }, "Image1.x");
		Assert.Contains("alert('分配成功')", b.Html);

		// The assigned list is filtered by the same building and room type, through the same
		// auto-postbacks.
		b.Get("ssgl/StudentDormAssignedList.aspx");
		b.Post(new() { ["drpssl"] = "L91" }, "$drpssl");
		b.Post(new() { ["drpsslb"] = "R9" }, "$drpsslb");
		b.Post(new(), "Image2.x");
		Assert.Contains("<td>SS901</td>", b.Html);
				// Row cells: the room as number plus address, the start date, an empty end date
				// shown as &nbsp;, and the room's fee.
				Assert.Contains("<td>R911 九一楼101</td><td>2026-09-01</td><td>&nbsp;</td><td>900</td>", b.Html);

		b.Get("ssgl/StudentDormSearch.aspx");
		// Only the male student was assigned, so the female filter finds no one.
		b.Post(new() { ["drpnj"] = "2186", ["drpxb"] = "女" }, "Image2.x");
		Assert.Contains("(共:0人)", b.Html);
		b.Post(new() { ["drpnj"] = "2186", ["drpxb"] = "男" }, "Image2.x");
		Assert.Contains("<td>SS901</td>", b.Html);
		chk = Regex.Match(b.Html, "name=\"([^\"]*chkSel)\"").Groups[1].Value;
		// A bare id such as "btndel" is posted as a Button: its form name is sent with its value
		// attribute.
		b.Post(new() { [chk] = "on" }, "btndel");
		Assert.Contains("alert('删除成功')", b.Html);
		Assert.Contains("(共:0人)", b.Html);
		// Rooms are deleted before their building and room type.
		Site.Sql(@"delete xg_ssgl_ssxx where sslbh='L91'; delete xg_ssgl_slw where sslbh='L91'; delete xg_ssgl_sslb where sslb='R9'; delete xj where xh like 'SS90%'");
	}

	/// <summary>
	/// Checks the four catalogue pages on one seeded tree: categories Z7 and Z6, first-level
	/// disciplines under them, degree majors, and master majors tied to departments.
	/// </summary>
	[Fact]
	public void DisciplineCataloguesAreListedFilteredAndExported()
	{
		Site.Sql(@"insert into xk_ml (mldm, mlmc) values ('Z7', N'七门类'), ('Z6', N'六门类');
			insert into xk_yjxk (xkdm, xkmc, bz, xkjsxz) values ('Z701', N'七一学科', N'重点', '1'), ('Z702', N'七二学科', N'', '2'), ('Z601', N'六一学科', N'', '1');
			insert into xk_xwzydm (jwzydm, jwzymc, xkjsxz) values ('Z70101', N'七一专业', '1'), ('Z70201', N'七二专业', '2');
			insert into py_zy (zydm, mc, jwzydm) values ('ZZ71', N'七一硕士专业', 'Z70101'), ('ZZ72', N'七二硕士专业', 'Z70201');
			insert into py_xs_zy (xslb, xsbh, zydm) values ('0', 'Y71', 'ZZ71'), ('0', 'Y72', 'ZZ72')");
		var b = new Browser();
		b.Login("admin", "admin123");
		var menu = b.Get("leftmenu.aspx?ma=12");
		// All four pages must appear in menu 12.
		foreach (var page in new[] { "xkmlSearch", "yjxkSearch", "ejxksearch", "xlszySearch" })
			Assert.Contains("<a href=\"xkgl/" + page + ".aspx\" target=\"main\">", menu);
		Assert.Contains("<td>Z7</td><td>七门类</td>", b.Get("xkgl/xkmlSearch.aspx"));

		b.Get("xkgl/yjxkSearch.aspx");
		// Category Z7 has two first-level disciplines, Z701 and Z702. Z601 belongs to Z6 and is
		// left out.
		b.Post(new() { ["droMl"] = "Z7" }, "Image2.x");
		Assert.Contains("(共2条)", b.Html);
		// The remark is shown after the name, separated by a space, in the same cell.
		Assert.Contains("<td>Z701</td><td>七一学科 重点</td><td>1</td>", b.Html);
		Assert.Matches("/out/\\w+/YJXK.DBF", b.Post(new(), "$lnkToExcel"));

		b.Get("xkgl/ejxksearch.aspx");
		// The first-level list is filled only by this auto-postback, so the choice of Z702 that
		// follows depends on it.
		b.Post(new() { ["droMl"] = "Z7" }, "$droMl");	// 选门类后列出其一级学科
		Assert.Contains("<option value=\"Z702\">七二学科</option>", b.Html);
		b.Post(new() { ["droyjxk"] = "Z702" }, "Image2.x");
		Assert.Contains("(共1条)", b.Html);
		// The degree major has no remark column, so its name cell ends in a single trailing space.
		Assert.Contains("<td>Z70201</td><td>七二专业 </td>", b.Html);
		Assert.Matches("/out/\\w+/EJXK.DBF", b.Post(new(), "$lnkToExcel"));

		// The department is inserted before the page is opened, so it is in the department list
		// the page builds when it loads.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('Y71', N'七一院')");
		b.Get("xkgl/xlszySearch.aspx");
		b.Post(new() { ["drpyx"] = "Y71" }, "Image2.x");
		Assert.Contains("(共1条)", b.Html);
		// The expected chain from the major to its category follows codes that share prefixes in
		// the seed: Z70101 begins with Z701 and with Z7.
		Assert.Contains("<td>ZZ71</td><td>七一硕士专业</td><td>七一专业</td><td>七一学科</td><td>七门类</td>", b.Html);
		Assert.Matches("/out/\\w+/zyInfo.DBF", b.Post(new(), "$lnkToExcel"));
		// Child rows are deleted before their parents. Z[67]% is a SQL Server LIKE character class
		// that matches Z6 and Z7 codes.
		Site.Sql(@"delete py_xs_zy where zydm like 'ZZ7%'; delete py_zy where zydm like 'ZZ7%'; delete xk_xwzydm where jwzydm like 'Z70%';
			delete xk_yjxk where xkdm like 'Z[67]%'; delete xk_ml where mldm in ('Z7', 'Z6'); delete py_xs where xsbh='Y71'");
	}

	/// <summary>
	/// Professional degree majors are listed by engineering field, and one is deleted from the
	/// result grid.
	/// </summary>
	[Fact]
	public void ProfessionalDegreeMajorsAreListedByCategoryAndDeleted()
	{
		Site.Sql(@"insert into xk_gclydm (dm, dmmc) values ('G81', N'工程八一'), ('G82', N'工程八二');
			insert into xk_sbxwzy (xwzydm, xwzymc, lbdm, zxf) values ('G8101', N'八一领域', 'G81', 32), ('G8201', N'八二领域', 'G82', 30)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"xkgl/gclySearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		Assert.Contains("<td>G81</td><td>工程八一</td>", b.Get("xkgl/gclySearch.aspx"));
		b.Get("xkgl/fxlszySearch1.aspx");
		// Field G81 has one major. The other field's major, G8201, is not counted.
		b.Post(new() { ["drplylb"] = "G81" }, "cmdQuery.x");
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("<td>G8101</td><td>八一领域</td>", b.Html);
		// After the delete, the major's code is gone from the page.
		b.Post(new(), Cmd(b, ">G8101<", "LinkButton1"));
		Assert.DoesNotContain("G8101", b.Html);
		Site.Sql("delete xk_sbxwzy where xwzydm like 'G8%'; delete xk_gclydm where dm like 'G8%'");
	}

	/// <summary>
	/// Team and association pages follow one flow. Each row gives the list, edit and member page
	/// names, the name box, the date box, the alert for an empty name, and the query box. The two
	/// pages use different ids for the matching boxes.
	/// </summary>
	[Theory]
	[InlineData("xscygl", "xscyglInfo", "xscyglcyInfo", "TeamNameBox", "FoundedDateBox", "团队(公司)名称不能为空！", "txttdgsmc")]
	[InlineData("xsstgl", "xsstglinfo", "xsstglcyInfo", "txtstmc", "txtclsj", "社团名称不能为空！", "AssociationNameBox")]
	public void TeamsAndAssociationsAreEnteredWithTheirMembersAndDeleted(string list, string edit, string members, string name, string date, string empty, string query)
	{
		// The club name and the member's number are both built from the list name, for example
		// "xscygl01", so the two cases never share rows.
		var club = list + "俱乐部";
		// The number is passed as @p0 and bound by Site.Sql as a parameter.
		Site.Sql("insert into xj (xh, xm, xb, nj) values (@p0, N'成员甲', N'女', '2187')", list + "01");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"xggl/" + list + ".aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("xggl/" + list + ".aspx");
		// cmdAdd on the list opens the edit page. The URL check confirms this before the form is
		// posted.
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("/xggl/" + edit + ".aspx", b.Url.AbsolutePath);
		// Only the date is given, so the empty-name alert is expected.
		Assert.Contains("alert('" + empty + "')", b.Post(new() { [date] = "2026-05-04" }, "$cmdAdd"));
		b.Post(new() { [name] = club, [date] = "2026-05-04" }, "$cmdAdd");
		Assert.EndsWith("/xggl/" + list + ".aspx", b.Url.AbsolutePath);
		// Both year lists are sent because each page has only one of them. Post adds keys it
		// cannot resolve under the name as given, so the extra one goes along unused.
		b.Post(new() { [query] = club, ["drpcjnf"] = "2026", ["YearDropDown"] = "2026" }, "cmdQuery.x");
		Assert.Contains(">" + club + "</a></td>", b.Html);
		Assert.Contains("<td>2026-05-04</td>", b.Html);
		// The record's id is read from the edit link in the result row and used for both the edit
		// page and the member page.
		var id = Regex.Match(b.Html, edit + "\\.aspx\\?studentid=(\\d+)").Groups[1].Value;
		b.Get("xggl/" + edit + ".aspx?studentid=" + id);
		Assert.Contains("value=\"" + club + "\"", b.Html);
		b.Post(new() { [date] = "2025-03-02" }, "$cmdAdd");	// 修改: 名称不可改, 日期改
		b.Post(new() { [query] = club }, "cmdQuery.x");
		Assert.Contains("<td>2025-03-02</td>", b.Html);

		// The member page is opened with the same studentid as the team.
		b.Get("xggl/" + members + ".aspx?studentid=" + id);
		Assert.Contains("alert('学号不能为空！')", b.Post(new(), "$cmdAdd"));
		// Posting "$StudentIdBox" fires the box's auto-postback, which looks the number up. An
		// unknown number gives an alert.
		Assert.Contains("alert('该学号不存在，请核实！')", b.Post(new() { ["StudentIdBox"] = "NOSUCH" }, "$StudentIdBox"));
		// A known number fills in the student's name, which the next assertion reads back.
		b.Post(new() { ["StudentIdBox"] = list + "01" }, "$StudentIdBox");
		Assert.Contains("value=\"成员甲\"", b.Html);
		// Row cells: number, name, grade, sex, an empty cell, then the hometown and phone values
		// typed here.
		b.Post(new() { ["HometownBox"] = "队长", ["PhoneBox"] = "139" }, "$cmdAdd");
		Assert.Contains("<td>" + list + "01</td><td>成员甲</td><td>2187</td><td>女</td><td>&nbsp;</td><td>队长</td><td>139</td>", b.Html);
		b.Post(new() { ["StudentIdBox"] = list + "01", ["HometownBox"] = "副队长" }, "$cmdAdd");	// 同一学生再加: 替换原记录
		Assert.Contains("(共:1人)", b.Html);
		// Deletes the member through the LinkButton1 in the member's row, leaving the team empty.
		b.Post(new(), Cmd(b, list + "01", "LinkButton1"));
		Assert.Contains("(共:0人)", b.Html);

		b.Get("xggl/" + members + ".aspx?studentid=" + id);
		// A member is added again before the team is deleted, so that the delete below has a
		// member to remove.
		b.Post(new() { ["StudentIdBox"] = list + "01" }, "$cmdAdd");
		b.Get("xggl/" + list + ".aspx");
		b.Post(new() { [query] = club }, "cmdQuery.x");
		b.Post(new(), Cmd(b, club, "LinkButton1"));	// 删除团队同时删除其成员
		Assert.DoesNotContain(">" + club + "</a>", b.Html);
		// The member page for the deleted team's id now lists no one.
		Assert.Contains("(共:0人)", b.Get("xggl/" + members + ".aspx?studentid=" + id));
		Site.Sql("delete xj where xh=@p0", list + "01");
	}

	/// <summary>
	/// Branches are added with a secretary chosen from users in group dzb, found by search, edited
	/// on dzbadd, and deleted. The two seeded users are what fill the secretary dropdown.
	/// </summary>
	[Fact]
	public void PartyBranchesAreAddedEditedAndDeleted()
	{
		Site.Sql("insert into sys_user (userid, username, status) values ('dzbsj1', N'书记甲', '0'), ('dzbsj2', N'书记乙', '0'); insert into t_comm_useringroup (userid, groupcode) values ('dzbsj1', 'dzb'), ('dzbsj2', 'dzb')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"GroupManagement/dzblist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("GroupManagement/dzblist.aspx");
		b.Post(new(), "$cmdAdd");
		// The second user must appear in the dropdown, which the add below selects.
		Assert.Contains("<option value=\"dzbsj2\">书记乙</option>", b.Html);
		b.Post(new() { ["txtdzbdm"] = "ZB71", ["txtdzbmc"] = "七一支部", ["drpzbsj"] = "dzbsj2", ["txtsshy"] = "教育" }, "$cmdAdd");
		Assert.EndsWith("/GroupManagement/dzblist.aspx", b.Url.AbsolutePath);
		b.Post(new() { ["txtdzbbh"] = "ZB71" }, "btnSearch.x");
		Assert.Contains(">ZB71</a></td><td>七一支部</td><td>书记乙</td><td>教育</td>", b.Html);
		// The edit page is opened by the branch code with Action=edit, not by clicking through the
		// list.
		b.Get("GroupManagement/dzbadd.aspx?id=ZB71&Action=edit");
		// The stored secretary comes back as the selected option.
		Assert.Contains("<option selected=\"selected\" value=\"dzbsj2\">", b.Html);
		b.Post(new() { ["txtdzbmc"] = "七一党支部", ["drpzbsj"] = "dzbsj1" }, "$cmdAdd");
		b.Post(new() { ["txtdzbbh"] = "ZB71" }, "btnSearch.x");
		Assert.Contains(">ZB71</a></td><td>七一党支部</td><td>书记甲</td>", b.Html);
		// After the delete, the same search shows zero records.
		b.Post(new(), Cmd(b, ">ZB71<", "LinkButton1"));
		Assert.Contains("(共:0条记录)", b.Html);
		Site.Sql("delete t_comm_useringroup where userid like 'dzbsj%'; delete sys_user where userid like 'dzbsj%'");
	}

	/// <summary>
	/// Adding a branch whose code already exists gives the save-error alert and stays on the add
	/// page, so it is not reported as saved.
	/// </summary>
	[Fact]
	public void PartyBranchWithATakenCodeIsNotReportedAsSaved()
	{
		Site.Sql("insert into dt_dzbxx (zbdm, zbmc) values ('ZB91', N'九一支部')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("GroupManagement/dzbadd.aspx");
		Assert.Contains("alert('保存出错!", b.Post(new() { ["txtdzbdm"] = "ZB91", ["txtdzbmc"] = "重号支部" }, "$cmdAdd"));
		Assert.EndsWith("/GroupManagement/dzbadd.aspx", b.Url.AbsolutePath);
		Site.Sql("delete dt_dzbxx where zbdm='ZB91'");
	}

	/// <summary>
	/// Students are assigned to a branch, then their party records are entered and deleted. The
	/// place codes give a province, a city under it sharing its leading digits, and another
	/// province. Of the two students, only one has a birth date.
	/// </summary>
	[Fact]
	public void StudentsAreAssignedToABranchAndTheirPartyRecordsEntered()
	{
		Site.Sql(@"insert into dt_dzbxx (zbdm, zbmc) values ('ZB81', N'八一支部'), ('ZB82', N'八二支部');
			insert into py_xs (xsbh, xsmc) values ('Y81', N'八一院');
			insert into dm_jg (dm, dmmc) values ('810000', N'八省'), ('810100', N'八省一市'), ('820000', N'另省');
			insert into xj (xh, xm, xb, nj, yxsh, csrq) values ('DT801', N'党甲', N'男', '2188', 'Y81', '2000-01-02'), ('DT802', N'党乙', N'女', '2188', 'Y81', null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"GroupManagement/dzb_xhadd.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("GroupManagement/dzb_xhadd.aspx");
		// Departments are a checkbox list. The box's name is taken from the input just before the
		// label holding the department's name.
		var yx = Regex.Match(b.Html, "name=\"([^\"]*)\"[^>]*/><label[^>]*>八一院").Groups[1].Value;
		b.Post(new() { [yx] = "on", ["drpnj"] = "2188" }, "Image2.x");
		Assert.Contains("(共:2人)", b.Html);
		// Assigning with no student ticked is refused.
		Assert.Contains("alert('请选择学生!')", b.Post(new() { ["drpdzb"] = "ZB81" }, "Image1.x"));
		// The query is run again so that the student rows are back on the page before they are
		// ticked.
		b.Post(new() { [yx] = "on", ["drpnj"] = "2188" }, "Image2.x");
		b.Post(new() { ["chkSelitem"] = "on" }, "$chkSelitem");	// 全选
		// The branch is chosen in the same post that assigns.
		b.Post(new() { ["drpdzb"] = "ZB81" }, "Image1.x");
		Assert.Contains("alert('分配成功')", b.Html);

		b.Get("GroupManagement/xsdtxxlrlist.aspx");
		b.Post(new() { ["drpdzb"] = "ZB81", ["drpnj"] = "2188" }, "btnSearch.x");
		Assert.Contains("(共:2条记录)", b.Html);
		// The first btnEdit on the page opens the record page of one of the two students.
		b.Post(new(), Cmd(b, "", "btnEdit"));
		Assert.EndsWith("/GroupManagement/xsdtxxlredit.aspx", b.Url.AbsolutePath);
		// The birth date is shown in ISO form.
		Assert.Contains("value=\"2000-01-02\"", b.Html);
		b.Post(new() { ["drpjg"] = "810000" }, "$drpjg");	// 省选后列出其下的市
		// Only the city dropdown's markup is searched, because the province dropdown still lists
		// the other province.
		Assert.DoesNotContain("另省", Regex.Match(b.Html, "<select[^>]*drpjg1.*?</select>", RegexOptions.Singleline).Value);
		// The city, cultivator and joining date are saved. The page then returns to the list.
		b.Post(new() { ["drpjg1"] = "810100", ["txtpyr"] = "培养人甲", ["txtrdsj"] = "2025-07-01" }, "$cmdAdd");
		Assert.EndsWith("/GroupManagement/xsdtxxlrlist.aspx", b.Url.AbsolutePath);
		Assert.Contains("(共:2条记录)", b.Html);	// 查询条件留在会话里
		// Opened directly by student and branch code to read back the saved values.
		b.Get("GroupManagement/xsdtxxlredit.aspx?id=DT801&zbdm=ZB81");
		Assert.Contains("<option selected=\"selected\" value=\"810100\">", b.Html);
		Assert.Contains("value=\"培养人甲\"", b.Html);
		Assert.Contains("value=\"2025-07-01\"", b.Html);

		b.Get("GroupManagement/xsdtxxlrlist.aspx");
		// The LinkButton1 chosen is the one whose anchor closes just before the cell holding
		// DT801. The regex ties the delete link to that row.
		b.Post(new(), "$" + Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*\$LinkButton1)&#39;[^<]*</a></td><td>DT801<").Groups[1].Value);
		Assert.Contains("(共:1条记录)", b.Html);
		// After the delete, the record page for DT801 opens without the saved cultivator.
		Assert.DoesNotContain("value=\"培养人甲\"", b.Get("GroupManagement/xsdtxxlredit.aspx?id=DT801&zbdm=ZB81"));
		Site.Sql(@"delete dt_dzb_xh where zbdm='ZB81'; delete dt_xsdtxx where zbdm='ZB81'; delete dt_dzbxx where zbdm like 'ZB8%'; delete py_xs where xsbh='Y81';
			delete dm_jg where dm in ('810000', '810100', '820000'); delete xj where xh like 'DT80%'");
	}

	/// <summary>
	/// Loans are audited: a hardship level is set, applications are passed and rejected, the passed
	/// ones are exported, one student's details are edited, and the bank receipt is imported and
	/// applied. The summary page and its print view come last. DK901 and DK902 are submitted (tjbj
	/// '2'); DK903 is not.
	/// </summary>
	[Fact]
	public void LoanApplicationsAreAuditedDetailedExportedAndUpdatedFromTheBankReceipt()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('Y91', N'九一院'); insert into dm_kncd (kncdm, kncd) values ('K1', N'特困');
			insert into xj (xh, xm, yxsh, nj, rxrq, sfzh) values ('DK901', N'贷甲', 'Y91', '2189', '2189-09-01', '110'), ('DK902', N'贷乙', 'Y91', '2189', '2189-09-01', '220'), ('DK903', N'贷丙', 'Y91', '2189', '2189-09-01', '330');
			insert into dk_xsxx (xh, tjbj, jkqx, dkzje) values ('DK901', '2', '24', '12000'), ('DK902', '2', '12', '6000'), ('DK903', '0', '', '')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentLoan/LoanAuditPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("StudentLoan/LoanAuditPage.aspx");
		// Filters by department and grade through the image button Image3.
		b.Post(new() { ["drpyx"] = "Y91", ["GradeList"] = "2189" }, "Image3.x");
		Assert.Contains("<td>DK901</td>", b.Html);
		Assert.DoesNotContain("DK903", b.Html);	// 未提交的申请不列出
		// Passing with no student ticked is refused.
		Assert.Contains("alert('请选择学生！')", b.Post(new(), "$Linkbutton1"));
		// Finds the checkbox in the cell just before the given student number's cell.
		string Chk(string xh) => Regex.Match(b.Html, "name=\"([^\"]*chkSel)\"[^>]*/></td><td>" + xh).Groups[1].Value;
		b.Post(new() { [Chk("DK901")] = "on", ["LoanTypeList"] = "K1" }, "$cmdAdd");	// 设置困难程度
		b.Post(new() { [Chk("DK901")] = "on", ["LoanTypeList"] = "" }, "$Linkbutton1");	// 审核通过(再列出各困难程度)
		b.Post(new() { [Chk("DK902")] = "on" }, "$cmddel1");	// 审核不通过
		// One passed (DK901) and one rejected (DK902), as counted on the page.
		Assert.Contains("当前审核通过人数：1人,未通过人数：1人", b.Html);
		// The passed row shows the hardship level set above and the result.
		Assert.Matches("DK901</td><td><a[^>]*>贷甲</a></td><td>2189</td><td>九一院</td><td>[^<]*</td><td>[^<]*</td><td>特困</td><td>通过</td>", b.Html);
		Assert.Matches("/out/\\w+/bankexp.dbf", b.Post(new(), "$lnkToExcel"));
		// The file is fetched with the same HttpClient, so the session cookie goes along. Latin1
		// maps every byte to one char, so the ASCII student numbers can be found whatever encoding
		// the text fields use.
		var dbf = System.Text.Encoding.Latin1.GetString(b.Http.GetByteArrayAsync(Site.Root + Regex.Match(b.Html, @"/(out/\w+/bankexp.dbf)").Groups[1].Value).Result);
		Assert.Contains("DK901", dbf);
		Assert.DoesNotContain("DK902", dbf);	// 只导出审核通过的

		// The detail page shows the amount seeded in dkzje.
		b.Get("StudentLoan/studentInfo_zxdk.aspx?id=DK901");
		Assert.Contains("value=\"12000\"", b.Html);
		// The father's name and a new total are saved. Both are checked later, after the receipt
		// update.
		b.Post(new() { ["txtfqxm"] = "父甲", ["txtzje"] = "15000" }, "$cmdAdd");
		Assert.Contains("alert('信息保存成功！')", b.Html);
		b.Post(new(), "$lnkExit");	// 返回审核页
		Assert.EndsWith("/StudentLoan/LoanAuditPage.aspx", b.Url.AbsolutePath);

		// Applying the receipt before anything was imported is refused.
		Assert.Contains("alert('请先导入数据！')", b.Post(new(), "UpdateDataButton"));
		// A full receipt row: contract number and first payment filled, the other columns present
		// but empty.
		var xml = System.Text.Encoding.UTF8.GetBytes("<NewDataSet><Table><xh>DK901</xh><xm>贷甲</xm><htbh>HT9</htbh><fkjey>5000</fkjey><fkjee/><fkjes/><hkstatus>正常</hkstatus><yqhkje/><newlxfs/><bz/></Table></NewDataSet>");
		Assert.Contains("alert('导入失败：", Grades1Tests.Upload(b, new(), "upFile", "hz.xml", System.Text.Encoding.UTF8.GetBytes("<NewDataSet><Table><xh>DK901</xh><xm>贷甲</xm><htbh>HT9</htbh></Table></NewDataSet>"), "Button1"));	// 回执缺列: 提示, 不是错误页
		Assert.Contains("alert('导入成功')", Grades1Tests.Upload(b, new(), "upFile", "hz.xml", xml, "Button1"));
		// Exactly one row is updated: DK901, the only student in the receipt.
		Assert.Contains("alert('影响1行，更新数据成功，请核实！')", b.Post(new(), "UpdateDataButton"));
		// The update adds the contract and payment values and keeps the father's name and total
		// saved earlier on the detail page.
		Grades1Tests.Check("exists (select * from dk_xsxx where xh='DK901' and htbh='HT9' and fkjey='5000' and fqxm=N'父甲' and dkzje='15000')");
		b.Get("StudentLoan/studentInfo_zxdk.aspx?id=DK901");
		// The contract number now shows on the detail page.
		Assert.Contains("lblhtbh\">HT9</span>", b.Html);

		Assert.Contains("<a href=\"StudentLoan/zxdkhz.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("StudentLoan/zxdkhz.aspx");
		b.Post(new() { ["drpyx"] = "Y91" }, "Image3.x");
		// The row shows the department, a four-digit number, the grade, and 1 for the single
		// passed student.
		Assert.Matches("<td>九一院</td><td>\\d{4}</td><td>2189</td><td>1</td>", b.Html);
		Assert.Contains("window.open('zxdkhzprint.aspx')", b.Post(new() { ["drpyx"] = "Y91" }, "$linkPrint"));
		// The print page is fetched on its own and fills its cell template with the department
		// chosen on the summary page.
		Assert.Contains("cWeb.SetCellString(2,6,0,'九一院');", b.Get("StudentLoan/zxdkhzprint.aspx"));
		Site.Sql("delete dk_xsxx where xh like 'DK90%'; delete xj where xh like 'DK90%'; delete py_xs where xsbh='Y91'; delete dm_kncd where kncdm='K1'");
	}

	/// <summary>
	/// Registration limits are stored per student class. Class 30 gets dates, an IP range and a
	/// note. Reopening the page on its default class does not show them; choosing class 30 again
	/// does.
	/// </summary>
	[Fact]
	public void RegistrationControlIsSavedPerStudentClass()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"zcgl/xsxqzckz.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("zcgl/xsxqzckz.aspx");
		// The class list posts back on change, which loads that class's saved settings.
		b.Post(new() { ["drpxsfl"] = "30" }, "$drpxsfl");
		// Without an end time the save is refused.
		Assert.Contains("alert('注册限定时间不能为空！')", b.Post(new() { ["txtkszcsj"] = "2026-09-01" }, "$Save"));
		// Ticking the IP-limit box posts back and makes the IP range required.
		b.Post(new() { ["Chkzcfwkz"] = "on" }, "$Chkzcfwkz");
		Assert.Contains("alert('注册IP限定范围不能为空！')", b.Post(new() { ["txtkszcsj"] = "2026-09-01", ["txtjszcsj"] = "2026-09-15" }, "$Save"));
		// With both IP ends given, the save succeeds.
		Assert.Contains("alert('保存成功！')", b.Post(new() { ["txtkszcsj"] = "2026-09-01", ["txtjszcsj"] = "2026-09-15", ["TxtStartIP"] = "10.0.0.1", ["TxtEndIP"] = "10.0.0.9", ["Txtzcsm"] = "同等学力注册" }, "$Save"));
		b.Get("zcgl/xsxqzckz.aspx");
		Assert.DoesNotContain("同等学力注册", b.Html);	// 另一学生分类
		b.Post(new() { ["drpxsfl"] = "30" }, "$drpxsfl");
		Assert.Contains("value=\"2026-09-15\"", b.Html);
		Assert.Contains("value=\"10.0.0.9\"", b.Html);
		Assert.Contains("同等学力注册</textarea>", b.Html);
		// Removes the settings of class 30 only.
		Site.Sql("delete xj_xszckz where xsfl='30'");
	}

	/// <summary>
	/// Students are registered by department, audited, unregistered, and listed in the registration
	/// roll. Both students were admitted three months before now, so the page's term count does not
	/// depend on the day the test runs.
	/// </summary>
	[Fact]
	public void StudentsAreRegisteredAuditedListedAndUnregistered()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('Y95', N'九五院');
			insert into xj (xh, xm, yxsh, nj, xsfl, xslb, status, rxrq) values ('9501', N'注甲', 'Y95', '2195', '11', 'S95', '1', dateadd(month, -3, getdate())), ('9502', N'注乙', 'Y95', '2195', '11', 'S95', '1', dateadd(month, -3, getdate()))");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"zcgl/xsyxplzc.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("zcgl/xsyxplzc.aspx");
		// The department list posts back before the query, which filters by department and grade.
		b.Post(new() { ["drpyx"] = "Y95" }, "$drpyx");
		b.Post(new() { ["drpyx"] = "Y95", ["drpnj"] = "2195" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("window.open('/StudentRecords/student_zcinfo.aspx?xh=9501&Action=view'", b.Html);	// the name's link, to the page's folder
		// Registering with no student ticked is refused.
		Assert.Contains("alert('请选择要注册对象!')", b.Post(new(), "btntjzc.x"));
		// The query is run again so that the rows and their checkboxes are on the page.
		b.Post(new() { ["drpyx"] = "Y95", ["drpnj"] = "2195" }, "cmdQuery.x");
		// Takes the first chkSel after the cell of 9501.
		var chk = Regex.Match(b.Html, "<td>9501</td>.*?name=\"([^\"]*chkSel)\"", RegexOptions.Singleline).Groups[1].Value;
		Assert.Contains("alert('注册成功！')", b.Post(new() { [chk] = "on" }, "btntjzc.x"));
		Assert.Contains("(共:1人)", b.Html);	// 余下未注册的
		// The radio group zc switches the grid to registered students.
		b.Post(new() { ["zc"] = "rdosh3" }, "$rdosh3");
		Assert.Contains("<td>9501</td>", b.Html);
				Assert.Contains("<td>1</td><td>院系注册</td>", b.Html);	// 入学三个月: 第 1 注册学期
		// Registering sets zczt to '1' on the student row.
		Grades1Tests.Check("exists (select * from xj where xh='9501' and zczt='1')");

		// The term name shown on the registration page is used to find the same term's value in
		// the audit page's term list.
		var term = Regex.Match(b.Html, "id=\"lblterm\">([^<]*)<").Groups[1].Value;
		b.Get("zcgl/xszcsh_xls.aspx");
		var xq = Regex.Match(b.Html, "value=\"([^\"]*)\">" + term + "<").Groups[1].Value;	// 当前学期
		b.Post(new() { ["drpxq"] = xq, ["drpyx"] = "Y95", ["drpnj"] = "2195" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("window.open('/StudentRecords/student_zcinfo.aspx?xh=9501&Action=view'", b.Html);
		// The checkbox and note box names belong to the one row in the list.
		chk = Regex.Match(b.Html, "name=\"([^\"]*chkSel)\"").Groups[1].Value;
		var bz = Regex.Match(b.Html, "name=\"([^\"]*txtbz)\"").Groups[1].Value;
		b.Post(new() { [chk] = "on", [bz] = "已缴费" }, "$Linkbutton3");	// 审核通过
		// The audited student leaves the unaudited list.
		Assert.Contains("(共:0人)", b.Html);
		// The rdosh1 view lists audited students with the note saved.
		b.Post(new() { ["sh"] = "rdosh1" }, "$rdosh1");
		Assert.Contains("value=\"已缴费\"", b.Html);
		b.Post(new() { ["sh"] = "rdosh1", [chk] = "on" }, "btncxzc.x");	// 撤消注册
		Assert.Contains("alert('撤消成功！')", b.Html);
		// Unregistering removes the registration row and clears zczt.
		Grades1Tests.Check("not exists (select * from xj_xszcxx where xh='9501') and exists (select * from xj where xh='9501' and zczt is null)");

		Assert.Contains("<a href=\"zcgl/xszcmdcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		// A registration row is seeded for 9502 in term 2, which the roll marks with a star.
		Site.Sql("insert into xj_xszcxx (xh, zcxq, zclx, termcode) values ('9502', '2', '1', 1)");
		b.Get("zcgl/xszcmdcx.aspx");
		// A number range from 9501 to 9502 finds both students.
		b.Post(new() { ["drpyx"] = "Y95", ["drpnj"] = "2195", ["txtksxh"] = "9501", ["txtjsxh"] = "9502" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("window.open('/StudentRecords/student_zcinfo.aspx?xh=9502&Action=view'", b.Html);
		Assert.Contains("<td>&nbsp;</td><td>★</td><td>&nbsp;</td>", b.Html);	// 9502 第 2 学期正常注册
		// A start number after the end number is refused.
		Assert.Contains("alert('开始学号大于结束学号,请查实!')", b.Post(new() { ["txtksxh"] = "9502", ["txtjsxh"] = "9501" }, "cmdQuery.x"));
		b.Get("StudentRecords/student_zcinfo.aspx?xh=9502&Action=view");
		// The student's registration page shows the name read-only.
		Assert.Contains("value=\"注乙\" readonly=\"ReadOnly\" name=\"txtxm\"", b.Html);
		Assert.Contains("<td>正常注册</td>", b.Html);
		Site.Sql("delete xj_xszcxx where xh like '950_'; delete xj where xh like '950_'; delete py_xs where xsbh='Y95'");
	}

	/// <summary>
	/// Arrears and grant lists are uploaded, checked for file type and columns, shown, and cleared.
	/// </summary>
	[Fact]
	public void ArrearsAndGrantListsAreImportedShownAndCleared()
	{
		Site.Sql("insert into xj (xh, xm) values ('QF901', N'欠甲'), ('QF902', N'欠乙')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Finance/ArrearsImportPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Finance/ArrearsImportPage.aspx");
		// A .doc file is refused by its extension.
		Assert.Contains("alert('请选择正确的ACCESS/EXCEL/DBF/XML文件!')", ScholarshipEnglishTests.Upload(b, "btnInsert", "qf.doc", "x"u8.ToArray()));
		Assert.Contains("alert('导入失败：", ScholarshipEnglishTests.Upload(b, "btnInsert", "qf.xml", "<NewDataSet><r><学号>QF901</学号></r></NewDataSet>"u8.ToArray()));	// 没有 xh 列: 提示, 不是错误页
		// A list with an xh column imports and shows the number under the 学号 header.
		Assert.Contains("alert('导入成功')", ScholarshipEnglishTests.Upload(b, "btnInsert", "qf.xml", "<NewDataSet><r><xh>QF901</xh></r></NewDataSet>"u8.ToArray()));
		Assert.Contains("<th>学号</th>", b.Html);
		Assert.Contains("<td>QF901</td>", b.Html);
		Grades1Tests.Check("exists (select * from xj where xh='QF901' and qfbj='1') and not exists (select * from xj where xh='QF902' and qfbj='1')");	// 名单上的学生记为欠费
		// Clearing removes the list from the page.
		b.Post(new(), "btnClear.x");
		Assert.DoesNotContain("QF901", b.Html);

		Assert.Contains("<a href=\"Finance/GrantImport.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Finance/GrantImport.aspx");
		// An empty file is refused.
		Assert.Contains("alert('请选择上传的数据文件!')", ScholarshipEnglishTests.Upload(b, "btnInsert", "zx.xml", new byte[0]));
		Assert.Contains("alert('导入失败：", ScholarshipEnglishTests.Upload(b, "btnInsert", "zx.xml", "<NewDataSet><r><xh>QF902</xh><xm>欠乙</xm><je>600</je></r></NewDataSet>"u8.ToArray()));	// 缺时间列
		Assert.Contains("alert('导入成功')", ScholarshipEnglishTests.Upload(b, "btnInsert", "zx.xml", "<NewDataSet><r><xh>QF902</xh><xm>欠乙</xm><je>600</je><sj>2026-10</sj></r></NewDataSet>"u8.ToArray()));
		// The grant row shows number, name, amount and the time column.
		Assert.Contains("<td>QF902</td><td>欠乙</td><td>600</td><td>2026-10</td>", b.Html);
		b.Post(new(), "btnClear.x");
		Assert.DoesNotContain("QF902", b.Html);
		// Removes both seeded students.
		Site.Sql("delete xj where xh like 'QF90%'");
	}

	/// <summary>
	/// A status change is audited with an opinion typed into its row and then seen among the
	/// audited ones.
	/// </summary>
	[Fact]
	public void StatusChangesAreReviewedWithAnOpinion()
	{
		Site.Sql(@"insert into dm_xjyd (ydlbm, ydlb) values ('9Y1', N'审核休学');
			insert into xj (xh, xm) values ('YD901', N'异甲');
			insert into xj_xjyd (xh, ydm, ydrq, ydyy) values ('YD901', '9Y1', '2026-10-08', N'生病')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Finance/StatusChangeReview.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("Finance/StatusChangeReview.aspx");
		// Choosing the change type posts back and lists that type's changes.
		b.Post(new() { ["dlistyd"] = "9Y1" }, "$dlistyd");
		// Row cells: number, name, two empty cells, the type, the change date and the reason.
		Assert.Contains("<td>YD901</td><td>异甲</td><td>&nbsp;</td><td>&nbsp;</td><td>审核休学</td><td>2026-10-08</td><td>生病</td>", b.Html);
		// The opinion box sits inside the grid, so its full name is read from the page.
		var shnr = Regex.Match(b.Html, "name=\"([^\"]*txtshnr)\"").Groups[1].Value;
		// The linkSH after YD901 audits that row with the opinion posted with it.
		b.Post(new() { [shnr] = "同意" }, Cmd(b, "YD901", "linkSH"));
		Assert.DoesNotContain("YD901", b.Html);	// 未审核的不再列出
		// The audited view shows the opinion back as an input value.
		b.Post(new() { ["sh"] = "rdosh1" }, "$rdosh1");
		Assert.Contains("value=\"同意\"", b.Html);
		Site.Sql("delete xj_xjyd where xh='YD901'; delete xj where xh='YD901'; delete dm_xjyd where ydlbm='9Y1'");
	}

	/// <summary>
	/// Both print pages take the student number from ?xh= and show only that student's papers and
	/// awards.
	/// </summary>
	[Fact]
	public void AStudentsPapersAndAwardsArePrinted()
	{
		Site.Sql(@"insert into xj (xh, xm) values ('PR901', N'印甲'), ('PR902', N'印乙');
			insert into dm_lwfblb (fblbm, fblb) values ('P9', N'核心期刊');
			insert into xw_lwcg (xh, lwmc, kwm, fbnb) values ('PR901', N'印甲论文', N'学报', 'P9'), ('PR902', N'印乙论文', N'学报', 'P9');
			insert into xw_lwcghjqk (xh, hjsj, cgmc, sfhzl) values ('PR901', '2026-06-01', N'印甲成果', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Pyxx/Personal/PublishedPaperRegistrationPrint.aspx?xh=PR901");
		Assert.Contains("lblxm\">印甲</span>", b.Html);
		Assert.Contains("<td>印甲论文</td><td>学报</td>", b.Html);
		// The publication type is shown by its name from dm_lwfblb, not by its code.
		Assert.Contains("<td>核心期刊</td>", b.Html);
		Assert.DoesNotContain("印乙论文", b.Html);
		b.Get("Pyxx/Personal/StudentTechEntryPrint.aspx?xh=PR901");
		Assert.Contains("<td>印甲成果</td><td>2026-06-01</td>", b.Html);
		// sfhzl '1' is printed as 是.
		Assert.Contains("<td>是</td>", b.Html);
		Site.Sql("delete xw_lwcghjqk where xh like 'PR90%'; delete xw_lwcg where xh like 'PR90%'; delete dm_lwfblb where fblbm='P9'; delete xj where xh like 'PR90%'");
	}

	/// <summary>
	/// Graduate department codes are mapped to undergraduate codes, listed as entered or not, and
	/// used in a course export.
	/// </summary>
	[Fact]
	public void UndergraduateCodesAreMappedAndExported()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('B91', N'对照一院'), ('B92', N'对照二院'); insert into py_kc (kcbh, kcmc, yxsh) values ('BK91', N'对照课', 'B91')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"pyglab/bklpxx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("pyglab/bklpxx.aspx");	// 打开时把新的院系、教师、教室加入对照表
		// Querying before a mapping type is chosen is refused.
		Assert.Contains("alert('请选择对照类型！')", b.Post(new(), "cmdQuery.x"));
		// Type yx, chosen by posting back, lists departments.
		b.Post(new() { ["drplx"] = "yx" }, "$drplx");
		// The rdowlr view lists departments still without an undergraduate code.
		b.Post(new() { ["lr"] = "rdowlr" }, "$rdowlr");
		Assert.Contains("<td>B91</td><td>对照一院</td>", b.Html);
		// The code box in B91's row, read by its full grid name.
		var box = Regex.Match(b.Html, "<td>B91</td><td>对照一院</td><td><input type=\"text\" name=\"([^\"]*txtbkdm)\"").Groups[1].Value;
		// Linkbutton2 saves the code typed in the row.
		Assert.Contains("alert('保存成功！')", b.Post(new() { [box] = "U01" }, "$Linkbutton2"));
		// The rdoylr view shows codes already entered.
		b.Post(new() { ["lr"] = "rdoylr" }, "$rdoylr");
		Assert.Contains("value=\"U01\"", b.Html);
		Assert.DoesNotContain("B92", b.Html);	// 未录入本科编码的不在已录入中
		// Exporting without an export type is refused.
		Assert.Contains("alert('请选择导出类型！')", b.Post(new(), "$lnkToExcel"));
		// Export type kcxx writes the course file.
		Assert.Matches("/out/\\w+/kcxx.dbf", b.Post(new() { ["lx"] = "kcxx" }, "$lnkToExcel"));
		Assert.Contains("U01", System.Text.Encoding.Latin1.GetString(b.Http.GetByteArrayAsync(Site.Root + Regex.Match(b.Html, @"/(out/\w+/kcxx.dbf)").Groups[1].Value).Result));	// 课程的院系用本科编码
		Site.Sql("delete py_bklpdzb where yjsdm in ('B91', 'B92'); delete py_kc where kcbh='BK91'; delete py_xs where xsbh in ('B91', 'B92')");
	}

	/// <summary>
	/// Three statistics pages count the seeded students by major, training type and change. TJ903
	/// has status '2', and its change is dated a year before the other two.
	/// </summary>
	[Fact]
	public void StudentsAreCountedByMajorTrainingTypeAndChange()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('T91', N'统计院'); insert into py_zy (zydm, mc) values ('TZ91', N'统计专业');
			insert into dm_xslb (xslbm, xslb) values ('T9', N'统计类别'); insert into dm_xjyd (ydlbm, ydlb) values ('T9Y', N'统计异动');
			insert into xj (xh, xm, nj, yxsh, zydm, xsfl, xslb, status) values ('TJ901', N'统甲', '2191', 'T91', 'TZ91', '11', 'T9', '1'), ('TJ902', N'统乙', '2191', 'T91', 'TZ91', '12', 'T9', '1'), ('TJ903', N'统丙', '2191', 'T91', 'TZ91', '11', 'T9', '2');
			insert into xj_xjyd (xh, ydm, ydrq) values ('TJ901', 'T9Y', '2191-03-01'), ('TJ902', 'T9Y', '2191-05-01'), ('TJ903', 'T9Y', '2190-05-01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		var menu = b.Get("leftmenu.aspx?ma=11");
		foreach (var page in new[] { "GraduateMajorStudentCountPage", "GraduateTrainingTypeStatsPage", "StudentChangeStatisticsPage" })
			Assert.Contains("<a href=\"TjBbInfo/" + page + ".aspx\" target=\"main\">", menu);
		b.Get("TjBbInfo/GraduateMajorStudentCountPage.aspx");
		// Year and student category are required by the query.
		b.Post(new() { ["YearTextBox"] = "2191", ["StudentCategoryList"] = "1" }, "cmdQuery.x");
		Assert.Contains("<td>统计院</td><td>统计专业</td><td>2</td>", b.Html);	// 在校的两个学历研究生
		// The export answers with a csv named after the report.
		Assert.Contains("研究生分专业学生数.csv", b.Post(new() { ["YearTextBox"] = "2191" }, "$lnkToExcel"));
		b.Get("TjBbInfo/GraduateTrainingTypeStatsPage.aspx");
		b.Post(new() { ["GradeList"] = "2191" }, "cmdQuery.x");
		// Grade 2191 has two students counted under the seeded type.
		Assert.Contains("<td>统计类别</td><td>2</td>", b.Html);
		b.Get("TjBbInfo/StudentChangeStatisticsPage.aspx");
		b.Post(new() { ["YearTextBox"] = "2191" }, "cmdQuery.x");
		// Only the two changes dated in the queried year are counted.
		Assert.Contains("<td>统计异动</td><td>2</td>", b.Html);
		Site.Sql("delete xj_xjyd where xh like 'TJ90%'; delete xj where xh like 'TJ90%'; delete dm_xjyd where ydlbm='T9Y'; delete dm_xslb where xslbm='T9'; delete py_zy where zydm='TZ91'; delete py_xs where xsbh='T91'");
	}

	/// <summary>
	/// Students whose thesis status is '2' are listed by subcommittee. The edit page checks the
	/// vote and saves the record along with the thesis status. EA902's status is '1', and only
	/// EA901 has a record.
	/// </summary>
	[Fact]
	public void SubcommitteeDiscussionIsListedAndItsRecordEdited()
	{
		Site.Sql(@"insert into xk_xwh (xwhbh, xwhmc, qybz) values ('E901', N'EAS分委会', '1'); insert into py_xs (xsbh, xsmc) values ('E91', N'EAS院'); insert into xw_fwh_yx (fwhbh, yxsh) values ('E901', 'E91');
			insert into xj (xh, xm, yxsh) values ('EA901', N'讨甲', 'E91'), ('EA902', N'讨乙', 'E91');
			insert into xj_dblwxxb (xh, status) values ('EA901', '2'), ('EA902', '1');
			insert into xw_fwhxx (xh, xm, xwhdm, lwtm) values ('EA901', N'讨甲', 'E901', N'旧题目')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"EAS/Degree/SubcommitteeDiscussionPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("EAS/Degree/SubcommitteeDiscussionPage.aspx");
		// The subcommittee list selects the committee linked to the seeded department.
		b.Post(new() { ["DegreeCommitteeList"] = "E901" }, "cmdQuery.x");
		Assert.Contains("<td>EA901</td><td>讨甲</td><td>EAS分委会</td>", b.Html);
		Assert.DoesNotContain("EA902", b.Html);	// 未到讨论的不列
		b.Get("EAS/Degree/fwhtlxxxgedit.aspx?id=EA901");
		// The edit page, opened by ?id=, shows the stored title.
		Assert.Contains("value=\"旧题目\"", b.Html);
		// Five of nine is below two thirds, so recommending the degree is refused.
		Assert.Contains("alert('只有当同意人数占出席人数三分之二以上时,您才能选择建议授予学位!')", b.Post(new() { ["AttendCountBox"] = "9", ["txttyrs"] = "5", ["DegreeGrantDropDown"] = "建议" }, "$cmdAdd"));
		// Seven of nine passes. The save returns to the list.
		b.Post(new() { ["AttendCountBox"] = "9", ["txttyrs"] = "7", ["DegreeGrantDropDown"] = "建议", ["DegreeGrantDropDown2"] = "1", ["ThesisTitleBox"] = "新题目" }, "$cmdAdd");
		Assert.EndsWith("/Degree/fwhtlxxxg.aspx", b.Url.AbsolutePath);
		// The save also moves the thesis row to status '4' and sets xwtltg to '1'.
		Grades1Tests.Check("exists (select * from xw_fwhxx where xh='EA901' and lwtm=N'新题目' and tyrs='7') and exists (select * from xj_dblwxxb where xh='EA901' and status='4' and xwtltg='1')");
		// the stored batch is shown and kept; six of nine is two thirds; empty counts save
		Site.Sql("update xw_fwhxx set pc=N'第二批' where xh='EA901'");
		b.Get("EAS/Degree/fwhtlxxxgedit.aspx?id=EA901");
		Assert.Contains("<option selected=\"selected\" value=\"第二批\">", b.Html);
		b.Post(new() { ["AttendCountBox"] = "9", ["txttyrs"] = "6", ["DegreeGrantDropDown"] = "建议", ["ThesisTitleBox"] = "六票题目" }, "$cmdAdd");
		Assert.EndsWith("/Degree/fwhtlxxxg.aspx", b.Url.AbsolutePath);
		// The batch was not posted as a change and still holds its stored value.
		Grades1Tests.Check("exists (select * from xw_fwhxx where xh='EA901' and lwtm=N'六票题目' and tyrs='6' and pc=N'第二批')");
		b.Get("EAS/Degree/fwhtlxxxgedit.aspx?id=EA901");
		// Empty counts with no recommendation still save.
		b.Post(new() { ["AttendCountBox"] = "", ["txttyrs"] = "", ["DegreeGrantDropDown"] = "不建议", ["ThesisTitleBox"] = "空票题目" }, "$cmdAdd");
		Assert.EndsWith("/Degree/fwhtlxxxg.aspx", b.Url.AbsolutePath);
		Grades1Tests.Check("exists (select * from xw_fwhxx where xh='EA901' and lwtm=N'空票题目')");
		Site.Sql("delete xw_fwhxx where xh like 'EA90%'; delete xj_dblwxxb where xh like 'EA90%'; delete xj where xh like 'EA90%'; delete xw_fwh_yx where fwhbh='E901'; delete xk_xwh where xwhbh='E901'; delete py_xs where xsbh='E91'");
	}

	/// <summary>
	/// A tutor's students are listed and filtered by status, and a list of twelve is paged through
	/// by the grid's pager.
	/// </summary>
	[Fact]
	public void ASupervisorsStudentsAreListedByStatus()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('D91', N'导师院'); insert into xk_dsxx (dsbh, dsxm, yxsh) values ('DS91', N'导师甲', 'D91'), ('DS92', N'导师乙', 'D91');
			insert into xj (xh, xm, dsbh, status, byzh) values ('DX901', N'在校生', 'DS91', '1', null), ('DX902', N'毕业生', 'DS91', '2', 'BY902'), ('DX903', N'别人的', 'DS92', '1', null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"DisciplineBuild/TutorInfo/dssdxsSearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("DisciplineBuild/TutorInfo/dssdxsSearch.aspx");
		// The department list posts back and fills the tutor list with its tutors.
		b.Post(new() { ["DepartmentList"] = "D91" }, "$DepartmentList");
		Assert.Contains("<option value=\"DS92\">导师乙</option>", b.Html);
		// DS91 has two students. DX903 belongs to DS92.
		b.Post(new() { ["drods"] = "DS91" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		// "$StatusList$2" is the postback name of the list's third radio item. Name finds no input
		// with that name, so it is sent as written.
		b.Post(new() { ["drods"] = "DS91", ["StatusList"] = "2" }, "$StatusList$2");
		Assert.Contains("(共:1人)", b.Html);
		// The graduate's certificate number is shown.
		Assert.Contains("<td>BY902</td>", b.Html);
		// twelve students page by ten, through the grid's own pager and back to the first page
		Site.Sql("insert into xk_dsxx (dsbh, dsxm, yxsh) values ('DS93', N'导师丙', 'D91')");
		// i from 10 to 21 gives twelve students, DX910 to DX921.
		for (int i = 10; i < 22; i++) Site.Sql("insert into xj (xh, xm, dsbh, status) values (@p0, N'多生', 'DS93', '1')", "DX9" + i);
		b.Get("DisciplineBuild/TutorInfo/dssdxsSearch.aspx");
		b.Post(new() { ["DepartmentList"] = "D91" }, "$DepartmentList");
		b.Post(new() { ["drods"] = "DS93" }, "cmdQuery.x");
		Assert.Contains("(共:12人)", b.Html);
		// The first page holds the first ten, so DX920, the eleventh, is not on it.
		Assert.Contains("<td>DX910</td>", b.Html);
		Assert.DoesNotContain("<td>DX920</td>", b.Html);
		// The first __doPostBack target starting with dgData$ is the pager link to the other page.
		b.Post(new(), "$" + Regex.Match(b.Html, "__doPostBack\\(&#39;(dgData\\$[^&]*)&#39;").Groups[1].Value);
		Assert.Contains("<td>DX920</td>", b.Html);
		Assert.DoesNotContain("<td>DX910</td>", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, "__doPostBack\\(&#39;(dgData\\$[^&]*)&#39;").Groups[1].Value);
		Assert.Contains("<td>DX910</td>", b.Html);
		Assert.DoesNotContain("<td>DX920</td>", b.Html);
		Site.Sql("delete xj where xh like 'DX9%'; delete xk_dsxx where dsbh in ('DS91', 'DS92', 'DS93'); delete py_xs where xsbh='D91'");
	}

	/// <summary>
	/// Adds a tutor through the form opened from the tutor list, renames the tutor, and walks the
	/// tabs. A major stored by its 教委 code must be shown and saved back unchanged.
	/// </summary>
	[Fact]
	public void TutorFormAddsAndEditsATutorAndItsTabsListHisStudents()
	{
		// CoreTests.Codes runs before the seed. The test then posts department code C1 and seeds
		// students with major C101.
		CoreTests.Codes();
		// The guard only covers the category insert. The student insert is a separate statement in
		// the same batch and runs either way.
		Site.Sql("if not exists (select * from dm_dslb where dslbm = 'T9') insert into dm_dslb (dslbm, dslb) values ('T9', N'测试导师类别') insert into xj (xh, xm, dsbh, status, xsfl, zydm) values ('R1T01', N'已毕业生', 'R1T1', '2', '11', 'C101'), ('R1T02', N'在学生', 'R1T1', '1', '11', 'C101')");
		// The finally block deletes the seeded rows even when an assertion fails partway.
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Enrollment/yjsdsxxwh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
			b.Get("Enrollment/yjsdsxxwh.aspx");
			b.Post(new(), "$cmdAdd");	// to ssdsjbxx.aspx?returnUrl=yjsdsxxwh.aspx
			// Without a tutor category the save is refused.
			Assert.Contains("alert('请选择导师类别!')", b.Post(new() { ["TutorNumber"] = "R1T1", ["TutorName"] = "新导师" }, "Imagebutton1.x"));
			b.Post(new() { ["TutorNumber"] = "R1T1", ["TutorName"] = "新导师", ["txtYXSH"] = "C1", ["TutorCategoryCode"] = "T9", ["ResearchDirection"] = "方向甲" }, "Imagebutton1.x");
			// After the first save the page is reopened with the tutor's number in ?id=.
			Assert.Contains("ssdsjbxx.aspx?id=R1T1", b.Url.ToString());
			// Once saved, the tutor number is read-only.
			Assert.Contains("value=\"R1T1\" readonly=\"ReadOnly\" name=\"TutorNumber\"", b.Html);
			Assert.Contains("value=\"方向甲\"", b.Html);
			b.Post(new() { ["TutorName"] = "改名导师" }, "Imagebutton1.x");
			// raiserror at severity 16 makes ExecuteNonQuery throw, which fails the test when the
			// row was not saved as posted.
			Site.Sql("if not exists (select * from xk_dsxx where dsbh = 'R1T1' and dsxm = N'改名导师' and yxsh = 'C1' and dslbm = 'T9') raiserror('not saved', 16, 1)");
			// The tab links live in a user control named BasicInfoTab1 on the form and
			// ssdsjbxxTab1 on the tab pages, as the targets show.
			b.Post(new(), "$BasicInfoTab1$SupervisedStudentsTabLink");
			Assert.Contains("yzdxs.aspx?id=R1T1", b.Url.ToString());
			Assert.Contains("已毕业生", b.Html);
			// The < ends the match at the end of the name's text.
			Assert.DoesNotContain("在学生<", b.Html);
			b.Post(new(), "$ssdsjbxxTab1$EnrolledStudentsTabLink");
			Assert.Contains("zxxs.aspx?id=R1T1", b.Url.ToString());
			// Only the student with status '1' is enrolled.
			Assert.Contains("(共:1人)", b.Html);
			Assert.Contains("在学生<", b.Html);
			b.Post(new(), "$ssdsjbxxTab1$BasicInfoTabLink");	// back to the form
			Assert.Contains("value=\"改名导师\"", b.Html);
			b.Post(new(), "$BasicInfoTab1$ApplicationForm3TabLink");	// the application form's tab pages
			Assert.Contains("ProjectApplication/SummaryPrint/WorkExperiencePage.aspx?id=R1T1", b.Url.ToString());
			// a major stored as its 教委 code (jwzydm) is shown by its own code (zydm) and saved back unchanged
			Site.Sql("insert into py_zy (zydm, mc, jwzydm) values ('R1Z1', N'对照专业', 'R1J1') update xk_dsxx set cszym = 'R1J1' where dsbh = 'R1T1'");
			b.Get("DisciplineBuild/TutorInfo/ssdsjbxx.aspx?id=R1T1");
			// The stored jwzydm R1J1 is shown as the option of its zydm R1Z1.
			Assert.Contains("<option selected=\"selected\" value=\"R1Z1\">对照专业</option>", b.Html);
			b.Post(new(), "Imagebutton1.x");
			// Saving without a change stores the 教委 code again, not the zydm shown.
			Site.Sql("if not exists (select * from xk_dsxx where dsbh = 'R1T1' and cszym = 'R1J1') raiserror('major lost', 16, 1)");
		}
		finally { Site.Sql("delete from xj where xh like 'R1T0%' delete from xk_dsxx where dsbh = 'R1T1' delete from py_zy where zydm = 'R1Z1'"); }
	}

	/// <summary>
	/// Four statistics pages count the seeded students by category. R1W03 has status '2'. R1W04 has
	/// class RQX, which is not seeded, plus another xsfl and grade, and a professional degree
	/// major.
	/// </summary>
	[Fact]
	public void InSchoolStatisticsCountTheStudentsOfEachCategory()
	{
		Site.Sql(@"insert into dm_xslb (xslbm, xslb, xsfl) values ('RQ', N'统计其他类', '11') insert into dm_xsly (xslym, xsly) values ('RW', N'统计来源') insert into xk_sbxwzy (xwzydm, xwzymc) values ('RWZ', N'统计专业学位')
			insert into xj (xh, xm, xb, xslb, status, mzm, zzmmm, kslym, csrq, xsfl, nj, zydm) values
			('R1W01', N'统一', N'女', 'RQ', '1', '03', '01', 'RW', '2000-01-01', '11', '2024', null),
			('R1W02', N'统二', N'男', 'RQ', '1', '01', '13', 'RW', '1980-01-01', '11', '2024', null),
			('R1W03', N'统三', N'女', 'RQ', '2', '03', '01', 'RW', '2000-01-01', '11', '2024', null),
			('R1W04', N'统四', N'男', 'RQX', '1', '01', '13', null, '1990-01-01', '21', '2093', 'RWZ')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			var menu = b.Get("leftmenu.aspx?ma=11");
			foreach (var p in new[] { "CampusStudentOtherStats", "StudentSourceStats", "StudentAgeStats", "InServiceDegreeStats" })
				Assert.Contains($"<a href=\"TjBbInfo/{p}.aspx\" target=\"main\">", menu);
			// Both in-school RQ students fall in the seeded category row.
			Assert.Contains("<td>统计其他类</td><td>2</td><td>1</td><td>1</td><td>1</td>", b.Get("TjBbInfo/CampusStudentOtherStats.aspx"));	// 统三 left school
			// R1W01 and R1W02 share the seeded source. R1W03 is not counted.
			Assert.Contains("<td>统计来源</td><td>2</td>", b.Get("TjBbInfo/StudentSourceStats.aspx"));
			// The source report exports a csv named after the report.
			Assert.Matches("window.open\\('[^']*在校学生来源情况统计.csv", b.Post(new(), "$lnkToExcel"));
			// The two in-school students, born in different years, fall into two different age
			// columns.
			Assert.Contains("<td>统计其他类</td><td>2</td><td>0</td><td>1</td><td>0</td><td>0</td><td>1</td>", b.Get("TjBbInfo/StudentAgeStats.aspx"));
			b.Get("TjBbInfo/InServiceDegreeStats.aspx");
			// A year that is not a number is refused.
			Assert.Contains("alert('请输入正确的年度格式 如：2005')", b.Post(new() { ["YearInput"] = "abc" }, "cmdQuery.x"));
			// Only R1W04 is in grade 2093, and it is counted under its professional degree major.
			Assert.Contains("<td>统计专业学位</td><td>1</td>", b.Post(new() { ["YearInput"] = "2093" }, "cmdQuery.x"));
		}
		finally { Site.Sql("delete from xj where xh like 'R1W0%' delete from dm_xslb where xslbm = 'RQ' delete from dm_xsly where xslym = 'RW' delete from xk_sbxwzy where xwzydm = 'RWZ'"); }
	}

	/// <summary>
	/// The two seeded tutors differ in both xbm and zgxx. The row shows the total of 2 followed by
	/// 1 and 1.
	/// </summary>
	[Fact]
	public void SupervisorStatisticsCountTheTutorsOfEachCategory()
	{
		Site.Sql("insert into dm_dslb (dslbm, dslb) values ('RW', N'统计导师类') insert into xk_dsxx (dsbh, dsxm, xbm, zgxx, dslbm) values ('R1WD1', N'导一', '2', '1', 'RW'), ('R1WD2', N'导二', '1', '2', 'RW')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"TjBbInfo/GraduateSupervisorStats.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
			Assert.Contains("<td>统计导师类</td><td>2</td><td>1</td><td>1</td>", b.Get("TjBbInfo/GraduateSupervisorStats.aspx"));
		}
		finally { Site.Sql("delete from xk_dsxx where dsbh like 'R1WD%' delete from dm_dslb where dslbm = 'RW'"); }
	}

	/// <summary>
	/// Notices are filtered by department and start date, opened in their detail page, deleted, and
	/// the add button leads to the edit page.
	/// </summary>
	[Fact]
	public void NoticeManagementFiltersShowsAndDeletesNotices()
	{
		CoreTests.Codes();
		// The second notice has an attachment, and only it belongs to department C2.
		Site.Sql("insert into tzgg (tm, nr, rq, jzrq, yx, yjmc) values (N'一院通知R1N', N'内容甲', '2091-05-01', '2091-06-01', 'C1', ''), (N'二院通知R1N', N'内容乙', '2091-05-02', '2091-06-02', 'C2', 'fj.doc')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"Notice/NoticeDeletePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
			b.Get("Notice/NoticeDeletePage.aspx");
			Assert.Contains("一院通知R1N", b.Html);
			// The department list sits in a user control, so its full name is given.
			b.Post(new() { ["SearchYx1$drpyx"] = "C2", ["StartDateBox"] = "2091-01-01" }, "cmdQuery.x");
			Assert.DoesNotContain("一院通知R1N", b.Html);
			var id = Regex.Match(b.Html, "NoticeDetailPage.aspx\\?id=(\\d+)\"[^>]*>二院通知R1N").Groups[1].Value;
			// A second Browser with its own login opens the detail page. This leaves b's page and
			// form untouched for the delete post that follows.
			var detail = new Browser();
			detail.Login("admin", "admin123");
			detail.Get("Notice/NoticeDetailPage.aspx?id=" + id);
			// The attachment is linked under photo/ with its file name.
			Assert.Contains("内容乙<br>附件:<a href='../../photo/fj.doc' target=_blank >fj.doc</a>", detail.Html);
			// The department is shown by its name, not by the code C2.
			Assert.Contains("发布院系:测试二院", detail.Html);
			// The linkDel in the same row as the second notice.
			b.Post(new(), "$" + Regex.Match(b.Html, "二院通知R1N.*?(dgData\\$ctl\\d+\\$linkDel)", RegexOptions.Singleline).Groups[1].Value);
			Assert.DoesNotContain("二院通知R1N", b.Html);
			Site.Sql("if exists (select * from tzgg where tm = N'二院通知R1N') raiserror('not deleted', 16, 1)");
			// cmdAdd on the list leads to the notice edit page, whose form has the title box.
			b.Post(new(), "$cmdAdd");
			Assert.EndsWith("Notice/tzggedit.aspx", b.Url.ToString());
			Assert.Contains("txttm", b.Html);
		}
		finally { Site.Sql("delete from tzgg where tm like N'%R1N'"); }
	}

	/// <summary>
	/// An applicant ticks pages of the application forms, and the print page fills each ticked
	/// page's cell template with the applicant's rows.
	/// </summary>
	[Fact]
	public void ApplicationFormPrintFillsTheChosenPagesWithTheApplicantsData()
	{
		// The data is keyed by userid, so the test logs in as the seeded user.
		Site.Sql(@"insert into sys_user (userid, username, passwd, ssyx, role, status) values ('r1sq', N'R申请人', 'pw', '', '', '0')
			insert into t_comm_useringroup (userid, groupcode) values ('r1sq', 'system')
			insert into py_xs (xsbh, xsmc) values ('R1P', N'申请测试院')
			insert into xk_ssdssqb_jbxx (userid, xm, xbm, dw, csrq) values ('r1sq', N'R一硕', '2', 'R1P', '1970-02-03')
			insert into xk_ssdssqb_zyxlyjl (userid, qsny, jzny, gzbm, rz) values ('r1sq', '1990.09', '1995.07', N'R1工作部门', N'教师')
			insert into xk_bsdssqb_zdyxsslw (userid, yjsxm, lwtm, dwkwsj, shpj) values ('r1sq', N'R1研究生', N'R1论文', N'R1刊物', N'好')");
		try
		{
			var b = new Browser();
			b.Login("r1sq", "pw");
			b.Get("Enrollment/sdsqb_list.aspx");
			// Pages 1 and 3 of one form and page 16 of the other are ticked. The list then opens
			// the print page in a new window.
			Assert.Contains("window.open('../xkjsb/sdsqb_print.aspx')", b.Post(new() { ["cksdsqbprint1"] = "on", ["cksdsqbprint3"] = "on", ["ckbdsqbprint16"] = "on" }, "$linkPrint"));
			b.Get("xkjsb/sdsqb_print.aspx");
			// Each ticked page starts with its template load, followed by SetCellString calls with
			// the applicant's values.
			Assert.Contains("/celltemplate/ssdssqbd1.cll','');cWeb.SetCellString(7,10,0,'申请测试院'); ", b.Html);
			Assert.Contains("cWeb.SetCellString(7,19,0,'R一硕'); ", b.Html);
			// xbm '2' is printed as 女.
			Assert.Contains("/celltemplate/ssdssqbd3.cll','');cWeb.SetCellString(3,4,0,'R一硕'); cWeb.SetCellString(6,4,0,'女'); cWeb.SetCellString(11,4,0,'1970-02-03'); ", b.Html);
			Assert.Contains("cWeb.SetCellString(5,13,0,'R1工作部门'); ", b.Html);
			Assert.Contains("/celltemplate/bsdssqbd16.cll','');cWeb.SetCellString(2,4,0,'R1研究生'); cWeb.SetCellString(3,4,0,'R1论文'); ", b.Html);
		}
		finally { Site.Sql("delete from xk_ssdssqb_jbxx where userid = 'r1sq' delete from xk_ssdssqb_zyxlyjl where userid = 'r1sq' delete from xk_bsdssqb_zdyxsslw where userid = 'r1sq' delete from py_xs where xsbh = 'R1P'"); }
	}

	/// <summary>
	/// The photo is saved under the tutor number typed in the form, and the page shows it from that
	/// path.
	/// </summary>
	[Fact]
	public void TutorFormUploadsThePhotoUnderTheTutorNumber()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("DisciplineBuild/TutorInfo/ssdsjbxx.aspx");
		// Uploading before a tutor number is entered is refused.
		Assert.Contains("alert('必须先输入导师编号!')", b.Post(new(), "$LinkButton1"));
		// the form as the browser posts it: its hidden fields, the tutor number and the file, LinkButton1 clicked
		var form = new MultipartFormDataContent();
		// Only hidden inputs written in this exact attribute order are copied.
		foreach (Match m in Regex.Matches(b.Html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
			if (m.Groups[1].Value != "__EVENTTARGET") form.Add(new StringContent(System.Net.WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
		form.Add(new StringContent("LinkButton1"), "__EVENTTARGET");
		form.Add(new StringContent("R1T2"), "TutorNumber");
		form.Add(new ByteArrayContent(new byte[] { 0xFF, 0xD8, 0xFF }), "file1", "me.jpg");
		// Posted as multipart through Http, because Post only builds URL-encoded forms. Browser's
		// Html and Url are not updated by this call.
		var html = b.Http.PostAsync(b.Url, form).Result.Content.ReadAsStringAsync().Result;
		Assert.Contains("src=\"../../dsphoto/R1T2.jpg\"", html);
		Assert.DoesNotContain("上传失败", html);	// the image is set after the file is saved
	}

	/// <summary>
	/// Saving only a new text keeps the stored attachment name and file. The table is emptied first
	/// so the page loads the one seeded row.
	/// </summary>
	[Fact]
	public void LoanNoticeKeepsItsAttachmentWhenOnlyTheTextIsChanged()
	{
		Site.Sql("delete from dk_dkxz insert into dk_dkxz (GoUrl, GoUrlName, Content, fbrq) values (N'贷款申请表', 'sqb.doc', N'旧须知', '2026-09-01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("StudentLoan/zxdkInfo.aspx");
		b.Post(new() { ["message"] = "改后须知" }, "$cmdAdd");
		Grades1Tests.Check("exists (select * from dk_dkxz where GoUrl=N'贷款申请表' and GoUrlName='sqb.doc')");
	}

	/// <summary>
	/// Choosing the all entry (empty value) as the loan type is refused, and the stored hardship
	/// level K9 is left as it was.
	/// </summary>
	[Fact]
	public void LoanTypeIsNotSetToTheAllEntry()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('Y92', N'九二院'); insert into dm_kncd (kncdm, kncd) values ('K9', N'一般困难');
			insert into xj (xh, xm, yxsh, nj) values ('DK911', N'贷丁', 'Y92', '2188');
			insert into dk_xsxx (xh, tjbj, kncd) values ('DK911', '2', 'K9')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("StudentLoan/LoanAuditPage.aspx");
		b.Post(new() { ["drpyx"] = "Y92", ["GradeList"] = "2188" }, "Image3.x");
		string chk = Regex.Match(b.Html, "name=\"([^\"]*chkSel)\"[^>]*/></td><td>DK911").Groups[1].Value;
		Assert.Contains("alert('请选择要设置的类型！')", b.Post(new() { [chk] = "on", ["LoanTypeList"] = "" }, "$cmdAdd"));
		Grades1Tests.Check("exists (select * from dk_xsxx where xh='DK911' and kncd='K9')");
	}

	/// <summary>
	/// Ticking page 4 alone prints the seeded paper's volume and title into that page's template.
	/// </summary>
	[Fact]
	public void ApplicationFormPrintFillsPageFourWhenItIsTicked()
	{
		Site.Sql(@"insert into sys_user (userid, username, passwd, ssyx, role, status) values ('r2sq', N'R二申请人', 'pw', '', '', '0')
			insert into t_comm_useringroup (userid, groupcode) values ('r2sq', 'system')
			insert into xk_ssdssqb_fblwqk (userid, lwtm, jq, pm) values ('r2sq', N'R2论文', N'R2卷期', '1')");
		try
		{
			var b = new Browser();
			b.Login("r2sq", "pw");
			b.Get("Enrollment/sdsqb_list.aspx");
			Assert.Contains("window.open('../xkjsb/sdsqb_print.aspx')", b.Post(new() { ["cksdsqbprint4"] = "on" }, "$linkPrint"));
			b.Get("xkjsb/sdsqb_print.aspx");
			Assert.Contains("/celltemplate/ssdssqbd4.cll','');cWeb.SetCellString(2,6,0,'R2卷期'); cWeb.SetCellString(4,6,0,'R2论文'); ", b.Html);
		}
		finally { Site.Sql("delete from xk_ssdssqb_fblwqk where userid = 'r2sq' delete from t_comm_useringroup where userid = 'r2sq' delete from sys_user where userid = 'r2sq'"); }
	}

	/// <summary>
	/// cgmc '1' is printed as the kind 专著 before the work's title.
	/// </summary>
	[Fact]
	public void ApplicationFormPrintNamesTheKindOfEachRepresentativeWork()
	{
		Site.Sql(@"insert into sys_user (userid, username, passwd, ssyx, role, status) values ('r3sq', N'R三申请人', 'pw', '', '', '0')
			insert into t_comm_useringroup (userid, groupcode) values ('r3sq', 'system')
			insert into xk_bsdssqb_dblw (userid, cgmc, cgbz, pm) values ('r3sq', '1', N'R3专著', '2')");
		try
		{
			var b = new Browser();
			b.Login("r3sq", "pw");
			b.Get("Enrollment/sdsqb_list.aspx");
			b.Post(new() { ["ckbdsqbprint11"] = "on" }, "$linkPrint");
			b.Get("xkjsb/sdsqb_print.aspx");
			Assert.Contains("/celltemplate/bsdssqbd11.cll','');cWeb.SetCellString(2,4,0,'专著'); cWeb.SetCellString(3,4,0,'R3专著'); ", b.Html);
		}
		finally { Site.Sql("delete from xk_bsdssqb_dblw where userid = 'r3sq' delete from t_comm_useringroup where userid = 'r3sq' delete from sys_user where userid = 'r3sq'"); }
	}

	/// <summary>
	/// A null remark is shown like an empty one: the name followed by one space.
	/// </summary>
	[Fact]
	public void DisciplineWithoutARemarkIsListedByName()
	{
		Site.Sql("insert into xk_ml (mldm, mlmc) values ('Z8', N'八门类') insert into xk_yjxk (xkdm, xkmc, bz, xkjsxz) values ('Z801', N'八一学科', null, '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("xkgl/yjxkSearch.aspx");
			b.Post(new() { ["droMl"] = "Z8" }, "Image2.x");
			Assert.Contains("<td>Z801</td><td>八一学科 </td>", b.Html);
		}
		finally { Site.Sql("delete xk_yjxk where xkdm='Z801'; delete xk_ml where mldm='Z8'"); }
	}

	/// <summary>
	/// Student numbers with letters are compared as text, so the range ZC96A1 to ZC96A2 finds both
	/// students on the register and roll pages.
	/// </summary>
	[Fact]
	public void RegistrationPagesQueryARangeOfLetteredStudentNumbers()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('Y96', N'九六院');
			insert into xj (xh, xm, yxsh, nj, xsfl, status, rxrq) values ('ZC96A1', N'字甲', 'Y96', '2196', '11', '1', getdate()), ('ZC96A2', N'字乙', 'Y96', '2196', '11', '1', getdate())");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("zcgl/xsyxplzc.aspx");
			b.Post(new() { ["drpyx"] = "Y96" }, "$drpyx");
			b.Post(new() { ["drpyx"] = "Y96", ["txtksxh"] = "ZC96A1", ["txtjsxh"] = "ZC96A2" }, "cmdQuery.x");
			Assert.Contains("(共:2人)", b.Html);
			b.Get("zcgl/xszcmdcx.aspx");
			b.Post(new() { ["drpyx"] = "Y96", ["txtksxh"] = "ZC96A1", ["txtjsxh"] = "ZC96A2" }, "cmdQuery.x");
			Assert.Contains("(共:2人)", b.Html);
			b.Get("zcgl/xszcsh_xls.aspx");
			b.Post(new() { ["drpyx"] = "Y96", ["txtksxh"] = "ZC96A1", ["txtjsxh"] = "ZC96A2" }, "cmdQuery.x");
			Assert.Contains("(共:0人)", b.Html);	// 本学期无人注册
		}
		finally { Site.Sql("delete xj where xh like 'ZC96A_'; delete py_xs where xsbh='Y96'"); }
	}

	/// <summary>
	/// A notice id with no row still opens the page with its form: Send would fail the test on an
	/// error status.
	/// </summary>
	[Fact]
	public void NoticeDetailOfAMissingNoticeOpensEmpty()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("name=\"Button1\"", b.Get("Notice/NoticeDetailPage.aspx?id=999999"));
	}
}
