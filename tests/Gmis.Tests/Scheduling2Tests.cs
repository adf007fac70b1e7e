using Xunit;

namespace Gmis.Tests;

/// <summary>scheduling-2: Scheduling pages (英语归档成绩查询, 教师密码查询, ...).</summary>
[Collection("site")]
public class Scheduling2Tests
{
	[Fact]
	public void EnglishArchiveMarkQueryOpensFromTheMenu()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/englishArchiveMarkQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		Assert.Contains("<title>英语归档成绩查询</title>", b.Get("Scheduling/englishArchiveMarkQuery.aspx"));
	}

	[Fact]
	public void TeacherPasswordQueryListsTheTeachersByCodeAndName()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'MM1', N'密码学院')");
		Site.Sql("insert into py_rkjs (jsbh, jsxm, yxsh) values ('MMJ01', N'钱一', 'MM1'), ('MMJ02', N'孙二', 'MM1'), ('MMJ03', N'钱三', 'MM1')");
		Site.Sql("insert into sys_user (userid, username, passwd) values ('MMJ01', N'钱一', 'pw1'), ('MMJ02', N'孙二', 'pw2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scheduling/jsmmcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/jsmmcx.aspx");
		b.Post(new() { ["txtxh"] = "MMJ", ["txtjsxm"] = "钱" }, "btnSearch.x");
		Assert.Contains("<td>MMJ01</td><td>钱一</td><td>pw1</td><td>密码学院</td>", b.Html);
		Assert.DoesNotContain("孙二", b.Html);
		Assert.DoesNotContain("MMJ03", b.Html);
	}
}
