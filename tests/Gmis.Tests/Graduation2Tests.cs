using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>graduation-2: 留学过程信息添加(TrainingRecordAddPage), 留学过程信息修改(TrainingRecordEditPage).</summary>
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
