using Xunit;

namespace Gmis.Tests;

/// <summary>publication-faculty, Faculty half: 助教/助研/助管管理 and their statistics; 岗位申报, 审核; students' 岗位申请审核, 面试, 聘用, 考核, 津贴发放, 考核审核.</summary>
[Collection("site")]
public class FacultyTests
{
	static Browser Admin()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		return b;
	}

	static void Check(string cond) => Grades1Tests.Check(cond);

	static void Codes()
	{
		Site.Sql("if not exists (select * from dm_szlb where szlbm='1') insert into dm_szlb values ('1', N'助教')");
		Site.Sql("if not exists (select * from dm_szlb where szlbm='2') insert into dm_szlb values ('2', N'助研')");
		Site.Sql("if not exists (select * from dm_szlb where szlbm='3') insert into dm_szlb values ('3', N'助管')");
	}

	/// <summary>A college of its own with one student.</summary>
	static void Student(string yx, string xh, string xm)
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, @p1)", yx, "学院" + yx);
		Site.Sql("insert into xj (xh, xm, yxsh, nj, zydm, xsfl) values (@p0, @p1, @p2, '2026', '0101', '1')", xh, xm, yx);
	}

	[Fact]
	public void AssistantPagesSaveEachStudentsGrantAndCardAndTheStatisticsSumThem()
	{
		Codes();
		var b = Admin();
		var menu = b.Get("leftmenu.aspx?ma=18");
		foreach (var (page, year, college, lb, yx) in new[] { ("AssistantList", "YearText", "CollegeList", "1", "FA1"), ("ResearchAssistantGrantPage", "YearTextBox", "DepartmentList", "2", "FA2"), ("AdminAssistantList", "YearText", "CollegeList", "3", "FA3") })
		{
			Student(yx, yx + "01", "助" + lb);
			Assert.Contains("Faculty/" + page + ".aspx", menu);
			b.Get("Faculty/" + page + ".aspx");
			Assert.Contains("年度不可为空", b.Post(new() { [college] = yx }, "btnSearch.x"));
			var html = b.Post(new() { [year] = "2091", [college] = yx }, "btnSearch.x");
			Assert.Contains(yx + "01", html);
			Assert.Contains("保存成功", b.Post(new() { ["dgData$ctl02$txtygdw"] = "图书馆", ["dgData$ctl02$txtyhkh"] = "6222" + lb, ["dgData$ctl02$txtje"] = "30" + lb }, "$cmdAdd"));
			Check($"(select je from xj_szxxb where xh='{yx}01' and nd='2091' and lb='{lb}' and ygdw=N'图书馆')=30{lb} and (select yhkh from xj where xh='{yx}01')='6222{lb}'");
			// saved again: the year's record is replaced, not doubled
			b.Post(new() { ["dgData$ctl02$txtje"] = "40" + lb }, "$cmdAdd");
			Check($"(select sum(je) from xj_szxxb where xh='{yx}01' and nd='2091')=40{lb}");
		}
		foreach (var (page, year, lb, title) in new[] { ("AssistantStats", "YearText", "1", "助教统计"), ("MajorStatisticsPage", "YearTextBox", "2", "助研统计"), ("zgtj", "txtnd", "3", "助管统计") })
		{
			Assert.Contains("Faculty/" + page + ".aspx", menu);
			b.Get("Faculty/" + page + ".aspx");
			var html = b.Post(new() { [year] = "2091" }, "btnSearch.x");
			Assert.Contains(title, html);
			Assert.Contains("<td>学院FA" + lb + "</td><td>1</td><td>40" + lb + ".00</td>", html.Replace("\n", ""));
		}
	}
}
