using Xunit;

namespace Gmis.Tests;

/// <summary>scheduling-2: Scheduling pages (英语归档成绩查询, ...).</summary>
[Collection("site")]
public class Scheduling2Tests
{
	[Fact]
	public void EnglishArchiveMarkQueryOpensFromTheMenu()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/englishArchiveMarkQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		Assert.Contains("<title>英语归档成绩查询</title>", b.Get("Scheduling/englishArchiveMarkQuery.aspx"));
	}
}
