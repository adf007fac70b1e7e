using Xunit;

namespace Gmis.Tests;

/// <summary>admissions: ScoreUploadPage (初试成绩上传), ScoreUploadBsPage (博士初试成绩上传), ScoreUploadXtPage (统考初试成绩上传).</summary>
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

	static string Repo()
	{
		var d = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(d, "start.sh"))) d = Path.GetDirectoryName(d);
		return d;
	}
}
