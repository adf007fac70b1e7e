using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>graduation-1: 盲审学生名单(BlindReviewListPage).</summary>
[Collection("site")]
public class Graduation1Tests
{
	/// <summary>BlindReviewListPage: adds a student (existing number, not yet drawn, with a type) to the blind review list of his category, deletes him.</summary>
	[Fact]
	public void BlindReviewListAddsListsAndDeletesStudentsOfTheCategory()
	{
		Site.Sql("insert into dm_mslbdm (dm, dmmc) values ('G1', N'抽检盲审')");
		Site.Sql("insert into xj (xh, xm, xsfl, nj) values ('G1MS01', N'盲审博', '11', '2031'), ('G1MS02', N'盲审硕', '10', '2031')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/BlindReviewListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/BlindReviewListPage.aspx");
		b.Post(new(), "btnAdd.x");
		Assert.Contains("alert('请输入正确的学号！')", b.Post(new() { ["StudentIdText"] = "G1MS99" }, "btnSave"));
		Assert.Contains("alert('请输入盲审类别')", b.Post(new() { ["StudentIdText"] = "G1MS01" }, "btnSave"));
		Assert.Contains("alert('保存成功！')", b.Post(new() { ["StudentIdText"] = "G1MS01", ["BlindReviewTypeList"] = "G1" }, "btnSave"));
		b.Post(new(), "btnAdd.x");
		Assert.Contains("alert('该学生已经抽检过，请重新输入学号！')", b.Post(new() { ["StudentIdText"] = "G1MS01", ["BlindReviewTypeList"] = "G1" }, "btnSave"));
		b.Post(new() { ["xsfl"] = "StudentTypeRadio3", ["drpCode1"] = "like", ["txtxhValue"] = "G1MS" }, "Image2.x");
		Assert.Contains("<td>G1MS01</td><td>盲审博</td>", b.Html);
		Assert.Contains("<td>抽检盲审</td>", b.Html);
		b.Post(new() { ["xsfl"] = "StudentTypeRadio1" }, "Image2.x");
		Assert.DoesNotContain("<td>G1MS01</td>", b.Html);
		b.Post(new() { ["xsfl"] = "StudentTypeRadio3" }, "Image2.x");
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.DoesNotContain("<td>G1MS01</td>", b.Html);
	}
}
