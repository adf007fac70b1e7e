using Xunit;

namespace Gmis.Tests;

/// <summary>admissions: ScoreUploadPage (初试成绩上传), ScoreUploadBsPage (博士初试成绩上传), ScoreUploadXtPage (统考初试成绩上传);
/// Student/student_info1..9 (学生信息的九个页签, opened with ?studentid=).</summary>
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

	static string Repo()
	{
		var d = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(d, "start.sh"))) d = Path.GetDirectoryName(d);
		return d;
	}
}
