using Xunit;

namespace Gmis.Tests;

/// <summary>small-modules: zxdkInfo (its date box takes and returns a date).</summary>
[Collection("site")]
public class SmallModulesTests
{
	[Fact]
	public void LoanNoticeSavesItsTextAndDateAndShowsThemBack()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentLoan/zxdkInfo.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("StudentLoan/zxdkInfo.aspx");
		Assert.Contains("alert('信息内容必须输入!')", b.Post(new() { ["txtfbrq"] = "2026-09-01", ["message"] = "" }, "$cmdAdd"));
		b.Get("StudentLoan/zxdkInfo.aspx");
		b.Post(new() { ["txtfbrq"] = "2026.9.1", ["message"] = "申请须知" }, "$cmdAdd");
		b.Get("StudentLoan/zxdkInfo.aspx");
		Assert.Contains("name=\"txtfbrq\" value=\"2026-09-01\"", b.Html);
		Assert.Contains(">申请须知</textarea>", b.Html);
		b.Post(new() { ["txtfbrq"] = "2027-03-15", ["message"] = "新须知" }, "$cmdAdd");	// saved again: one row, the new date
		b.Get("StudentLoan/zxdkInfo.aspx");
		Assert.Contains("name=\"txtfbrq\" value=\"2027-03-15\"", b.Html);
		Assert.Contains(">新须知</textarea>", b.Html);
	}
}
