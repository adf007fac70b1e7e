using Xunit;

namespace Gmis.Tests;

/// <summary>studentrecords-1: StudentLoanPage, SupervisorTaskNotice.</summary>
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

	[Fact]
	public void TaskNoticeListsTheSupervisorsStudentsAndPrintsTheChosen()
	{
		CoreTests.Codes();
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/SupervisorTaskNotice.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/SupervisorTaskNotice.aspx");
		Assert.Contains("(共:2人)", b.Html);
		b.Post(new() { ["drpyx"] = "C1" }, "$SearchYxDs1$drpyx");	// the supervisor list follows the department
		Assert.Contains("王导师", CoreTests.Select(b.Html, "drpds"));
		b.Post(new() { ["drpds"] = "CD1" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>C0003</td><td>赵三</td><td>女</td><td>2024-09-01</td><td>测试一院</td>", b.Html);
		Assert.Contains("alert('请选择要打印的学生信息!')", b.Post(new(), "$Linkbutton1"));
		b.Post(new() { ["chkSel"] = "on" }, "$Linkbutton1");
		Assert.Contains("window.open('dsrwtzsdy1.aspx'", b.Html);
	}
}
