using Xunit;

namespace Gmis.Tests;

/// <summary>grades-2: MajorDegreePrint (专业学位成绩单打印).</summary>
[Collection("site")]
public class Grades2Tests
{
	[Fact]
	public void ListsCreditsAndPrintsTheChosenStudents()
	{
		CoreTests.Codes();
		Site.Sql("insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('C0003', '1', 'MK01', 90, 3, '1'), ('C0003', '1', 'MK02', 80, 1, '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Grades/MajorDegreePrint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/MajorDegreePrint.aspx");
		b.Post(new() { ["StudentIdFromBox"] = "C0003" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>测试一院</td><td>2024-09-01</td><td>4.0</td><td>3.0</td>", b.Html);
		Assert.Contains("alert('请选择要打印的学生!')", b.Post(new(), "$linkPrint"));
		b.Post(new() { ["chkSel"] = "on" }, "$linkPrint");
		Assert.Contains("window.open('yx_zyxwscjdprint1.aspx')", b.Html);
	}
}
