using Xunit;

namespace Gmis.Tests;

/// <summary>scheduling-1: Scheduling pages (实践审核, ...).</summary>
[Collection("site")]
public class Scheduling1Tests
{
	[Fact]
	public void PracticeAuditOpensFromTheMenu()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/PracticeAudit.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		Assert.Contains("<title>实践审核</title>", b.Get("Scheduling/PracticeAudit.aspx"));
	}

	[Fact]
	public void QueryEchoPageShowsTheCcValueElseKeepsItsText()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/QueryEchoPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		Assert.Contains("value=\"ab 1\"", b.Get("Scheduling/QueryEchoPage.aspx?cc=ab%201"));
		Assert.DoesNotContain("value=", System.Text.RegularExpressions.Regex.Match(b.Get("Scheduling/QueryEchoPage.aspx"), "<input[^>]*TextBox1[^>]*>").Value);
		Assert.Contains("value=\"typed\"", b.Post(new() { ["TextBox1"] = "typed" }));
	}
}
