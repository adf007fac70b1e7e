using Xunit;

namespace Gmis.Tests;

/// <summary>scheduling-3: Scheduling pages (学生密码查询, ...).</summary>
[Collection("site")]
public class Scheduling3Tests
{
	[Fact]
	public void StudentPasswordQueryShowsTheStudentOfTheNumber()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'SM1', N'密学院')");
		Site.Sql("insert into xj (xh, xm, yxsh, passwd) values ('SMX01', N'周一', 'SM1', 'spw1'), ('SMX02', N'吴二', 'SM1', 'spw2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/mmcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/mmcx.aspx");
		b.Post(new() { ["txtxh"] = "SMX01" }, "btnSearch.x");
		Assert.Contains("<td>SMX01</td><td>周一</td><td>spw1</td><td>密学院</td>", b.Html);
		Assert.DoesNotContain("SMX02", b.Html);
	}
}
