using Xunit;

namespace Gmis.Tests;

/// <summary>grades-3: xls_zycjdprint (课程成绩单), xls_zycjddy (its print), xscjcx (学生成绩查询).</summary>
[Collection("site")]
public class Grades3Tests
{
	[Fact]
	public void ListsTheCourseScoresOfTheTermAndChecksTheCourse()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kc (kcbh, kcmc, sj, pybj, yxsh) values ('CK01', N'测试课程', '0', '1', 'C1'), ('CK02', N'等级课程', '1', '1', 'C1')
			insert into cjlrfs (lrcj, mc) values (95, N'优秀')
			insert into dm_cjsx (cjsxm, cjsx) values ('0', N'不及格')
			insert into py_cj (xh, termcode, kcbh, cj, cjsx) values ('C0001', '1', 'CK01', 85, null), ('C0002', '1', 'CK01', 55.4, '0'), ('C0001', '2', 'CK01', 70, null), ('C0001', '1', 'CK02', 95, null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/xls_zycjdprint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/xls_zycjdprint.aspx");
		b.Post(new() { ["txtkcbh"] = "CK01" }, "Image2.x");
		Assert.Contains("(共:2人)", b.Html);	// the current term only
		Assert.Contains("<td>C0001</td><td>张一</td><td>测试一院</td><td>一院专业</td><td>CK01</td><td>85</td><td>正常</td>", b.Html);
		Assert.Contains("<td>55</td><td>不及格</td>", b.Html);
		b.Post(new() { ["txtkcbh"] = "CK02" }, "Image2.x");
		Assert.Contains("<td>优秀</td>", b.Html);	// a graded course shows the grade's name
		b.Post(new() { ["txtkcbh"] = "CK01" }, "$lnkToExcel");
		Assert.StartsWith("<script language=javascript>window.open('xls_zycjddy.aspx')</script>", b.Html);
		b.Get("Grades/xls_zycjdprint.aspx");
		Assert.Contains("alert('请输入课程编号！')", b.Post(new(), "Image2.x"));
		Assert.Contains("alert('输入的课程编号不存在，请查实！')", b.Post(new() { ["txtkcbh"] = "NONE" }, "Image2.x"));
	}

	[Fact]
	public void PrintsTheCourseScoresIntoTheCellReport()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kc (kcbh, kcmc, sj, pybj, yxsh) values ('CK03', N'打印课程', '0', '1', 'C1')
			insert into py_cj (xh, termcode, kcbh, cj, cjsx) values ('C0002', '1', 'CK03', 66.6, null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Grades/xls_zycjdprint.aspx");
		b.Post(new() { ["txtkcbh"] = "CK03" }, "$lnkToExcel");
		b.Get("Grades/xls_zycjddy.aspx");
		foreach (var s in new[] { "(2,2,0,'2026-2027学年第一学期  打印课程')", "(2,5,0,'测试二院')", "(6,5,0,'二院专业')", "(8,5,0,'C0002')", "(13,5,0,'李二')", "(17,5,0,'67')", "(15,5,0,'正常')" })
			Assert.Contains("cWeb.SetCellString" + s, b.Html);
		Assert.Contains("cWeb.PrintPreview(0,0);", b.Html);
	}

	[Fact]
	public void StudentSeesTheHistoryScoresWithTheRightPassword()
	{
		Site.Sql(@"insert into xj (xh, xm, passwd) values ('G3S01', N'查成绩', 'pw1')
			insert into py_kc (kcbh, kcmc, sj) values ('G3K01', N'百分课', '0'), ('G3K02', N'等级课', '1')
			insert into py_pyjh (xh, kcbh, xklx) values ('G3S01', 'G3K01', '1')
			insert into py_hiscj (xh, kcbh, kcxf, xxxq, cj, pscj, qmcj, kslx) values ('G3S01', 'G3K01', 2, '1', 77.6, 80, 75, '1'), ('G3S01', 'G3K02', 1, '2', 80, null, null, '7')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/xscjcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/xscjcx.aspx");
		Assert.DoesNotContain("百分课", b.Html);
		b.Post(new() { ["txtxh"] = "G3S01", ["txtpasswd"] = "pw1" }, "Image2.x");
		Assert.Contains("<td>百分课</td><td>2.0</td><td>1</td><td>80.0</td><td>75.0</td><td>78</td><td>考试</td><td>正常</td>", b.Html);
		Assert.Contains("<td>等级课</td><td>1.0</td><td>2</td><td>&nbsp;</td><td>&nbsp;</td><td>良</td><td>考查</td><td>补考</td>", b.Html);
		b.Post(new() { ["txtxh"] = "G3S01", ["txtpasswd"] = "bad" }, "Image2.x");
		Assert.Contains("alert('学号或密码不正确，请重新输入！')", b.Html);
		Assert.DoesNotContain("百分课", b.Html);
		Assert.Contains("alert('请输入学号！')", b.Post(new() { ["txtxh"] = "" }, "Image2.x"));
	}
}
