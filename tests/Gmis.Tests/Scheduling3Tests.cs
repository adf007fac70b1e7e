using Xunit;

namespace Gmis.Tests;

/// <summary>scheduling-3: Scheduling pages (学生密码查询, 院系学生密码查询, ...).</summary>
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

	[Fact]
	public void DepartmentStudentPasswordQueryShowsTheStudentElseSaysTheNumberIsWrong()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'SM2', N'码学院')");
		Site.Sql("insert into xj (xh, xm, yxsh, passwd) values ('SMY01', N'郑一', 'SM2', 'ypw1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/mmcx_yx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/mmcx_yx.aspx");
		b.Post(new() { ["txtxh"] = "SMY01" }, "btnSearch.x");
		Assert.Contains("<td>SMY01</td><td>郑一</td><td>ypw1</td><td>码学院</td>", b.Html);
		b.Post(new() { ["txtxh"] = "SMY99" }, "btnSearch.x");
		Assert.Contains("输入的学号不正确或该学生不在本院系", b.Html);
	}
}
