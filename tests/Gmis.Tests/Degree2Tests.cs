using Xunit;

namespace Gmis.Tests;

/// <summary>degree-2: xwsb_gxjszzjs (高校教师在职硕士学位上报, an UltraWebGrid that pages, DBF export); yxxwlw_ss, yxxwlw_bs (优秀硕士/博士学位论文审核), yxlwsq, yxlwsqPrint (an application and its print).</summary>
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

	[Fact]
	public void ReviewsTheMastersExcellentThesisApplicationsAndOpensOneAndItsPrint()
	{
		Site.Sql("insert into xj (xh, xm, yjfx) values ('YX01', N'优一', N'图像识别')");
		foreach (var (xh, xwjb, status) in new[] { ("YX01", "学历硕士", "0"), ("YX02", "学历硕士", "1"), ("YX03", "学历博士", "0") })
			Site.Sql("insert into yxlwsqb (xh, xm, zymc, xwjb, status, lwnr) values (@p0, @p1, N'计算机', @p2, @p3, N'论文简介')", xh, "优" + xh, xwjb, status);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/yxxwlw_ss.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/yxxwlw_ss.aspx");
		Assert.Contains("<td>YX02</td>", b.Html);
		Assert.DoesNotContain("YX03", b.Html);
		b.Post(new() { ["txtxh"] = "YX01" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("/Degree/yxlwsq.aspx?studentid=YX01&Action=view", b.Html);
		b.Post(new(), "$dgData$ctl01$LinkButton1");
		b.Post(new() { ["gg"] = "rdogg", ["txtxh"] = "" }, "$rdogg");
		Assert.Contains("<td>YX01</td>", b.Html);
		Assert.Contains("<td>YX02</td>", b.Html);
		Assert.DoesNotContain("审核通过", b.Html);
		b.Get("Degree/yxxwlw_bs.aspx");
		Assert.Contains("<td>YX03</td>", b.Html);
		Assert.DoesNotContain("YX01", b.Html);
		b.Get("Degree/yxlwsq.aspx?studentid=YX01&Action=view");
		Assert.Contains("优一", b.Html);
		Assert.Contains("论文简介</textarea>", b.Html);
		Assert.Contains("window.open('yxlwsqPrint.aspx?xh=YX01')", b.Post(new(), "$Linkbutton2"));
		Assert.Contains("cWeb.SetCellString(3,5,0,'图像识别');", b.Get("Degree/yxlwsqPrint.aspx?xh=YX01"));
	}
}
