using Xunit;

namespace Gmis.Tests;

/// <summary>grades-1: GraduationCreditListPage (毕业学分不及格学生名单).</summary>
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
}
