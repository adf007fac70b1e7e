using Xunit;

namespace Gmis.Tests;

/// <summary>grades-1: GraduationCreditListPage (毕业学分不及格学生名单), GradeNormalizationPage (成绩标准化).</summary>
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
}
