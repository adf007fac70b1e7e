using Xunit;

namespace Gmis.Tests;

/// <summary>admissions: ScoreUploadPage (初试成绩上传), ScoreUploadBsPage (博士初试成绩上传), ScoreUploadXtPage (统考初试成绩上传);
/// Student/student_info1..9 (学生信息的九个页签, opened with ?studentid=); the score queries that read the uploaded score files;
/// fbzsjzInfoalist, fbzsksInfolist (招生简章, 教务公告) with their add and edit pages.</summary>
[Collection("site")]
public class AdmissionsTests
{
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
		foreach (var (page, file) in new[] { ("ScoreUploadPage", "Admissions/uploadfiles/cscj.dbf"), ("ScoreUploadBsPage", "zs/uploadfiles/bscscj.dbf"), ("ScoreUploadXtPage", "zs/uploadfiles/cscj.dbf") })
		{
			Assert.Contains("Admissions/" + page + ".aspx", menu);
			b.Get("Admissions/" + page + ".aspx");
			var data = System.Text.Encoding.ASCII.GetBytes("data of " + page);
			Assert.Contains("上传成功", Grades1Tests.Upload(b, new(), "file1", "scores.xls", data, "UploadButton"));
			Assert.Equal(data, File.ReadAllBytes(Path.Combine(Repo(), "src", file)));
		}
		b.Get("Admissions/ScoreUploadPage.aspx");
		Assert.Contains("请选择正确的ACCESS/EXCEL/DBF/XML文件", Grades1Tests.Upload(b, new(), "file1", "scores.txt", new byte[] { 1 }, "UploadButton"));
		Assert.Contains("请选择上传的数据文件", Grades1Tests.Upload(b, new(), "file1", "scores.xls", new byte[0], "UploadButton"));
	}

	[Fact]
	public void StudentInfoTabsShowAndSaveTheStudent()
	{
		Site.Sql(@"insert into xj (xh, xm, xb, nj, xsfl, status, csrq, sjhm) values ('AS001', N'孙一', N'男', '2024', '11', '1', '1999-01-01', '13800000001')
			insert into xj_dblwxxb (xh, lwtm) values ('AS001', N'招生测试论文')
			insert into py_kc (kcbh, kcmc, kcxf) values ('AS1', N'招生测试课', 2)
			insert into py_cj (xh, kcbh, cj, kcxf, xwk) values ('AS001', 'AS1', 90, 2, '1')");
		var b = Admin();
		b.Get("Student/student_info1.aspx?studentid=AS001");
		b.Post(new() { ["txtxm"] = "孙改", ["txtsfzh"] = "110101199901010011" }, "Imagebutton1.x");
		Grades1Tests.Check("exists (select * from xj where xh='AS001' and xm=N'孙改' and sfzh='110101199901010011' and status='1')");
		Assert.Contains("13800000001", b.Post(new(), "$student_infotab1$cmdMr6"));
		Assert.EndsWith("Student/student_info6.aspx?studentid=AS001", b.Url.ToString());
		Assert.Contains("招生测试论文", b.Post(new(), "$student_infotab1$cmdMr4"));
		Assert.Contains("招生测试课", b.Post(new(), "$student_infotab1$cmdMr8"));
		b.Get("Student/student_info2.aspx?studentid=AS001");
		b.Post(new() { ["txtzkzh"] = "ZK001", ["chkqf"] = "on" }, "Imagebutton1.x");
		Grades1Tests.Check("exists (select * from xj where xh='AS001' and zkzh='ZK001' and qfbj='1' and xm=N'孙改')");
	}

	[Fact]
	public void StudentLeavingDropsItsClasses()
	{
		Site.Sql(@"insert into xj (xh, xm, nj, xsfl, status, csrq) values ('AS002', N'离校生', '2024', '11', '1', '1999-01-01')
			insert into py_kkbj_xkjg (xh, bjid, lb) values ('AS002', 1, '0')");
		var b = Admin();
		b.Get("Student/student_info1.aspx?studentid=AS002");
		Assert.Contains("window.close()", b.Post(new(), "Lbzcd.x"));
		Grades1Tests.Check("exists (select * from xj where xh='AS002' and status='2') and not exists (select * from py_kkbj_xkjg where xh='AS002')");
	}

	// a dBASE III file of character fields, as the score files are
	static byte[] Dbf(string[] cols, params string[][] rows)
	{
		System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
		var gbk = System.Text.Encoding.GetEncoding(936);
		var w = cols.Select((c, i) => Math.Max(c.Length, rows.Max(r => gbk.GetByteCount(r[i])))).ToArray();
		var m = new MemoryStream();
		var o = new BinaryWriter(m);
		o.Write(new byte[] { 3, 126, 1, 1 }); o.Write(rows.Length); o.Write((short)(33 + 32 * cols.Length)); o.Write((short)(1 + w.Sum())); o.Write(new byte[20]);
		for (int i = 0; i < cols.Length; i++) { var n = new byte[11]; System.Text.Encoding.ASCII.GetBytes(cols[i]).CopyTo(n, 0); o.Write(n); o.Write((byte)'C'); o.Write(new byte[4]); o.Write((byte)w[i]); o.Write(new byte[15]); }
		o.Write((byte)13);
		foreach (var r in rows) { o.Write((byte)' '); for (int i = 0; i < cols.Length; i++) o.Write(gbk.GetBytes(r[i].PadRight(w[i] - gbk.GetByteCount(r[i]) + r[i].Length))); }
		o.Write((byte)26);
		return m.ToArray();
	}

	static readonly string[] ScoreCols = "ksbh zjhm xm nd bkzy zzllm zzllmc zzll wgym wgymc wgy ywk1m ywk1mc ywk1 ywk2m ywk2mc ywk2 zf lqqk".Split(' ');

	static string Text(string html) => System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(html, "<[^>]*>", " "), @"\s+", " ");

	[Fact]
	public void UploadedScoresAreFoundByTicketAndIdNumber()
	{
		var b = Admin();
		b.Get("Admissions/ScoreUploadPage.aspx");
		Grades1Tests.Upload(b, new(), "file1", "cscj.dbf", Dbf(ScoreCols, new[] { "A10001", "110101199001010011", "考生甲", "2026", "计算机", "101", "政治", "70", "201", "英语", "65", "301", "数学", "120", "408", "专业课", "130", "385", "拟录取" }), "UploadButton");
		var menu = b.Get("leftmenu.aspx?ma=10");
		foreach (var (page, ticket, id) in new[] { ("AdmissionExamScoreQuery", "txtzkzh", "txtsfzh"), ("ExamNoScoreQueryPage", "txtksbh", "txtzjhm"), ("ExamNoScoreQueryExtPage", "txtksbh", "txtzjhm") })
		{
			Assert.Contains("Admissions/" + page + ".aspx", menu);
			b.Get("Admissions/" + page + ".aspx");
			var html = Text(b.Post(new() { [ticket] = "A10001", [id] = "110101199001010011" }, "Image2.x"));
			Assert.Contains("姓名 考生甲", html);
			Assert.Contains("总分 385", html);
			Assert.Contains("没有找到", Text(b.Post(new() { [ticket] = "A10001", [id] = "1" }, "Image2.x")));
		}
		b.Get("Admissions/AdmissionExamScoreQuery.aspx");
		Assert.Contains("2026年", b.Post(new() { ["txtzkzh"] = "A10001", ["txtsfzh"] = "110101199001010011" }, "Image2.x"));
		b.Get("Admissions/ExamNoScoreQueryExtPage.aspx");
		Assert.Contains("业务课一成绩 120", Text(b.Post(new() { ["txtksbh"] = "A10001", ["txtzjhm"] = "110101199001010011" }, "Image2.x")));
	}

	[Fact]
	public void DoctoralScoresAreFoundInTheUploadedFile()
	{
		var b = Admin();
		b.Get("Admissions/ScoreUploadBsPage.aspx");
		Grades1Tests.Upload(b, new(), "file1", "bscscj.dbf", Dbf(ScoreCols, new[] { "B10001", "220101198001010022", "博士乙", "2026", "化学", "101", "政治", "75", "201", "英语", "60", "301", "化学一", "80", "408", "化学二", "85", "300", "" }), "UploadButton");
		b.Get("Admissions/TicketScoreQueryPage.aspx");
		Assert.Contains("姓名 博士乙", Text(b.Post(new() { ["txtksbh"] = "B10001", ["txtzjhm"] = "220101198001010022" }, "Image2.x")));
		b.Get("Admissions/TicketNameScoreQueryPage.aspx");
		Assert.Contains("总分 300", Text(b.Post(new() { ["txtzkzh"] = "220101198001010022", ["txtname"] = "博士乙" }, "Image2.x")));
	}

	[Fact]
	public void ScoresOfACategoryAreReadFromItsFile()
	{
		File.WriteAllBytes(Path.Combine(Repo(), "src/Admissions/uploadfiles/cj_rjgc31.dbf"), Dbf("zkzh xm wy sx zyk ms bz".Split(' '), new[] { "310001", "软件丙", "66", "77", "88", "90", "" }));
		File.WriteAllBytes(Path.Combine(Repo(), "src/Admissions/uploadfiles/cj_qts31.dbf"), Dbf("zkzh xm ssxwlbmc sflq kc1mc kc1zcj kc2mc kc2zcj kc3mc kc3zcj kc4mc kc4zcj kc7mc kc7zcj".Split(' '), new[] { "310002", "在职丁", "工程硕士", "", "英语", "61", "数学", "62", "专业", "63", "综合", "64", "面试", "65" }));
		var b = Admin();
		b.Get("Admissions/ScoreQueryPage.aspx");
		var html = Text(b.Post(new() { ["txtzkzh"] = "310001", ["txtname"] = "软件丙" }, "Image2.x"));
		Assert.Contains("数学 77", html);
		Assert.Contains("录取工作尚未开始", html);
		b.Get("Admissions/ExtraScoreQueryPage.aspx");
		html = Text(b.Post(new() { ["txtzkzh"] = "310002", ["txtname"] = "在职丁" }, "Image2.x"));
		Assert.Contains("课程五成绩 65", html);
		Assert.Contains("录取情况 录取工作尚未开始", html);
		Assert.Contains("成绩尚未公布", Text(b.Post(new() { ["txtzkzh"] = "990002", ["txtname"] = "在职丁" }, "Image2.x")));
	}

	[Theory]
	[InlineData("fbzsjzInfoalist", "PublishAdmissionInfoEdit", "txtjzrq", "1")]
	[InlineData("fbzsksInfolist", "fbzsksInfoedit", "txtJZRQ", "2")]
	public void PublishedInfoIsAddedEditedAndDeleted(string list, string edit, string deadline, string lxm)
	{
		var b = Admin();
		Assert.Contains("Admissions/" + list + ".aspx", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions/" + list + ".aspx");
		b.Post(new(), "$cmdAdd");
		var title = "招生信息" + lxm + Guid.NewGuid().ToString("N")[..6];
		var html = Grades1Tests.Upload(b, new() { ["__EVENTTARGET"] = "cmdAdd", ["txtbt"] = title, ["txtfbdw"] = "研究生院", ["txtfbrq"] = "2026-12-01", [deadline] = "2026-12-31", ["message"] = "<p>内容</p>" }, "filefj", "fj" + lxm + ".txt", System.Text.Encoding.ASCII.GetBytes("attachment"), "x");
		Assert.Contains(title, html);
		Grades1Tests.Check($"exists (select * from fbxx where bt=N'{title}' and lxm='{lxm}' and fj='fj{lxm}.txt' and fbdw=N'研究生院' and jzrq='2026-12-31')");
		var id = System.Text.RegularExpressions.Regex.Match(html, edit + @"\.aspx\?id=(\d+)"">" + title).Groups[1].Value;
		Assert.Contains("href=\"uploadfiles/fj" + lxm + ".txt\"", b.Get("Admissions/" + edit + ".aspx?id=" + id));
		Assert.Equal("attachment", new Browser().Get("Admissions/uploadfiles/fj" + lxm + ".txt"));
		Grades1Tests.Upload(b, new() { ["__EVENTTARGET"] = "cmdAdd", ["txtbt"] = title + "改", ["txtfbdw"] = "研究生院", ["txtfbrq"] = "2026-12-01", ["txtJZRQ"] = "2026-12-31", ["message"] = "<p>内容</p>" }, "filefj", "empty.txt", new byte[0], "x");
		Grades1Tests.Check($"exists (select * from fbxx where id={id} and bt=N'{title}改' and fj='fj{lxm}.txt')");
		b.Get("Admissions/" + list + ".aspx");
		var row = System.Text.RegularExpressions.Regex.Match(b.Html, "<tr[^>]*>((?!</tr>).)*" + title + "改.*?</tr>", System.Text.RegularExpressions.RegexOptions.Singleline).Value;
		var del = System.Text.RegularExpressions.Regex.Match(row, @"__doPostBack\(&#39;([^&]*LinkButton1)").Groups[1].Value;
		b.Post(new(), "$" + del);
		Grades1Tests.Check($"not exists (select * from fbxx where id={id})");
	}

	static string Repo()
	{
		var d = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(d, "start.sh"))) d = Path.GetDirectoryName(d);
		return d;
	}
}
