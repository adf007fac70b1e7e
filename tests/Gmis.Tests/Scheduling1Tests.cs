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
}
