using Xunit;

namespace Gmis.Tests;

/// <summary>degree-2: xwsb_gxjszzjs (高校教师在职硕士学位上报, an UltraWebGrid that pages, DBF export).</summary>
[Collection("site")]
public class Degree2Tests
{
	[Fact]
	public void ListsTheTeachersOfTheDateRangeAPageAtATimeAndExports()
	{
		for (int i = 1; i <= 13; i++)
			Site.Sql("insert into xj (xh, xm, xb, xslb, xwzh, sxwrq) values (@p0, @p1, N'男', @p2, @p3, @p4)",
				$"GX{i:00}", $"教师{i:00}", i == 11 ? "65" : i == 12 ? "10" : "60", $"XW{i:00}", i == 10 ? "2030-05-01" : "2031-06-30");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/xwsb_gxjszzjs.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		Assert.Contains("<td>GX10</td>", b.Get("Degree/xwsb_gxjszzjs.aspx"));
		b.Post(new() { ["txtksrq"] = "2031-06-01", ["txtjzrq"] = "2031-06-30" }, "$cmdQuery");
		Assert.Contains("共11条信息", b.Html);
		Assert.Contains("<td>GX01</td><td>教师01</td><td>1</td>", b.Html);
		Assert.Contains("<td>9101</td>", b.Html);
		Assert.DoesNotContain("GX10", b.Html);
		Assert.DoesNotContain("GX12", b.Html);
		Assert.DoesNotContain("GX13", b.Html);
		b.Post(new() { ["__EVENTARGUMENT"] = "2" }, "$dgData");
		Assert.Contains("<td>GX13</td>", b.Html);
		Assert.DoesNotContain("GX01", b.Html);
		Assert.Contains("/out/gxjszzjs.dbf')", b.Post(new(), "$lnkToExcel"));
	}
}
