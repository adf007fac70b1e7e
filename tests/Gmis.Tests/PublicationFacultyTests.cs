/*
 * Drives the site's publication and visiting-student pages through a logged-in Browser and checks
 * both the HTML it returns and the rows left in the database. A typical test loads a page with
 * Get, then Posts form fields together with a postback target to move through the page's flow: a
 * literal such as "$cmdAdd", a name ending in ".x" for an image button, or a name that Cmd reads
 * out of the last HTML. Most tests first seed their own rows with Site.Sql, under codes that begin
 * with PF (one uses RZ9). Database results are verified by handing SQL conditions to
 * Grades1Tests.Check, and files are sent with Grades1Tests.Upload. The class is in the xUnit
 * collection "site", so xUnit does not run it in parallel with other classes of that collection,
 * which share the same seeded database.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>Publication: 发布信息维护 (PublishListPage, PublishAddPage, fbrcxxedit), 发布信息查询 (fbrcxxSearch, fbrcxxView); 进修生: 班级信息 (jxsbjxx), 专业信息 (jxszyxx), 信息管理 (jxslist, jxsinfo), 信息查询 (jxsSearch), 密码查询 (jxsmmcx), 年度信息报表 (jxsInfoBb), 成绩录入 (ScoreEntryPage), 开课班成绩录入 (jxs_cjlr_kc), 成绩查询 (jxscjSearch), 成绩单打印 (jxscjdprint, jxscjdprint1), 成绩转入 (CourseTransferPage), 排课 (pk_jxs, pk_jxsedit), 课表查询 (jxspkSearch).</summary>
[Collection("site")]
public class PublicationFacultyTests
{
	/// <summary>
	/// Every test starts from its own fresh Browser, so session state such as the print selection
	/// in jxscjdprint never carries over from one test to the next.
	/// </summary>
	static Browser Admin()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		return b;
	}

	/// <summary>
	/// Finds the first __doPostBack call whose target name ends in "$" + id and that comes after
	/// the text in after, and returns that full name behind a "$", the same form as the literal
	/// targets. Quotes in the page are HTML-encoded as &amp;#39;, and Singleline lets the lazy .*?
	/// cross line breaks, so the match can go from a grid row's code to the row's link. For
	/// example, after "&gt;PFB01&lt;" and id "btnEdit", it picks the edit link of that row and not
	/// of an earlier row. With after empty, the first such link on the page is taken. If nothing
	/// matches, only "$" is returned. after is escaped, but id is placed into the pattern as is.
	/// </summary>
	static string Cmd(Browser b, string after, string id) => "$" + Regex.Match(b.Html, Regex.Escape(after) + ".*?__doPostBack\\(&#39;([^&]*\\$" + id + ")&#39;", RegexOptions.Singleline).Groups[1].Value;

	/// <summary>PublishAddPage adds a notice of type 6 with its attachment, PublishListPage lists it by title, fbrcxxedit changes it, fbrcxxSearch and fbrcxxView show it, PublishListPage deletes it.</summary>
	[Fact]
	public void NoticesArePublishedChangedSearchedAndDeleted()
	{
		var b = Admin();
		var fj = "pf" + Guid.NewGuid().ToString("N")[..8] + ".txt";	// an earlier run's file of the same name is kept, not overwritten
		// Menu 19 of the left frame has to offer both the maintenance page and the query page,
		// each opening in the "main" frame.
		var menu = b.Get("leftmenu.aspx?ma=19");
		Assert.Contains("<a href=\"Publication/PublishListPage.aspx\" target=\"main\">", menu);
		Assert.Contains("<a href=\"Publication/fbrcxxSearch.aspx\" target=\"main\">", menu);
		b.Get("Publication/PublishListPage.aspx");
		// The list page's add button moves the browser on to PublishAddPage; the next line checks
		// that it landed there.
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("Publication/PublishAddPage.aspx", b.Url.AbsolutePath);
		// The add form is posted as an upload with the attachment in field filefj. The SQL check
		// then finds the row under type code lxm '6' with the file name and the deadline as
		// stored, and that type is shown as 进修信息 by the search page below.
		Grades1Tests.Upload(b, new() { ["__EVENTTARGET"] = "cmdAdd", ["TitleBox"] = "PF进修通知", ["PublisherBox"] = "研究生院", ["DeadlineBox"] = "2099-05-31", ["message"] = "报名进修" }, "filefj", fj, "AB"u8.ToArray(), "x");
		Grades1Tests.Check("exists (select * from fbxx where bt=N'PF进修通知' and lxm='6' and fj='" + fj + "' and jzrq='2099-05-31')");
		b.Get("Publication/PublishListPage.aspx");
		b.Post(new() { ["txtKeyword"] = "PF进修" }, "cmdQuery.x");
		// The record id is taken from the edit link whose text is the title, so the steps that
		// follow work on this row only. An empty id means the keyword search did not list it.
		var id = Regex.Match(b.Html, "fbrcxxedit.aspx\\?id=(\\d+)\">PF进修通知</a>").Groups[1].Value;
		Assert.NotEqual("", id);
		b.Get("Publication/fbrcxxedit.aspx?id=" + id);
		Assert.Contains(">报名进修</textarea>", b.Html);
		Assert.Contains("href=\"UploadFiles/" + fj + "\">点击查看附件:" + fj + "</a>", b.Html);
		// The second upload sends a zero-byte file under a different name. The check that follows
		// expects fj to still hold the first file's name, so an empty upload does not replace a
		// record's attachment, while the title and content still change.
		Grades1Tests.Upload(b, new() { ["__EVENTTARGET"] = "cmdAdd", ["TitleBox"] = "PF进修通知改", ["message"] = "改后内容" }, "filefj", "none.txt", new byte[0], "x");
		Grades1Tests.Check("exists (select * from fbxx where bt=N'PF进修通知改' and xxnr=N'改后内容' and fj='" + fj + "')");
		b.Get("Publication/fbrcxxSearch.aspx");
		b.Post(new() { ["txtKeyword"] = "PF进修" }, "cmdQuery.x");
		// The search page links each hit to fbrcxxView with the same id as the edit page, in view
		// mode.
		Assert.Contains("/Publication/fbrcxxView.aspx?id=" + id + "&Action=view", b.Html);
		Assert.Contains(">PF进修通知改</a></td><td>进修信息</td><td>研究生院</td>", b.Html);
		Assert.Contains("改后内容", b.Get("Publication/fbrcxxView.aspx?id=" + id));
		b.Get("Publication/PublishListPage.aspx");
		// Deletes through the row's LinkButton1 that follows the new title. The check matches the
		// title prefix, so it also proves that no copy under the old title is left.
		b.Post(new(), Cmd(b, "PF进修通知改", "LinkButton1"));
		Grades1Tests.Check("not exists (select * from fbxx where bt like N'PF进修%')");
	}

	/// <summary>
	/// Two notices are added under one attachment file name with different contents ("AA", then
	/// "BB"). The link on the first notice must still serve "AA", which shows that the second
	/// upload was stored apart and did not overwrite the first notice's file. Only the fbxx rows
	/// are removed at the end.
	/// </summary>
	[Fact]
	public void NoticesWithSameNamedAttachmentsKeepTheirOwnFiles()
	{
		var b = Admin();
		var fj = "pf" + Guid.NewGuid().ToString("N")[..8] + ".txt";
		foreach (var (title, data) in new[] { ("PF同名甲", "AA"), ("PF同名乙", "BB") })
		{
			b.Get("Publication/PublishAddPage.aspx");
			Grades1Tests.Upload(b, new() { ["__EVENTTARGET"] = "cmdAdd", ["TitleBox"] = title, ["PublisherBox"] = "研究生院", ["DeadlineBox"] = "2099-05-31", ["message"] = "同名附件" }, "filefj", fj, System.Text.Encoding.ASCII.GetBytes(data), "x");
		}
		b.Get("Publication/PublishListPage.aspx");
		b.Post(new() { ["txtKeyword"] = "PF同名甲" }, "cmdQuery.x");
		var id = Regex.Match(b.Html, "fbrcxxedit.aspx\\?id=(\\d+)\">PF同名甲</a>").Groups[1].Value;
		// The attachment href on the edit page is relative to Publication, so it is fetched under
		// that folder, and the body of the response is compared with the bytes the first notice
		// uploaded.
		Assert.Equal("AA", b.Get("Publication/" + Regex.Match(b.Get("Publication/fbrcxxedit.aspx?id=" + id), "href=\"(UploadFiles/[^\"]+)\"").Groups[1].Value));
		Site.Sql("delete from fbxx where bt like N'PF同名%'");
	}

	[Fact]
	public void VisitingMajorsCountIsShownOnceAfterPostbacks()
	{
		// One college with a single major, so a correct count label reads 1 after the college
		// change and the edit postback.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('RZ9', N'计数学院') insert into jxs_zyxx (zydm, zymc, ssyx) values ('RZ91', N'计数专业', 'RZ9')");
		var b = Admin();
		b.Get("Publication/jxszyxx.aspx");
		// Changing drpyx posts back and lists that college's majors; the edit link of row RZ91 is
		// then found in the refreshed HTML.
		b.Post(new() { ["drpyx"] = "RZ9" }, "$drpyx");
		b.Post(new(), Cmd(b, ">RZ91<", "btnEdit"));
		Assert.Contains(">共1条</span>", b.Html);
	}

	/// <summary>jxsbjxx and jxszyxx: a college's visiting-student classes and majors added from the footer (codes required, unique), renamed and deleted.</summary>
	[Fact]
	public void VisitingClassesAndMajorsAreAddedEditedAndDeleted()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('PFB', N'进修班学院')");
		var b = Admin();
		var menu = b.Get("leftmenu.aspx?ma=11");
		Assert.Contains("<a href=\"Publication/jxsbjxx.aspx\" target=\"main\">", menu);
		Assert.Contains("<a href=\"Publication/jxszyxx.aspx\" target=\"main\">", menu);
		b.Get("Publication/jxsbjxx.aspx");
		// The class grid only shows a college's classes after CollegeDropDown posts back, so each
		// visit to the page selects PFB first.
		b.Post(new() { ["CollegeDropDown"] = "PFB" }, "$CollegeDropDown");
		// The footer add is posted with a code but no class name, and the response must carry the
		// page's alert for a missing name.
		Assert.Contains("alert('班级名称不可为空!')", b.Post(new() { ["txtbjbh"] = "PFB01" }, Cmd(b, "", "btnAdd")));
		// The page is loaded again and the college picked again after each alert, so every later
		// post starts from a freshly listed grid.
		b.Get("Publication/jxsbjxx.aspx");
		b.Post(new() { ["CollegeDropDown"] = "PFB" }, "$CollegeDropDown");
		b.Post(new() { ["txtbjbh"] = "PFB01", ["txtbjmc"] = "进修一班", ["txtbz"] = "备" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("lblbjbh\">PFB01</span></td><td>进修一班</td><td>备</td>", b.Html);
		// Adding PFB01 a second time must raise the alert for a code already in use, even within
		// the same college.
		Assert.Contains("alert('班级编号已被其他院系使用,不可重复，请确定后输入!')", b.Post(new() { ["txtbjbh"] = "PFB01", ["txtbjmc"] = "重" }, Cmd(b, "", "btnAdd")));
		b.Get("Publication/jxsbjxx.aspx");
		b.Post(new() { ["CollegeDropDown"] = "PFB" }, "$CollegeDropDown");
		// Edit puts the row into edit mode, whose name box is txtbjmc1. btnUpdate is then the only
		// update link on the page, so an empty after is enough.
		b.Post(new(), Cmd(b, ">PFB01<", "btnEdit"));
		b.Post(new() { ["txtbjmc1"] = "进修二班" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("lblbjbh\">PFB01</span></td><td>进修二班</td>", b.Html);
		// Deletes the row by its LinkButton1; the check reads jxs_bjxx directly because the grid
		// after a delete is not asserted.
		b.Post(new(), Cmd(b, ">PFB01<", "LinkButton1"));
		Grades1Tests.Check("not exists (select * from jxs_bjxx where bjbh='PFB01')");

		b.Get("Publication/jxszyxx.aspx");
		b.Post(new() { ["drpyx"] = "PFB" }, "$drpyx");
		// A major's footer fields map to the jxs_zyxx columns in the check below. ssyx is not
		// posted in the footer; it comes from the college chosen in drpyx.
		b.Post(new() { ["txtzydm"] = "PFZ1", ["txtzymc"] = "进修专业", ["txtjwzydm1"] = "0801", ["txtxwxf"] = "12", ["txtzxf"] = "30", ["txtxz"] = "1" }, Cmd(b, "", "btnAdd"));
		Grades1Tests.Check("exists (select * from jxs_zyxx where zydm='PFZ1' and zymc=N'进修专业' and jwzydm='0801' and ssyx='PFB' and xwxf='12' and zxf='30' and xz='1')");
		// Major codes are checked for uniqueness the same way as class codes, with a
		// major-specific alert.
		Assert.Contains("alert('专业代码不可重复，请确定后输入!')", b.Post(new() { ["txtzydm"] = "PFZ1", ["txtzymc"] = "重" }, Cmd(b, "", "btnAdd")));
		b.Get("Publication/jxszyxx.aspx");
		b.Post(new() { ["drpyx"] = "PFB" }, "$drpyx");
		b.Post(new(), Cmd(b, ">PFZ1<", "btnEdit"));
		b.Post(new() { ["txtzymc1"] = "改名专业" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("lblzydm\">PFZ1</span></td><td>改名专业</td><td>0801</td>", b.Html);
		b.Post(new(), Cmd(b, ">PFZ1<", "LinkButton1"));
		Grades1Tests.Check("not exists (select * from jxs_zyxx where zydm='PFZ1')");
	}

	/// <summary>jxsinfo adds a visiting student (its number from the class, its password the birth date; a number of xj refused), jxslist lists it by college and major and opens it to change, then deletes it.</summary>
	[Fact]
	public void VisitingStudentsAreAddedListedChangedAndDeleted()
	{
		// Seeds one college with one class and one major, plus an xj student whose number PFSXJ
		// must be refused as a visiting-student number.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('PFS', N'进修生学院') insert into jxs_bjxx (bjbh, bjmc, ssyx) values ('PFS01', N'进修甲班', 'PFS') insert into jxs_zyxx (zydm, zymc, ssyx) values ('PFSZ', N'进修甲专业', 'PFS') insert into xj (xh, xm) values ('PFSXJ', N'在校生')");
		var b = Admin();
		Assert.Contains("<a href=\"Publication/jxslist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("Publication/jxslist.aspx");
		// cmdAdd on jxslist opens the jxsinfo form, and choosing the college posts back to fill
		// its class list, which must offer PFS01.
		b.Post(new(), "$cmdAdd");
		b.Post(new() { ["drpyx"] = "PFS" }, "$drpyx");
		Assert.Contains("value=\"PFS01\"", b.Html);
		// The shared fields of both adds. new(f) copies them into a new dictionary for each post,
		// so adding txtxh does not change f.
		var f = new Dictionary<string, string> { ["txtxm"] = "进修甲", ["drpxb"] = "女", ["txtcsrq"] = "1990-02-03", ["txtrxrq"] = "2026-09-01", ["drpzy"] = "PFSZ", ["txtgzdw"] = "某医院", ["chksfjf1"] = "on" };
		Assert.Contains("该学号与学籍表中的学号重复", b.Post(new(f) { ["txtxh"] = "PFSXJ" }, "$cmdAdd"));
		// With an unused number the add succeeds and returns to jxslist. The check expects passwd
		// to be the birth date with its dashes removed, and jf1 '1' from the ticked chksfjf1 box,
		// while jf2, not posted, is '0'.
		b.Post(new(f) { ["txtxh"] = "PFS0101" }, "$cmdAdd");
		Assert.EndsWith("Publication/jxslist.aspx", b.Url.AbsolutePath);
		Grades1Tests.Check("exists (select * from xj_jxsjbxx where xh='PFS0101' and xm=N'进修甲' and bjbh='PFS01' and passwd='19900203' and yxsh='PFS' and zydm='PFSZ' and csrq='1990-02-03' and jf1='1' and jf2='0')");
		b.Post(new() { ["drpyx"] = "PFS" }, "$drpyx");
		// The list is filtered by college, then by major with the query button; the total label
		// and row cells below come from the seeded names.
		b.Post(new() { ["drpzy"] = "PFSZ" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>PFS01</td><td>进修甲班</td><td>PFS0101</td>", b.Html);
		Assert.Contains("/Publication/jxsinfo.aspx?xh=PFS0101&Action=view", b.Html);
		Assert.Contains("<td>女</td><td>&nbsp;</td><td>进修生学院</td><td>进修甲专业</td><td>1990-02-03</td><td>2026-09-01</td><td>某医院</td>", b.Html);
		// Choosing the field xb in the SeachSel1 control posts back, after which a value is sent
		// in drpValue with the query button. Only "女" matches the one student, giving a count of 1
		// against 0 for "男".
		b.Post(new() { ["SeachSel1$drpField"] = "xb" }, "$SeachSel1$drpField");	// a condition on the shipped fields: xj_jxsjbxx.xb
		Assert.Contains("(共:0人)", b.Post(new() { ["SeachSel1$drpValue"] = "男" }, "cmdQuery.x"));
		Assert.Contains("(共:1人)", b.Post(new() { ["SeachSel1$drpValue"] = "女" }, "cmdQuery.x"));
		// Opening jxsinfo with xh loads the saved record, so the birth date is shown as entered.
		// The post that follows changes only the work unit, and the check confirms the name was
		// kept.
		b.Get("Publication/jxsinfo.aspx?xh=PFS0101");
		Assert.Contains("value=\"1990-02-03\"", b.Html);
		b.Post(new() { ["txtgzdw"] = "另一医院" }, "$cmdAdd");
		Grades1Tests.Check("exists (select * from xj_jxsjbxx where xh='PFS0101' and gzdw=N'另一医院' and xm=N'进修甲')");
		b.Post(new() { ["drpyx"] = "PFS" }, "$drpyx");
		// Back on the list, the college is picked again so the row is listed and its delete link
		// can be found.
		b.Post(new(), Cmd(b, ">PFS0101<", "LinkButton1"));
		Grades1Tests.Check("not exists (select * from xj_jxsjbxx where xh='PFS0101')");
	}

	/// <summary>jxsSearch lists a college's visiting students and exports them; jxsmmcx shows one's password; jxsInfoBb reports those of a college who entered in a year, and exports the report.</summary>
	[Fact]
	public void VisitingStudentsAreSearchedReportedAndTheirPasswordShown()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('PFQ', N'查询学院') insert into jxs_bjxx (bjbh, bjmc, ssyx) values ('PFQ01', N'查询班', 'PFQ') insert into jxs_zyxx (zydm, zymc, ssyx) values ('PFQZ', N'查询专业', 'PFQ')");
		// Two students of the same college, major and class, entering in different years (2095 and
		// 2094), so the yearly report below can tell them apart.
		Site.Sql("insert into xj_jxsjbxx (xh, xm, xb, yxsh, zydm, bjbh, passwd, rxrq, gzdw, txdz) values ('PFQ0101', N'查甲', N'男', 'PFQ', 'PFQZ', 'PFQ01', '19800101', '2095-09-01', N'甲单位', N'甲地址'), ('PFQ0102', N'查乙', N'女', 'PFQ', 'PFQZ', 'PFQ01', '19810101', '2094-09-01', N'乙单位', N'乙地址')");
		var b = Admin();
		var menu = b.Get("leftmenu.aspx?ma=11");
		foreach (var page in new[] { "jxsSearch", "jxsmmcx", "jxsInfoBb" })
			Assert.Contains("<a href=\"Publication/" + page + ".aspx\" target=\"main\">", menu);
		b.Get("Publication/jxsSearch.aspx");
		b.Post(new() { ["drpyx"] = "PFQ" }, "$drpyx");
		b.Post(new() { ["drpzy"] = "PFQZ" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>PFQ01</td><td>查询班</td><td>PFQ0101</td>", b.Html);
		Assert.Contains("<td>查询学院</td><td>查询专业</td><td>&nbsp;</td><td>2095-09-01</td><td>甲单位</td><td>甲地址</td>", b.Html);
		// The export answers with script that opens a dbf file under /out/ in a folder whose name
		// the pattern takes as any word characters.
		Assert.Matches("window.open\\('/out/\\w+/jxsInfo.dbf'\\)", b.Post(new(), "$lnkToExcel"));

		b.Get("Publication/jxsmmcx.aspx");
		// The password query by number must show only that student's row with the stored password,
		// and not the other student of the class.
		b.Post(new() { ["txtxh"] = "PFQ0102" }, "btnSearch.x");
		Assert.Contains("<td>PFQ0102</td><td>查乙</td><td>19810101</td><td>查询学院</td>", b.Html);
		Assert.DoesNotContain("PFQ0101", b.Html);

		b.Get("Publication/jxsInfoBb.aspx");
		// With year 2095, only PFQ0101 entered in that year, so the report counts one record;
		// PFQ0102, entered in 2094, is left out.
		b.Post(new() { ["SearchYx1$drpyx"] = "PFQ", ["txtnd"] = "2095" }, "btnSearch.x");
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("<td>查询学院</td><td>查询专业</td><td>查询班</td><td>PFQ0101</td><td>查甲</td><td>男</td><td>2095-09-01</td><td>甲单位</td>", b.Html);
		Assert.Matches("window.open\\('../Graduation/exportfile.aspx\\?url=/Gmis/Graduation/uploadfiles/temp/\\w+/进修生年度信息报表.csv", b.Post(new(), "$lnkToExcel"));
	}

	/// <summary>ScoreEntryPage lists a visiting-student class for a course and term and saves their scores into py_cj_jxs (credits for a pass, 旷考 for 0, out-of-range refused); jxscjSearch shows a student's scores, changes one and deletes it.</summary>
	[Fact]
	public void VisitingStudentScoresAreEnteredChangedAndDeleted()
	{
		// The course carries 3 credits, which the saved score of a pass must take over; the
		// dm_cjsx row adds the code PFE used when a score is changed.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('PFE', N'成绩学院') insert into jxs_bjxx (bjbh, bjmc, ssyx) values ('PFE01', N'成绩班', 'PFE') insert into py_kc (kcbh, kcmc, kcxf) values ('PFEK', N'进修课', 3)");
		Site.Sql("insert into xj_jxsjbxx (xh, xm, yxsh, bjbh) values ('PFE0101', N'成甲', 'PFE', 'PFE01'), ('PFE0102', N'成乙', 'PFE', 'PFE01')");
		Site.Sql("insert into dm_cjsx (cjsxm, cjsx) values ('PFE', N'进修改')");
		var b = Admin();
		var menu = b.Get("leftmenu.aspx?ma=13");
		foreach (var page in new[] { "ScoreEntryPage", "jxs_cjlr_kc", "jxscjSearch" })
			Assert.Contains("<a href=\"Publication/" + page + ".aspx\" target=\"main\">", menu);
		b.Get("Publication/ScoreEntryPage.aspx");
		b.Post(new() { ["drpyx"] = "PFE" }, "$drpyx");
		// An unknown course number PFEX gets the no-such-course message instead of a list.
		Assert.Contains("没有该课程，请确定后输入", b.Post(new() { ["drpbj"] = "PFE01", ["drpxq"] = "1", ["txtkcbh"] = "PFEX" }, "cmdQuery.x"));
		b.Post(new() { ["drpbj"] = "PFE01", ["drpxq"] = "1", ["txtkcbh"] = "PFEK" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("进修课", b.Html);
		// Collects the score boxes' names in page order. The checks further down take rows[0] to
		// belong to PFE0101 and rows[1] to PFE0102.
		var rows = Regex.Matches(b.Html, "name=\"([^\"]*txtCJ)\"").Select(m => m.Groups[1].Value).ToList();
		// A score of 120 is refused as invalid, so the page only accepts scores within its range.
		Assert.Contains("考核成绩出现非法数据", b.Post(new() { [rows[0]] = "120", [rows[1]] = "0" }, "$Linkbutton2"));
		// 85 is saved with the course's 3 credits, kslx '1' and xwk '1', and with the txtrkjs text
		// in bz. 0 is saved with 0 credits and kslx '2', as in the checks below.
		b.Post(new() { [rows[0]] = "85", [rows[1]] = "0", ["txtrkjs"] = "张老师" }, "$Linkbutton2");
		Assert.Contains("保存成功", b.Html);
		Grades1Tests.Check("exists (select * from py_cj_jxs where xh='PFE0101' and kcbh='PFEK' and termcode='1' and bjid='PFE01' and cj=85 and kcxf=3 and kslx='1' and xwk='1' and bz=N'张老师')");
		Grades1Tests.Check("exists (select * from py_cj_jxs where xh='PFE0102' and kcbh='PFEK' and cj=0 and kcxf=0 and kslx='2')");

		b.Get("Publication/jxscjSearch.aspx");
		b.Post(new() { ["StudentIdText"] = "PFE0101" }, "cmdQuery.x");
		Assert.Contains("成甲", b.Html);
		Assert.Contains("(共:1条)", b.Html);
		Assert.Contains("lblkcbh\">PFEK</span></td><td>进修课</td><td>3.0</td><td>85</td><td>是</td>", b.Html);
		// LinkButton2 of the PFEK row opens it for editing, and LinkButton3 saves it. A score of
		// 55 with droxwk 0 and the code PFE is stored with 0 credits, the flag 0 and kslx set to
		// that code.
		b.Post(new(), Cmd(b, ">PFEK<", "LinkButton2"));
		b.Post(new() { ["txtcj"] = "55", ["droxwk"] = "0", ["drocjsx"] = "PFE" }, Cmd(b, "", "LinkButton3"));
		Grades1Tests.Check("exists (select * from py_cj_jxs where xh='PFE0101' and kcbh='PFEK' and cj=55 and kcxf=0 and xwk='0' and kslx='PFE')");
		// LinkButton1 deletes the score, which was the student's only row in py_cj_jxs.
		b.Post(new(), Cmd(b, ">PFEK<", "LinkButton1"));
		Grades1Tests.Check("not exists (select * from py_cj_jxs where xh='PFE0101')");
	}

	/// <summary>jxs_cjlr_kc: the visiting students of a college's class in a term take their scores into py_cj with the class's course and credits.</summary>
	[Fact]
	public void VisitingStudentsOfAClassOfferingGetTheirScores()
	{
		// One offering in term 1 for course PFCK with 2 credits; the student is enrolled in it
		// through py_kkbj_xkjg with lb '0'.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('PFC', N'开课学院') insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf) values (1, N'开课一班', 'PFCK', N'开课课程', 'PFC', 2)");
		Site.Sql("insert into xj_jxsjbxx (xh, xm, yxsh) values ('PFC0101', N'开甲', 'PFC') insert into py_kkbj_xkjg (xh, bjid, lb) select 'PFC0101', id, '0' from py_kkbj where kcbh='PFCK'");
		var b = Admin();
		b.Get("Publication/jxs_cjlr_kc.aspx");
		// Choosing the college is enough to list its one enrolled student; no class or course is
		// entered.
		b.Post(new() { ["drpyx"] = "PFC" }, "$drpyx");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>PFC0101</td><td>开甲</td>", b.Html);
		var cj = Regex.Match(b.Html, "name=\"([^\"]*txtCJ)\"").Groups[1].Value;
		// Saving 75 writes a py_cj row that takes its course, term and 2 credits from the
		// offering, joined back to it by bjid in the check.
		b.Post(new() { [cj] = "75" }, "$Linkbutton2");
		Assert.Contains("保存成功", b.Html);
		Grades1Tests.Check("exists (select * from py_cj c join py_kkbj k on k.id=c.bjid where c.xh='PFC0101' and c.kcbh='PFCK' and c.termcode='1' and c.cj=75 and c.kcxf=2 and c.kslx='1' and c.xklx='0' and c.xwbj='1')");
		// Linkbutton1 shows the average, and with a single score of 75 the average is 75.
		Assert.Contains("平均成绩:75", b.Post(new(), "$Linkbutton1"));
	}

	/// <summary>jxscjdprint lists a college's visiting students by number with their credits; the chosen ones are printed by jxscjdprint1 into the cell report with their degree and other courses passed.</summary>
	[Fact]
	public void VisitingStudentTranscriptsArePrinted()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('PFP', N'打印学院') insert into jxs_zyxx (zydm, zymc, ssyx, xz, zxf) values ('PFPZ', N'打印专业', 'PFP', '1', '30') insert into py_kc (kcbh, kcmc, kcxf) values ('PFPK1', N'学位课一', 2), ('PFPK2', N'选修课二', 1)");
		// Two students of one major (xz '1', zxf '30'); only PFP0101 gets scores: a 2-credit
		// course with xwk '1' and a 1-credit course with xwk '0'.
		Site.Sql("insert into xj_jxsjbxx (xh, xm, xb, yxsh, zydm, rxrq) values ('PFP0101', N'印甲', N'男', 'PFP', 'PFPZ', '2096-09-01'), ('PFP0102', N'印乙', N'女', 'PFP', 'PFPZ', '2096-09-01')");
		Site.Sql("insert into py_cj_jxs (xh, termcode, xxxq, kcbh, cj, kcxf, kslx, xwk) values ('PFP0101', '1', '1', 'PFPK1', 90, 2, '1', '1'), ('PFP0101', '1', '2', 'PFPK2', 70, 1, '1', '0')");
		var b = Admin();
		Assert.Contains("<a href=\"Publication/jxscjdprint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Publication/jxscjdprint.aspx");
		// The number range PFP0101 to PFP0199 covers both students. PFP0101's row shows 3.0
		// credits in all (2 + 1) and 2.0 for the xwk '1' course alone.
		b.Post(new() { ["CollegeDropDown"] = "PFP", ["StartNumberBox"] = "PFP0101", ["txtexh"] = "PFP0199" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>PFP0101</td><td>印甲</td><td>打印学院</td><td>2096-09-01</td><td>3.0</td><td>2.0</td>", b.Html);
		// Printing with no box ticked gives an alert; only after PFP0101's chkSel box is ticked
		// does linkPrint open jxscjdprint1.
		Assert.Contains("alert('请选择要打印的学生!')", b.Post(new(), "$linkPrint"));
		// The lazy match from the student number to the next chkSel name picks the checkbox of
		// that student's row.
		var chk = Regex.Match(b.Html, "PFP0101</td>.*?name=\"([^\"]*chkSel)\"", RegexOptions.Singleline).Groups[1].Value;
		Assert.Contains("window.open('jxscjdprint1.aspx')", b.Post(new() { [chk] = "on" }, "$linkPrint"));
		b.Get("Publication/jxscjdprint1.aspx");
		// The print page fills the report through cWeb.SetCellString and SetCellDouble calls. The
		// degree course is written with its 2.0 credits, the other course in a different cell, xz
		// '1' as 1年 and zxf '30' as is.
		Assert.Contains("cWeb.SetCellString(2,3,0,'学号：PFP0101    姓名：印甲');", b.Html);
		Assert.Contains("cWeb.SetCellString(9,4,0,'1年');", b.Html);
		Assert.Contains("cWeb.SetCellString(2,7,0,'学位课一');  cWeb.SetCellDouble(3,7,0,2.0);", b.Html);
		Assert.Contains("cWeb.SetCellString(6,7,0,'选修课二');", b.Html);
		Assert.Contains("cWeb.SetCellString(3,39,0,'30');", b.Html);
		Assert.DoesNotContain("cWeb.OpenFile", b.Get("Publication/jxscjdprint1.aspx"));	// reloaded: the selection was taken out of the session
	}

	/// <summary>CourseTransferPage: the chosen scores of a visiting student are copied into py_cj under a student of xj, and the transfer procedure runs; unknown numbers are refused.</summary>
	[Fact]
	public void VisitingStudentScoresAreTransferredToAStudent()
	{
		// The source student exists only in xj_jxsjbxx and the target only in xj; both scores of
		// the source are in term 1.
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf) values ('PFTK1', N'转入课一', 2), ('PFTK2', N'转入课二', 1) insert into xj (xh, xm) values ('PFTXJ', N'转入生') insert into xj_jxsjbxx (xh, xm) values ('PFT0101', N'转甲')");
		Site.Sql("insert into py_cj_jxs (xh, termcode, xxxq, kcbh, cj, kcxf, kslx, xwk) values ('PFT0101', '1', '1', 'PFTK1', 81, 2, '1', '1'), ('PFT0101', '1', '1', 'PFTK2', 62, 1, '1', '0')");
		var b = Admin();
		Assert.Contains("<a href=\"Publication/CourseTransferPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("Publication/CourseTransferPage.aspx");
		// Entering the source number posts back and lists that student's two courses.
		b.Post(new() { ["SourceStudentIdText"] = "PFT0101" }, "$SourceStudentIdText");
		Assert.Contains("(共:2门)", b.Html);
		Assert.Contains("<td>PFTK1</td><td>转入课一</td><td>1</td><td>81.0</td><td>1</td>", b.Html);
		// A target number that xj does not have is refused with a message, and nothing is
		// transferred.
		Assert.Contains("新转移的学号不存在", b.Post(new() { ["TargetStudentIdText"] = "PFTNO" }, "btnSearch.x"));
		// Only PFTK1's checkbox is ticked, so the checks below expect that course in py_cj under
		// PFTXJ, with its score, credits and xwk and with bjid '0', and PFTK2 left out.
		var chk = Regex.Match(b.Html, "PFTK1</td>.*?name=\"([^\"]*chkSel)\"", RegexOptions.Singleline).Groups[1].Value;
		Assert.Contains("进修生信息转入成功", b.Post(new() { ["TargetStudentIdText"] = "PFTXJ", ["TransferModeList"] = "1", [chk] = "on" }, "btnSearch.x"));
		Grades1Tests.Check("exists (select * from py_cj where xh='PFTXJ' and kcbh='PFTK1' and termcode='1' and cj=81 and kcxf=2 and xwk='1' and bjid='0')");
		Grades1Tests.Check("not exists (select * from py_cj where xh='PFTXJ' and kcbh='PFTK2')");
	}

	/// <summary>pk_jxs lists a college's visiting-student class offerings with teacher and room, prints and exports them, and deletes one with its students; jxspkSearch lists a term's offerings, prints and exports them.</summary>
	[Fact]
	public void VisitingStudentClassOfferingsAreListedPrintedAndDeleted()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('PFK', N'排课学院') insert into py_rkjs (jsbh, jsxm) values ('PFKJ', N'排课老师') insert into py_jsjbxx (jslbh, dz) values ('PFKR', N'一教101')");
		// One offering of course PFKK in term 1 with the seeded teacher and room codes. The list
		// pages show the teacher's name and the room's address in their place.
		Site.Sql("insert into py_kkbj_jxs (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, jsbh, rnrs, xkrs, sksj) values (1, N'进修排课班', 'PFKK', N'进修排课课', 'PFK', 2, 36, 'PFKJ', 'PFKR', 40, 1, N'周一1-2节')");
		Site.Sql("insert into xj_jxsjbxx (xh, xm) values ('PFK0101', N'排甲') insert into py_kkbj_xkjg_jxs (xh, bjid, lb) select 'PFK0101', id, '0' from py_kkbj_jxs where kcbh='PFKK'");
		var b = Admin();
		var menu = b.Get("leftmenu.aspx?ma=12");
		Assert.Contains("<a href=\"Publication/pk_jxs.aspx\" target=\"main\">", menu);
		Assert.Contains("<a href=\"Publication/jxspkSearch.aspx\" target=\"main\">", menu);
		b.Get("Publication/jxspkSearch.aspx");
		b.Post(new() { ["drpxq"] = "1", ["SearchYx1$drpyx"] = "PFK" }, "btnSearch.x");
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("<td>进修排课班</td><td>PFKK</td><td>进修排课课</td><td>2.0</td><td>36</td><td>排课老师</td><td>一教101</td><td>周一1-2节</td><td>1</td><td>40</td>", b.Html);
		// Linkbutton1 answers with a link to the report page for jxspkqkReport, and that report
		// must then show the seeded course name.
		Assert.Contains("NsoftReport/doPrint.aspx?reportID=jxspkqkReport", b.Post(new(), "$Linkbutton1"));
		Assert.Contains("进修排课课", b.Get("NsoftReport/doPrint.aspx?reportID=jxspkqkReport"));
		// The search is run again before the export, after the report page was fetched.
		b.Get("Publication/jxspkSearch.aspx");
		b.Post(new() { ["drpxq"] = "1", ["SearchYx1$drpyx"] = "PFK" }, "btnSearch.x");
		var csv = Regex.Match(b.Post(new(), "$lnkToExcel"), @"window.open\('\.\./(exportfile\.aspx\?url=[^']*进修生课表信息\.csv)'\)").Groups[1].Value;	// the download page at the web root
		Assert.Contains("进修排课课", b.Get(csv));

		b.Get("Publication/pk_jxs.aspx");
		b.Post(new() { ["SearchYx1$drpyx"] = "PFK", ["txtkcbh"] = "PFKK" }, "btnSearch.x");
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("<td>进修排课班</td><td>PFKK</td><td>进修排课课</td><td>周一1-2节</td><td>排课老师</td><td>一教101</td><td>40</td><td>1</td>", b.Html);
		// pk_jxs prints through another report page and reportID, and its report must show the
		// class name.
		Assert.Contains("BelbedorReport/doPrint.aspx?reportID=pkqkReport", b.Post(new(), "$Linkbutton2"));
		Assert.Contains("进修排课班", b.Get("BelbedorReport/doPrint.aspx?reportID=pkqkReport"));
		b.Get("Publication/pk_jxs.aspx");
		b.Post(new() { ["SearchYx1$drpyx"] = "PFK", ["txtkcbh"] = "PFKK" }, "btnSearch.x");
		Assert.Contains("进修生排课情况", b.Post(new(), "$lnkToExcel"));
		// Deleting the offering also removes its enrolments, which the combined check below reads
		// from both tables.
		b.Post(new(), Cmd(b, "PFKK", "LinkButton1"));
		Grades1Tests.Check("not exists (select * from py_kkbj_jxs where kcbh='PFKK') and not exists (select * from py_kkbj_xkjg_jxs where xh='PFK0101')");
	}

	/// <summary>pk_jxsedit, opened from pk_jxs's 修改: a visiting-student class offering shown with its room, sessions and students (the week shown and the start week on week 1, the end week on the last), its capacity required, saved in a transaction with its sessions and students, back to pk_jxs; 新增 opens it empty and adds one.</summary>
	[Fact]
	public void VisitingStudentClassOfferingIsEditedAndSaved()
	{
		// Seeds an offering with its room (capacity 60), one period, one session on a set day and
		// one enrolled student, so the edit page has each part to show.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('PFJ', N'编辑学院') insert into py_rkjs (jsbh, jsxm) values ('PFJT', N'编辑老师') insert into py_jsjbxx (jslbh, dz, skrl) values ('PFJR', N'二教202', 60)
			insert into py_kc (kcbh, kcmc, kcxf, kczxs) values ('PFJC', N'编辑课', 2, 32) insert into xj_jxsjbxx (xh, xm, yxsh) values ('PFJ0101', N'进修编', 'PFJ')
			insert into py_kcjc (mc, sortid, sjbz) values (N'PFJ第一节', 951, '1')
			insert into py_kkbj_jxs (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, jsbh, kkfs, rnrs, rnbxrs, rnxxrs, xkrs, sksj) values (1, N'进修编辑班', 'PFJC', N'编辑课', 'PFJ', 2, 32, 'PFJT', 'PFJR', '0', 30, 30, 30, 1, N'星期一')
			insert into py_kkbj_sj_jxs (bjid, rq, jcid, jcmc) select k.id, '2026-09-07', c.id, N'PFJ第一节' from py_kkbj_jxs k, py_kcjc c where k.kcbh='PFJC' and c.sortid=951
			insert into py_kkbj_xkjg_jxs (xh, bjid, lb, xksj) select 'PFJ0101', id, '0', '2026-09-01' from py_kkbj_jxs where kcbh='PFJC'");
		var b = Admin();
		b.Get("Publication/pk_jxs.aspx");
		b.Post(new() { ["SearchYx1$drpyx"] = "PFJ", ["txtkcbh"] = "PFJC" }, "btnSearch.x");
		// The 修改 link of the listed row carries the offering's id to pk_jxsedit.
		var edit = Regex.Match(b.Html, "href=\"(pk_jxsedit.aspx\\?id=\\d+)\"").Groups[1].Value;
		b.Get("Publication/" + edit);
		Assert.Contains("value=\"进修编辑班\" name=\"txtbjmc\"", b.Html);
		// txtjsrnrs shows the room's capacity 60 from py_jsjbxx.skrl, not the offering's own 30.
		Assert.Contains("value=\"60\" name=\"txtjsrnrs\"", b.Html);
		Assert.Contains("<label for=\"chklistrgap_0\">PFJ0101 进修编</label>", b.Html);
		Assert.Contains("<input id=\"rblYf_0\" type=\"radio\" name=\"rblYf\" value=\"1\" checked=\"checked\"", b.Html);
		Assert.Matches("<select name=\"drpweek1\" id=\"drpweek1\">\\s*<option selected=\"selected\" value=\"1\">", b.Html);
		// drpweek2 must have its last option selected: one or more options without a selection
		// come before the selected one, and the select ends right after it.
		Assert.Matches("<select name=\"drpweek2\" id=\"drpweek2\">(\\s*<option value=\"\\d+\">[^<]*</option>)+\\s*<option selected=\"selected\" value=\"\\d+\">[^<]*</option>\\s*</select>", b.Html);
		// Saving with an empty capacity is refused with an alert before anything is written.
		Assert.Contains("alert('请输入容纳人数!')", b.Post(new() { ["txtrnrs"] = "" }, "$cmdAdd"));
		// Saving with capacity 40 returns to pk_jxs. The join below then proves that the offering
		// kept its session and its student after being saved with them.
		b.Post(new() { ["txtrnrs"] = "40" }, "$cmdAdd");
		Assert.EndsWith("/Publication/pk_jxs.aspx", b.Url.AbsolutePath);
		Grades1Tests.Check("exists (select * from py_kkbj_jxs k join py_kkbj_sj_jxs s on s.bjid=k.id join py_kkbj_xkjg_jxs x on x.bjid=k.id where k.kcbh='PFJC' and k.rnrs=40 and s.rq='2026-09-07' and x.xh='PFJ0101')");
		// Now on pk_jxs, cmdAdd is its 新增 button, which opens pk_jxsedit empty.
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("/Publication/pk_jxsedit.aspx", b.Url.AbsolutePath);
		// The new offering's fields are posted in full; the check expects them in py_kkbj_jxs with
		// termcode 1 from droxxxq and kccs 1.
		b.Post(new() { ["txtbjmc"] = "进修新班", ["txtkcbh"] = "PFJC", ["txtkcmc"] = "编辑课", ["txtKCXF"] = "2", ["txtKCZXS"] = "32", ["txtzjjsbh"] = "PFJT", ["txtjsbh"] = "PFJR", ["txtrnrs"] = "20", ["txtYXSH"] = "PFJ", ["droxxxq"] = "1" }, "$cmdAdd");
		Assert.EndsWith("/Publication/pk_jxs.aspx", b.Url.AbsolutePath);
		Grades1Tests.Check("exists (select * from py_kkbj_jxs where bjmc=N'进修新班' and kcbh='PFJC' and yx='PFJ' and termcode=1 and rnrs=20 and jsbh='PFJR' and kccs=1)");
	}

	/// <summary>pk_jxsedit on a class of a term that is not the current one: the week grid is that term's, so saving keeps its sessions.</summary>
	[Fact]
	public void VisitingStudentClassOfAnotherTermKeepsItsSessions()
	{
		// Creates a term that is not the current one (currentxq '0') and an offering in it, with a
		// single session on a day inside that term's dates.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('PFQ', N'他期学院') insert into py_jsjbxx (jslbh, dz, skrl) values ('PFQR', N'三教303', 60)
			insert into py_tabterm (termName, beginDate, endDate, currentxq) values (N'PFQ学期', '2025-03-03', '2025-03-21', '0') insert into py_kcjc (mc, sortid, sjbz) values (N'PFQ第一节', 952, '1')
			insert into py_kkbj_jxs (termcode, bjmc, kcbh, kcmc, yx, jsbh, rnrs, xkrs) select termcode, N'进修他期班', 'PFQC', N'他期课', 'PFQ', 'PFQR', 30, 0 from py_tabterm where termName=N'PFQ学期'
			insert into py_kkbj_sj_jxs (bjid, rq, jcid, jcmc) select k.id, '2025-03-04', c.id, N'PFQ第一节' from py_kkbj_jxs k, py_kcjc c where k.kcbh='PFQC' and c.sortid=952");
		// The finally removes the session, offering, term, period, room and college seeded here,
		// even when the check fails, so that the non-current term does not stay behind.
		try
		{
			var b = Admin();
			b.Get("Publication/pk_jxs.aspx");
			b.Post(new() { ["SearchYx1$drpyx"] = "PFQ", ["txtkcbh"] = "PFQC" }, "btnSearch.x");
			b.Get("Publication/" + Regex.Match(b.Html, "href=\"(pk_jxsedit.aspx\\?id=\\d+)\"").Groups[1].Value);
			// Saving without changing anything must keep the session on its day, so the week grid
			// of the page is that term's and not the current term's.
			b.Post(new(), "$cmdAdd");
			Grades1Tests.Check("exists (select * from py_kkbj_jxs k join py_kkbj_sj_jxs s on s.bjid=k.id where k.kcbh='PFQC' and s.rq='2025-03-04')");
		}
		finally { Site.Sql("delete from py_kkbj_sj_jxs where bjid in (select id from py_kkbj_jxs where kcbh='PFQC') delete from py_kkbj_jxs where kcbh='PFQC' delete from py_tabterm where termName=N'PFQ学期' delete from py_kcjc where sortid=952 delete from py_jsjbxx where jslbh='PFQR' delete from py_xs where xsbh='PFQ'"); }
	}
}
