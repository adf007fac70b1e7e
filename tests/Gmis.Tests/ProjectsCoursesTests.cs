using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>projects-courses: 学位点类别代码维护(DegreeCodePage), 学科类别代码维护(DisciplineCodePage), 学位点基本信息(DegreePointInfoPage, xwdjbxx_edit), 重点学科信息录入(zdxkjbxx_edit), 重点学科信息查询(zdxkjbxxSearch), 重点学科经费(zdxkjbxx_xkjf, zdxkjbxx_xkjf_edit, zdxkjbxx_xkjf_view).</summary>
[Collection("site")]
public class ProjectsCoursesTests
{
	static string Cmd(Browser b, string after, string id) => "$" + Regex.Match(b.Html, Regex.Escape(after) + ".*?__doPostBack\\(&#39;([^&]*\\$" + id + ")&#39;", RegexOptions.Singleline).Groups[1].Value;

	[Theory]
	[InlineData("DegreeCodePage", "P1")]
	[InlineData("DisciplineCodePage", "P2")]
	public void CodesAreAddedEditedAndDeleted(string page, string code)
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains($"<a href=\"DesignatedCourses/{page}.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get($"DesignatedCourses/{page}.aspx");
		Assert.Contains("alert('名称不可为空!')", b.Post(new() { ["txtdm"] = code }, Cmd(b, "", "btnAdd")));
		b.Get($"DesignatedCourses/{page}.aspx");
		b.Post(new() { ["txtdm"] = code, ["txtmc"] = "测试类别" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("alert('代码不可重复，请确定后输入!')", b.Post(new() { ["txtdm"] = code, ["txtmc"] = "重复" }, Cmd(b, "", "btnAdd")));
		b.Get($"DesignatedCourses/{page}.aspx");
		Assert.Matches($"lbldm\">{code}</span></td><td>测试类别</td>", b.Html);
		b.Post(new(), Cmd(b, $">{code}<", "btnEdit"));
		b.Post(new() { ["txtdm1"] = code + "X", ["txtmc1"] = "改后类别" }, Cmd(b, "", "btnUpdate"));
		Assert.Matches($"lbldm\">{code}X</span></td><td>改后类别</td>", b.Html);
		b.Post(new(), Cmd(b, $">{code}X<", "LinkButton1"));
		Assert.DoesNotContain($">{code}X<", b.Html);
	}

	[Fact]
	public void DegreePointsAreAddedQueriedEditedAndDeleted()
	{
		Site.Sql("insert into py_zy (zydm, mc) values ('PC0101', N'测试学位点专业') insert into py_xs (xsbh, xsmc) values ('PC1', N'测试学院') insert into dm_xwdlb (dm, dmmc) values ('PL', N'测试点类')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"DesignatedCourses/DegreePointInfoPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("DesignatedCourses/DegreePointInfoPage.aspx");
		b.Post(new(), "$cmdAdd");
		Assert.Contains("alert('请调整研究方向内容，控制在100字以内！')", b.Post(new() { ["drpzy"] = "PC0101", ["txtyjfx"] = new string('方', 101) }, "$cmdAdd"));
		b.Post(new() { ["drpzy"] = "PC0101", ["drplb"] = "PL", ["drpyx"] = "PC1", ["txtyjfx"] = "测试方向", ["txtlxr"] = "联系人甲", ["txtpzsj"] = "2020-05-06" }, "$cmdAdd");
		b.Post(new() { ["drpzy"] = "PC0101" }, "btnSearch.x");
		Assert.Matches("<td>PC0101</td><td>测试学位点专业</td><td>&nbsp;</td><td>测试点类</td><td>2020-05-06</td><td>测试方向</td><td>测试学院</td><td>联系人甲</td>", b.Html);
		b.Post(new(), Cmd(b, ">PC0101<", "btnEdit"));
		Assert.Contains("value=\"联系人甲\"", b.Html);
		b.Post(new() { ["txtlxr"] = "联系人乙" }, "$cmdAdd");
		b.Post(new() { ["drpzy"] = "PC0101" }, "btnSearch.x");
		Assert.Contains("<td>联系人乙</td>", b.Html);
		b.Post(new(), Cmd(b, ">PC0101<", "LinkButton1"));
		Assert.DoesNotContain(">PC0101<", b.Html);
	}

	/// <summary>Adds a key discipline (重点学科) through zdxkjbxx_edit, finds it by its college, edits it; returns its id.</summary>
	static string AddDiscipline(Browser b, string name, string college)
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, @p1)", college, name + "学院");
		Assert.Contains("<a href=\"DesignatedCourses/zdxkjbxx_edit.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("DesignatedCourses/zdxkjbxx_edit.aspx");
		b.Post(new() { ["txtxkmc"] = name, ["txtxkdm"] = "0701", ["txtYXSH"] = college, ["txtpc"] = "第一批", ["txtxkfzr"] = "负责人甲" }, "$cmdAdd");
		Assert.EndsWith("zdxkjbxxSearch.aspx", b.Url.AbsolutePath);
		return Regex.Match(b.Post(new() { ["drpyx"] = college }, "btnSearch.x"), "zdxkjbxx_edit.aspx\\?id=(\\d+)").Groups[1].Value;
	}

	[Fact]
	public void KeyDisciplinesAreAddedFoundByCollegeAndEdited()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		var id = AddDiscipline(b, "测试重点学科", "PC2");
		Assert.Matches("<td>0701</td><td>测试重点学科</td><td>测试重点学科学院</td><td>&nbsp;</td><td>&nbsp;</td><td>第一批</td>", b.Html);
		b.Get("DesignatedCourses/zdxkjbxx_edit.aspx?id=" + id);
		Assert.Contains("value=\"负责人甲\"", b.Html);
		b.Post(new() { ["txtpc"] = "第二批" }, "$cmdAdd");
		Assert.Contains("<td>第二批</td>", b.Post(new() { ["drpyx"] = "PC2" }, "btnSearch.x"));
	}

	[Fact]
	public void DisciplineFundsAreAddedListedEditedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		var id = AddDiscipline(b, "经费重点学科", "PC3");
		Assert.Contains("<a href=\"DesignatedCourses/zdxkjbxx_xkjf.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("DesignatedCourses/zdxkjbxx_xkjf.aspx");
		b.Post(new(), "$cmdAdd");
		b.Post(new() { ["drpzdxk"] = id, ["txtdwjf"] = "50万", ["txtbkrq"] = "2021-03-04", ["txtnd"] = "2021", ["txtjbr"] = "经办甲" }, "$cmdAdd");
		Assert.EndsWith("zdxkjbxx_xkjf.aspx", b.Url.AbsolutePath);
		b.Post(new() { ["drpzdxk"] = id }, "btnSearch.x");
		Assert.Matches("<td>50万</td><td>2021-03-04</td><td>&nbsp;</td><td>2021</td><td>经办甲</td>", b.Html);
		b.Post(new(), Cmd(b, ">50万<", "btnEdit"));
		b.Post(new() { ["txtdwjf"] = "60万" }, "$cmdAdd");
		Assert.Contains("<td>60万</td><td>2021-03-04</td>", b.Get("DesignatedCourses/zdxkjbxx_xkjf_view.aspx?id=" + id));
		b.Get("DesignatedCourses/zdxkjbxx_xkjf.aspx");
		b.Post(new() { ["drpzdxk"] = id }, "btnSearch.x");
		b.Post(new(), Cmd(b, ">60万<", "LinkButton1"));
		Assert.DoesNotContain(">60万<", b.Html);
	}
}
