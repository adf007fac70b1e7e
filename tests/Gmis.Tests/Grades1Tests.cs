using Xunit;

namespace Gmis.Tests;

/// <summary>grades-1: GraduationCreditListPage (毕业学分不及格学生名单), GradeNormalizationPage (成绩标准化),
/// ArchiveScoreQuery (学位英语存档成绩查询), GraduationCreditFailPage (毕业学分不合格名单).</summary>
[Collection("site")]
public class Grades1Tests
{
	static Browser Admin()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		return b;
	}

	[Fact]
	public void GraduationCreditListOpensFromTheMenu()
	{
		var b = Admin();
		Assert.Contains("<a href=\"Grades/GraduationCreditListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		Assert.Contains("<h3>毕业学分不及格学生名单</h3>", b.Get("Grades/GraduationCreditListPage.aspx"));
	}

	[Fact]
	public void GradeNormalizationShowsTheCurrentTerm()
	{
		var b = Admin();
		Assert.Contains("<a href=\"Grades/GradeNormalizationPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/GradeNormalizationPage.aspx");
		Assert.Contains("<span id=\"lblCtermname\">2026-2027学年第一学期</span>(<span id=\"lblCtermcode\">1</span>)", b.Html);
	}

	[Fact]
	public void ArchiveScoreQueryFiltersByNumberAndDepartment()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into dm_rxqsf (rxqsfm, rxqsf) values ('1', N'统考')
			insert into yytk_bxcj (kqbh, xh, xm, rxfs, cxcj, cs) values ('1', 'C0001', N'张一', '1', 72, 2), ('1', 'C0002', N'李二', null, 58, 1)
			insert into py_cj (xh, termcode, kcbh, cj) values ('C0001', '1', 'S00021', 66)");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/ArchiveScoreQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/ArchiveScoreQuery.aspx");
		b.Post(new() { ["StartIdBox"] = "C0001", ["txtexh"] = "C0001" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>C0001</td><td>张一</td><td>测试一院</td><td>一院专业</td><td>统考</td><td>2026-2027学年第一学期</td><td>72</td><td>2</td><td>66.0</td>", b.Html);
		b.Post(new() { ["StartIdBox"] = "", ["txtexh"] = "", ["SearchYxZy1$drpyx"] = "C2" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>C0002</td><td>李二</td><td>测试二院</td>", b.Html);
		Assert.Contains("alert('请输入一样搜索条件')", b.Post(new() { ["SearchYxZy1$drpyx"] = "" }, "cmdQuery.x"));
	}

	[Fact]
	public void GraduationCreditFailListsWhoLacksPlanCredits()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('C0101', N'孙五', 'C1', 'C101', '2023', 'C', '11', '1'), ('C0102', N'周六', 'C1', 'C101', '2023', 'C', '11', '1')
			insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf) values ('C101', '11', '2023', 'C1', 10, 30)
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('C0101', '1', 'F01', 80, 4, '1'), ('C0101', '1', 'F02', 50, 3, '0'), ('C0101', '1', 'F03', 70, 2, '0'), ('C0102', '1', 'F01', 90, 30, '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/GraduationCreditFailPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/GraduationCreditFailPage.aspx");
		var q = new Dictionary<string, string> { ["SearchYx1$drpyx"] = "C1", ["SearchNj1$drpnj"] = "2023", ["StudentFlagList"] = "11" };
		b.Post(q, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);	// a failed course counts no credit; C0102 meets the plan
		Assert.Contains("<td>C0101</td><td>孙五</td><td>测试一院</td><td>一院专业</td><td>10.0</td><td>4.0</td><td>30.0</td><td>6.0</td><td>24.0</td>", b.Html);
		Assert.Contains("doPrint.aspx?reportID=wjxstjReport", b.Post(q, "$Linkbutton1"));
		Assert.Contains("孙五", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
		b.Get("Grades/GraduationCreditFailPage.aspx");
		Assert.Contains("alert('请选择学生类别和年级')", b.Post(new() { ["StudentFlagList"] = "" }, "cmdQuery.x"));
	}
}
