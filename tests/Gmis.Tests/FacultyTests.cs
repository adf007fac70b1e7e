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

	[Fact]
	public void ACollegeDeclaresAPostWithItsCourseEditsItAndTheGraduateSchoolApprovesIt()
	{
		Codes();
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('FB1', N'学院FB1')");
		var b = Admin();
		var menu = b.Get("leftmenu.aspx?ma=18");
		Assert.Contains("Faculty/szsgsb.aspx", menu);
		Assert.Contains("Faculty/szsgsh.aspx", menu);
		b.Get("Faculty/szsgsb.aspx");
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("szsgsbadd.aspx", b.Url.AbsolutePath);
		Assert.Contains("txtkcmc", b.Post(new() { ["drpgwlx"] = "1" }, "$drpgwlx"));	// a 助教 post shows its course
		b.Post(new() { ["drpyx"] = "FB1", ["txtgwxx"] = "FB实验课助教", ["txtgwxqrs"] = "2", ["txtlxr"] = "李", ["txtgwpyksrq"] = "2026-09-01", ["txtgwpyjzrq"] = "2027-01-15", ["txtkcmc"] = "FB高等数学", ["txtzjjs"] = "王" }, "$cmdAdd");
		Assert.EndsWith("szsgsb.aspx", b.Url.AbsolutePath);
		Check("exists (select * from sz_bmgwsbb a join sz_bmgwsbb_zj z on z.gwid=a.gwid where a.gwxx=N'FB实验课助教' and a.yxsh='FB1' and a.gwlx='1' and a.status='0' and a.yqrs=2 and a.gwksrq='2026-09-01' and z.kcmc=N'FB高等数学' and z.zjjs=N'王')");
		var html = b.Post(new() { ["SearchYx1$drpyx"] = "FB1" }, "btnSearch.x");
		Assert.Contains("FB实验课助教", html);
		b.Post(new(), "$dgData$ctl01$LinkButton2");
		Assert.Contains("gwid=", b.Url.Query);
		b.Post(new() { ["txtgwxx"] = "FB实验课助教二", ["txtkcmc"] = "FB线性代数" }, "$cmdAdd");
		Check("exists (select * from sz_bmgwsbb a join sz_bmgwsbb_zj z on z.gwid=a.gwid where a.gwxx=N'FB实验课助教二' and z.kcmc=N'FB线性代数')");

		b.Get("Faculty/szsgsh.aspx");
		Assert.Contains("FB实验课助教二", b.Post(new() { ["SearchYx1$drpyx"] = "FB1" }, "btnSearch.x"));
		b.Post(new(), "$dgData$ctl01$LinkButton2");
		Assert.EndsWith("szsgshcheck.aspx", b.Url.AbsolutePath);
		Assert.Contains("FB线性代数", b.Html);
		b.Post(new() { ["txtyxyj"] = "同意" }, "$cmdAdd");
		Check("exists (select * from sz_bmgwsbb where gwxx=N'FB实验课助教二' and status='1' and yjsbshyj=N'同意')");
		Assert.Contains("FB实验课助教二", b.Post(new() { ["SearchYx1$drpyx"] = "FB1", ["sh"] = "rdosh" }, "$rdosh"));

		// a declaration not yet approved is deleted from its list
		Site.Sql("insert into sz_bmgwsbb (gwlx, termcode, yxsh, gwxx, status) select '3', max(termcode), 'FB1', N'FB待删岗位', '0' from py_tabterm");
		b.Get("Faculty/szsgsb.aspx");
		Assert.Contains("FB待删岗位", b.Post(new() { ["SearchYx1$drpyx"] = "FB1" }, "btnSearch.x"));
		Assert.DoesNotContain("FB待删岗位", b.Post(new(), "$dgData$ctl01$LinkButton1"));
		Check("not exists (select * from sz_bmgwsbb where gwxx=N'FB待删岗位')");
	}
}
