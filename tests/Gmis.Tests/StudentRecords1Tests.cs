using Xunit;

namespace Gmis.Tests;

/// <summary>studentrecords-1: StudentLoanPage.</summary>
[Collection("site")]
public class StudentRecords1Tests
{
	[Fact]
	public void LoanListFiltersByDepartmentGradeAndNumber()
	{
		CoreTests.Codes();
		Site.Sql("insert into xj_xszxdk (xh, bynf, dkje, qx, jkrhkzh, jkrlxdh) values ('C0001', '2027', 8000, N'6年', '6222001', '1381'), ('C0002', '2028', 6000, N'6年', '6222002', '1382')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/StudentLoanPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/StudentLoanPage.aspx");
		Assert.Contains("<td>张一</td><td>测试一院</td><td>2027</td><td>8000.00</td>", b.Html);
		Assert.Contains("(共:2人)", b.Html);
		b.Post(new() { ["drpyx"] = "C2" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("李二", b.Html);
		b.Post(new() { ["drpyx"] = "", ["drpnj"] = "2024", ["StudentIdStart"] = "C0001", ["txtexh"] = "C0002" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("张一", b.Html);
	}
}
