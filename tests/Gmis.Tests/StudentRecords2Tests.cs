using Xunit;

namespace Gmis.Tests;

/// <summary>studentrecords-2: zyxwscdsearch (专业学位研究生查询).</summary>
[Collection("site")]
public class StudentRecords2Tests
{
	[Fact]
	public void ListsProfessionalDegreeStudentsOfTheChosenMajor()
	{
		CoreTests.Codes();
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/zyxwscdsearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/zyxwscdsearch.aspx");
		Assert.Contains("<td>测试工程硕士</td><td>测试一院</td><td>一院工程硕士</td>", b.Html);
		Assert.Contains(">王导师</a>", b.Html);
		Assert.DoesNotContain("张一", b.Html);	// xsfl 1x: not a professional degree student
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C1" }, "$SearchYxZy1$drpyx");
		b.Post(new() { ["SearchYxZy1$drpzy"] = "C185", ["SeachSel1$drpField"] = "" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("(共:0人)", b.Html);
	}
}
