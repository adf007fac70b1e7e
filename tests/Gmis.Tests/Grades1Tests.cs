/*
 * End-to-end tests for the grade pages. Each fact seeds rows with Site.Sql, mostly on top of
 * CoreTests.Codes, drives pages through an admin Browser by GET and by posts naming a button or
 * postback target, and asserts on the returned HTML and, through Check, on the database. Check and
 * Upload are internal so other test classes can reuse them; FacultyTests calls Check. All tests
 * share one database in the site collection, so each uses its own student numbers and course
 * codes. The K42 roster and syspara.xxdm are put back in finally blocks.
 */
using Xunit;

namespace Gmis.Tests;

/// <summary>GraduationCreditListPage (毕业学分不及格学生名单), GradeNormalizationPage (成绩标准化),
/// ArchiveScoreQuery (学位英语存档成绩查询), GraduationCreditFailPage (毕业学分不合格名单),
/// GradeCalculationPage (计算规格化成绩), CollegeAssessmentEntry (三段考核录入),
/// EquivalentScoreQuery (同等学力生成绩查询), EquivalentScoreDetail (同等学力生成绩列表),
/// CourseScoreRankingPage (课程成绩排名), CourseAssessmentDetailPage (中期考核筛选),
/// GradeReportPage (中期考核筛选名单), CourseScoreQuery (专业学位课程成绩修改),
/// CourseScorePage (按培养计划录入成绩), CourseGradeEntryPage (按课程录入成绩),
/// CourseGradeDetailPage (新增其他学期成绩), GradeReportPrintPage (学生成绩单打印),
/// MajorDegreeGradeEditPage (专业学位学生成绩修改), EquivalentScoreEntry (同等学力生成绩修改),
/// GradeEntryPage (按学生录入成绩), FailingStudentsPage (不及格学生名单),
/// GradeEditPage (同等学力生成绩添加), CourseScorePage2 (按培养方案录入成绩),
/// CreditAuditPage (中期筛选审核, opened by zqsxsh_yjsy), CombinedCourseScorePage (组合课程成绩生成),
/// CourseGradeEntryPage3 (专业学位按开课班录入成绩), GradeDataImportPage (同等学力成绩导入),
/// bsscjdprint1_zgyk (博士研究生成绩单, opened by GradeReportPrintPage for school 10316),
/// GradeReportPrint (专业学位研究生成绩单, opened by zyxws_xscjdprint),
/// CourseGradeEntryPage4 (专业学位按课程录入成绩), GradeEntryByCollegePage (专业学位实践课成绩录入(院系)).</summary>
[Collection("site")]
public class Grades1Tests
{
	/// <summary>Fails when the SQL condition on the database does not hold.</summary>
	internal static void Check(string cond) => Site.Sql($"if ({cond}) return else raiserror('{cond.Replace("'", "''")}', 16, 1)");

	/// <summary>
	/// Matches lazily from id="&lt;id&gt;" to the first &lt;/table&gt; after it, across lines, so
	/// asserts can tell a page's several grids apart. If no element has that id the match fails and
	/// Value is empty, so DoesNotContain on a missing grid passes.
	/// </summary>
	static string Grid(string html, string id) =>
		System.Text.RegularExpressions.Regex.Match(html, "id=\"" + id + "\".*?</table>", System.Text.RegularExpressions.RegexOptions.Singleline).Value;

	/// <summary>
	/// A new Browser logged in with the admin account, the same helper FacultyTests has.
	/// </summary>
	static Browser Admin()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		return b;
	}

	[Fact]
	public void GraduationCreditListOpensFromTheMenu()
	{
		var b = Admin();
		Assert.Contains("<a href=\"Grades/GraduationCreditListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		Assert.Contains("<h3>毕业学分不及格学生名单</h3>", b.Get("Grades/GraduationCreditListPage.aspx"));
	}

	[Fact]
	public void GradeNormalizationShowsTheCurrentTerm()
	{
		var b = Admin();
		Assert.Contains("<a href=\"Grades/GradeNormalizationPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/GradeNormalizationPage.aspx");
		Assert.Contains("<span id=\"lblCtermname\">2026-2027学年第一学期</span>(<span id=\"lblCtermcode\">1</span>)", b.Html);
	}

	[Fact]
	public void ArchiveScoreQueryFiltersByNumberAndDepartment()
	{
		// CoreTests.Codes supplies the colleges and students the expected rows name, such as C0001
		// in 测试一院.
		CoreTests.Codes();
		// C0001 has archive score 72 with cs 2 and a py_cj score 66. C0002 has a null rxfs, yet it
		// must still be listed under college C2.
		Site.Sql(@"insert into dm_rxqsf (rxqsfm, rxqsf) values ('1', N'统考')
			insert into yytk_bxcj (kqbh, xh, xm, rxfs, cxcj, cs) values ('1', 'C0001', N'张一', '1', 72, 2), ('1', 'C0002', N'李二', null, 58, 1)
			insert into py_cj (xh, termcode, kcbh, cj) values ('C0001', '1', 'S00021', 66)");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/ArchiveScoreQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/ArchiveScoreQuery.aspx");
		// Equal start and end numbers bound the query to one student.
		b.Post(new() { ["StartIdBox"] = "C0001", ["txtexh"] = "C0001" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		// The last cell is the py_cj score printed with one decimal, 66.0.
		Assert.Contains("<td>C0001</td><td>张一</td><td>测试一院</td><td>一院专业</td><td>统考</td><td>2026-2027学年第一学期</td><td>72</td><td>2</td><td>66.0</td>", b.Html);
		// Clearing the number range and filtering by college C2 finds only C0002.
		b.Post(new() { ["StartIdBox"] = "", ["txtexh"] = "", ["SearchYxZy1$drpyx"] = "C2" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>C0002</td><td>李二</td><td>测试二院</td>", b.Html);
		// With every condition empty the page refuses to search.
		Assert.Contains("alert('请输入一样搜索条件')", b.Post(new() { ["SearchYxZy1$drpyx"] = "" }, "cmdQuery.x"));
	}

	[Fact]
	public void GraduationCreditFailListsWhoLacksPlanCredits()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('C0101', N'孙五', 'C1', 'C101', '2023', 'C', '11', '1'), ('C0102', N'周六', 'C1', 'C101', '2023', 'C', '11', '1')
			insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf) values ('C101', '11', '2023', 'C1', 10, 30)
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('C0101', '1', 'F01', 80, 4, '1'), ('C0101', '1', 'F02', 50, 3, '0'), ('C0101', '1', 'F03', 70, 2, '0'), ('C0102', '1', 'F01', 90, 30, '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/GraduationCreditFailPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/GraduationCreditFailPage.aspx");
		// College, grade and student flag. The flag list also gates the query, as the last step
		// shows.
		var q = new Dictionary<string, string> { ["SearchYx1$drpyx"] = "C1", ["SearchNj1$drpnj"] = "2023", ["StudentFlagList"] = "11" };
		b.Post(q, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);	// a failed course counts no credit; C0102 meets the plan
		// C0101's plan needs 10 degree and 30 total credits. F01 (degree, 4) and F03 (2) pass, and
		// F02 at 50 counts nothing. The row therefore reads 10.0, 4.0 degree earned, 30.0, 6.0
		// total earned and 24.0 still missing.
		Assert.Contains("<td>C0101</td><td>孙五</td><td>测试一院</td><td>一院专业</td><td>10.0</td><td>4.0</td><td>30.0</td><td>6.0</td><td>24.0</td>", b.Html);
		// Linkbutton1 answers with a script that opens the wjxstjReport print page. That page is
		// then fetched directly.
		Assert.Contains("doPrint.aspx?reportID=wjxstjReport", b.Post(q, "$Linkbutton1"));
		Assert.Contains("孙五", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
		b.Get("Grades/GraduationCreditFailPage.aspx");
		Assert.Contains("alert('请选择学生类别和年级')", b.Post(new() { ["StudentFlagList"] = "" }, "cmdQuery.x"));
	}

	[Fact]
	public void GradeCalculationNormalizesByClassCourseAndGrade()
	{
		CoreTests.Codes();
		// G01 has two classes in term 2: 甲 with scores 80 and 40, and 乙 with 90. G02 has no class
		// and scores 60 and 75.
		Site.Sql(@"insert into py_kc (kcbh, kcmc) values ('G01', N'规格一'), ('G02', N'规格二')
			insert into py_kkbj (termcode, bjmc, kcbh) values (2, N'规格一甲班', 'G01'), (2, N'规格一乙班', 'G01')
			insert into py_cj (xh, termcode, kcbh, bjid, cj) select 'C0001', '2', 'G01', id, 80 from py_kkbj where bjmc=N'规格一甲班'
			insert into py_cj (xh, termcode, kcbh, bjid, cj) select 'C0002', '2', 'G01', id, 40 from py_kkbj where bjmc=N'规格一甲班'
			insert into py_cj (xh, termcode, kcbh, bjid, cj) select 'C0003', '2', 'G01', id, 90 from py_kkbj where bjmc=N'规格一乙班'
			insert into py_cj (xh, termcode, kcbh, cj) values ('C0001', '2', 'G02', 60), ('C0002', '2', 'G02', 75)");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/GradeCalculationPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/GradeCalculationPage.aspx");
		Assert.Contains("<span id=\"lblCtermname\">2026-2027学年第一学期</span>", b.Html);
		// Choosing the course posts back to fill listbj with its classes.
		b.Post(new() { ["TermDropDown"] = "2", ["CourseDropDown"] = "G01" }, "$CourseDropDown");
		// The generated class id is read from the option whose text is 规格一甲班.
		var jia = System.Text.RegularExpressions.Regex.Match(CoreTests.Select(b.Html, "listbj"), "value=\"(\\d+)\">规格一甲班").Groups[1].Value;
		b.Post(new() { ["listbj"] = jia }, "btnAdd");
		Assert.Contains("规格一甲班", CoreTests.Select(b.Html, "listbj1"));
		Assert.DoesNotContain("规格一乙班", CoreTests.Select(b.Html, "listbj"));	// one class a course
		// LinkButton1 normalizes the chosen classes and then empties the chosen list.
		Assert.Contains("alert('计算成功')", b.Post(new(), "$LinkButton1"));
		Assert.DoesNotContain("规格一甲班", CoreTests.Select(b.Html, "listbj1"));
		// Within class 甲 the best score 80 becomes 100, and 40 becomes 40/80×100 = 50. C0003 in
		// the unchosen class 乙 stays null.
		Check("(select gghcj from py_cj where xh='C0001' and kcbh='G01')=100 and (select gghcj from py_cj where xh='C0002' and kcbh='G01')=50 and (select gghcj from py_cj where xh='C0003' and kcbh='G01') is null");
		// LinkButton2 normalizes a whole course by code, and refuses an empty or unknown code
		// first.
		Assert.Contains("alert('课程编号不可为空!')", b.Post(new(), "$LinkButton2"));
		Assert.Contains("alert('课程编号输入不正确!请重新输入!')", b.Post(new() { ["CourseCodeBox"] = "NONE" }, "$LinkButton2"));
		Assert.Contains("alert('计算成功')", b.Post(new() { ["CourseTermDropDown"] = "2", ["CourseCodeBox"] = "G02" }, "$LinkButton2"));
		// G02's best score is 75, so 75 → 100 and 60 → 60/75×100 = 80.
		Check("(select gghcj from py_cj where xh='C0001' and kcbh='G02')=80 and (select gghcj from py_cj where xh='C0002' and kcbh='G02')=100");
		// LinkButton3 normalizes by the grade chosen in dronj.
		Assert.Contains("alert('计算成功')", b.Post(new() { ["dronj"] = "2025" }, "$LinkButton3"));
		Check("(select gghcj from py_cj where xh='C0002' and kcbh='G01')=100 and (select gghcj from py_cj where xh='C0001' and kcbh='G01')=100");
	}

	[Fact]
	public void CollegeAssessmentSavesTheChosenResults()
	{
		CoreTests.Codes();
		var b = Admin();
		Assert.Contains("<a href=\"Grades/CollegeAssessmentEntry.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/CollegeAssessmentEntry.aspx");
		// College C1 and grade 2024 list C0001 and C0003.
		b.Post(new() { ["SearchYx1$drpyx"] = "C1", ["SearchNj1$drpnj"] = "2024" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>测试一院</td><td>2024</td><td>C0001</td><td>张一</td>", b.Html);
		Assert.Contains("<td>C0003</td><td>赵三</td>", b.Html);
		// Only the first row's three lists are set.
		b.Post(new() { ["dgData$ctl01$dronlzk"] = "优秀", ["dgData$ctl01$drozhnl"] = "良好", ["dgData$ctl01$drosxpd"] = "合格" }, "$Linkbutton2");
		Assert.Contains("alert('保存成功')", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"良好\">", b.Html);	// shown again as saved
		// Every listed row is written. C0001's three values concatenate to 优秀良好合格, and C0003, left
		// unset, stores empty strings.
		Check("(select nlzk+zhnl+sxpd from xw_yxysdkhjlb where xh='C0001')=N'优秀良好合格' and (select sxpd from xw_yxysdkhjlb where xh='C0003')=''");	// every listed row is saved
		// A student-number filter alone, with college and grade cleared, narrows the list to
		// C0002.
		b.Post(new() { ["SearchYx1$drpyx"] = "", ["SearchNj1$drpnj"] = "", ["StudentIdFilterBox"] = "C0002" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
	}

	[Fact]
	public void EquivalentScoreQueryTotalsPassedCredits()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, xb, yxsh, zydm, nj, xsfl, status) values ('C0201', N'吴七', N'男', 'C1', 'C101', '2022', '30', '1'), ('C0202', N'郑八', N'女', 'C2', 'C201', '2022', '30', '1')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('C0201', '1', 'T01', 80, 3, '1'), ('C0201', '1', 'T02', 50, 2, '0'), ('C0201', '1', 'T03', 70, 2, '0')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/EquivalentScoreQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/EquivalentScoreQuery.aspx");
		// Category 30 and grade 2022 match both seeded students.
		b.Post(new() { ["StudentCategoryList"] = "30", ["SearchNj1$drpnj"] = "2022" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		b.Post(new() { ["StartNoBox"] = "C0201", ["txtexh"] = "C0201" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		// Credits count passed courses only: T01's 3 degree credits, plus T03's 2, make 5.0. The
		// 66.7 equals (80+50+70)/3, the mean of all three scores.
		Assert.Contains("<td>C0201</td><td>吴七</td><td>男</td><td>2022</td><td>测试一院</td><td>一院专业</td><td>3.0</td><td>5.0</td><td>66.7</td>", b.Html);	// a failed course counts no credit
		// The first row's link answers with a window.open of that student's detail page.
		Assert.Contains("window.open('EquivalentScoreDetail.aspx?xh=C0201&", b.Post(new(), "$dgData$ctl02$ctl00"));
		b.Get("Grades/EquivalentScoreQuery.aspx");
		// Linkbutton1 prepares the report over the queried students, so the print page then names
		// 郑八.
		b.Post(new() { ["StudentCategoryList"] = "30", ["SearchNj1$drpnj"] = "2022" }, "$Linkbutton1");
		Assert.Contains("郑八", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
	}

	[Fact]
	public void EquivalentScoreDetailListsTheStudentsCourses()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('C0203', N'王九', 'C1', 'C101', '2021', '30', '1')
			insert into py_kc (kcbh, kcmc) values ('T11', N'同等一'), ('T12', N'同等二')
			insert into dm_cjsx (cjsxm, cjsx) values ('3', N'免修')
			insert into py_cj (xh, termcode, kcbh, cj, gghcj, kcxf, xwk, kslx) values ('C0203', '1', 'T11', 55, 60, 3, '1', null), ('C0203', '1', 'T12', 85, null, 2, '0', '3')");
		var b = Admin();
		b.Get("Grades/EquivalentScoreQuery.aspx");
		b.Post(new() { ["StudentCategoryList"] = "30", ["SearchNj1$drpnj"] = "2021" }, "cmdQuery.x");
		// The detail URL is cut from the script the row link returns and is opened relative to
		// Grades/.
		var url = System.Text.RegularExpressions.Regex.Match(b.Post(new(), "$dgData$ctl02$ctl00"), "window.open\\('([^']+)'").Groups[1].Value;
		b.Get("Grades/" + url);
		Assert.Contains("<span id=\"StudentNameLabel\">王九的</span>", b.Html);
		Assert.Contains("<td>T11</td><td>同等一</td><td>55</td><td>60.0</td><td>0.0</td><td>是</td><td>&nbsp;</td>", b.Html);	// failed: no credit
		// T12 has kslx '3', so its score cell and its last cell show the dm_cjsx text 免修, and its
		// 2.0 credits are shown.
		Assert.Contains("<td>T12</td><td>同等二</td><td>免修</td><td>&nbsp;</td><td>2.0</td><td>否</td><td>免修</td>", b.Html);
		b.Post(new(), "$Linkbutton1");
		Assert.Contains("学号:C0203姓名:王九", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
	}

	[Fact]
	public void CourseScoreRankingListsTheTopShareOverTheLine()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) values (1, N'排名班', 'R01', N'排名课', 'C1')
			insert into py_cj (xh, termcode, kcbh, cj, xwk) values ('C0001', '1', 'R01', 90, '1'), ('C0002', '1', 'R01', 70, '1'), ('C0003', '1', 'R01', 80, '1'), ('C0101', '1', 'R01', 50, '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/CourseScoreRankingPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/CourseScoreRankingPage.aspx");
		// Choosing college C1 posts back to fill drokc with that college's courses.
		b.Post(new() { ["ddlCollege"] = "C1" }, "$ddlCollege");
		Assert.Contains("R01 排名课", CoreTests.Select(b.Html, "drokc"));
		// The pass line is 60 and the share is left empty.
		b.Post(new() { ["searchterm1$drpxq"] = "1", ["drokc"] = "R01", ["txtMinScore"] = "60", ["txtTopPercent"] = "" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);	// 3 over the line; C0003 (专业学位) is not ranked
		Assert.Contains("<td>C0001</td><td>张一</td><td>测试一院</td><td>一院专业</td><td>是</td><td>90</td>", b.Html);
		b.Post(new() { ["txtTopPercent"] = "50" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);	// top round(2 x 50%) = 1: the best of the 2 ranked
		Assert.Contains("<td>C0001</td>", b.Html);
		// $cmdRefresh lists again with the current boxes. A share of 100 keeps both ranked
		// students.
		b.Post(new() { ["txtTopPercent"] = "100" }, "$cmdRefresh");
		Assert.Contains("(共:2人)", b.Html);	// 刷新 lists again
		b.Post(new() { ["txtTopPercent"] = "" }, "$cmdRefresh");
		Assert.Contains("(共:2人)", b.Html);	// a cleared share is 100%, as 查询 takes it
		b.Post(new() { ["txtMinScore"] = "" }, "$cmdRefresh");
		Assert.Contains("value=\"0\" name=\"txtMinScore\"", b.Html);	// a cleared line is 0, as 查询 takes it
		// A non-numeric line is refused.
		Assert.Contains("alert('请输入正确数值!')", b.Post(new() { ["txtMinScore"] = "abc" }, "$cmdRefresh"));
	}

	[Fact]
	public void CourseAssessmentSortsStudentsByNormalizedScoreAndFailures()
	{
		CoreTests.Codes();
		// C0301 and C0303 (flag 20, major C185) have a 2020 plan in C1. C0302 is in C2. gghcj
		// values drive the bands below, and cj values drive the failure counts.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('C0301', N'冯十', 'C1', 'C185', '2020', 'E', '20', '1'), ('C0302', N'陈十一', 'C2', 'C201', '2020', 'E', '21', '1'), ('C0303', N'褚十二', 'C1', 'C185', '2020', 'E', '20', '1')
			insert into py_kc (kcbh, kcmc) values ('P01', N'考核一'), ('P02', N'考核二')
			insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf) values ('C185', '20', '2020', 'C1', 2, 10)
			insert into py_cj (xh, termcode, kcbh, cj, gghcj, kcxf, xwk) values ('C0301', '1', 'P01', 90, 95, 3, '1'), ('C0301', '1', 'P02', 50, 55, 2, '1'), ('C0302', '1', 'P01', 40, 45, 3, '1'), ('C0302', '1', 'P02', 45, 50, 2, '1'), ('C0303', '1', 'P01', 70, 65, 3, '0')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/CourseAssessmentDetailPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/CourseAssessmentDetailPage.aspx");
		// The top band starts at 70, the lower band at 60, and 2 is the failure count.
		b.Post(new() { ["SearchNj1$drpnj"] = "2020", ["txtzgf"] = "70", ["txtdf"] = "60", ["txtbjg"] = "2" }, "cmdQuery.x");
		// Band values are unweighted gghcj means. C0301 gets (95+55)/2 = 75.0, at least 70, so it
		// lands in dgData1. The trailing 1 is its one cj under 60, P02's 50.
		Assert.Contains("<td>C0301</td><td>冯十</td><td>测试一院</td><td>一院工程硕士</td><td>75.0</td><td>1</td>", Grid(b.Html, "dgData1"));
		Assert.DoesNotContain("C0302", Grid(b.Html, "dgData1"));
		Assert.Contains("<td>C0303</td><td>褚十二</td><td>测试一院</td><td>一院工程硕士</td><td>65.0</td><td>0</td>", Grid(b.Html, "dgData2"));	// between the lines
		// C0302 averages (45+50)/2 = 47.5, under 60, and both of its scores fail.
		Assert.Contains("<td>C0302</td><td>陈十一</td><td>测试二院</td><td>二院专业</td><td>47.5</td><td>2</td>", Grid(b.Html, "dgData3"));
		Assert.DoesNotContain("C0301", Grid(b.Html, "dgData4"));	// one failed degree course of the two it takes
		// C0302 reaches the failure count of 2 and is listed in dgData4.
		Assert.Contains("C0302", Grid(b.Html, "dgData4"));
		// Option 2 replaces the band grids with dgData7, one row per failed course with its cj.
		b.Post(new() { ["RadioButtonList1"] = "2" }, "cmdQuery.x");
		Assert.DoesNotContain("id=\"dgData1\"", b.Html);
		Assert.Contains("<td>C0302</td><td>陈十一</td><td>测试二院</td><td>P01</td><td>考核一</td><td>40.0</td>", Grid(b.Html, "dgData7"));
		Assert.Contains("<td>C0301</td><td>冯十</td><td>测试一院</td><td>P02</td><td>考核二</td><td>50.0</td>", Grid(b.Html, "dgData7"));
		b.Post(new() { ["RadioButtonList1"] = "3" }, "cmdQuery.x");
		// Option 3 lists plan credits: C0301's plan total 10.0, 3.0 earned from P01 (P02 failed),
		// and 7.0 missing.
		Assert.Contains("<td>C0301</td><td>冯十</td><td>测试一院</td><td>一院工程硕士</td><td>10.0</td><td>3.0</td><td>7.0</td>", Grid(b.Html, "dgData6"));
	}

	[Fact]
	public void GradeReportScreensMastersByBandsCoursesAndCredits()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('C0401', N'卫十三', 'C1', 'C101', '2019', 'C', '10', '1'), ('C0402', N'蒋十四', 'C2', 'C201', '2019', 'C', '10', '1')
			insert into py_kc (kcbh, kcmc) values ('Q01', N'筛选一'), ('Q02', N'筛选二')
			insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf) values ('C101', '10', '2019', 'C1', 4, 20)
			insert into py_cj (xh, termcode, kcbh, cj, gghcj, kcxf, xwk) values ('C0401', '1', 'Q01', 85, 88, 3, '1'), ('C0401', '1', 'Q02', 55, 60, 2, '1'), ('C0402', '1', 'Q01', 40, 42, 3, '1'), ('C0402', '1', 'Q02', 50, 52, 2, '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/GradeReportPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/GradeReportPage.aspx");
		// The page refuses to query without a grade.
		Assert.Contains("alert('年级必须选择')", b.Post(new(), "cmdQuery.x"));
		// Bands start at 80 and 60, and the failure count is 2.
		b.Post(new() { ["SearchNj1$drpnj"] = "2019", ["TxtMinGradeA"] = "80", ["TxtMinGradeB"] = "60", ["TxtFailCount"] = "2" }, "cmdQuery.x");
		// No student reaches a mean of 80, so dgData1 holds neither.
		Assert.DoesNotContain("C040", Grid(b.Html, "dgData1"));
		// C0401's gghcj mean is (88+60)/2 = 74.0, between 60 and 80. Its failure count of 1 comes
		// from cj: Q02's 55 fails although its gghcj is 60.
		Assert.Contains("<td>C0401</td><td>卫十三</td><td>测试一院</td><td>一院专业</td><td>74.0</td><td>1</td>", Grid(b.Html, "dgData2"));
		// C0402 averages (42+52)/2 = 47.0, and both of its cj values fail.
		Assert.Contains("<td>C0402</td><td>蒋十四</td><td>测试二院</td><td>二院专业</td><td>47.0</td><td>2</td>", Grid(b.Html, "dgData3"));
		Assert.Contains("C0402", Grid(b.Html, "dgData4"));
		// College C1 leaves out C0402, which is in C2.
		b.Post(new() { ["SearchYx1$drpyx"] = "C1" }, "cmdQuery.x");
		Assert.DoesNotContain("C0402", b.Html);
		b.Post(new() { ["SearchYx1$drpyx"] = "", ["RadioButtonList1"] = "2" }, "cmdQuery.x");
		Assert.Contains("<td>C0401</td><td>卫十三</td><td>测试一院</td><td>Q02</td><td>筛选二</td><td>55.0</td>", Grid(b.Html, "dgData7"));
		Assert.Contains("<td>C0402</td><td>蒋十四</td><td>测试二院</td><td>Q01</td><td>筛选一</td><td>40.0</td>", Grid(b.Html, "dgData7"));
		b.Post(new() { ["RadioButtonList1"] = "3" }, "cmdQuery.x");
		// C0401's plan wants 4 degree and 20 total credits. Q01's 3 pass and Q02 fails, giving
		// 4.0, 3.0, 20.0, 3.0 and 17.0.
		Assert.Contains("<td>C0401</td><td>卫十三</td><td>测试一院</td><td>一院专业</td><td>4.0</td><td>3.0</td><td>20.0</td><td>3.0</td><td>17.0</td>", Grid(b.Html, "dgData6"));
	}

	[Fact]
	public void CourseScoreQueryEditsAndDeletesProfessionalStudentsScores()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kc (kcbh, kcmc, kcxf, sj) values ('K01', N'修改课', 3, '0')
			if not exists (select * from dm_cjsx where cjsxm='1') insert into dm_cjsx (cjsxm, cjsx) values ('1', N'正常')
			insert into py_cj (xh, termcode, kcbh, cj, gghcj, kcxf, xwk, xxxq, kslx) values ('C0003', '1', 'K01', 80, 82, 3, '1', '1', '1'), ('C0004', '1', 'K01', 70, 71, 3, '0', '1', '1'), ('C0001', '1', 'K01', 90, 90, 3, '1', '1', '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/CourseScoreQuery.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/CourseScoreQuery.aspx");
		// The page refuses to query without a course code.
		Assert.Contains("alert('课程编号不可为空!')", b.Post(new() { ["TermDropDown"] = "1" }, "cmdQuery.x"));
		b.Post(new() { ["TermDropDown"] = "1", ["CourseCodeBox"] = "K01" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);	// professional-degree students only
		Assert.Contains("修改课", b.Html);
		Assert.DoesNotContain("C0001", Grid(b.Html, "dgData"));
		// btnEdit turns row ctl02 into edit boxes, and btnUpdate then saves them or refuses.
		b.Post(new(), "$dgData$ctl02$btnEdit");
		Assert.Contains("alert('修改成绩不可为空!')", b.Post(new() { ["dgData$ctl02$txtcj"] = "" }, "$dgData$ctl02$btnUpdate"));
		b.Post(new() { ["dgData$ctl02$txtcj"] = "55", ["dgData$ctl02$txtggcj"] = "58" }, "$dgData$ctl02$btnUpdate");
		Check("(select cj from py_cj where xh='C0003' and kcbh='K01')=55 and (select kcxf from py_cj where xh='C0003' and kcbh='K01')=0 and (select gghcj from py_cj where xh='C0003' and kcbh='K01')=58");	// a failed score earns no credit
		// Each change is logged in py_cj_xgjl with the old and the new score as text.
		Check("exists (select * from py_cj_xgjl where xh='C0003' and kcbh='K01' and cj1='80' and cj2='55')");
		Assert.Contains("<td>55</td>", Grid(b.Html, "dgData"));
		// Deleting row ctl03 removes C0004's K01 score, and the count falls to 1.
		b.Post(new(), "$dgData$ctl03$LinkButton1");
		Assert.Contains("(共:1人)", b.Html);
		Check("not exists (select * from py_cj where xh='C0004' and kcbh='K01')");
	}

	[Fact]
	public void CourseScorePageSavesAndSubmitsThePlannedStudentsScores()
	{
		CoreTests.Codes();
		// K02 has xwkjgcj 70. C0001's plan marks it xklx '1' and C0002's marks it '0'.
		Site.Sql(@"insert into py_kc (kcbh, kcmc, kcxf, sj, jsbh, xwkjgcj) values ('K02', N'计划课', 2, '0', 'admin', 70)
			insert into py_pyjh (xh, kcbh, xklx) values ('C0001', 'K02', '1'), ('C0002', 'K02', '0')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/CourseScorePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/CourseScorePage.aspx");
		b.Post(new() { ["drpkc"] = "K02" }, "cmdQuery.x");
		Assert.Contains("(共:2条)", b.Html);
		// A score of 150 is refused for the whole save.
		Assert.Contains("alert('考核成绩出现非法数据(绿色标记部分)，请修正!')", b.Post(new() { ["dgData$ctl01$txtcj"] = "150" }, "$Linkbutton2"));
		b.Post(new() { ["dgData$ctl01$txtcj"] = "65", ["dgData$ctl02$txtcj"] = "80" }, "$Linkbutton2");
		Assert.Contains("alert('保存成功!')", b.Html);
		Check("(select kcxf from py_cj where xh='C0001' and kcbh='K02' and termcode='1')=0 and (select kcxf from py_cj where xh='C0002' and kcbh='K02')=2");	// a degree course passes at 70
		// Linkbutton6 saves the changed 85 and sets xwbj '1' on both of the course's rows.
		b.Post(new() { ["dgData$ctl02$txtcj"] = "85" }, "$Linkbutton6");
		Check("(select cj from py_cj where xh='C0002' and kcbh='K02')=85 and (select count(*) from py_cj where kcbh='K02' and xwbj='1')=2");
		Assert.Contains("disabled", System.Text.RegularExpressions.Regex.Match(b.Html, "<input[^>]*dgData\\$ctl02\\$txtcj[^>]*>").Value);	// submitted scores are locked
	}

	[Fact]
	public void CourseGradeEntrySavesScoresOfTheCoursesStudents()
	{
		CoreTests.Codes();
		// K03 runs two terms (jlcs 2) and KD03 one. Only C0001 and C0003 plan K03.
		Site.Sql(@"insert into py_kc (kcbh, kcmc, kcxf, sj, jlcs) values ('K03', N'课程录入', 2, '0', 2), ('KD03', N'另一课程', 2, '0', 1)
			insert into py_pyjh (xh, kcbh, xklx) values ('C0001', 'K03', '1'), ('C0003', 'K03', '0')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/CourseGradeEntryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/CourseGradeEntryPage.aspx");
		Assert.Contains("alert('课程编号不能为空！')", b.Post(new(), "cmdQuery.x"));
		Assert.Contains("alert('此课程编号不存在！')", b.Post(new() { ["CourseCodeBox"] = "NONE" }, "cmdQuery.x"));
		b.Post(new() { ["CourseCodeBox"] = "K03" }, "cmdQuery.x");
		Assert.Contains("(共:2条)", b.Html);
		Assert.Contains("新增第二学期成绩", b.Html);	// a course over two terms
		b.Post(new() { ["CourseCodeBox"] = "KD03", ["dgData$ctl01$txtcj"] = "59", ["dgData$ctl02$txtcj"] = "" }, "$Linkbutton2");	// the box edited after the query
		Assert.Contains("alert('保存成功!')", b.Html);
		Check("not exists (select * from py_cj where kcbh='KD03')");	// the scores go to the course queried
		Check("(select cj from py_cj where xh='C0001' and kcbh='K03')=59 and (select kcxf from py_cj where xh='C0001' and kcbh='K03')=0 and not exists (select * from py_cj where xh='C0003' and kcbh='K03')");	// a blank score stores nothing
		// A non-numeric score is refused, as an out-of-range one is.
		Assert.Contains("alert('考核成绩出现非法数据(绿色标记部分)，请修正!')", b.Post(new() { ["dgData$ctl02$txtcj"] = "abc" }, "$Linkbutton2"));
	}

	[Fact]
	public void CourseGradeEntryListsEveryStudentOfACourseLargerThanAPage()
	{
		CoreTests.Codes();
		// 21 students on one course, more than a page of PageBase.sPageSize; gone at the end, as other tests count the students
		Site.Sql("insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values " + string.Join(",", Enumerable.Range(1, 21).Select(i => $"('CQ{i:00}', N'满课{i:00}', 'C1', 'C101', '2024', '11', '1')"))
			+ " insert into py_kc (kcbh, kcmc, kcxf, sj) values ('K42', N'满员课', 2, '0') insert into py_pyjh (xh, kcbh, xklx) select xh, 'K42', '0' from xj where xh like 'CQ%'");
		// finally removes the 21 students and their plan and score rows even when an assertion
		// throws.
		try
		{
			var b = Admin();
			b.Get("Grades/CourseGradeEntryPage.aspx");
			b.Post(new() { ["CourseCodeBox"] = "K42" }, "cmdQuery.x");
			Assert.Contains("(共:21条)", b.Html);
			Assert.Equal(21, System.Text.RegularExpressions.Regex.Matches(b.Html, "name=\"dgData\\$ctl\\d+\\$txtcj\"").Count);	// every student's row, no pages
			// CQ21's row is found by its lblxh span, whose id carries the ctlNN part that the
			// row's score box name also uses.
			var last = System.Text.RegularExpressions.Regex.Match(b.Html, "dgData_(ctl\\d+)_lblxh\">CQ21<").Groups[1].Value;
			b.Post(new() { ["dgData$" + last + "$txtcj"] = "77" }, "$Linkbutton2");
			Assert.Contains("alert('保存成功!')", b.Html);
			Check("(select cj from py_cj where xh='CQ21' and kcbh='K42')=77");
		}
		finally { Site.Sql("delete from xj where xh like 'CQ%' delete from py_pyjh where kcbh='K42' delete from py_cj where kcbh='K42'"); }
	}

	[Fact]
	public void CourseGradeDetailAddsAnotherTermsScore()
	{
		CoreTests.Codes();
		// C0001 already holds 50 with no credits for term 1 of the two-term K04.
		Site.Sql(@"insert into py_kc (kcbh, kcmc, kcxf, sj, jlcs) values ('K04', N'两学期课', 2, '0', 2)
			insert into py_pyjh (xh, kcbh, xklx) values ('C0001', 'K04', '0')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf) values ('C0001', '1', 'K04', 50, 0)");
		var b = Admin();
		b.Get("Grades/CourseGradeEntryPage.aspx");
		b.Post(new() { ["CourseCodeBox"] = "K04" }, "cmdQuery.x");
		// Linkbutton3 opens the page for adding another term's score.
		b.Post(new(), "$Linkbutton3");
		Assert.EndsWith("Grades/CourseGradeDetailPage.aspx", b.Url.AbsolutePath);
		Assert.Contains("<span id=\"lblkc\">两学期课</span>", b.Html);
		Assert.Contains("(共:1条)", b.Html);
		Assert.Contains("考核成绩出现非法数据", b.Post(new() { ["dgData$ctl01$drpxq"] = "2", ["dgData$ctl01$txtcj"] = "105" }, "$Linkbutton2"));	// shown, not sent back to the list
		b.Post(new() { ["dgData$ctl01$drpxq"] = "2", ["dgData$ctl01$txtcj"] = "75" }, "$Linkbutton2");
		// A valid save returns to the course entry page.
		Assert.EndsWith("Grades/CourseGradeEntryPage.aspx", b.Url.AbsolutePath);
		// The term-2 75 is added with the course's 2 credits, and the term-1 50 stays, so the
		// student has two rows.
		Check("(select cj from py_cj where xh='C0001' and kcbh='K04' and termcode='2')=75 and (select kcxf from py_cj where xh='C0001' and kcbh='K04' and termcode='2')=2 and (select cj from py_cj where xh='C0001' and kcbh='K04' and termcode='1')=50");
		// A new admin session opens the detail page with no course chosen.
		Assert.Contains("(共:0条)", Admin().Get("Grades/CourseGradeDetailPage.aspx"));	// opened without a course chosen
	}

	[Fact]
	public void GradeReportPrintChecksBlindReviewAndCreditsBeforeTheDefenceReport()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('C0501', N'韩十五', 'C1', 'C101', '2011', '11', '1'), ('C0502', N'杨十六', 'C2', 'C201', '2011', '11', '1')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('C0501', '1', 'F01', 80, 3, '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/GradeReportPrintPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/GradeReportPrintPage.aspx");
		// CollegeList value 11 and year 2011 list both students.
		b.Post(new() { ["CollegeList"] = "11", ["YearList"] = "2011" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>C0501</td><td>韩十五</td><td>&nbsp;</td><td>2011</td><td>测试一院</td><td>一院专业</td><td>3.0</td><td>3</td>", b.Html);
		Assert.Contains("alert('请选择要打印的学生!')", b.Post(new(), "$linkPrint"));
		var c1 = new Dictionary<string, string> { ["dgData$ctl02$chkSel"] = "on", ["ReportTypeList"] = "答辩" };
		// For the 答辩 report, C0501 is refused while its blind-review result has not been returned.
		Assert.Contains("alert('学号：C0501盲审结果未返回，答辩成绩单不能打印')", b.Post(c1, "$linkPrint"));
		// Both students then get msjg '1'.
		Site.Sql("insert into db_msxsxx (xh, msjg) values ('C0501', '1'), ('C0502', '1')");
		Assert.Contains("window.open('bsscjdprint1.aspx')", b.Post(c1, "$linkPrint"));
		b.Post(new(), "cmdQuery.x");	// unchecks the rows
		// C0502 now has a review result but no scores, so the 答辩 report is refused for it.
		Assert.Contains("alert('学号：C0502的学生己修学分不够或未开题，成绩单不能打印')", b.Post(new() { ["dgData$ctl03$chkSel"] = "on", ["ReportTypeList"] = "答辩" }, "$linkPrint"));
		// The 在校 report is printed for the same checked row.
		Assert.Contains("window.open('bsscjdprint1.aspx')", b.Post(new() { ["ReportTypeList"] = "在校" }, "$linkPrint"));
		// Linkbutton1 exports to a DBF under /out/<folder>/, the file the import test reads back.
		Assert.Matches("/out/\\w+/xscjxxb.dbf'\\)", b.Post(new(), "$Linkbutton1"));
	}

	[Fact]
	public void MajorDegreeGradeEditChangesAndDeletesAStudentsScores()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kc (kcbh, kcmc, kcxf, sj) values ('K05', N'专硕一', 3, '0'), ('K06', N'专硕二', 2, '0')
			if not exists (select * from dm_cjsx where cjsxm='1') insert into dm_cjsx (cjsxm, cjsx) values ('1', N'正常')
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('C0601', N'秦十七', 'C1', 'C185', '2017', '20', '1')
			insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf) values ('C185', '20', '2017', 'C1', 8, 30)
			insert into db_msxsxx (xh, msjg, msrq) values ('C0601', '1', '2026-06-01')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk, xxxq, kslx) values ('C0601', '1', 'K05', 55, 0, '1', '1', '1'), ('C0601', '1', 'K06', 88, 2, '0', '2', '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/MajorDegreeGradeEditPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/MajorDegreeGradeEditPage.aspx");
		b.Post(new() { ["StudentIdTextBox"] = "C0601" }, "cmdQuery.x");
		Assert.Contains("(共:2条)", b.Html);
		Assert.Contains("<span id=\"StudentNameLabel\">秦十七</span>", b.Html);
		// The 8 degree and 30 total credits come from the py_pyfa_m plan for C185, flag 20, year
		// 2017.
		Assert.Contains("学位分:<font color=red>8.0</font> 总学分:<font color=red>30.0</font>", b.Html);
		// The db_msxsxx row with msjg '1' makes the page report the result as returned.
		Assert.Contains("盲审结果己返回", b.Html);
		b.Post(new(), "$dgData$ctl02$btnEdit");
		Assert.Contains("alert('修改成绩不可为空!')", b.Post(new() { ["dgData$ctl02$txtcj"] = "" }, "$dgData$ctl02$btnUpdate"));
		Assert.Contains("alert('成绩必须在0到100之间!')", b.Post(new() { ["dgData$ctl02$txtcj"] = "150" }, "$dgData$ctl02$btnUpdate"));
		Check("(select cj from py_cj where xh='C0601' and kcbh='K05')=55");	// an out-of-range score is not saved
		b.Post(new() { ["dgData$ctl02$txtcj"] = "75" }, "$dgData$ctl02$btnUpdate");
		// 75 is saved and xwk stays '1'.
		Check("(select cj from py_cj where xh='C0601' and kcbh='K05')=75 and (select xwk from py_cj where xh='C0601' and kcbh='K05')='1'");
		Check("exists (select * from py_cj_xgjl where xh='C0601' and kcbh='K05' and cj1='55' and cj2='75')");
		// Deleting K06 moves its row into py_cj_temp with the score 88.
		b.Post(new(), "$dgData$ctl03$LinkButton1");
		Assert.Contains("(共:1条)", b.Html);
		Check("not exists (select * from py_cj where xh='C0601' and kcbh='K06') and exists (select * from py_cj_temp where xh='C0601' and kcbh='K06' and cj=88)");
	}

	[Fact]
	public void EquivalentScoreEntryChangesAndDeletesAnEquivalentStudentsScores()
	{
		CoreTests.Codes();
		// K07 passes at fxwkjgcj 70, and K08 has no pass mark. Both have xwk '0'.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('C0602', N'许十八', 'C1', 'C101', '2016', '30', '1')
			insert into py_kc (kcbh, kcmc, kcxf, sj, fxwkjgcj) values ('K07', N'同等修改一', 3, '0', 70), ('K08', N'同等修改二', 2, '0', null)
			if not exists (select * from dm_cjsx where cjsxm='1') insert into dm_cjsx (cjsxm, cjsx) values ('1', N'正常')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk, xxxq, kslx) values ('C0602', '1', 'K07', 80, 3, '0', '1', '1'), ('C0602', '1', 'K08', 88, 2, '0', '2', '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/EquivalentScoreEntry.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/EquivalentScoreEntry.aspx");
		Assert.Contains("alert('请输入学号!')", b.Post(new(), "cmdQuery.x"));
		// C0001 is refused because it is not a category-30 student.
		Assert.Contains("alert('请输入同等学力生学号!')", b.Post(new() { ["StudentIdBox"] = "C0001" }, "cmdQuery.x"));
		b.Post(new() { ["StudentIdBox"] = "C0602" }, "cmdQuery.x");
		Assert.Contains("(共:2条)", b.Html);
		// 5.0 = K07's 3 + K08's 2.
		Assert.Contains("已修总学分：<font color=red>5.0</font>", b.Html);
		b.Post(new(), "$dgData$ctl02$btnEdit");
		Assert.Contains("alert('成绩必须在0到100之间!')", b.Post(new() { ["dgData$ctl02$txtcj"] = "150" }, "$dgData$ctl02$btnUpdate"));
		Check("(select cj from py_cj where xh='C0602' and kcbh='K07')=80");	// an out-of-range score is not saved
		b.Post(new() { ["dgData$ctl02$txtcj"] = "65" }, "$dgData$ctl02$btnUpdate");
		Check("(select cj from py_cj where xh='C0602' and kcbh='K07')=65 and (select kcxf from py_cj where xh='C0602' and kcbh='K07')=0");	// under the course's pass mark of 70
		Check("exists (select * from py_cj_xgjl where xh='C0602' and kcbh='K07' and cj1='80' and cj2='65')");
		// With K07 down to 65, its 3 credits are gone, leaving 5 − 3 = 2.0.
		Assert.Contains("已修总学分：<font color=red>2.0</font>", b.Html);
		b.Post(new(), "$dgData$ctl03$LinkButton1");
		Assert.Contains("(共:1条)", b.Html);
		Check("not exists (select * from py_cj where xh='C0602' and kcbh='K08') and exists (select * from py_cj_temp where xh='C0602' and kcbh='K08' and cj=88)");
	}

	[Fact]
	public void EquivalentScoreEntryKeepsTheScoreOfAGradeLevelCourse()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('C0605', N'同等等级', 'C1', 'C101', '2016', '30', '1')
			insert into py_kc (kcbh, kcmc, kcxf, sj) values ('KD31', N'等级制课', 2, '1')
			if not exists (select * from dm_cjsx where cjsxm='1') insert into dm_cjsx (cjsxm, cjsx) values ('1', N'正常')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk, xxxq, kslx) values ('C0605', '1', 'KD31', 80, 2, '0', '1', '1')");
		var b = Admin();
		b.Get("Grades/EquivalentScoreEntry.aspx");
		b.Post(new() { ["StudentIdBox"] = "C0605" }, "cmdQuery.x");
		Assert.Contains("(共:1条)", b.Html);
		b.Post(new(), "$dgData$ctl02$btnEdit");
		// KD31 has sj '1', unlike the other courses edited here.
		b.Post(new() { ["dgData$ctl02$txtcj"] = "90" }, "$dgData$ctl02$btnUpdate");
		Check("(select cj from py_cj where xh='C0605' and kcbh='KD31')=90");	// a course whose flag is not 0 keeps the typed score, not an empty one
		Check("exists (select * from py_cj_xgjl where xh='C0605' and kcbh='KD31' and cj2='90')");
	}

	[Fact]
	public void GradeEntrySavesAStudentsFirstAndSecondTermScores()
	{
		CoreTests.Codes();
		// K09 is single-term with xwkjgcj 75, and K10 runs two terms. C0603 already holds a term-1
		// 70 for K10.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('C0603', N'何十九', 'C1', 'C101', '2015', '11', '1')
			insert into py_kc (kcbh, kcmc, kcxf, sj, jlcs, xwkjgcj) values ('K09', N'一学期课', 2, '0', 1, 75), ('K10', N'两学期课程', 4, '0', 2, null)
			insert into py_pyjh (xh, kcbh, xklx) values ('C0603', 'K09', '1'), ('C0603', 'K10', '0')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk) values ('C0603', '1', '1', 'K10', 70, 4, '0')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/GradeEntryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/GradeEntryPage.aspx");
		Assert.Contains("alert('学号不能为空！')", b.Post(new(), "cmdQuery.x"));
		Assert.Contains("alert('输入的学号不存在,请核对！')", b.Post(new() { ["StudentIdBox"] = "NONE" }, "cmdQuery.x"));
		b.Post(new() { ["StudentIdBox"] = "C0603" }, "cmdQuery.x");
		Assert.Contains("<span id=\"StudentNameLabel\">何十九</span>", b.Html);
		Assert.Contains("(共:1条)", b.Html);
		// dgData1 lists only two-term courses, so K10 appears there and the single-term K09 does
		// not.
		Assert.Contains("两学期课程", Grid(b.Html, "dgData1"));
		Assert.DoesNotContain("一学期课", Grid(b.Html, "dgData1"));
		// txtcj is the single-term course's box, and 101 is refused.
		Assert.Contains("alert('考核成绩出现非法数据(绿色标记部分)，请修正!')", b.Post(new() { ["txtcj"] = "101" }, "$Linkbutton2"));
		b.Post(new() { ["txtcj"] = "72" }, "$Linkbutton2");
		Assert.Contains("alert('保存成功!')", b.Html);
		Check("exists (select * from py_cj where xh='C0603' and kcbh='K09' and cj=72 and kcxf=0)");	// under the degree course's pass mark of 75
		b.Post(new() { ["drpxq1"] = "2", ["txtcj1"] = "85" }, "$Linkbutton1");	// its one row
		Assert.Contains("alert('保存成功!')", b.Html);
		// K10 now has the term-1 70 and a new term-2 85, and the list counts three rows.
		Check("(select count(*) from py_cj where xh='C0603' and kcbh='K10')=2 and exists (select * from py_cj where xh='C0603' and kcbh='K10' and termcode='2' and cj=85)");
		Assert.Contains("(共:3条)", b.Html);
	}

	[Fact]
	public void FailingStudentsListsFailuresNotPassedOnRetake()
	{
		CoreTests.Codes();
		// C0701 failed K11 in term 1 and passed it at 65 in term 2. It also scored 65 in K12,
		// whose pass mark is 70. C0702 failed K11 with 55.
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('C0701', N'吕二十', 'C1', 'C101', '2014', 'C', '11', '1'), ('C0702', N'施二一', 'C2', 'C201', '2014', 'C', '11', '1')
			insert into py_kc (kcbh, kcmc, kcxf, pybj, xwkjgcj, fxwkjgcj) values ('K11', N'补考课', 3, '1', 60, 60), ('K12', N'挂科课', 2, '1', 70, 70)
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('C0701', '1', 'K11', 50, 0, '1'), ('C0701', '2', 'K11', 65, 3, '1'), ('C0701', '1', 'K12', 65, 0, '0'), ('C0702', '1', 'K11', 55, 0, '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/FailingStudentsPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/FailingStudentsPage.aspx");
		Assert.Contains("alert('请选择学生类别和年级')", b.Post(new(), "cmdQuery.x"));
		// After the refused query the page is opened afresh before the real one.
		b.Get("Grades/FailingStudentsPage.aspx");
		b.Post(new() { ["StudentTypeList"] = "C", ["GradeList"] = "2014" }, "cmdQuery.x");
		Assert.Contains("(共:2人次)", b.Html);	// C0701 passed K11 on retake
		Assert.Contains("<td>C0701</td><td>吕二十</td><td>测试一院</td><td>一院专业</td><td>K12</td><td>挂科课</td><td>0.0</td><td>65.0</td><td>2026-2027学年第一学期</td>", b.Html);	// under K12's pass mark of 70
		Assert.Contains("<td>C0702</td><td>施二一</td><td>测试二院</td>", b.Html);
		// Checking RetakeCheck also counts failures later retaken, which adds C0701's term-1 K11
		// for a total of 3.
		b.Post(new() { ["RetakeCheck"] = "on" }, "$RetakeCheck");
		Assert.Contains("(共:3人次)", b.Html);
		// Choosing college C1 fills CourseList with that college's courses.
		b.Post(new() { ["CollegeList"] = "C1" }, "$CollegeList");
		Assert.Contains("K12 挂科课", CoreTests.Select(b.Html, "CourseList"));
		b.Post(new() { ["CourseList"] = "K11" }, "cmdQuery.x");
		// Limiting to K11 keeps C0701's retaken failure. C0702 is in C2.
		Assert.Contains("(共:1人次)", b.Html);
		Assert.Contains("<td>C0701</td><td>吕二十</td><td>测试一院</td><td>一院专业</td><td>K11</td>", b.Html);
		// lnkToExcel answers with a script naming a DBF under /out/.
		Assert.Matches("/out/\\w+/bjgxsmd.DBF'\\)", b.Post(new(), "$lnkToExcel"));
		b.Post(new(), "$Linkbutton1");
		Assert.Contains("吕二十", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
	}

	[Fact]
	public void GradeEditAddsAnEquivalentStudentsScore()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('C0801', N'张二二', 'C1', 'C101', '2013', '30', '1')
			insert into py_kc (kcbh, kcmc, kcxf) values ('K13', N'添加课', 3)
			if not exists (select * from dm_cjsx where cjsxm='1') insert into dm_cjsx (cjsxm, cjsx) values ('1', N'正常')");
		var b = Admin();
		b.Get("Grades/EquivalentScoreEntry.aspx");
		b.Post(new() { ["StudentIdBox"] = "C0801" }, "cmdQuery.x");
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("Grades/GradeEditPage.aspx", b.Url.AbsolutePath);
		// Leaving the number box posts back and fills in the student's name.
		Assert.Contains("value=\"张二二\"", b.Post(new() { ["StudentIdBox"] = "C0801" }, "$StudentIdBox"));
		Assert.Contains("alert('没有该课程信息，请确定后重新输入!')", b.Post(new() { ["CourseCodeBox"] = "NONE" }, "$CourseCodeBox"));
		b.Post(new() { ["CourseCodeBox"] = "K13" }, "$CourseCodeBox");
		Assert.Contains("value=\"添加课\"", b.Html);
		Assert.Contains("value=\"3.0\"", b.Html);
		// A non-numeric score gives the save-error message.
		Assert.Contains("保存出错!", b.Post(new() { ["GradeTypeList"] = "1", ["ScoreBox"] = "abc" }, "$cmdAdd"));
		// DegreeCourseCheckBox set on stores xwk '1'. 59 is under 60, so kcxf is 0.
		b.Post(new() { ["GradeTypeList"] = "1", ["ScoreBox"] = "59", ["CoreScoreBox"] = "62", ["TermList"] = "1", ["StudyTermList"] = "2", ["DegreeCourseCheckBox"] = "on" }, "$cmdAdd");
		Assert.EndsWith("Grades/EquivalentScoreEntry.aspx", b.Url.AbsolutePath);
		Check("exists (select * from py_cj where xh='C0801' and kcbh='K13' and cj=59 and kcxf=0 and xwk='1' and xxxq='2' and gghcj=62 and termcode='1')");	// under 60 earns no credit
		// Add is pressed again on EquivalentScoreEntry, the page the first save returned to.
		b.Post(new(), "$cmdAdd");
		b.Post(new() { ["StudentIdBox"] = "C0801" }, "$StudentIdBox");
		b.Post(new() { ["CourseCodeBox"] = "K13" }, "$CourseCodeBox");
		// Choosing the grade type posts back before the score is typed.
		b.Post(new() { ["GradeTypeList"] = "1" }, "$GradeTypeList");
		b.Post(new() { ["ScoreBox"] = "60", ["TermList"] = "1", ["StudyTermList"] = "3" }, "$cmdAdd");
		Check("exists (select * from py_cj where xh='C0801' and kcbh='K13' and cj=60 and kcxf=3 and xxxq='3')");	// 60 passes and earns the credits
	}

	[Fact]
	public void CourseScorePage2SavesThePlanStudentsScores()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('C0901', N'孔二三', 'C1', 'C101', '2012', '11', '1'), ('C0902', N'曹二四', 'C1', 'C101', '2012', '11', '1'), ('C0903', N'严二五', 'C2', 'C201', '2012', '11', '1')
			insert into py_kc (kcbh, kcmc, kcxf, sj, xwkjgcj) values ('K14', N'方案课', 3, '0', 60)
			insert into py_pyfa (zydm, xsfl, nd, yxsh, kcbh, kcxf, xwk) values ('C101', '11', '2012', 'C1', 'K14', 3, '1')
			insert into py_cj (xh, termcode, xxxq, kcbh, bjid, cj, kcxf, xwk) values ('C0901', '1', '1', 'K14', '0', 50, 0, '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/CourseScorePage2.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/CourseScorePage2.aspx");
		Assert.Contains("alert('课程编号不能为空！')", b.Post(new(), "cmdQuery.x"));
		// Course K14 and grade 2012 take the plan of C101, flag 11, college C1.
		b.Post(new() { ["CourseCodeBox"] = "K14", ["GradeYearList"] = "2012" }, "cmdQuery.x");
		Assert.Contains("(共:2条)", b.Html);	// the plan's department and major only
		Assert.DoesNotContain("C0903", b.Html);
		// The 150 makes the whole post fail, together with C0902's blank box.
		Assert.Contains("alert('修改出错！')", b.Post(new() { ["dgData$ctl02$txtcj"] = "150", ["dgData$ctl03$txtcj"] = "" }, "$Linkbutton2"));
		Check("(select cj from py_cj where xh='C0901' and kcbh='K14')=50");	// an out-of-range mark is not stored
		// drpksxq sets the term for C0902's new score.
		b.Post(new() { ["dgData$ctl02$txtcj"] = "45", ["dgData$ctl03$txtcj"] = "70", ["dgData$ctl03$drpksxq"] = "1" }, "$Linkbutton2");
		Assert.Contains("alert('保存成功!')", b.Html);
		// C0901's existing row is updated, still one row, with 0 credits for 45 under the course's
		// pass mark of 60.
		Check("exists (select * from py_cj where xh='C0901' and kcbh='K14' and termcode='1' and cj=45 and kcxf=0) and (select count(*) from py_cj where xh='C0901' and kcbh='K14')=1");
		// C0902's new row takes xwk '1' and 3 credits from the plan for its 70.
		Check("exists (select * from py_cj where xh='C0902' and kcbh='K14' and termcode='1' and cj=70 and kcxf=3 and xwk='1')");
		// The logged old score is the stored value as text, 50.0, and the new one is the typed 45.
		Check("exists (select * from py_cj_xgjl where xh='C0901' and kcbh='K14' and cj1='50.0' and cj2='45')");
	}

	[Fact]
	public void CourseScorePage2DeletesTheStudentsOwnMark()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('C0911', N'删成绩', 'C1', 'CD09', '1998', '11', '1')
			insert into py_kc (kcbh, kcmc, kcxf, sj) values ('KD16', N'删除课', 3, '0')
			insert into py_pyfa (zydm, xsfl, nd, yxsh, kcbh, kcxf, xwk) values ('CD09', '11', '1998', 'C1', 'KD16', 3, '1')
			insert into py_cj (xh, termcode, xxxq, kcbh, bjid, cj, kcxf, xwk) values ('C0912', '1', '1', 'KD17', '0', 66, 2, '0')
			insert into py_cj (xh, termcode, xxxq, kcbh, bjid, cj, kcxf, xwk) select 'C0911', '1', '1', 'KD16', convert(varchar, id), 77, 3, '1' from py_cj where xh='C0912' and kcbh='KD17'");	// its class id equals another mark's row id
		var b = Admin();
		b.Get("Grades/CourseScorePage2.aspx");
		b.Post(new() { ["CourseCodeBox"] = "KD16", ["GradeYearList"] = "1998" }, "cmdQuery.x");
		// Only C0911 falls under the CD09 plan for 1998.
		Assert.Contains("(共:1条)", b.Html);
		b.Post(new(), "$dgData$ctl02$LinkButton1");
		Check("not exists (select * from py_cj where xh='C0911' and kcbh='KD16') and exists (select * from py_cj_temp where xh='C0911' and kcbh='KD16' and cj=77)");
		Check("exists (select * from py_cj where xh='C0912' and kcbh='KD17' and cj=66)");	// the other mark stays
	}

	[Fact]
	public void CreditAuditShowsTheStudentsCreditsAndSavesTheGrade()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status, dsbh, yjfx) values ('C1001', N'华二六', 'C1', 'C101', '2010', '11', '1', 'CD1', N'方向乙')
			insert into zqsxdjb (xh, jlcf, dsyj, khdj) values ('C1001', N'无处分', N'同意', N'良好')
			insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf) values ('C101', '11', '2010', 'C1', 10, 30)
			insert into py_sjhjxshdxf (xh, jxsjcj) values ('C1001', N'优秀')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk) values ('C1001', '1', 'A01', 80, 4, '1'), ('C1001', '1', 'A02', 70, 3, '0'), ('C1001', '1', 'A03', 50, 0, '1')");
		var b = Admin();
		b.Get("Grades/zqsxsh_yjsy.aspx");
		b.Post(new() { ["txtbxh"] = "C1001" }, "cmdQuery.x");
		// The row link opens CreditAuditPage for C1001.
		b.Post(new(), "$dgData$ctl02$ctl00");
		Assert.EndsWith("Grades/CreditAuditPage.aspx?xh=C1001", b.Url.ToString());
		Assert.Contains("<span id=\"TutorLabel\">王导师</span>", b.Html);
		Assert.Contains("value=\"无处分\"", b.Html);
		Assert.Contains("value=\"优秀\"", b.Html);	// teaching practice
		Assert.Contains("value=\"未审核\"", b.Html);
		// A01 gives 4 degree credits, A02 3 more, and A03 failed. Degree earned is 4.0, total 7.0,
		// missing degree 10 − 4 = 6.0, and missing total 30 − 7 = 23.0.
		Assert.Contains("已修学位课学分:<span id=\"RequiredDegreeCreditsLabel\">4.0</span> 已修总学分:<span id=\"ElectiveCreditsLabel\">7.0</span> 未修学位课学分:<span id=\"MissingDegreeCreditsLabel\">6.0</span> 未修学分总数:<span id=\"MissingTotalCreditsLabel\">23.0</span>", b.Html);
		// The khdj already in zqsxdjb is preselected.
		Assert.Contains("<option selected=\"selected\" value=\"良好\">", b.Html);
		b.Post(new() { ["AssessmentGradeDropDown"] = "优秀", ["TxtTutorOpinion"] = "同意", ["TxtSupervisorOpinion"] = "考核优秀" }, "$cmdAdd");
		Assert.EndsWith("Grades/zqsxsh_yjsy.aspx", b.Url.AbsolutePath);
		Check("exists (select * from zqsxdjb where xh='C1001' and khdj=N'优秀' and ywkhzp=N'考核优秀' and dsyj=N'同意' and status='1')");
		Site.Sql("insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status, dsbh) values ('C1002', N'华二七', 'C1', 'C101', '2011', '11', '1', 'CD1')");	// no training plan for its year
		b.Get("Grades/CreditAuditPage.aspx?xh=C1002");
		Assert.Contains("<span id=\"StudentNameLabel\">华二七</span>", b.Html);
		// With no plan, the missing-total label stays empty.
		Assert.Contains("未修学分总数:<span id=\"MissingTotalCreditsLabel\"></span>", b.Html);
	}

	[Fact]
	public void CombinedCourseScoresAreWeightedSumsOfItsParts()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_kc (kcbh, kcmc, kcxf) values ('Z01', N'组合课', 4), ('Z01A', N'子课甲', 2), ('Z01B', N'子课乙', 2)
			insert into py_kc_zkcsz (kcbh, zkkcbh, szcjbl) values ('Z01', 'Z01A', 0.6), ('Z01', 'Z01B', 0.4)
			insert into py_cj (xh, termcode, kcbh, cj) values ('C0001', '2', 'Z01A', 80), ('C0001', '2', 'Z01B', 90), ('C0002', '2', 'Z01A', 50), ('C0002', '2', 'Z01B', 60), ('C0002', '1', 'Z01A', 99)");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/CombinedCourseScorePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/CombinedCourseScorePage.aspx");
		// Searching Z01 lists its two parts with their weights.
		b.Post(new() { ["CombinedCourseCodeTextBox"] = "Z01" }, "btnSearch.x");
		Assert.Contains("(共:2条记录)", b.Html);
		Assert.Contains("<span id=\"CombinedCourseNameLabel\">组合课</span>", b.Html);
		Assert.Contains("<td>Z01</td><td>组合课</td><td>Z01A</td><td>子课甲</td><td>0.60</td>", b.Html);
		// Generation for term 2 reads only that term's part scores.
		Assert.Contains("alert('成绩生成成功！')", b.Post(new() { ["TermDropDown"] = "2" }, "GenerateButton"));
		Check("exists (select * from py_cj where xh='C0001' and kcbh='Z01' and termcode='2' and cj=84 and kcxf=4) and exists (select * from py_cj where xh='C0002' and kcbh='Z01' and termcode='2' and cj=54 and kcxf=0)");	// 0.6 x 80 + 0.4 x 90; the other term's score is not counted
		// Deleting the first listed row removes the combined course Z01 from py_kc.
		b.Post(new(), "$dgData$ctl02$LinkButton1");
		Check("not exists (select * from py_kc where kcbh='Z01')");
	}

	[Fact]
	public void CourseGradeEntry3SavesAClassesScoresAndNormalizesThem()
	{
		CoreTests.Codes();
		// K15 is tied to category E via py_kc_xslb. C0003 plans it as xklx '1' in xxxq '2', and
		// C0004 has a py_cxxsjl record with bz '5'.
		Site.Sql(@"insert into py_kc (kcbh, kcmc, kcxf, sj, xwkjgcj) values ('K15', N'专学课', 2, '0', 70)
			insert into py_kc_xslb (kcbh, xslb) values ('K15', 'E')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf) values (1, N'专学班', 'K15', N'专学课', 'C1', 2)
			insert into py_kkbj_xkjg (xh, bjid, lb) select 'C0003', id, '0' from py_kkbj where bjmc=N'专学班'
			insert into py_kkbj_xkjg (xh, bjid, lb) select 'C0004', id, '0' from py_kkbj where bjmc=N'专学班'
			insert into py_pyjh (xh, kcbh, xklx, xxxq) values ('C0003', 'K15', '1', '2')
			insert into py_cxxsjl (xh, kcbh, xqbh, bz) values ('C0004', 'K15', 1, '5')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/CourseGradeEntryPage3.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/CourseGradeEntryPage3.aspx");
		// Department, term and course are chosen in order, each posting back to fill the next
		// list.
		b.Post(new() { ["drpDepartment"] = "C1" }, "$drpDepartment");
		b.Post(new() { ["drpTerm"] = "1" }, "$drpTerm");
		b.Post(new() { ["drpCourse"] = "K15" }, "$drpCourse");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>C1</td><td>C185</td><td>C0003</td><td>赵三</td>", b.Html);
		// The score boxes' names are collected in page order.
		var boxes = System.Text.RegularExpressions.Regex.Matches(b.Html, "name=\"(dgData\\$ctl\\d+\\$txtCJ)\"").Select(m => m.Groups[1].Value).ToList();
		Assert.Contains("alert('考核成绩出现非法数据(绿色标记部分)，请修正!')", b.Post(new() { [boxes[0]] = "120" }, "$Linkbutton2"));
		// Linkbutton1 shows the average of the typed scores: (65+80)/2 = 72.5.
		Assert.Contains("平均成绩:72.5", b.Post(new() { [boxes[0]] = "65", [boxes[1]] = "80" }, "$Linkbutton1"));
		// Saving stores gghcj relative to the best typed score, 80: 65 becomes 81.25, stored as
		// 81.3, and 80 becomes 100.
		Assert.Contains("alert('保存成功')", b.Post(new() { [boxes[0]] = "65", [boxes[1]] = "80" }, "$Linkbutton2"));
		Check("exists (select * from py_cj where xh='C0003' and kcbh='K15' and termcode='1' and xxxq='2' and cj=65 and kcxf=0 and xwk='1' and gghcj=81.3)");	// under the degree course's 70; normalized to the best score
		Check("exists (select * from py_cj where xh='C0004' and kcbh='K15' and termcode='1' and cj=80 and kcxf=2 and gghcj=100 and kslx='5')");	// a retake
	}

	/// <summary>Posts the page's form as multipart/form-data with one file (the browser's session and hidden fields).</summary>
	internal static string Upload(Browser b, Dictionary<string, string> fields, string fileField, string fileName, byte[] content, string button)
	{
		// Hidden inputs are copied from the current page unless fields overrides them. The pattern
		// needs type, name and value in that order on the tag, and values are HTML-decoded.
		var form = new MultipartFormDataContent();
		foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(b.Html, "<input type=\"hidden\" name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\""))
			if (!fields.ContainsKey(m.Groups[1].Value)) form.Add(new StringContent(System.Net.WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
		// Caller fields follow, then the button as a name-value pair, then the file part named
		// fileField with fileName as its filename.
		foreach (var f in fields) form.Add(new StringContent(f.Value), f.Key);
		form.Add(new StringContent(button), button);
		form.Add(new ByteArrayContent(content), fileField, fileName);
		// Posts to the current URL with the browser's HttpClient and blocks for the result.
		var resp = b.Http.PostAsync(b.Url, form).Result;
		// b.Html is replaced before the status assert, so a failing status shows the response body
		// as the message.
		b.Html = resp.Content.ReadAsStringAsync().Result;
		Assert.True(resp.IsSuccessStatusCode, b.Html);
		return b.Html;
	}

	[Fact]
	public void GradeDataImportReadsScoresFromXmlAndDbfFiles()
	{
		CoreTests.Codes();
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf) values ('K16', N'导入课', 3)");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/GradeDataImportPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/GradeDataImportPage.aspx");
		// Year, term 2, study term 3 and course K16 come from the form, and radio rdosh is the xwk
		// choice.
		var q = new Dictionary<string, string> { ["YearTextBox"] = "2026", ["drptermcode"] = "2", ["ElectiveTermDropDown"] = "3", ["CourseCodeTextBox"] = "K16", ["xwk"] = "rdosh" };
		var xml = System.Text.Encoding.UTF8.GetBytes("<NewDataSet><Table><xh>C0001</xh><cj>88</cj><kcxf>3</kcxf></Table><Table><xh>C0002</xh><cj>59</cj><kcxf>0</kcxf></Table></NewDataSet>");
		// An empty file is refused.
		Assert.Contains("alert('请选择上传的数据文件!')", Upload(b, q, "upFile", "cj.xml", new byte[0], "Button1"));
		// The .txt extension is refused even though the content is valid.
		Assert.Contains("alert('请选择正确的ACCESS/EXCEL/DBF/XML文件!')", Upload(b, q, "upFile", "cj.txt", xml, "Button1"));
		Assert.Contains("alert('导入失败：", Upload(b, q, "upFile", "cj.xml", System.Text.Encoding.UTF8.GetBytes("<NewDataSet><Table><xh>C0001</xh><cj>优</cj><kcxf>3</kcxf></Table></NewDataSet>"), "Button1"));	// 插不进的行: 提示, 不是错误页
		Assert.Contains("alert('导入成功')", Upload(b, q, "upFile", "cj.xml", xml, "Button1"));
		// The result grid lists C0002 with term 2, study term 3, course K16, 0 credits and 59.0.
		Assert.Contains("<td>C0002</td><td>2</td><td>3</td><td>K16</td><td>0</td><td>59.0</td>", b.Html);
		// kslx '1' and bjid '0' are set although the file carries neither.
		Check("exists (select * from py_cj where xh='C0001' and kcbh='K16' and termcode='2' and xxxq='3' and cj=88 and kcxf=3 and xwk='1' and kslx='1' and bjid='0')");
		// An empty course code is refused.
		Assert.Contains("alert('课程编号不能为空!')", Upload(b, new(q) { ["CourseCodeTextBox"] = "" }, "upFile", "cj.xml", xml, "Button1"));
		// a dBASE file the program writes (GradeReportPrintPage's export) reads back
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status) values ('C1301', N'沈二九', 'C1', 'C101', '2006', '11', '1')
			insert into py_kc (kcbh, kcmc, sj) values ('K17', N'导出课', '0')
			insert into py_cj (xh, termcode, kcbh, cj, kcxf, xwk, kslx) values ('C1301', '1', 'K17', 77, 2, '1', '1')");
		// A second admin session does the export while b stays on the import page.
		var e = Admin();
		e.Get("Grades/GradeReportPrintPage.aspx");
		e.Post(new() { ["CollegeList"] = "11", ["YearList"] = "2006" }, "cmdQuery.x");
		// The export folder name is read from the script that Linkbutton1 returns.
		var dir = System.Text.RegularExpressions.Regex.Match(e.Post(new() { ["dgData$ctl02$chkSel"] = "on" }, "$Linkbutton1"), "/out/(\\w+)/xscjxxb.dbf'\\)").Groups[1].Value;
		Assert.NotEmpty(dir);
		// The DBF bytes are downloaded from that folder under Site.Root.
		var dbf = e.Http.GetByteArrayAsync(Site.Root + "out/" + dir + "/xscjxxb.dbf").Result;
		Assert.Contains("alert('导入成功')", Upload(b, new(q) { ["drptermcode"] = "1" }, "upFile", "cj.dbf", dbf, "Button1"));
		// The row keeps the file's student, score and credits, but takes course K16 and term 1
		// from the form.
		Check("exists (select * from py_cj where xh='C1301' and kcbh='K16' and termcode='1' and cj=77 and kcxf=2)");
	}

	[Fact]
	public void DoctoralTranscriptListsCoursesByCategory()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, xb, yxsh, zydm, nj, xsfl, status, xz, rxrq, dsbh) values ('C1101', N'金二七', N'男', 'C1', 'C101', '2009', '11', '1', '3', '2009-09-01', 'CD1')
			insert into py_kc (kcbh, kcmc, kczxs, sj, kclbm) values ('B01', N'博一', 40, '0', '1'), ('B02', N'博二', 30, '0', '2'), ('B03', N'博三', 20, '0', '3')
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk) values ('C1101', '1', '1', 'B01', 85, 3, '1'), ('C1101', '1', '2', 'B02', 78, 2, '0'), ('C1101', '1', '3', 'B03', 66, 1, '0')");
		var b = Admin();
		b.Get("Grades/GradeReportPrintPage.aspx");
		b.Post(new() { ["CollegeList"] = "11", ["YearList"] = "2009" }, "cmdQuery.x");
		// xxdm '10316' sends the print to bsscjdprint1_zgyk. The finally sets '10000' back for
		// other tests.
		Site.Sql("update syspara set xxdm='10316'");
		try { Assert.Contains("window.open('bsscjdprint1_zgyk.aspx')", b.Post(new() { ["dgData$ctl02$chkSel"] = "on" }, "$linkPrint")); }
		finally { Site.Sql("update syspara set xxdm='10000'"); }
		b.Get("Grades/bsscjdprint1_zgyk.aspx");
		// The page writes script calls that fill the cell template. The total credits 6.0 are
		// 3+2+1.
		foreach (var c in new[] { "cWeb.OpenFile('/celltemplate/cjd_bs_zgyk.cll','')", "SetCellString(2,2,0,'示范大学博士研究生成绩单')", "SetCellString(3,4,0,'C1101')", "SetCellString(7,4,0,'金二七')", "SetCellString(16,4,0,'3年')",
			"SetCellString(3,5,0,'测试一院')", "SetCellString(5,6,0,'2009年09月')", "SetCellString(9,6,0,'王导师')", "SetCellString(3,8,0,'博一')", "SetCellDouble(8,8,0,3.0)", "SetCellString(10,8,0,'85')",
			"SetCellString(3,12,0,'博二')", "SetCellString(9,12,0,'2')", "SetCellString(3,20,0,'博三')", "SetCellString(11,35,0,'6.0')", "cWeb.PrintPreview(0,0)" })
			Assert.Contains(c, b.Html);
		Assert.DoesNotContain("cWeb.OpenFile", b.Get("Grades/bsscjdprint1_zgyk.aspx"));	// reloaded: the selection was taken out of the session
	}

	[Fact]
	public void ProfessionalTranscriptListsDegreeAndOtherCourses()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, xb, yxsh, zydm, nj, xslb, xsfl, status, rxrq) values ('C1201', N'孟二八', N'女', 'C1', 'C185', '2011', 'E', '21', '1', '2011-09-01')
			insert into py_kc (kcbh, kcmc, kclbm) values ('M01', N'专位一', '1'), ('M02', N'专选二', '2'), ('M03', N'专挂三', '2')
			insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf) values ('C185', '21', '2011', 'C1', 10, 32)
			insert into py_cj (xh, termcode, xxxq, kcbh, cj, kcxf, xwk, kslx) values ('C1201', '1', '1', 'M01', 84.6, 3, '1', '1'), ('C1201', '1', '2', 'M02', 70, 2, '0', '1'), ('C1201', '1', '2', 'M03', 50, 0, '0', '1')");
		var b = Admin();
		b.Get("Grades/zyxws_xscjdprint.aspx");
		b.Post(new() { ["txtbxh"] = "C1201" }, "cmdQuery.x");
		// The row is checked with 存档 chosen as the report type.
		Assert.Contains("window.open('GradeReportPrint.aspx')", b.Post(new() { ["txtbxh"] = "C1201", ["dgData$ctl02$chkSel"] = "on", ["drpcjdlb"] = "存档" }, "$linkPrint"));
		b.Get("Grades/GradeReportPrint.aspx");
		// M01's 84.6 appears as '85'. The 3.0 and 2.0 are the degree and other credits, 32.0 is
		// the plan total, and 5.0 = 3+2 earned.
		foreach (var c in new[] { "cWeb.OpenFile('/celltemplate/cjd_zyxws.cll','')", "SetCellString(2,3,0,'学号：C1201    姓名：孟二八')", "SetCellString(2,2,0,'成绩单（存档）')", "SetCellString(9,3,0,'女')",
			"SetCellString(6,3,0,'测试一院')", "SetCellString(6,4,0,'一院工程硕士')", "SetCellString(2,4,0,'入学年月：2011年09月')", "SetCellString(2,7,0,'专位一')", "SetCellString(5,7,0,'85')",
			"SetCellString(6,7,0,'专选二')", "SetCellDouble(7,7,0,2.0)", "SetCellString(3,37,0,'3.0')", "SetCellString(7,37,0,'2.0')", "SetCellString(3,38,0,'未通过')", "SetCellString(3,39,0,'32.0')", "SetCellString(3,40,0,'5.0')", "cWeb.PrintPreview(0,0)" })
			Assert.Contains(c, b.Html);
		Assert.DoesNotContain("专挂三", b.Html);	// failed courses are left off
	}

	[Fact]
	public void CourseGradeEntry4SavesACoursesScoresOfProfessionalStudents()
	{
		CoreTests.Codes();
		Site.Sql(@"if not exists (select * from py_xs where xsbh='G1PY') insert into py_xs (xsbh, xsmc) values ('G1PY', N'实践一院')
			insert into py_kc (kcbh, kcmc, kcxf, sj) values ('G1P4K', N'专课四', 3, '0')
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status, dqxq) values ('G1P401', N'专四甲', 'G1PY', 'C185', '2093', '21', '1', '1'), ('G1P402', N'专四乙', 'G1PY', 'C185', '2093', '21', '1', '1')
			if not exists (select * from dm_cjsx where cjsxm='1') insert into dm_cjsx (cjsxm, cjsx) values ('1', N'正常')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/CourseGradeEntryPage4.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/CourseGradeEntryPage4.aspx");
		// Start and end numbers give the range G1P401 to G1P402.
		b.Post(new() { ["StudentIdBox"] = "G1P401", ["StudentIdEndBox"] = "G1P402", ["CourseCodeBox"] = "G1P4K" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<span id=\"CourseNameLabel\">专课四</span>", b.Html);
		// The first row sets study term 2 and kslx '1'. TermDropDown and ModeDropDown are sent
		// once for the page.
		b.Post(new() { ["dgData$ctl01$txtcj"] = "75", ["dgData$ctl01$drpxq"] = "2", ["dgData$ctl01$drokslx"] = "1", ["dgData$ctl02$txtcj"] = "55", ["TermDropDown"] = "1", ["ModeDropDown"] = "1" }, "$Linkbutton2");
		Assert.Contains("alert('保存成功')", b.Html);
		Check("exists (select * from py_cj where xh='G1P401' and kcbh='G1P4K' and cj=75 and kcxf=3 and xxxq='2' and kslx='1' and xwk='1' and termcode='1')");
		Check("exists (select * from py_cj where xh='G1P402' and kcbh='G1P4K' and cj=55 and kcxf=0 and xxxq='1')");	// credit for 60 and above only
		// zyxws_cjcx_mx lists the saved score with credits 3.0 and study term 2.
		Assert.Contains("<td>G1P4K</td><td>专课四</td><td>3.0</td><td>2</td><td>75</td>", b.Get("Grades/zyxws_cjcx_mx.aspx?studentid=G1P401"));
	}

	[Fact]
	public void CourseGradeEntry4AsksForAConditionAndAKnownCourseRollsBackABlankScoreAndTakesAGradedCoursesLevel()
	{
		CoreTests.Codes();
		Site.Sql(@"if not exists (select * from py_xs where xsbh='G1PY') insert into py_xs (xsbh, xsmc) values ('G1PY', N'实践一院')
			insert into py_kc (kcbh, kcmc, kcxf, sj) values ('G1P4N', N'百分四', 2, '0'), ('G1P4G', N'等级四', 2, '1')
			if not exists (select * from cjlrfs where lrcj=86) insert into cjlrfs (lrcj, mc) values (86, N'良好')
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status, dqxq) values ('G1P403', N'专四丙', 'G1PY', 'C185', '2093', '21', '1', '1'), ('G1P404', N'专四丁', 'G1PY', 'C185', '2093', '21', '1', '1')");
		var b = Admin();
		b.Get("Grades/CourseGradeEntryPage4.aspx");
		// A course code alone is refused, because a student condition is needed.
		Assert.Contains("alert('请输入查询条件！')", b.Post(new() { ["CourseCodeBox"] = "G1P4N" }, "cmdQuery.x"));
		Assert.Contains("alert('课程编号输入不正确！')", b.Post(new() { ["StudentIdBox"] = "G1P403", ["CourseCodeBox"] = "NONE" }, "cmdQuery.x"));
		b.Post(new() { ["StudentIdBox"] = "G1P403", ["StudentIdEndBox"] = "G1P404", ["CourseCodeBox"] = "G1P4N" }, "cmdQuery.x");
		// One blank score in two rows makes the save fail with an error alert.
		Assert.Contains("alert('保存出错!错误信息:", b.Post(new() { ["dgData$ctl01$txtcj"] = "80", ["dgData$ctl02$txtcj"] = "" }, "$Linkbutton2"));
		Check("not exists (select * from py_cj where kcbh='G1P4N')");	// one blank score saves no row
		b.Post(new() { ["StudentIdBox"] = "G1P403", ["StudentIdEndBox"] = "", ["CourseCodeBox"] = "G1P4G" }, "cmdQuery.x");
		Assert.DoesNotContain("dgData$ctl01$txtcj", b.Html);	// a graded course (sj='1') shows the level list in place of the score box
		// The level value 86.0 comes from cjlrfs. It is stored as cj 86 with the course's 2
		// credits.
		b.Post(new() { ["dgData$ctl01$drpCJ"] = "86.0" }, "$Linkbutton2");
		Assert.Contains("alert('保存成功')", b.Html);
		Check("exists (select * from py_cj where xh='G1P403' and kcbh='G1P4G' and cj=86 and kcxf=2)");
		Assert.Contains("<option selected=\"selected\" value=\"86.0\">良好</option>", b.Html);
	}

	[Fact]
	public void GradeEntryByCollegeSavesAPracticeGradeShownInTheStudentsScoreList()
	{
		CoreTests.Codes();
		Site.Sql(@"if not exists (select * from py_xs where xsbh='G1PY') insert into py_xs (xsbh, xsmc) values ('G1PY', N'实践一院')
			if not exists (select * from py_kc where kcbh='1000') insert into py_kc (kcbh, kcmc, kcxf, sj) values ('1000', N'实践环节', 2, '0')
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status, dqxq) values ('G1SJ01', N'实践甲', 'G1PY', 'C185', '2093', '20', '1', '3')");
		var b = Admin();
		Assert.Contains("<a href=\"Grades/GradeEntryByCollegePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=13"));
		b.Get("Grades/GradeEntryByCollegePage.aspx");
		b.Post(new() { ["StudentIdFromTextBox"] = "G1SJ01" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"50.0\">未通过</option>", b.Html);	// no grade yet reads as a fail
		// The saved row takes the student's dqxq '3' as xxxq and the term marked current in
		// py_tabterm.
		b.Post(new() { ["dgData$ctl01$drosjhj"] = "80.0", ["dgData$ctl01$txtBZ"] = "按时" }, "$Linkbutton2");
		Assert.Contains("alert('保存成功')", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"80.0\">良好</option>", b.Html);
		Check("exists (select * from py_cj where xh='G1SJ01' and kcbh='1000' and cj=80 and xxxq='3' and bz=N'按时' and kslx='1' and xwk='1' and termcode=(select termcode from py_tabterm where currentxq='1'))");
		// EquivalentScoreDetail shows the grade as its level text.
		Assert.Contains("<td>1000</td><td>实践环节</td><td>良好</td>", b.Get("Grades/EquivalentScoreDetail.aspx?xh=G1SJ01"));
	}

	[Fact]
	public void PracticeGradeCountsTwoCreditsFromSixtyAndASaveReplacesTheStudentsRow()
	{
		CoreTests.Codes();
		Site.Sql(@"if not exists (select * from py_xs where xsbh='G1PY') insert into py_xs (xsbh, xsmc) values ('G1PY', N'实践一院')
			if not exists (select * from py_kc where kcbh='1000') insert into py_kc (kcbh, kcmc, kcxf, sj) values ('1000', N'实践环节', 2, '0')
			insert into xj (xh, xm, yxsh, zydm, nj, xsfl, status, dqxq) values ('G1SJ02', N'实践乙', 'G1PY', 'C185', '2093', '20', '1', '2')");
		var b = Admin();
		b.Get("Grades/GradeEntryByCollegePage.aspx");
		b.Post(new() { ["StudentIdFromTextBox"] = "G1SJ02" }, "cmdQuery.x");
		// A 50 stores no credits.
		b.Post(new() { ["dgData$ctl01$drosjhj"] = "50.0" }, "$Linkbutton2");
		Check("exists (select * from py_cj where xh='G1SJ02' and kcbh='1000' and cj=50 and kcxf=0)");
		b.Post(new() { ["dgData$ctl01$drosjhj"] = "60.0" }, "$Linkbutton2");
		// The 60 save leaves a single row for the student and course, now with the course's 2
		// credits.
		Check("(select count(*) from py_cj where xh='G1SJ02' and kcbh='1000')=1 and exists (select * from py_cj where xh='G1SJ02' and kcbh='1000' and cj=60 and kcxf=2)");
	}
}
