using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>degree-1: Degree pages (论文答辩审核, ...).</summary>
[Collection("site")]
public class Degree1Tests
{
	[Fact]
	public void ThesisAuditPage2ListsTheDefendedThesesOfTheCategoryAndApprovesThem()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('D1A', N'学术硕士D1', '11')");
		foreach (var (xh, st, tg) in new[] { ("TA01", "3", "1"), ("TA02", "2", "1"), ("TA03", "3", "0") })
		{
			Site.Sql("insert into xj (xh, xm, xb, xslb) values (@p0, @p1, N'女', 'D1A')", xh, "答辩" + xh);
			Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwksrq, lwjsrq, lwdbrq, status, bydbtg) values (@p0, @p1, '2030-01-05', '2030-06-01', '2030-06-20', @p2, @p3)", xh, "论文" + xh, st, tg);
		}
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Degree/ThesisAuditPage2.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("Degree/ThesisAuditPage2.aspx");
		b.Post(new() { ["CategoryList"] = "D1A" }, "$LinkButton1");
		Assert.Contains("(共有1条)", b.Html);
		Assert.Contains("<td>TA01</td>", b.Html);
		Assert.Contains("<td>论文TA01</td>", b.Html);
		Assert.Contains("<td>2030/01-2030/06</td><td>2030/06/20</td>", b.Html);
		Assert.DoesNotContain("TA02", b.Html);
		Assert.DoesNotContain("TA03", b.Html);
		Assert.Contains("return confirm(&#39;是否确认?&#39;)", b.Html.Replace("'", "&#39;"));
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.Contains("(共有0条)", b.Html);
	}
}
