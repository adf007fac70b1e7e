/*
 * End-to-end tests for the faculty assistant pages. Each fact seeds its own college, student,
 * posts and applications with Site.Sql, then drives the pages through an admin Browser and asserts
 * on the returned HTML and, through Check, on the database rows. The posts and applications move
 * through numbered status values as the pages act on them, and the checks follow each step.
 * Student, Applied and Filter set up and open the lists. Every fact passes unique college codes
 * (FA…, FB…, FC…) to these helpers, because the inserts are not guarded and the rows are looked up
 * later by names built from those codes.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>Faculty: 助教/助研/助管管理 and their statistics; 岗位申报, 审核; students' 岗位申请审核, 面试, 聘用, 考核, 津贴发放, 考核审核.</summary>
[Collection("site")]
public class FacultyTests
{
	/// <summary>
	/// Each call builds a new Browser logged in with the admin account, so a test can open a second
	/// session when it needs one.
	/// </summary>
	static Browser Admin()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		return b;
	}

	/// <summary>
	/// Delegates to Grades1Tests.Check, so both classes report a false SQL condition the same way.
	/// </summary>
	static void Check(string cond) => Grades1Tests.Check(cond);

	/// <summary>
	/// Each code is inserted only when absent, so every test can call this and a repeat call
	/// changes nothing. The lb and gwlx values '1', '2' and '3' used below refer to these rows.
	/// </summary>
	static void Codes()
	{
		Site.Sql("if not exists (select * from dm_szlb where szlbm='1') insert into dm_szlb values ('1', N'助教')");
		Site.Sql("if not exists (select * from dm_szlb where szlbm='2') insert into dm_szlb values ('2', N'助研')");
		Site.Sql("if not exists (select * from dm_szlb where szlbm='3') insert into dm_szlb values ('3', N'助管')");
	}

	/// <summary>A college of its own with one student.</summary>
	static void Student(string yx, string xh, string xm)
	{
		// Neither insert guards against an existing row, so each caller must use a college code
		// and student number no other test uses.
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, @p1)", yx, "学院" + yx);
		Site.Sql("insert into xj (xh, xm, yxsh, nj, zydm, xsfl) values (@p0, @p1, @p2, '2026', '0101', '1')", xh, xm, yx);
	}

	[Fact]
	public void AssistantPagesSaveEachStudentsGrantAndCardAndTheStatisticsSumThem()
	{
		Codes();
		var b = Admin();
		var menu = b.Get("leftmenu.aspx?ma=18");
		// Each tuple holds a page, the ids that page gives its year box and college list (these
		// differ between pages), the lb code the page saves under, and a distinct college. lb also
		// varies the typed values: for lb '1' the card is 62221 and the amount 301.
		foreach (var (page, year, college, lb, yx) in new[] { ("AssistantList", "YearText", "CollegeList", "1", "FA1"), ("ResearchAssistantGrantPage", "YearTextBox", "DepartmentList", "2", "FA2"), ("AdminAssistantList", "YearText", "CollegeList", "3", "FA3") })
		{
			Student(yx, yx + "01", "助" + lb);
			Assert.Contains("Faculty/" + page + ".aspx", menu);
			b.Get("Faculty/" + page + ".aspx");
			// A search without a year must be refused with the empty-year message.
			Assert.Contains("年度不可为空", b.Post(new() { [college] = yx }, "btnSearch.x"));
			var html = b.Post(new() { [year] = "2091", [college] = yx }, "btnSearch.x");
			Assert.Contains(yx + "01", html);
			Assert.Contains("保存成功", b.Post(new() { ["dgData$ctl02$txtygdw"] = "图书馆", ["dgData$ctl02$txtyhkh"] = "6222" + lb, ["dgData$ctl02$txtje"] = "30" + lb }, "$cmdAdd"));
			// For lb '2' this expects amount 302 under year 2091 in xj_szxxb and card 62222 on the
			// student's xj row, so one save writes two tables.
			Check($"(select je from xj_szxxb where xh='{yx}01' and nd='2091' and lb='{lb}' and ygdw=N'图书馆')=30{lb} and (select yhkh from xj where xh='{yx}01')='6222{lb}'");
			// saved again: the year's record is replaced, not doubled
			b.Post(new() { ["dgData$ctl02$txtje"] = "40" + lb }, "$cmdAdd");
			// The sum covers every row of the student for 2091, so it proves the second save
			// replaced the first. For lb '2' it must be 402 alone, while a kept 302 would make
			// 704.
			Check($"(select sum(je) from xj_szxxb where xh='{yx}01' and nd='2091')=40{lb}");
		}
		// Each statistics page is queried for the year used above, with its own id for the year
		// box.
		foreach (var (page, year, lb, title) in new[] { ("AssistantStats", "YearText", "1", "助教统计"), ("MajorStatisticsPage", "YearTextBox", "2", "助研统计"), ("zgtj", "txtnd", "3", "助管统计") })
		{
			Assert.Contains("Faculty/" + page + ".aspx", menu);
			b.Get("Faculty/" + page + ".aspx");
			var html = b.Post(new() { [year] = "2091" }, "btnSearch.x");
			Assert.Contains(title, html);
			// Newlines are stripped so cells rendered on separate lines still match. For lb '1'
			// the row must read college 学院FA1, 1 student and 401.00, the amount from the replacing
			// save.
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
		// Pressing add on the declaration list leads to szsgsbadd.aspx, checked by the path.
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("szsgsbadd.aspx", b.Url.AbsolutePath);
		Assert.Contains("txtkcmc", b.Post(new() { ["drpgwlx"] = "1" }, "$drpgwlx"));	// a 助教 post shows its course
		// The add form names college FB1, two people wanted, a contact, the dates, and the course
		// with its teacher. Saving returns to the list page.
		b.Post(new() { ["drpyx"] = "FB1", ["txtgwxx"] = "FB实验课助教", ["txtgwxqrs"] = "2", ["txtlxr"] = "李", ["txtgwpyksrq"] = "2026-09-01", ["txtgwpyjzrq"] = "2027-01-15", ["txtkcmc"] = "FB高等数学", ["txtzjjs"] = "王" }, "$cmdAdd");
		Assert.EndsWith("szsgsb.aspx", b.Url.AbsolutePath);
		// The join needs the course row in sz_bmgwsbb_zj to carry the new post's gwid. A fresh
		// declaration has status '0' and yqrs 2.
		Check("exists (select * from sz_bmgwsbb a join sz_bmgwsbb_zj z on z.gwid=a.gwid where a.gwxx=N'FB实验课助教' and a.yxsh='FB1' and a.gwlx='1' and a.status='0' and a.yqrs=2 and a.gwksrq='2026-09-01' and z.kcmc=N'FB高等数学' and z.zjjs=N'王')");
		var html = b.Post(new() { ["SearchYx1$drpyx"] = "FB1" }, "btnSearch.x");
		Assert.Contains("FB实验课助教", html);
		// LinkButton2 of the first grid row opens the edit page, which carries the post's gwid in
		// the query string.
		b.Post(new(), "$dgData$ctl01$LinkButton2");
		Assert.Contains("gwid=", b.Url.Query);
		b.Post(new() { ["txtgwxx"] = "FB实验课助教二", ["txtkcmc"] = "FB线性代数" }, "$cmdAdd");
		// Editing changes both the post text and its course row in place.
		Check("exists (select * from sz_bmgwsbb a join sz_bmgwsbb_zj z on z.gwid=a.gwid where a.gwxx=N'FB实验课助教二' and z.kcmc=N'FB线性代数')");

		b.Get("Faculty/szsgsh.aspx");
		Assert.Contains("FB实验课助教二", b.Post(new() { ["SearchYx1$drpyx"] = "FB1" }, "btnSearch.x"));
		// On the review list the same link opens szsgshcheck.aspx, and that page shows the course
		// entered while editing.
		b.Post(new(), "$dgData$ctl01$LinkButton2");
		Assert.EndsWith("szsgshcheck.aspx", b.Url.AbsolutePath);
		Assert.Contains("FB线性代数", b.Html);
		b.Post(new() { ["txtyxyj"] = "同意" }, "$cmdAdd");
		// Approval sets status '1' and stores the typed opinion.
		Check("exists (select * from sz_bmgwsbb where gwxx=N'FB实验课助教二' and status='1' and yjsbshyj=N'同意')");
		// With rdosh chosen, the review list shows posts already reviewed, which now include the
		// approved one.
		Assert.Contains("FB实验课助教二", b.Post(new() { ["SearchYx1$drpyx"] = "FB1", ["sh"] = "rdosh" }, "$rdosh"));

		// a 助管 post changed to a 助教 post keeps the course entered with the change
		Site.Sql("insert into sz_bmgwsbb (gwlx, termcode, yxsh, gwxx, gwksrq, gwjzrq, status) select '3', max(termcode), 'FB1', N'FB改类岗位', '2026-09-01', '2027-01-15', '0' from py_tabterm");
		// The type-'3' post inserted above has no course row and takes the largest termcode in
		// py_tabterm, so FB1 now lists more than one post.
		b.Get("Faculty/szsgsb.aspx");
		html = b.Post(new() { ["SearchYx1$drpyx"] = "FB1" }, "btnSearch.x");
		// Because several FB1 posts are listed, the <tr> holding FB改类岗位 is picked out first and
		// the LinkButton2 name inside it is captured. [^;&]* stops at the ; or & around it in the
		// row's script, leaving just the control name, which gets a leading $.
		b.Post(new(), "$" + Regex.Match(Regex.Matches(html, "<tr.*?</tr>", RegexOptions.Singleline).First(m => m.Value.Contains("FB改类岗位")).Value, "([^;&]*\\$LinkButton2)").Groups[1].Value);
		// Switching the type to '1' on the edit page makes the course box appear for a post that
		// had none.
		Assert.Contains("txtkcmc", b.Post(new() { ["drpgwlx"] = "1" }, "$drpgwlx"));
		b.Post(new() { ["txtkcmc"] = "FB概率论" }, "$cmdAdd");
		Check("exists (select * from sz_bmgwsbb a join sz_bmgwsbb_zj z on z.gwid=a.gwid where a.gwxx=N'FB改类岗位' and a.gwlx='1' and z.kcmc=N'FB概率论')");
		// Removes the retyped post and its course row, so they are not in FB1's list during the
		// deletion step that follows.
		Site.Sql("delete sz_bmgwsbb_zj where gwid in (select gwid from sz_bmgwsbb where gwxx=N'FB改类岗位'); delete sz_bmgwsbb where gwxx=N'FB改类岗位'");

		// a declaration not yet approved is deleted from its list
		Site.Sql("insert into sz_bmgwsbb (gwlx, termcode, yxsh, gwxx, status) select '3', max(termcode), 'FB1', N'FB待删岗位', '0' from py_tabterm");
		// The post to delete was inserted directly with status '0' and no dates.
		b.Get("Faculty/szsgsb.aspx");
		Assert.Contains("FB待删岗位", b.Post(new() { ["SearchYx1$drpyx"] = "FB1" }, "btnSearch.x"));
		// LinkButton1 in the first row deletes it, and the list returned by that post must no
		// longer show it.
		Assert.DoesNotContain("FB待删岗位", b.Post(new(), "$dgData$ctl01$LinkButton1"));
		Check("not exists (select * from sz_bmgwsbb where gwxx=N'FB待删岗位')");
	}
	/// <summary>A 助教 post of college yx in the last term (the pages' first term) with its course, and a student of the college who applied for it.</summary>
	static void Applied(string yx, string xh)
	{
		// Codes and Student run first, so code '1' and the college and student exist before the
		// post and the application refer to them.
		Codes();
		Student(yx, xh, "申" + yx);
		// The post gets the largest termcode in py_tabterm and status '1'. Later statements find
		// it by the name yx + 岗位, so each college code may be used by only one call.
		Site.Sql("insert into sz_bmgwsbb (gwlx, fbrq, termcode, yxsh, gwxx, gwksrq, gwjzrq, gwzgnr, status) select '1', '2026-09-01', max(termcode), @p0, @p1, '2026-09-01', '2027-01-15', N'批改作业', '1' from py_tabterm", yx, yx + "岗位");
		Site.Sql("insert into sz_bmgwsbb_zj (gwid, kcmc) select gwid, @p1 from sz_bmgwsbb where gwxx=@p0", yx + "岗位", yx + "课程");
		// The application starts at status '0', the state the first review list lists.
		Site.Sql("insert into sz_xsgwsqb (xh, gwid, termcode, sqrq, sqgwly, status) select @p0, gwid, termcode, '2026-09-05', N'有经验', '0' from sz_bmgwsbb where gwxx=@p1", xh, yx + "岗位");
	}

	/// <summary>Opens a list and shows the 助教 posts of college yx, with radio (of group sh) chosen if given.</summary>
	static string Filter(Browser b, string page, string yx, string radio = null)
	{
		b.Get("Faculty/" + page + ".aspx");
		// The pages name their type filter differently, so all four candidate names are sent with
		// '1' to select the 助教 posts that Applied creates.
		var f = new Dictionary<string, string> { ["SearchYx1$drpyx"] = yx, ["drpgwlx"] = "1", ["drpPostType"] = "1", ["PostTypeList"] = "1" };
		if (radio == null) return b.Post(f, "btnSearch.x");
		f["sh"] = radio;
		// When a radio is given, the post names the radio itself as the target in place of the
		// search button, with group sh set to it.
		return b.Post(f, "$" + radio);
	}

	[Fact]
	public void AnApplicationIsReviewedInterviewedAndTheStudentHired()
	{
		Applied("FC1", "FC101");
		Applied("FC2", "FC201");
		// FC101 applied the term before too, with other reasons and opinions
		Site.Sql("update sz_xsgwsqb set termcode=termcode-1, sqgwly=N'上学期理由', yjsbyj=N'上学期意见' where xh='FC101'; insert into sz_xsgwsqb (xh, gwid, termcode, sqrq, sqgwly, status) select xh, gwid, termcode+1, sqrq, N'有经验', '0' from sz_xsgwsqb where xh='FC101'");
		var b = Admin();
		var menu = b.Get("leftmenu.aspx?ma=18");
		foreach (var p in new[] { "szgwsh", "szgwms", "szgwpy" }) Assert.Contains("Faculty/" + p + ".aspx", menu);
		// FC101 passes the interview and FC201 fails it. Both go through the same review and
		// interview steps.
		foreach (var (yx, xh, pass) in new[] { ("FC1", "FC101", true), ("FC2", "FC201", false) })
		{
			Assert.Contains(xh, Filter(b, "szgwsh", yx));
			b.Post(new(), "$dgData$ctl01$LinkUpdate");
			Assert.EndsWith("szgwshcheck.aspx", b.Url.AbsolutePath);
			Assert.Contains(yx + "课程", b.Html);	// a 助教 post shows its course
			Assert.Contains("有经验", b.Html);	// the application of the term chosen
			b.Post(new() { ["txtsgbmyj"] = "部门同意", ["txtyjsbyj"] = "研究生部同意" }, "$cmdAdd");
			// Only the current-term application can match, because the moved one still holds 上学期意见
			// as its yjsbyj.
			Check($"exists (select * from sz_xsgwsqb where xh='{xh}' and status='1' and sgbmyj=N'部门同意' and yjsbyj=N'研究生部同意')");
			Assert.Contains(xh, Filter(b, "szgwsh", yx, "rdosh"));

			// A reviewed application appears on the interview list marked 未面试.
			Assert.Contains("未面试", Filter(b, "szgwms", yx));
			b.Post(new(), "$dgData$ctl01$LinkUpdate");
			Assert.EndsWith("szgwmscheck.aspx", b.Url.AbsolutePath);
			Assert.Contains("研究生部同意", b.Html);
			// A failed interview also posts radio tg as btntg1 together with a reason.
			b.Post(pass ? new() { ["txtmsjl"] = "良好" } : new() { ["txtmsjl"] = "一般", ["tg"] = "btntg1", ["txtwtgyy"] = "时间冲突" }, "$cmdAdd");
		}
		// Passing moves the application to status '2' with sfpy '1' and a date in pyrq. Failing
		// leaves status '1', sets sfpy '0' and keeps the reason in wlyyy.
		Check("exists (select * from sz_xsgwsqb where xh='FC101' and status='2' and sfpy='1' and msjl=N'良好' and pyrq is not null)");
		Check("exists (select * from sz_xsgwsqb where xh='FC201' and status='1' and sfpy='0' and wlyyy=N'时间冲突')");
		Assert.Contains("FC101", Filter(b, "szgwms", "FC1", "rdosh"));
		Assert.Contains("FC201", Filter(b, "szgwms", "FC2"));	// not passed: still to be interviewed
		// The hire list shows 己聘用 for the passed student under rdosh, and 未聘用 for the other with
		// no radio chosen.
		Assert.Contains("己聘用", Filter(b, "szgwpy", "FC1", "rdosh"));
		Assert.Contains("未聘用", Filter(b, "szgwpy", "FC2"));
	}

	[Fact]
	public void AReviewListReopensOnThePostTypeItWasLeftAt()
	{
		Applied("FG1", "FG101");
		Site.Sql("update sz_bmgwsbb set gwlx='3' where gwxx=N'FG1岗位'");	// a 助管 post
		var b = Admin();
		foreach (var gwlx in new[] { "", "3" })	// 全部, 助管
		{
			b.Get("Faculty/szgwsh.aspx");
			// The type filter is set to blank and then to '3' before the application is opened,
			// and both settings list this type-'3' post.
			b.Post(new() { ["SearchYx1$drpyx"] = "FG1", ["drpgwlx"] = gwlx }, "btnSearch.x");
			b.Post(new(), "$dgData$ctl01$LinkUpdate");
			// A plain GET back to the list must still show FG101. That needs the list to reopen on
			// the filter in force when it was left, since a type-'1' filter would hide this post.
			Assert.Contains("FG101", b.Get("Faculty/szgwsh.aspx"));
		}
		// The interview and hire lists were not opened here before, and each starts on the
		// blank-valued 全部 option.
		foreach (var p in new[] { "szgwms", "szgwpy" })
			Assert.Contains("<option selected=\"selected\" value=\"\">全部</option>", b.Get("Faculty/" + p + ".aspx"));
	}

	[Fact]
	public void AHiredStudentIsAssessedPaidAndTheAssessmentApproved()
	{
		Applied("FD1", "FD101");
		// The application is marked hired, and the next line gives it an assessment row in status
		// '0'. The checks below expect that row to reach 1 when assessed, 2 when paid and 3 when
		// approved.
		Site.Sql("update sz_xsgwsqb set status='2', sfpy='1' where xh='FD101'");
		Site.Sql("insert into sz_xsgwkhb (xh, gwid, termcode, status) select xh, gwid, termcode, '0' from sz_xsgwsqb where xh='FD101'");
		// Grade code '1' is what drpGrade posts below. It is inserted only when absent.
		Site.Sql("if not exists (select * from dm_szkhdj where dm='1') insert into dm_szkhdj values ('1', N'优秀')");
		var b = Admin();
		var menu = b.Get("leftmenu.aspx?ma=18");
		foreach (var p in new[] { "PostAssessmentPage", "gwjtffgl", "PostApprovalPage" }) Assert.Contains("Faculty/" + p + ".aspx", menu);
		Assert.Contains("未考核", Filter(b, "PostAssessmentPage", "FD1"));
		b.Post(new(), "$dgData$ctl01$LinkUpdate");
		Assert.EndsWith("PostAssessmentEditPage.aspx", b.Url.AbsolutePath);
		// The edit page shows the post's gwzgnr text set by Applied.
		Assert.Contains("批改作业", b.Html);
		b.Post(new() { ["txtTotalScore"] = "92", ["drpGrade"] = "1", ["drpAnnualStatus"] = "能", ["txtOtherComments"] = "认真" }, "$cmdAdd");
		Assert.EndsWith("PostAssessmentPage.aspx", b.Url.AbsolutePath);
		Check("exists (select * from sz_xsgwkhb where xh='FD101' and status='1' and zhpj='92' and pjdj='1' and nfsr=N'能' and qtjy=N'认真')");
		Assert.Contains("己考核", Filter(b, "PostAssessmentPage", "FD1", "rdosh"));

		Assert.Contains("FD101", Filter(b, "gwjtffgl", "FD1"));
		// The first row's amount box is filled, and saving stores 600 in ffje with status '2'.
		b.Post(new() { ["dgData$ctl01$txtje"] = "600" }, "$cmdAdd");
		Check("exists (select * from sz_xsgwkhb where xh='FD101' and status='2' and ffje=600)");
		// Radio rdoffje lists the rows already paid.
		Assert.Contains("FD101", Filter(b, "gwjtffgl", "FD1", "rdoffje"));

		// The approval list shows the amount with two decimals.
		Assert.Contains("600.00", Filter(b, "PostApprovalPage", "FD1"));
		b.Post(new(), "$dgData$ctl01$LinkUpdate");
		Check("exists (select * from sz_xsgwkhb where xh='FD101' and status='3')");
		Assert.Contains("FD101", Filter(b, "PostApprovalPage", "FD1", "rdosh"));
	}
	[Fact]
	public void AStudentWithTwoPostsIsAssessedAndApprovedOnTheChosenPostOnly()
	{
		// FE101 applied through Applied. FE102 joins the same college, and a second post 'FE1岗位二'
		// with duties 答疑 follows.
		Applied("FE1", "FE101");
		Site.Sql("insert into xj (xh, xm, yxsh, nj, zydm, xsfl) values ('FE102', N'申FE1乙', 'FE1', '2026', '0101', '1')");
		Site.Sql("insert into sz_bmgwsbb (gwlx, fbrq, termcode, yxsh, gwxx, gwksrq, gwjzrq, gwzgnr, status) select '1', '2026-09-01', max(termcode), 'FE1', N'FE1岗位二', '2026-09-01', '2027-01-15', N'答疑', '1' from py_tabterm");
		Site.Sql("insert into sz_xsgwsqb (xh, gwid, termcode, sqrq, status, sfpy) select 'FE101', gwid, termcode, '2026-09-06', '2', '1' from sz_bmgwsbb where gwxx=N'FE1岗位二'");
		Site.Sql("insert into sz_xsgwsqb (xh, gwid, termcode, sqrq, status, sfpy) select 'FE102', gwid, termcode, '2026-09-06', '2', '1' from sz_bmgwsbb where gwxx=N'FE1岗位二'");	// another student on the second post
		// Marks every application of FE101, on either post, as hired.
		Site.Sql("update sz_xsgwsqb set status='2', sfpy='1' where xh='FE101'");
		// Each of the three applications (FE101 on two posts, FE102 on one) gets its own
		// assessment row in status '0'. The pages must therefore act on one row chosen by both
		// student and post.
		Site.Sql("insert into sz_xsgwkhb (xh, gwid, termcode, status) select xh, gwid, termcode, '0' from sz_xsgwsqb where xh in ('FE101', 'FE102')");
		var b = Admin();
		var html = Filter(b, "PostAssessmentPage", "FE1");
		Assert.Contains("FE1岗位二", html);
		// The tempered pattern stays inside one <tr> that mentions FE101 and then FE1岗位二, and
		// captures the first LinkUpdate name after them. This picks FE101's row for the second
		// post, not its first post or FE102's row.
		b.Post(new(), "$" + Regex.Match(html, "<tr(?:(?!</tr>).)*FE101(?:(?!</tr>).)*FE1岗位二(?:(?!</tr>).)*?(dgData\\$ctl\\d+\\$LinkUpdate)", RegexOptions.Singleline).Groups[1].Value);
		Assert.EndsWith("PostAssessmentEditPage.aspx", b.Url.AbsolutePath);
		Assert.Contains("答疑", b.Html);	// the chosen post's duties
		b.Post(new() { ["txtTotalScore"] = "88", ["drpGrade"] = "1", ["drpAnnualStatus"] = "能" }, "$cmdAdd");
		Check("exists (select * from sz_xsgwkhb a join sz_bmgwsbb c on c.gwid=a.gwid where a.xh='FE101' and c.gwxx=N'FE1岗位二' and a.status='1' and a.zhpj='88')");
		Check("exists (select * from sz_xsgwkhb a join sz_bmgwsbb c on c.gwid=a.gwid where a.xh='FE101' and c.gwxx=N'FE1岗位' and a.status='0' and a.zhpj is null)");	// the other post is not assessed
		Assert.DoesNotContain("FE102", Filter(b, "PostAssessmentPage", "FE1", "rdosh"));	// the other student on the post is not assessed
		Assert.Contains("FE102", Filter(b, "PostAssessmentPage", "FE1"));

		html = Filter(b, "gwjtffgl", "FE1");
		// Takes the name of the first amount box after the first mention of FE1岗位二. The full name
		// matters, because FE1岗位 is a prefix of it.
		var je = Regex.Match(html, "FE1岗位二.*?name=\"(dgData\\$ctl\\d+\\$txtje)\"", RegexOptions.Singleline).Groups[1].Value;
		b.Post(new() { [je] = "500" }, "$cmdAdd");
		Check("exists (select * from sz_xsgwkhb a join sz_bmgwsbb c on c.gwid=a.gwid where a.xh='FE101' and c.gwxx=N'FE1岗位二' and a.status='2' and a.ffje=500)");
		// ffje stays null on FE101's first post, so the payment reached one row only.
		Check("exists (select * from sz_xsgwkhb a join sz_bmgwsbb c on c.gwid=a.gwid where a.xh='FE101' and c.gwxx=N'FE1岗位' and a.status='0' and a.ffje is null)");

		html = Filter(b, "PostApprovalPage", "FE1");
		// The approval link is likewise taken from the first row after the second post's name.
		b.Post(new(), "$" + Regex.Match(html, "FE1岗位二.*?(dgData\\$ctl\\d+\\$LinkUpdate)", RegexOptions.Singleline).Groups[1].Value);
		Check("exists (select * from sz_xsgwkhb a join sz_bmgwsbb c on c.gwid=a.gwid where a.xh='FE101' and c.gwxx=N'FE1岗位二' and a.status='3')");
		Check("exists (select * from sz_xsgwkhb a join sz_bmgwsbb c on c.gwid=a.gwid where a.xh='FE101' and c.gwxx=N'FE1岗位' and a.status='0')");
	}
}
