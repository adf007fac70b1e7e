using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>graduation-2: 留学过程信息添加(TrainingRecordAddPage), 留学过程信息修改(TrainingRecordEditPage), 研究生综合考核(StudentAssessmentList yjszhkhlist, StudentAssessmentEdit yjszhkh, StudentAssessmentPrint yjszhkhprint), 就业信息登记(EmploymentList, jyxxdjEdit), 就业信息导出(EmploymentExport).</summary>
[Collection("site")]
public class Graduation2Tests
{
	/// <summary>TrainingRecordAddPage (添加 of 留学过程信息): saves a record with its attachment and goes back to the list; a number may be used once.</summary>
	[Fact]
	public void TrainingRecordAddSavesTheRecordWithItsAttachmentOnce()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/RecordListPage.aspx");
		b.Post(new(), "$cmdAdd");
		Assert.Contains("TrainingRecordAddPage.aspx", b.Url.AbsolutePath);
		var fields = new Dictionary<string, string> { ["txtBH"] = "G2LX1", ["txtXM"] = "留学甲", ["txtDW"] = "甲大学", ["txtKTMC"] = "交流课题", ["txtLXLB"] = "访学", ["txtfbrq"] = "2098-04-01", ["txtJZRQ"] = "2098-10-01" };
		PostWithFile(b, fields, "cmdAdd", "G2LX1.txt");
		Assert.Contains("RecordListPage.aspx", b.Url.AbsolutePath);
		Assert.Contains("<a href=\"TrainingRecordEditPage.aspx?id=G2LX1\">G2LX1</a></td><td>留学甲</td><td>甲大学</td><td>交流课题</td><td>访学</td><td>2098-04-01</td>", b.Html);
		Assert.Equal("AB", b.Get("Graduation/UploadFiles/G2LX1.txt"));
		b.Get("Graduation/TrainingRecordAddPage.aspx");
		PostWithFile(b, fields, "cmdAdd", null);
		Assert.Contains("编号不可重复!", b.Html);
	}

	/// <summary>TrainingRecordEditPage (the number's link in 留学过程信息): shows the record with its attachment link, saves changes keeping the attachment.</summary>
	[Fact]
	public void TrainingRecordEditShowsAndSavesTheRecord()
	{
		Site.Sql("insert into LXGCXXB (XH, XM, DW, KTMC, LXLB, FJ, SJ, JZRQ) values ('G2LX2', N'留学乙', N'乙所', N'旧课题', N'进修', 'G2LX2.doc', '2098-05-01', '2098-06-01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/TrainingRecordEditPage.aspx?id=G2LX2");
		Assert.Contains("value=\"旧课题\"", b.Html);
		Assert.Contains("value=\"2098-06-01\"", b.Html);
		Assert.Contains("href=\"UploadFiles/G2LX2.doc\"", b.Html);
		PostWithFile(b, new() { ["txtKTMC"] = "新课题", ["txtJZRQ"] = "2098-12-31" }, "cmdAdd", null);
		Assert.Contains("RecordListPage.aspx", b.Url.AbsolutePath);
		Assert.Contains("<td>新课题</td><td>进修</td><td>2098-05-01</td>", b.Html);
		b.Get("Graduation/TrainingRecordEditPage.aspx?id=G2LX2");
		Assert.Contains("value=\"2098-12-31\"", b.Html);
		Assert.Contains("点击查看附件:G2LX2.doc", b.Html);
	}

	/// <summary>yjszhkhlist: the students of a number range with their assessment; 考核 opens yjszhkh, which saves the grades and goes back; 打印 needs a chosen student and hands him to yjszhkhprint.</summary>
	[Fact]
	public void StudentAssessmentIsEnteredListedAndPrinted()
	{
		Site.Sql("insert into xj (xh, xm, nj) values ('G2KH01', N'考核甲', '2096'), ('G2KH02', N'考核乙', '2096')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/yjszhkhlist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/yjszhkhlist.aspx");
		b.Post(new() { ["txtbxh"] = "G2KH01", ["txtexh"] = "G2KH02" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("alert('请选择要打印的学生!')", b.Post(new(), "$linkPrint"));
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkEdit").Value);
		Assert.Contains("value=\"考核甲\"", b.Html);
		b.Post(new() { ["drpsxzzkh"] = "优秀", ["drpxxcjkh"] = "良好", ["drpkynlkh"] = "合格", ["drpzhkh"] = "良好", ["txtkhjl"] = "通过考核" }, "$cmdAdd");
		Assert.Contains("<td>G2KH01</td><td>考核甲</td><td>&nbsp;</td><td>优秀</td><td>良好</td><td>合格</td><td>良好</td>", b.Html);
		Assert.Contains("<td>G2KH02</td><td>考核乙</td><td>&nbsp;</td><td>&nbsp;</td>", b.Html);
		var sel = Regex.Match(b.Html, @"dgData\$ctl\d+\$chkSel").Value;
		Assert.Contains("window.open('yjszhkhprint.aspx')", b.Post(new() { [sel] = "on" }, "$linkPrint"));
		b.Get("Graduation/yjszhkhprint.aspx");
		Assert.Contains("cWeb.SetCellString(3,5,0,'考核甲');", b.Html);
		Assert.Contains("cWeb.SetCellString(6,7,0,'通过考核');", b.Html);
	}

	/// <summary>EmploymentList: the masters registered for the chosen graduation year; 登记 opens jyxxdjEdit, which shows the student and saves his employment.</summary>
	[Fact]
	public void EmploymentIsListedByYearAndRegistered()
	{
		Site.Sql("insert into dm_gxbyqx (gxbyqxm, gxbyqx) values ('G2', N'签就业协议')");
		Site.Sql("insert into xj (xh, xm, xb, xsfl, sfzh) values ('G2JY01', N'就业甲', N'男', '10', 'G2SFZ01'), ('G2JY02', N'就业博', N'女', '11', 'G2SFZ02')");
		Site.Sql("insert into jy_jyxxb (nd, xh, xm, rxnf) values ('2095', 'G2JY01', N'就业甲', '2092'), ('2095', 'G2JY02', N'就业博', '2091')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation2/EmploymentList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation2/EmploymentList.aspx");
		b.Post(new() { ["YearDropDown"] = "2095" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>G2JY01</td><td>就业甲</td><td>男</td>", b.Html);
		Assert.DoesNotContain("G2JY02", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkEdit").Value);
		Assert.Contains("value=\"G2SFZ01\"", b.Html);
		Assert.Contains("href=\"EmploymentList.aspx\"", b.Html);
		Assert.Contains("alert('保存成功！')", b.Post(new() { ["drpbyqx"] = "G2", ["txtjsdw"] = "甲公司", ["txtxyzsh"] = "G2XY01", ["chksfycjy"] = "on" }, "$cmdAdd"));
		b.Get("Graduation2/jyxxdjEdit.aspx?xh=G2JY01");
		Assert.Contains("<option selected=\"selected\" value=\"G2\">签就业协议</option>", b.Html);
		Assert.Contains("value=\"甲公司\"", b.Html);
		Assert.Matches("id=\"chksfycjy\"[^>]*checked", b.Html);
		b.Get("Graduation2/EmploymentList.aspx");
		b.Post(new() { ["YearDropDown"] = "2095" }, "Image2.x");
		Assert.Contains("<td>G2XY01</td>", b.Html);
	}

	/// <summary>EmploymentExport: lists a year's registered masters and writes the report file (统招 students, xslb 2) and the full file as dBASE files named by the school code.</summary>
	[Fact]
	public void EmploymentExportWritesTheYearsFiles()
	{
		Site.Sql("insert into xj (xh, xm, xb, xsfl, xslb) values ('G2DC01', N'导出甲', N'女', '10', '2'), ('G2DC02', N'导出乙', N'男', '10', '9')");
		Site.Sql("insert into jy_jyxxb (nd, xh, xm, jsdw) values ('2094', 'G2DC01', N'导出甲', N'导出公司'), ('2094', 'G2DC02', N'导出乙', N'乙公司')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation2/EmploymentExport.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation2/EmploymentExport.aspx");
		b.Post(new() { ["YearDropDown"] = "2094" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);
		Assert.Contains("window.open('/out/ss10000.DBF')", b.Post(new() { ["YearDropDown"] = "2094" }, "$cmdAdd"));
		var dbf = Dbf(b, "out/ss10000.dbf");
		Assert.Contains("\xb5\xbc\xb3\xf6\xb9\xab\xcb\xbe", dbf);	// 导出公司 in GBK
		Assert.DoesNotContain("\xd2\xd2\xb9\xab\xcb\xbe", dbf);	// 乙公司: the 单证 student (xslb 9) is not in it
		Assert.Contains("window.open('/out/ss10000.DBF')", b.Post(new() { ["YearDropDown"] = "2094" }, "$Linkbutton1"));
		Assert.Contains("G2DC01", Dbf(b, "out/ss10000.dbf"));
		Assert.DoesNotContain("G2DC02", Dbf(b, "out/ss10000.dbf"));
	}

	// a file the program wrote, its bytes as Latin-1 text
	static string Dbf(Browser b, string path) => System.Text.Encoding.Latin1.GetString(((HttpClient)typeof(Browser).GetField("http", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(b)).GetByteArrayAsync(Site.Root + path).Result);

	// posts the form as multipart/form-data (the pages read their file input), with a small file in filefj when fileName is given
	static void PostWithFile(Browser b, Dictionary<string, string> fields, string target, string fileName)
	{
		var form = new Dictionary<string, string>();
		foreach (Match m in Regex.Matches(b.Html, @"<input\b[^>]*\bname=""([^""]*)""[^>]*>"))
			if (!Regex.IsMatch(m.Value, @"type=""(submit|image|button|file|checkbox|radio)""")) form[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(Regex.Match(m.Value, @"value=""([^""]*)""").Groups[1].Value);
		foreach (var f in fields) form[f.Key] = f.Value;
		form["__EVENTTARGET"] = target;
		var content = new MultipartFormDataContent();
		foreach (var f in form) content.Add(new StringContent(f.Value), f.Key);
		var file = new ByteArrayContent(fileName == null ? new byte[0] : new byte[] { 65, 66 });
		file.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"filefj\"", FileName = "\"" + fileName + "\"" };
		content.Add(file);
		var http = (HttpClient)typeof(Browser).GetField("http", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(b);
		var resp = http.PostAsync(b.Url, content).Result;
		b.Url = resp.RequestMessage.RequestUri;
		b.Html = resp.Content.ReadAsStringAsync().Result;
		Assert.True(resp.IsSuccessStatusCode, b.Html);
	}
}
