/*
 * Drives the site's admissions, student-record and survey pages end to end. Each test seeds rows
 * with Site.Sql, logs in through a Browser, then posts form fields and postback targets. The
 * results are checked three ways: against the returned HTML, against SQL conditions passed to
 * Grades1Tests.Check, and against files under the repository root that Repo finds. Dbf builds
 * dBASE III score files for the upload and query pages. Cmd turns a row's postback link in the
 * last page into the target string that Post takes. The class is in the xUnit "site" collection,
 * so its tests never run in parallel with other tests in that collection.
 */
using Xunit;

namespace Gmis.Tests;

/// <summary>ScoreUploadPage (初试成绩上传), ScoreUploadBsPage (博士初试成绩上传), ScoreUploadXtPage (统考初试成绩上传);
/// Student/student_info1..9 (学生信息的九个页签, opened with ?studentid=); the score queries that read the uploaded score files;
/// fbzsjzInfoalist, fbzsksInfolist (招生简章, 教务公告) with their add and edit pages; the doctoral admission settings, subjects, directions and applications;
/// dcpg (调查: categories, surveys with their questions, answering, results; course evaluations).</summary>
[Collection("site")]
public class AdmissionsTests
{
	/// <summary>
	/// Each call creates a new Browser and logs it in as the admin account, so no two tests share
	/// one Browser object.
	/// </summary>
	static Browser Admin()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		return b;
	}

	[Fact]
	public void ScoreUploadsSaveTheFileUnderTheirFixedNames()
	{
		var b = Admin();
		var menu = b.Get("leftmenu.aspx?ma=10");
		// Each page writes to a fixed path. The first saves under Admissions/uploadfiles and the
		// other two under zs/uploadfiles, so the two cscj.dbf files are separate files.
		foreach (var (page, file) in new[] { ("ScoreUploadPage", "Admissions/uploadfiles/cscj.dbf"), ("ScoreUploadBsPage", "zs/uploadfiles/bscscj.dbf"), ("ScoreUploadXtPage", "zs/uploadfiles/cscj.dbf") })
		{
			Assert.Contains("Admissions/" + page + ".aspx", menu);
			b.Get("Admissions/" + page + ".aspx");
			// The content includes the page name, so each file's byte comparison proves which page
			// wrote it.
			var data = System.Text.Encoding.ASCII.GetBytes("data of " + page);
			Assert.Contains("上传成功", Grades1Tests.Upload(b, new(), "file1", "scores.xls", data, "UploadButton"));
			Assert.Equal(data, File.ReadAllBytes(Path.Combine(Repo(), "src", file)));
		}
		// Two rejections: an extension outside the accepted kinds, and a file with no bytes.
		b.Get("Admissions/ScoreUploadPage.aspx");
		Assert.Contains("请选择正确的ACCESS/EXCEL/DBF/XML文件", Grades1Tests.Upload(b, new(), "file1", "scores.txt", new byte[] { 1 }, "UploadButton"));
		Assert.Contains("请选择上传的数据文件", Grades1Tests.Upload(b, new(), "file1", "scores.xls", new byte[0], "UploadButton"));
	}

	[Fact]
	public void StudentInfoTabsShowAndSaveTheStudent()
	{
		// Seeds a college, a major, the college-to-major link, one student, a thesis title and a
		// scored course, so that tabs 1, 4, 6 and 8 all have something to show.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('ASY', N'招生测试院') insert into py_zy (zydm, mc) values ('ASZ1', N'招生测试专业') insert into py_xs_zy (xslb, xsbh, zydm) values ('0', 'ASY', 'ASZ1')
			insert into xj (xh, xm, xb, yxsh, zydm, nj, xsfl, status, csrq, sjhm) values ('AS001', N'孙一', N'男', 'ASY', 'ASZ1', '2024', '11', '1', '1999-01-01', '13800000001')
			insert into xj_dblwxxb (xh, lwtm) values ('AS001', N'招生测试论文')
			insert into py_kc (kcbh, kcmc, kcxf) values ('AS1', N'招生测试课', 2)
			insert into py_cj (xh, kcbh, cj, kcxf, xwk) values ('AS001', 'AS1', 90, 2, '1')");
		var b = Admin();
		Assert.Contains("孙一", b.Get("xjgl/student_info1.aspx?studentid=AS001&Action=view"));	// other lists link the page in its old folder
		// The old-folder address ends up at the Student folder, so the page is reached through a
		// redirect.
		Assert.EndsWith("/Student/student_info1.aspx?studentid=AS001&Action=view", b.Url.ToString());
		b.Get("Student/student_info1.aspx?studentid=AS001");
		// The ".x" name posts the image button's click coordinate, which is how the server sees
		// that image button clicked.
		b.Post(new() { ["txtxm"] = "孙改", ["txtsfzh"] = "110101199901010011" }, "Imagebutton1.x");
		// Status must still be '1' after the save, so saving tab 1 leaves the status as it was.
		Grades1Tests.Check("exists (select * from xj where xh='AS001' and xm=N'孙改' and sfzh='110101199901010011' and status='1')");
		// Posting the tab strip's cmdMr6 target moves to tab 6, where the seeded phone number
		// appears.
		Assert.Contains("13800000001", b.Post(new(), "$student_infotab1$cmdMr6"));
		Assert.EndsWith("Student/student_info6.aspx?studentid=AS001", b.Url.ToString());
		Assert.Contains("招生测试论文", b.Post(new(), "$student_infotab1$cmdMr4"));
		Assert.Contains("招生测试课", b.Post(new(), "$student_infotab1$cmdMr8"));
		b.Get("Student/student_info2.aspx?studentid=AS001");
		// A checked box posts "on", and the check expects qfbj stored as '1'. The name must still
		// be the one saved on tab 1, so tab 2's save does not overwrite it.
		b.Post(new() { ["txtzkzh"] = "ZK001", ["chkqf"] = "on" }, "Imagebutton1.x");
		Grades1Tests.Check("exists (select * from xj where xh='AS001' and zkzh='ZK001' and qfbj='1' and xm=N'孙改')");
	}

	[Fact]
	public void StudentLeavingDropsItsClasses()
	{
		// The student gets one class-selection row so that the check can see it removed.
		Site.Sql(@"insert into xj (xh, xm, nj, xsfl, status, csrq) values ('AS002', N'离校生', '2024', '11', '1', '1999-01-01')
			insert into py_kkbj_xkjg (xh, bjid, lb) values ('AS002', 1, '0')");
		var b = Admin();
		b.Get("Student/student_info1.aspx?studentid=AS002");
		// The Lbzcd button answers with a script that closes the window. After it the status is
		// '2' and no class rows remain for the student.
		Assert.Contains("window.close()", b.Post(new(), "Lbzcd.x"));
		Grades1Tests.Check("exists (select * from xj where xh='AS002' and status='2') and not exists (select * from py_kkbj_xkjg where xh='AS002')");
	}

	// a dBASE III file of character fields, as the score files are
	static byte[] Dbf(string[] cols, params string[][] rows)
	{
		// Code page 936 is available on .NET only after the code-pages provider is registered.
		System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
		var gbk = System.Text.Encoding.GetEncoding(936);
		// A column's width is the larger of its name length and the longest GBK byte count among
		// its values. For example, xm holding "考生甲" takes 6 bytes against a 2-letter name, giving
		// width 6. With no rows at all, rows.Max throws InvalidOperationException.
		var w = cols.Select((c, i) => Math.Max(c.Length, rows.Max(r => gbk.GetByteCount(r[i])))).ToArray();
		var m = new MemoryStream();
		var o = new BinaryWriter(m);
		// Header: version byte 3, three date bytes, the int32 record count, then the int16 header
		// length. The header length is 32 plus 32 per field plus a one-byte terminator, which is
		// 33 + 32n. Next comes the int16 record length, one deletion-flag byte plus all widths,
		// and 20 reserved bytes.
		o.Write(new byte[] { 3, 126, 1, 1 }); o.Write(rows.Length); o.Write((short)(33 + 32 * cols.Length)); o.Write((short)(1 + w.Sum())); o.Write(new byte[20]);
		// Each field descriptor is 32 bytes: an 11-byte zero-padded ASCII name, type 'C', 4 unused
		// bytes, the width as one byte and 15 zero bytes. A width above 255 would wrap in the byte
		// cast.
		for (int i = 0; i < cols.Length; i++) { var n = new byte[11]; System.Text.Encoding.ASCII.GetBytes(cols[i]).CopyTo(n, 0); o.Write(n); o.Write((byte)'C'); o.Write(new byte[4]); o.Write((byte)w[i]); o.Write(new byte[15]); }
		// The 0x0D byte ends the field descriptors, which is the extra 1 counted in the header
		// length.
		o.Write((byte)13);
		// A leading space marks each record as not deleted. PadRight counts characters, so the
		// target length is set to the width minus the value's byte count plus its character count.
		// For "考生甲" at width 8, that is 8 − 6 + 3 = 5 characters, giving 8 bytes.
		foreach (var r in rows) { o.Write((byte)' '); for (int i = 0; i < cols.Length; i++) o.Write(gbk.GetBytes(r[i].PadRight(w[i] - gbk.GetByteCount(r[i]) + r[i].Length))); }
		// 0x1A marks the end of the file after the last record.
		o.Write((byte)26);
		return m.ToArray();
	}

	/// <summary>
	/// Nineteen column names, in the same order as the nineteen values that each score row below
	/// supplies.
	/// </summary>
	static readonly string[] ScoreCols = "ksbh zjhm xm nd bkzy zzllm zzllmc zzll wgym wgymc wgy ywk1m ywk1mc ywk1 ywk2m ywk2mc ywk2 zf lqqk".Split(' ');

	/// <summary>
	/// Tags become spaces and whitespace runs collapse to one space. So
	/// "&lt;td&gt;姓名&lt;/td&gt;&lt;td&gt;考生甲&lt;/td&gt;" reads " 姓名 考生甲 ", and a label and its
	/// value can be matched with a single space between them.
	/// </summary>
	static string Text(string html) => System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(html, "<[^>]*>", " "), @"\s+", " ");

	[Fact]
	public void UploadedScoresAreFoundByTicketAndIdNumber()
	{
		var b = Admin();
		b.Get("Admissions/ScoreUploadPage.aspx");
		// Uploaded under the name cscj.dbf. The ywk1 value 120 and the zf value 385 are what the
		// queries below must show.
		Grades1Tests.Upload(b, new(), "file1", "cscj.dbf", Dbf(ScoreCols, new[] { "A10001", "110101199001010011", "考生甲", "2026", "计算机", "101", "政治", "70", "201", "英语", "65", "301", "数学", "120", "408", "专业课", "130", "385", "拟录取" }), "UploadButton");
		var menu = b.Get("leftmenu.aspx?ma=10");
		// The three query pages use different names for the ticket and id boxes, so each tuple
		// carries its own field names.
		foreach (var (page, ticket, id) in new[] { ("AdmissionExamScoreQuery", "txtzkzh", "txtsfzh"), ("ExamNoScoreQueryPage", "txtksbh", "txtzjhm"), ("ExamNoScoreQueryExtPage", "txtksbh", "txtzjhm") })
		{
			Assert.Contains("Admissions/" + page + ".aspx", menu);
			b.Get("Admissions/" + page + ".aspx");
			var html = Text(b.Post(new() { [ticket] = "A10001", [id] = "110101199001010011" }, "Image2.x"));
			Assert.Contains("姓名 考生甲", html);
			Assert.Contains("总分 385", html);
			// The same ticket with a wrong id number must find nothing, so the lookup needs both
			// fields to match.
			Assert.Contains("没有找到", Text(b.Post(new() { [ticket] = "A10001", [id] = "1" }, "Image2.x")));
		}
		b.Get("Admissions/AdmissionExamScoreQuery.aspx");
		// The nd value 2026 from the file is shown followed by 年.
		Assert.Contains("2026年", b.Post(new() { ["txtzkzh"] = "A10001", ["txtsfzh"] = "110101199001010011" }, "Image2.x"));
		b.Get("Admissions/ExamNoScoreQueryExtPage.aspx");
		Assert.Contains("业务课一成绩 120", Text(b.Post(new() { ["txtksbh"] = "A10001", ["txtzjhm"] = "110101199001010011" }, "Image2.x")));
	}

	[Fact]
	public void DoctoralScoresAreFoundInTheUploadedFile()
	{
		var b = Admin();
		b.Get("Admissions/ScoreUploadBsPage.aspx");
		// A doctoral row with an empty lqqk, uploaded through the doctoral page's own file name.
		Grades1Tests.Upload(b, new(), "file1", "bscscj.dbf", Dbf(ScoreCols, new[] { "B10001", "220101198001010022", "博士乙", "2026", "化学", "101", "政治", "75", "201", "英语", "60", "301", "化学一", "80", "408", "化学二", "85", "300", "" }), "UploadButton");
		b.Get("Admissions/TicketScoreQueryPage.aspx");
		Assert.Contains("姓名 博士乙", Text(b.Post(new() { ["txtksbh"] = "B10001", ["txtzjhm"] = "220101198001010022" }, "Image2.x")));
		b.Get("Admissions/TicketNameScoreQueryPage.aspx");
		// This page takes the id number in its txtzkzh box together with the name, not the ticket
		// number.
		Assert.Contains("总分 300", Text(b.Post(new() { ["txtzkzh"] = "220101198001010022", ["txtname"] = "博士乙" }, "Image2.x")));
	}

	[Fact]
	public void ScoresOfACategoryAreReadFromItsFile()
	{
		// These files are written straight into the upload folder under fixed names, without going
		// through an upload page. Each has its own column set.
		File.WriteAllBytes(Path.Combine(Repo(), "src/Admissions/uploadfiles/cj_rjgc31.dbf"), Dbf("zkzh xm wy sx zyk ms bz".Split(' '), new[] { "310001", "软件丙", "66", "77", "88", "90", "" }));
		File.WriteAllBytes(Path.Combine(Repo(), "src/Admissions/uploadfiles/cj_qts31.dbf"), Dbf("zkzh xm ssxwlbmc sflq kc1mc kc1zcj kc2mc kc2zcj kc3mc kc3zcj kc4mc kc4zcj kc7mc kc7zcj".Split(' '), new[] { "310002", "在职丁", "工程硕士", "", "英语", "61", "数学", "62", "专业", "63", "综合", "64", "面试", "65" }));
		var b = Admin();
		b.Get("Admissions/ScoreQueryPage.aspx");
		var html = Text(b.Post(new() { ["txtzkzh"] = "310001", ["txtname"] = "软件丙" }, "Image2.x"));
		Assert.Contains("数学 77", html);
		// The empty bz field is shown as this not-yet-started text.
		Assert.Contains("录取工作尚未开始", html);
		b.Get("Admissions/ExtraScoreQueryPage.aspx");
		html = Text(b.Post(new() { ["txtzkzh"] = "310002", ["txtname"] = "在职丁" }, "Image2.x"));
		Assert.Contains("课程五成绩 65", html);
		Assert.Contains("录取情况 录取工作尚未开始", html);
		// A ticket that no file holds gives the not-yet-published message instead.
		Assert.Contains("成绩尚未公布", Text(b.Post(new() { ["txtzkzh"] = "990002", ["txtname"] = "在职丁" }, "Image2.x")));
	}

	/// <summary>
	/// Both cases share one flow. They differ in the list and edit pages, the name of the deadline
	/// box, and the lxm type code that the saved row must carry.
	/// </summary>
	[Theory]
	[InlineData("fbzsjzInfoalist", "PublishAdmissionInfoEdit", "txtjzrq", "1")]
	[InlineData("fbzsksInfolist", "fbzsksInfoedit", "txtJZRQ", "2")]
	public void PublishedInfoIsAddedEditedAndDeleted(string list, string edit, string deadline, string lxm)
	{
		var b = Admin();
		Assert.Contains("Admissions/" + list + ".aspx", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions/" + list + ".aspx");
		b.Post(new(), "$cmdAdd");
		// A six-hex-digit random suffix keeps titles from different runs apart.
		var title = "招生信息" + lxm + Guid.NewGuid().ToString("N")[..6];
		var fj = "fj" + lxm + title[^6..] + ".txt";	// a name no earlier attachment has: a taken name is not overwritten
		var html = Grades1Tests.Upload(b, new() { ["__EVENTTARGET"] = "cmdAdd", ["txtbt"] = title, ["txtfbdw"] = "研究生院", ["txtfbrq"] = "2026-12-01", [deadline] = "2026-12-31", ["message"] = "<p>内容</p>" }, "filefj", fj, System.Text.Encoding.ASCII.GetBytes("attachment"), "x");
		Assert.Contains(title, html);
		Grades1Tests.Check($"exists (select * from fbxx where bt=N'{title}' and lxm='{lxm}' and fj='{fj}' and fbdw=N'研究生院' and jzrq='2026-12-31')");
		// The new row's id is taken from the edit link whose text is the title.
		var id = System.Text.RegularExpressions.Regex.Match(html, edit + @"\.aspx\?id=(\d+)"">" + title).Groups[1].Value;
		Assert.Contains("href=\"uploadfiles/" + fj + "\"", b.Get("Admissions/" + edit + ".aspx?id=" + id));
		// The attachment is fetched by a Browser that never logged in.
		Assert.Equal("attachment", new Browser().Get("Admissions/uploadfiles/" + fj));
		// This post is made on the edit page with an empty file. The check then expects the title
		// changed but fj unchanged, so an empty upload keeps the old attachment.
		Grades1Tests.Upload(b, new() { ["__EVENTTARGET"] = "cmdAdd", ["txtbt"] = title + "改", ["txtfbdw"] = "研究生院", ["txtfbrq"] = "2026-12-01", ["txtJZRQ"] = "2026-12-31", ["message"] = "<p>内容</p>" }, "filefj", "empty.txt", new byte[0], "x");
		Grades1Tests.Check($"exists (select * from fbxx where id={id} and bt=N'{title}改' and fj='{fj}')");
		b.Get("Admissions/" + list + ".aspx");
		// Deletes through the LinkButton1 that follows the edited title in the list.
		b.Post(new(), Cmd(b, title + "改", "LinkButton1"));
		Grades1Tests.Check($"not exists (select * from fbxx where id={id})");
	}

	/// <summary>
	/// Finds the text `after` in the last HTML, then the first following __doPostBack call whose
	/// HTML-encoded quoted target ends in "$" + id. It captures that full unique name and prefixes
	/// it with "$". With `after` empty, the first such link on the page is used. If nothing
	/// matches, the group is empty and the result is just "$".
	/// </summary>
	static string Cmd(Browser b, string after, string id) => "$" + System.Text.RegularExpressions.Regex.Match(b.Html, System.Text.RegularExpressions.Regex.Escape(after) + ".*?__doPostBack\\(&#39;([^&]*\\$" + id + ")&#39;", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;

	[Fact]
	public void EnrollmentSettingsAreSavedAsOneRow()
	{
		var b = Admin();
		Assert.Contains("Admissions/EnrollmentSettingsPage.aspx", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions/EnrollmentSettingsPage.aspx");
		// The first save fills every field.
		Assert.Contains("设置成功", b.Post(new() { ["YearText"] = "2027", ["EntryTypeList"] = "2", ["StartDateEdit"] = "2026-11-01", ["EndDateEdit"] = "2026-11-30", ["message"] = "简章内容" }, "$btnSave"));
		b.Get("Admissions/EnrollmentSettingsPage.aspx");
		// The second save names only the year. The check needs exactly one row, holding the new
		// year and the first save's other values, so saving updates the one row instead of adding
		// another.
		b.Post(new() { ["YearText"] = "2028" }, "$btnSave");
		// The like pattern allows text after the entered content.
		Grades1Tests.Check("(select count(*) from zs_bszsbmsz1)=1 and exists (select * from zs_bszsbmsz1 where zsnd='2028' and rxjj='2' and wbksrq='2026-11-01' and zsjz like N'简章内容%')");
	}

	[Fact]
	public void ExamSubjectsAreAddedEditedAndDeleted()
	{
		var b = Admin();
		Assert.Contains("Admissions/bsbmkskmwh.aspx", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions/bsbmkskmwh.aspx");
		// An empty `after` picks the first cmdAdd link on the page.
		b.Post(new() { ["txtkmdm"] = "AK1", ["txtkm"] = "招生数学" }, Cmd(b, "", "cmdAdd"));
		// A second subject with the same code is refused with a message.
		Assert.Contains("代码不可重复", b.Post(new() { ["txtkmdm"] = "AK1", ["txtkm"] = "又一科" }, Cmd(b, "", "cmdAdd")));
		// The text ">AK1<" matches the code as a whole cell's text, so the edit link of that row
		// is chosen.
		b.Post(new(), Cmd(b, ">AK1<", "cmdEdit"));
		b.Post(new() { ["txtkm1"] = "招生高数" }, Cmd(b, "", "cmdUpdate"));
		Grades1Tests.Check("exists (select * from zs_kskm where kmdm='AK1' and kmmc=N'招生高数')");
		b.Post(new(), Cmd(b, ">AK1<", "LinkButton1"));
		Grades1Tests.Check("not exists (select * from zs_kskm where kmdm='AK1')");
	}

	[Fact]
	public void ResearchDirectionsOfADoctoralMajorAreMaintained()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('AR1', N'方向学院')
			insert into py_zy (zydm, mc) values ('AR101', N'方向专业')
			insert into py_xs_zy (xslb, xsbh, zydm, sfbszy) values ('1', 'AR1', 'AR101', '1')
			insert into xk_dsxx (dsbh, dsxm, yxsh, dslbm) values ('ARD1', N'方向博导', 'AR1', '1')");
		var b = Admin();
		Assert.Contains("Admissions/ResearchDirectionPage.aspx", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions/ResearchDirectionPage.aspx");
		// The college and then the major are chosen by dropdown postbacks, in that order, before
		// anything is added.
		b.Post(new() { ["DepartmentList"] = "AR1" }, "$DepartmentList");
		b.Post(new() { ["MajorList"] = "AR101" }, "$MajorList");
		// The chosen supervisor's name must then appear in the grid.
		b.Post(new() { ["txtdm"] = "01", ["txtmc"] = "方向一", ["drpds"] = "ARD1" }, Cmd(b, "", "cmdAdd"));
		Assert.Contains("方向博导", b.Html);
		Assert.Contains("此研究方向码已存在", b.Post(new() { ["txtdm"] = "01", ["txtmc"] = "方向二" }, Cmd(b, "", "cmdAdd")));
		b.Post(new(), Cmd(b, "方向一", "cmdEdit"));
		b.Post(new() { ["txtmc1"] = "方向一改" }, Cmd(b, "", "cmdUpdate"));
		Grades1Tests.Check("exists (select * from py_yjfx where yjfxm='01' and yjfx=N'方向一改' and zydm='AR101' and xsbh='AR1' and dsbh='ARD1')");
		b.Post(new(), Cmd(b, "方向一改", "LinkButton1"));
		// Checks by college, so no direction of the seeded college may remain after the delete.
		Grades1Tests.Check("not exists (select * from py_yjfx where xsbh='AR1')");
	}

	[Fact]
	public void ExamSubjectsAreSetForEachResearchDirection()
	{
		// Three subjects are seeded so that each dropdown below can take a different code.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('AM1', N'科目学院')
			insert into py_zy (zydm, mc) values ('AM101', N'科目专业')
			insert into py_xs_zy (xslb, xsbh, zydm, sfbszy) values ('1', 'AM1', 'AM101', '1')
			insert into py_yjfx (yjfxm, yjfx, zydm, xsbh) values ('01', N'科目方向', 'AM101', 'AM1')
			insert into zs_kskm (kmdm, kmmc) values ('1M1', N'科目英语'), ('2M1', N'科目高数'), ('3M1', N'科目有机')");
		var b = Admin();
		Assert.Contains("Admissions/ExamSubjectMappingPage.aspx", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions/ExamSubjectMappingPage.aspx");
		b.Post(new() { ["DepartmentDropDown"] = "AM1" }, "$DepartmentDropDown");
		Assert.Contains("科目方向", b.Post(new() { ["MajorDropDown"] = "AM101" }, "$MajorDropDown"));
		Assert.Contains("保存成功", b.Post(new() { ["drpwgy"] = "1M1", ["drpywk1"] = "2M1", ["drpywk2"] = "3M1" }, "$cmdSave"));
		// The second save adds only km4. The check needs one row for the college with all four
		// subjects, so the second save updates that row.
		b.Post(new() { ["drpywk3"] = "3M1" }, "$cmdSave");
		Grades1Tests.Check("(select count(*) from zs_yjfx_kskm where xsbh='AM1')=1 and exists (select * from zs_yjfx_kskm where xsbh='AM1' and zydm='AM101' and yjfxm='01' and km1='1M1' and km2='2M1' and km3='3M1' and km4='3M1')");
	}

	[Fact]
	public void DoctoralApplicationsAreListedShownExportedAndDeleted()
	{
		// The settings table is emptied and given one row, so the year and school name on the form
		// and in the export come from it. The two applications belong to two colleges, so
		// filtering can be told apart.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('AB1', N'报名学院'), ('AB2', N'别的学院')
			delete from zs_bszsbmsz1 insert into zs_bszsbmsz1 (zsnd, dwmc) values ('2027', N'示范大学')
			insert into zs_bswbxxb (userid, sqrq, xm, xbm, zjhm, csrq, bkyxsm, bkbdxm, xxgzjl, xsxwny) values
			(9001, '2026-11-05', N'报名甲', '1', '110101199002030011', '1990-02-03', 'AB1', N'王博导', N'2010.09-2014.07#示范大学#学生#2014.09-2017.07#示范大学#硕士生', '201407'),
			(9002, '2026-11-06', N'报名乙', '2', '110101199102030022', '1991-02-03', 'AB2', N'李博导', null, null)");
		var b = Admin();
		Assert.Contains("Admissions/DoctoralApplicationList.aspx", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions/DoctoralApplicationList.aspx");
		// Choosing the college posts back first, and the query button then lists only that
		// college's applications.
		b.Post(new() { ["drpCollege"] = "AB1" }, "$drpCollege");
		var html = b.Post(new(), "cmdQuery.x");
		Assert.Contains("bsbmxxview.aspx?id=9001", html);
		Assert.DoesNotContain("报名乙", html);
		// The view page is opened by a Browser that never logged in.
		var form = Text(new Browser().Get("Admissions/bsbmxxview.aspx?id=9001"));
		Assert.Contains("2027年报考示范大学博士学位研究生登记表", form);
		// The stored 201407 is shown as a year and month.
		Assert.Contains("获学士学位年月 2014年07月", form);
		// xxgzjl holds '#'-separated fields. After Text, a period, school and role are seen
		// space-separated, as one row of the history.
		Assert.Contains("2014.09-2017.07 示范大学 硕士生", form);
		// The export answers with a window.open of /out/<folder>/2027博士报名.DBF. The year comes from
		// the settings row, and the folder is captured here.
		var dir = System.Text.RegularExpressions.Regex.Match(b.Post(new(), "$lnkToExcel"), @"window.open\('/out/(\w+)/2027博士报名.DBF'\)").Groups[1].Value;
		Assert.NotEmpty(dir);
		// On disk the file's extension is lower case, while the link shows it in upper case.
		Assert.True(File.Exists(Path.Combine(Repo(), "src/out/" + dir + "/2027博士报名.dbf")));
		b.Get("Admissions/DoctoralApplicationList.aspx");
		b.Post(new(), Cmd(b, "报名乙", "LinkButton1"));
		// Only the deleted application goes, and the other stays.
		Grades1Tests.Check("not exists (select * from zs_bswbxxb where userid=9002) and exists (select * from zs_bswbxxb where userid=9001)");
	}

	[Fact]
	public void QualificationFormsAreUploadedListedAndDeleted()
	{
		var b = Admin();
		Assert.Contains("Admissions/sczgscbInfo.aspx", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions/sczgscbInfo.aspx");
		b.Post(new(), "$btnAdd");
		Assert.EndsWith("/Admissions/sczgscbinfoadd.aspx", b.Url.AbsolutePath);	// the file's name, as Mono finds it
		var name = "审查表" + Guid.NewGuid().ToString("N")[..6];
		var file = "form" + name[3..] + ".doc";
		// The upload goes with cmdAdd as the event target. The saved row must have LX '2' and the
		// file name as LJ.
		var html = Grades1Tests.Upload(b, new() { ["__EVENTTARGET"] = "cmdAdd", ["txtMC"] = name, ["txtBZ"] = "备注" }, "myFile", file, System.Text.Encoding.ASCII.GetBytes("form"), "x");
		Assert.Contains("href=\"uploadfiles/" + file + "\"", html);
		Assert.Equal("form", new Browser().Get("Admissions/uploadfiles/" + file));
		Grades1Tests.Check($"exists (select * from ZS_SCBG where MC=N'{name}' and LX='2' and LJ='{file}' and BZ=N'备注')");
		// a second form with a file of the same name keeps the first form's file
		b.Post(new(), "$btnAdd");
		Grades1Tests.Upload(b, new() { ["__EVENTTARGET"] = "cmdAdd", ["txtMC"] = name + "二", ["txtBZ"] = "" }, "myFile", file, System.Text.Encoding.ASCII.GetBytes("form2"), "x");
		// The first form's file still holds its own content after the second upload of the same
		// name.
		Assert.Equal("form", new Browser().Get("Admissions/uploadfiles/" + file));
		var second = System.Text.RegularExpressions.Regex.Match(b.Html, "href=\"uploadfiles/([^\"]*)\"[^>]*>" + name + "二<").Groups[1].Value;
		// The second form links a different name that ends with the original name and serves the
		// second content.
		Assert.NotEqual(file, second);
		Assert.EndsWith(file, second);
		Assert.Equal("form2", new Browser().Get("Admissions/uploadfiles/" + second));
		b.Post(new(), Cmd(b, name + "二", "LinkButton1"));
		b.Post(new(), Cmd(b, name, "LinkButton1"));
		Grades1Tests.Check($"not exists (select * from ZS_SCBG where MC=N'{name}')");
	}

	[Fact]
	public void SurveyCategoriesAreAddedEditedAndDeleted()
	{
		var b = Admin();
		Assert.Contains("dcpg/dclblist.aspx", b.Get("leftmenu.aspx?ma=19"));
		b.Get("dcpg/dclblist.aspx");
		// A category with no name is refused with a message.
		Assert.Contains("类别名称不可为空", b.Post(new(), Cmd(b, "", "cmdNew")));
		b.Post(new() { ["txtlbmc"] = "类别甲" }, Cmd(b, "", "cmdNew"));
		b.Post(new(), Cmd(b, "类别甲", "cmdEdit"));
		// The edit row's box is txtlbmc1, distinct from the add box txtlbmc.
		b.Post(new() { ["txtlbmc1"] = "类别乙" }, Cmd(b, "", "cmdUpdate"));
		Grades1Tests.Check("exists (select * from dclb where dclbmc=N'类别乙') and not exists (select * from dclb where dclbmc=N'类别甲')");
		b.Post(new(), Cmd(b, "类别乙", "LinkButton1"));
		Grades1Tests.Check("not exists (select * from dclb where dclbmc=N'类别乙')");
	}

	[Fact]
	public void ASurveyIsBuiltAnsweredAndCounted()
	{
		// Seeds a category and a user with status '0'. That user answers the survey below.
		Site.Sql("insert into dclb (dclbmc) values (N'满意度') insert into sys_user (userid, username, passwd, ssyx, role, status) values ('880001', N'调查人', 'pw1', '', '', '0')");
		var b = Admin();
		Assert.Contains("dcpg/dcpglist.aspx", b.Get("leftmenu.aspx?ma=19"));
		b.Get("dcpg/dcpglist.aspx");
		b.Post(new(), "$cmdAdd");
		// The category's id is read from its option in the add form.
		var lb = System.Text.RegularExpressions.Regex.Match(b.Html, @"<option value=""(\d+)"">满意度</option>").Groups[1].Value;
		var title = "调查" + Guid.NewGuid().ToString("N")[..6];
		var today = DateTime.Today.ToString("yyyy-MM-dd");
		// The first question has four options and txtdczdy set. The page returned after saving
		// must list the question.
		Assert.Contains("课程满意吗", b.Post(new() { ["txtdcmc"] = title, ["txtdclbid"] = lb, ["txtdckssj"] = today, ["txtdctmnr"] = "课程满意吗", ["txtdctmda1"] = "满意", ["txtdctmda2"] = "一般", ["txtdctmda3"] = "不满意", ["txtdctmda4"] = "不了解", ["txtdczdy"] = "on" }, "btnSaveTm"));
		// Setting the option count to 2 posts back and drops the third option box from the form.
		b.Post(new() { ["txtdcdasm"] = "2" }, "$txtdcdasm");
		Assert.DoesNotContain("txtdctmda3", b.Html);
		b.Post(new() { ["txtdctmnr"] = "还会再选吗", ["txttmlx"] = "2", ["txtdctmda1"] = "会", ["txtdctmda2"] = "不会" }, "btnSaveTm");
		b.Post(new(), "$cmdAdd");
		// The survey must be stored with dcfs '2', admin as creator and dcfw 1, and with exactly
		// two questions.
		Grades1Tests.Check($"exists (select * from dcmain where dcmc=N'{title}' and dcfs='2' and dcjlrenid='admin' and dcfw=1) and (select count(*) from dcdetail a join dcmain b on a.dcid=b.dcid where b.dcmc=N'{title}')=2");
		var id = System.Text.RegularExpressions.Regex.Match(b.Html, @"dcpgedit\.aspx\?id=(\d+)"">" + title).Groups[1].Value;


		var u = new Browser();
		u.Login("880001", "pw1");
		// The survey is offered to the seeded user through a joindcpg call with its id.
		Assert.Contains($"joindcpg(&#39;{id}&#39;)", u.Get("dcpg/joindcpg.aspx"));
		u.Get("dcpg/dcindex.aspx?dcid=" + id);
		// Answering only the first question is refused, with a message naming question 2.
		Assert.Contains("第2题还没有答", u.Post(new() { ["dltm$ctl00$radlda"] = "b" }, "btnSumbit"));
		// Option "b" with the text "还行", and both boxes of question 2.
		var html = Text(u.Post(new() { ["dltm$ctl00$radlda"] = "b", ["dltm$ctl00$txtda1"] = "还行", ["dltm$ctl01$chklda$0"] = "on", ["dltm$ctl01$chklda$1"] = "on" }, "btnSumbit"));
		Assert.EndsWith("SurveyDetail.aspx?dcid=" + id, u.Url.ToString());
		// Option b is the second option, so one vote for it gives 100%, and the first option shows
		// 0 votes.
		Assert.Contains("一般: 1 票 100%", html);
		Assert.Contains("满意: 0 票 0%", html);
		Assert.Contains("还行", html);
		// Once answered, the survey is no longer offered to that user.
		Assert.DoesNotContain($"joindcpg(&#39;{id}&#39;)", u.Get("dcpg/joindcpg.aspx"));

		b.Get("dcpg/SurveyAnalysis.aspx");
		Assert.Contains("SurveyDetail.aspx?dcid=" + id, b.Post(new() { ["ddlSurveyCategory"] = lb }, "$ddlSurveyCategory"));
		b.Get("dcpg/dcpgedit.aspx?id=" + id);
		// The range is set first to two people.
		b.Post(new() { ["tdyhfw"] = "2", ["txtempid1"] = "880001,admin", ["txtname1"] = "调查人,管理员" }, "selemp");
		b.Post(new(), "$cmdAdd");
		b.Get("dcpg/dcpgedit.aspx?id=" + id);
		// The range is then set to one person. The check needs a single dcren row, so a later save
		// replaces the earlier list.
		b.Post(new() { ["txtempid1"] = "880001", ["txtname1"] = "调查人" }, "selemp");
		b.Post(new(), "$cmdAdd");
		Grades1Tests.Check($"(select count(*) from dcren where dcid={id})=1 and exists (select * from dcren where dcid={id} and dcrenid='880001')");
		b.Get("dcpg/dcpgedit.aspx?id=" + id);
		b.Post(new() { ["txtdctmnr"] = "哪门课好", ["txtdctmda1"] = "数学,物理", ["txtdctmda2"] = "语文", ["txtdctmda3"] = "外语", ["txtdctmda4"] = "都好" }, "btnSaveTm");
		// Opens the new question through its cmdTm link. Option 4 must be loaded back into its
		// box, even though option 1 holds a comma.
		b.Post(new(), Cmd(b, "哪门课好", "cmdTm"));
		Assert.Contains("value=\"都好\"", System.Text.RegularExpressions.Regex.Match(b.Html, "<input[^>]*name=\"txtdctmda4\"[^>]*>").Value);
		b.Get("dcpg/dcpglist.aspx");
		b.Post(new(), Cmd(b, title, "linkDel"));
		// Deleting the survey removes its rows from dcmain, dcdetail and dcmaster.
		Grades1Tests.Check($"not exists (select * from dcmain where dcid={id}) and not exists (select * from dcdetail where dcid={id}) and not exists (select * from dcmaster where dcid={id})");
	}

	[Fact]
	public void CourseEvaluationsAreMadeForEachChosenCourse()
	{
		Site.Sql("insert into dclb (dclbmc) values (N'评教类') insert into dm_dclx (dclxm, dclx) values ('P', N'理论课') insert into py_kc (kcbh, kcmc, kcxf) values ('PJ1', N'评教课一', 2), ('PJ2', N'评教课二', 2)");
		var b = Admin();
		Assert.Contains("dcpg/dcpglist1.aspx", b.Get("leftmenu.aspx?ma=12"));
		b.Get("dcpg/dcpglist1.aspx");
		b.Post(new(), "$cmdAdd");
		var lb = System.Text.RegularExpressions.Regex.Match(b.Html, @"<option value=""(\d+)"">评教类</option>").Groups[1].Value;
		// Two course codes in txtempid1 make one evaluation per course.
		Assert.Contains("讲得好吗", b.Post(new() { ["SurveyTitleBox"] = "期末评教", ["SurveyKindList"] = "P", ["CategoryList"] = lb, ["txtempid1"] = "PJ1,PJ2", ["StartTimeBox"] = "2026-12-01", ["QuestionContentBox"] = "讲得好吗", ["OptionBox1"] = "好", ["OptionBox2"] = "中", ["OptionBox3"] = "差", ["OptionBox4"] = "未听" }, "btnSaveTm"));
		b.Post(new() { ["QuestionContentBox"] = "哪里好", ["OptionBox1"] = "板书,讲解", ["OptionBox2"] = "作业", ["OptionBox3"] = "答疑", ["OptionBox4"] = "都好" }, "btnSaveTm");
		b.Post(new(), Cmd(b, "哪里好", "cmdTm"));
		Assert.Contains("value=\"都好\"", System.Text.RegularExpressions.Regex.Match(b.Html, "<input[^>]*name=\"OptionBox4\"[^>]*>").Value);
		b.Post(new(), "$cmdAdd");
		// Each of the two course surveys is stored with dcfs '3' and carries the first question,
		// so the join counts 2.
		Grades1Tests.Check("(select count(*) from dcmain a join dcdetail b on a.dcid=b.dcid where a.dcfs='3' and a.dcmc1=N'期末评教' and a.dclx='P' and a.dcmc in ('PJ1','PJ2') and b.dctmnr=N'讲得好吗')=2");
		Assert.Contains("评教课二", b.Html);
		// Takes the first row's selection box. The check then needs exactly one survey with the
		// new dates, so only ticked rows get them.
		var sel = System.Text.RegularExpressions.Regex.Match(b.Html, @"name=""([^""]*chkSel)""").Groups[1].Value;
		b.Post(new() { [sel] = "on", ["kssj1"] = "2026-12-10", ["jssj1"] = "2027-01-10" }, "Button1");
		Grades1Tests.Check("(select count(*) from dcmain where dcfs='3' and dckssj='2026-12-10' and dcjssj='2027-01-10')=1");
		b.Get("dcpg/SurveyAnalysis.aspx");
		Assert.Contains("评教课一", b.Post(new() { ["ddlSurveyCategory"] = lb, ["ddlSurveyType"] = "P" }, "$ddlSurveyType"));
		b.Get("dcpg/dcpglist1.aspx");
		// Refreshing deletes every dcfs '3' survey and leaves no question rows without their
		// survey.
		b.Post(new(), "$cmdRefresh");
		Grades1Tests.Check("not exists (select * from dcmain where dcfs='3') and not exists (select * from dcdetail a where not exists (select * from dcmain b where b.dcid=a.dcid))");
	}

	[Fact]
	public void SurveyAnalysisExportsTheAnswersOfTheChosenEvaluation()
	{
		Site.Sql("insert into dclb (dclbmc) values (N'导出类') insert into dm_dclx (dclxm, dclx) values ('AX', N'导出课') insert into py_kc (kcbh, kcmc, kcxf) values ('AXK1', N'导出课一', 2), ('AXK2', N'导出课二', 2) insert into sys_user (userid, username, passwd, ssyx, role, status) values ('880002', N'评教人', 'pw2', '', '', '0')");
		var b = Admin();
		b.Get("dcpg/dcpglist1.aspx");
		b.Post(new(), "$cmdAdd");
		var lb = System.Text.RegularExpressions.Regex.Match(b.Html, @"<option value=""(\d+)"">导出类</option>").Groups[1].Value;
		b.Post(new() { ["SurveyTitleBox"] = "导出评教", ["SurveyKindList"] = "AX", ["CategoryList"] = lb, ["txtempid1"] = "AXK1,AXK2", ["StartTimeBox"] = "2026-12-01", ["QuestionContentBox"] = "讲得清楚吗", ["OptionBox1"] = "清楚", ["OptionBox2"] = "一般", ["OptionBox3"] = "不清楚", ["OptionBox4"] = "未听" }, "btnSaveTm");
		b.Post(new(), "$cmdAdd");
		Assert.Contains("dcpg/SurveyAnalysis.aspx", b.Get("leftmenu.aspx?ma=19"));
		b.Get("dcpg/SurveyAnalysis.aspx");
		// Exporting before a survey type is chosen only returns an alert.
		Assert.Contains("alert('请选择调查类型！')", b.Post(new() { ["ddlSurveyCategory"] = lb }, "$lnkToExcel"));
		var grid = b.Post(new() { ["ddlSurveyCategory"] = lb, ["ddlSurveyType"] = "AX" }, "$ddlSurveyType");
		var u = new Browser();
		u.Login("880002", "pw2");
		foreach (var (kc, da, yj) in new[] { ("导出课一", "b", "板书小"), ("导出课二", "a", "") })
		{
			// Each course's survey id is read from its grid row, whose id cell is followed by the
			// type name and then the course name.
			u.Get("dcpg/dcindex.aspx?dcid=" + System.Text.RegularExpressions.Regex.Match(grid, @"<td>(\d+)</td><td>导出课</td><td>" + kc + "</td>").Groups[1].Value);
			u.Post(new() { ["dltm$ctl00$radlda"] = da, ["dltm$ctl00$txtda1"] = yj }, "btnSumbit");
		}
		Assert.Matches("window.open\\('/out/\\w+/kcpj.dbf'\\)", b.Post(new() { ["ddlSurveyName"] = "导出评教" }, "$lnkToExcel"));
		System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
		// Read as GBK with all space runs removed, so the padded fields run together as one
		// string.
		var dbf = System.Text.RegularExpressions.Regex.Replace(System.Text.Encoding.GetEncoding(936).GetString(b.Http.GetByteArrayAsync(Site.Root + System.Text.RegularExpressions.Regex.Match(b.Html, @"/(out/\w+/kcpj.dbf)").Groups[1].Value).Result), " +", "");	// fields are padded to their width
		// Bytes 4–7 of a dBASE file hold the int32 record count, as Dbf writes it above. Two
		// answers give 2 records.
		Assert.Equal(2, BitConverter.ToInt32(b.Http.GetByteArrayAsync(Site.Root + System.Text.RegularExpressions.Regex.Match(b.Html, @"/(out/\w+/kcpj.dbf)").Groups[1].Value).Result, 4));
		// The fields of one record in order: course code and name, then digits, user id and name,
		// a date, more digits, the question, the options joined by commas, the chosen letter and
		// the comment.
		Assert.Matches("AXK1导出课一\\d+880002评教人\\d{4}-\\d\\d-\\d\\d\\d+讲得清楚吗清楚,一般,不清楚,未听b板书小", dbf);
		Assert.Matches("AXK2导出课二\\d+880002评教人\\d{4}-\\d\\d-\\d\\d\\d+讲得清楚吗清楚,一般,不清楚,未听a", dbf);
	}

	[Fact]
	public void ADoctoralApplicationIsEditedFromTheList()
	{
		// Seeds codes for the college, major, supervisor and direction. The edited application can
		// then show their names and store them.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('AE1', N'编辑学院')
			insert into xk_xwzydm (jwzydm, jwzymc) values ('AE0101', N'编辑数学')
			insert into py_zy (zydm, mc, jwzydm, sfbszy) values ('AE0101', N'编辑数学', 'AE0101', '1')
			insert into py_xs_zy (xslb, xsbh, zydm, sfbszy) values ('1', 'AE1', 'AE0101', '1')
			insert into xk_dsxx (dsbh, dsxm, yxsh, dslbm) values ('AED1', N'编辑博导', 'AE1', '1')
			insert into py_yjfx (yjfxm, yjfx, zydm, dsbh, xsbh) values ('01', N'编辑方向', 'AE0101', 'AED1', 'AE1')
			insert into zs_bswbxxb (userid, xm, xbm, zjhm, csrq, bkyxsm, bkzydm, bkbdbh, bkyjfxm, ssxwny, ksfsm, bklbm) values (9101, N'编辑甲', '1', '110101199002030033', '1990-02-03', 'AE1', 'AE0101', 'AED1', '01', '201407', '21', '12')");
		var b = Admin();
		b.Get("Admissions/DoctoralApplicationList.aspx");
		Assert.Contains("bsbmxxedit.aspx?id=9101", b.Html);
		var html = b.Get("Admissions/bsbmxxedit.aspx?id=9101");
		Assert.Contains("value=\"编辑甲\"", html);
		// The stored supervisor code is preselected in the supervisor list.
		Assert.Contains("<option selected=\"selected\" value=\"AED1\">编辑博导</option>", html);
		b.Post(new() { ["txtxm"] = "编辑乙", ["txtlxsj"] = "13900000000", ["txtbklbm"] = "11" }, "Button1");
		Assert.EndsWith("Admissions/DoctoralApplicationList.aspx", b.Url.ToString());
		// After the save, the major and supervisor names are filled in from their codes. Birth
		// date and degree month, which were not posted, keep their values.
		Grades1Tests.Check("exists (select * from zs_bswbxxb where userid=9101 and xm=N'编辑乙' and yddh='13900000000' and bklbm='11' and bkzymc=N'编辑数学' and bkbdxm=N'编辑博导' and csrq='1990-02-03' and ssxwny='201407')");
	}

	static string Repo()
	{
		// Walks up from the test binaries to the first folder holding start.sh. If none has it,
		// GetDirectoryName ends at null and Path.Combine throws ArgumentNullException.
		var d = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(d, "start.sh"))) d = Path.GetDirectoryName(d);
		return d;
	}

	[Fact]
	public void StudentPhotoIsShownAgainAfterItsUpload()
	{
		Site.Sql("insert into xj (xh, xm, nj, xsfl, status, csrq) values ('AS009', N'照片生', '2024', '11', '1', '1999-01-01')");
		var b = Admin();
		b.Get("Student/student_info1.aspx?studentid=AS009");
		// The upload is posted with LinkButton1 as the event target and the student number in
		// txtxh.
		Assert.DoesNotContain("上传失败", Grades1Tests.Upload(b, new() { ["__EVENTTARGET"] = "LinkButton1", ["txtxh"] = "AS009" }, "file1", "AS009.jpg", "photo"u8.ToArray(), "LinkButton1"));
		Assert.Contains("src=\"../studentphoto/AS009.jpg\"", b.Get("Student/student_info1.aspx?studentid=AS009"));
		// The photo is deleted so that a later run starts without it.
		File.Delete(Path.Combine(Repo(), "src/studentphoto/AS009.jpg"));
	}

	[Fact]
	public void ASurveyEndingBeforeItStartsStaysOnTheEditPage()
	{
		var b = Admin();
		b.Get("dcpg/dcpglist.aspx");
		b.Post(new(), "$cmdAdd");
		var title = "倒序" + Guid.NewGuid().ToString("N")[..6];
		// The end date is before the start date, so the add is refused with this message. The
		// browser stays on the edit page and no survey row is written.
		Assert.Contains("调查结束时间不能早于开始时间!", b.Post(new() { ["txtdcmc"] = title, ["txtdckssj"] = "2026-12-20", ["txtdcjssj"] = "2026-12-10" }, "$cmdAdd"));
		Assert.Contains("dcpg/dcpgedit.aspx", b.Url.ToString());
		Grades1Tests.Check($"not exists (select * from dcmain where dcmc=N'{title}')");
	}
}
