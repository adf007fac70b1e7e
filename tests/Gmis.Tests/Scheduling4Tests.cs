/*
 * These xUnit tests drive the Scheduling pages of the web application through a Browser that is
 * logged in as a user. Each test seeds its own rows with Site.Sql. It then opens a page, posts
 * form fields together with the name of the control that raises the postback, and checks the
 * returned HTML, the URL, or the database afterwards. The seeding helpers take a short prefix, and
 * every code they insert starts with it, so tests that share the database do not match each
 * other's rows. Grid controls are named dgData$ctlNN, and NN depends on row order, so tests find
 * these names with regexes over the current HTML instead of hard-coding them. Tests that change
 * shared state, such as mapping admin to a supervisor or adding classes, undo it in finally
 * blocks. Because the class is in the "site" collection, xUnit does not run these tests in
 * parallel with other tests of that collection.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>Scheduling pages (本院系学生选外院课程统计 wyxktj/wyxktj_mx, 外院系学生选本院课程统计 wyxbyxktj/wyxbyxktj_mx, 培养业务费标准维护 py_ywfbzwh, 导师培养业务费统计 py_ywfbztj/py_ywfbztjdy, 学位点培养业务费统计 py_xwdywfbztj/py_xwdbztjdy, 硕士培养方案 pyfa_xls, 专业学位培养方案 pyfa_zyxws, 培养方案 pyfa_edit, 培养方案课程安排 pyfa_editkc, 培养方案查询 pyfasearch, 培养方案打印 pyfa_searchprint, pyfaprint, 培养方案调入 pyfa_intopyfa, 培养计划选课人数 pyjhcx/pyjhcx_mx, 学生培养计划 pyjhcx_yxms, 培养计划导出 pyjhdc, 培养计划审核查询 pyjhshcx, 培养计划导师审核 pyjh_dssh, 学历硕士培养计划 pyjh_xlss, 学历博士培养计划 pyjh_xlbs, 专业学位班级培养计划 pyjhzd_zyxws, 社会实践院系审核 shsjshlist, 社会实践导师审核 shsjshlist_dssh/shsjsh_ds, 教学实践审核 sjhd, 实践环节考核表 sjhdkhPrint, 文献阅读考核表 wxydkhPrint, 上课名单查询 skmdsearch/skmdsearchprint, 学期节假日设置 tabtermjr, 选课限制设置 xkxzsz, 选课人数统计 xkrstj, 学院上课任务生成查询 xyskrwscx/xyskrwscx_print, 任课教师信息 rkjsedit, 学术报告院系审核 xsbglist, 学术报告导师审核 xsbglist_dssh, 院系上课名单查询 pygzcx, 院系排课情况 xsms_pkSearch, 培养计划录入 pyjh_add, 专业学位排课 xsms_pk_fxlsedit, 开课班级排课 xsms_pkedit).</summary>
[Collection("site")]
public class Scheduling4Tests
{
	/// <summary>
	/// Every call returns a new Browser logged in as admin, so no test reuses another test's
	/// Browser.
	/// </summary>
	static Browser Admin()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		return b;
	}

	// two colleges, a class of the second college chosen by a student of each
	static void OtherCollegeClass(string p)
	{
		// Builds two colleges for the prefix p: p+"1" is the students' own college and p+"2" is
		// the other college. Student pX1 belongs to the first and pX2 to the second, and class pK
		// is offered by the second. For p = "WA" this gives colleges WA1 and WA2, students WAX1
		// and WAX2, and course WAK. The extra arguments fill @p0, @p1 and so on in the order
		// given.
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, N'本院" + p + "'), (@p1, N'外院" + p + "')", p + "1", p + "2");
		Site.Sql("insert into xj (xh, xm, yxsh, nj) values (@p0, N'甲生', @p1, '2026'), (@p2, N'乙生', @p3, '2026')", p + "X1", p + "1", p + "X2", p + "2");
		Site.Sql("insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) values (1, N'1班', @p0, N'外课', @p1)", p + "K", p + "2");
		// The class id is generated on insert, so each enrollment row takes it from py_kkbj by the
		// course code. UNION ALL enrolls both students in the same class with lb '0'.
		Site.Sql("insert into py_kkbj_xkjg (xh, bjid, lb) select @p0, id, '0' from py_kkbj where kcbh=@p2 union all select @p1, id, '0' from py_kkbj where kcbh=@p2", p + "X1", p + "X2", p + "K");
	}

	/// <summary>
	/// Counts the students of a chosen college who sit in classes of other colleges, opens the
	/// detail list of one class and exports it. The first assertion also checks that the page has
	/// an entry in menu 12.
	/// </summary>
	[Fact]
	public void OtherCollegeCourseCountCountsTheCollegesStudentsInOtherCollegesClassesAndListsThem()
	{
		OtherCollegeClass("WA");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/wyxktj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/wyxktj.aspx");
		// Changing the college drop-down is posted as its own postback, named with a leading "$".
		// The search that follows is an image button, so its name ends in ".x".
		b.Post(new() { ["ddlCultivationCollege"] = "WA1" }, "$ddlCultivationCollege");
		b.Post(new() { ["ddlSemester"] = "1" }, "btnSearch.x");
		// For college WA1, class WAK of the other college WA2 is listed with a count of 1: only
		// WAX1 belongs to WA1, and WAX2 belongs to the offering college itself.
		Assert.Contains("<td>WAK</td><td>外课</td><td>1班</td><td>外院WA</td><td>1</td>", b.Html);
		// Takes the first lnkMx link in the grid and posts it, prefixed with "$". Only one row is
		// expected for this prefix, so the first match is that class.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkMx").Value);
		Assert.Contains("wyxktj_mx.aspx", b.Url.ToString());
		Assert.Contains("<td>WAX1</td><td>甲生</td><td>2026</td>", b.Html);
		// The detail list must leave out WAX2, the student of the offering college, even though he
		// is enrolled in the same class.
		Assert.DoesNotContain("WAX2", b.Html);
		b.Post(new(), "$lnkToExcel");
		// The export does not return a file directly. The page writes a window.open call for a dbf
		// under /out/ plus one word-character folder, and the test only checks that pattern.
		Assert.Matches("window.open\\('/out/\\w+/wyxkmx.dbf'\\)", b.Html);
	}

	/// <summary>
	/// The reverse view. The offering college WB2 is chosen, and the page counts students of other
	/// colleges in its classes. The one row therefore names the student's college, 本院WB, with a
	/// count of 1.
	/// </summary>
	[Fact]
	public void OtherCollegeStudentCountCountsOtherCollegesStudentsInTheCollegesClassesAndListsThem()
	{
		OtherCollegeClass("WB");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/wyxbyxktj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/wyxbyxktj.aspx");
		b.Post(new() { ["drpyx"] = "WB2" }, "$drpyx");
		b.Post(new() { ["droxq"] = "1" }, "btnSearch.x");
		Assert.Contains("<td>WBK</td><td>外课</td><td>1班</td><td>本院WB</td><td>1</td>", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkMx").Value);
		Assert.Contains("wyxbyxktj_mx.aspx", b.Url.ToString());
		Assert.Contains("<td>WBX1</td><td>甲生</td><td>2026</td>", b.Html);
		// WBX2 belongs to the offering college, so the detail list must leave that student out.
		Assert.DoesNotContain("WBX2", b.Html);
	}

	[Fact]
	public void FeeStandardsAreSavedForTheCategoriesOfMajors()
	{
		// Inserts a discipline category Y9 and a major Y901. The fee-standard grid has one row per
		// category, and the test later finds that row by the text Y9.
		Site.Sql("insert into xk_ml (mldm, mlmc) values ('Y9', N'业九门类') insert into py_zy (zydm, mc) values ('Y901', N'业九专业')");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/py_ywfbzwh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/py_ywfbzwh.aspx");
		// Without RegexOptions.Singleline, ".*?" cannot cross a line break. The category cells and
		// the txtywf box must therefore be on one line of the rendered grid, and the captured
		// group is the row prefix dgData$ctlNN.
		var row = Regex.Match(b.Html, @"<td>Y9</td><td>业九门类</td>.*?name=""(dgData\$ctl\d+)\$txtywf""").Groups[1].Value;
		// Both boxes of the row are posted with Linkbutton2, and the reply must carry the message
		// 保存成功.
		Assert.Contains("保存成功", b.Post(new() { [row + "$txtywf"] = "1200", [row + "$txtxwd"] = "800" }, "$Linkbutton2"));
		// Reloading with a GET shows what was stored, not what was posted. The stored values come
		// back with two decimals, so 1200 becomes "1200.00".
		b.Get("Scheduling/py_ywfbzwh.aspx");
		Assert.Contains("value=\"1200.00\" name=\"" + row + "$txtywf\"", b.Html);
		Assert.Contains("value=\"800.00\" name=\"" + row + "$txtxwd\"", b.Html);
	}

	// a category's fee standards, a major of it and a college with a supervisor; students of the major and supervisor in 2026, 2025, 2024 (联合培养), 2020
	static void FeeStudents(string p)
	{
		// Gives category p the standards 1000 (ywfbz) and 2000 (xwdbz), and major p01 the fzr 赵主任.
		// The other helper rows link the major to college pY and add supervisor pD of that
		// college.
		Site.Sql("insert into py_pyywf (mldm, ywfbz, xwdbz) values (@p0, 1000, 2000) insert into py_zy (zydm, mc, fzr) values (@p1, N'费专业', N'赵主任')", p, p + "01");
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, N'费学院') insert into py_xs_zy (xslb, xsbh, zydm) values ('0', @p0, @p1) insert into xk_dsxx (dsbh, dsxm, yxsh) values (@p2, N'孙导', @p0)", p + "Y", p + "01", p + "D");
		// Inserts four students pX1 to pX4 of major p01 and supervisor pD, all with status '1'.
		// Each is in a different grade, and only the third has pylbm '2'. The fee pages count
		// these students by grade.
		Site.Sql("insert into xj (xh, xm, yxsh, nj, zydm, dsbh, status, pylbm) values (@p0 + '1', N'甲', @p1, '2026', @p2, @p3, '1', null), (@p0 + '2', N'乙', @p1, '2025', @p2, @p3, '1', null), (@p0 + '3', N'丙', @p1, '2024', @p2, @p3, '1', '2'), (@p0 + '4', N'丁', @p1, '2020', @p2, @p3, '1', null)", p + "X", p + "Y", p + "01", p + "D");
	}

	/// <summary>
	/// Checks the per-supervisor fee table: year validation, the row for supervisor F1D, the
	/// refusal to print when nothing is ticked, and the cells of the print page.
	/// </summary>
	[Fact]
	public void SupervisorFeeCountsTheSupervisorsStudentsByGradeAndPrintsTheChosenOnes()
	{
		FeeStudents("F1");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/py_ywfbztj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/py_ywfbztj.aspx");
		// A year containing a letter is refused with 请输入正确的年度格式. The college is posted in the same
		// request, and the next post sends only the year.
		Assert.Contains("请输入正确的年度格式", b.Post(new() { ["txtnd"] = "20x6", ["drpyx"] = "F1Y" }, "cmdQuery.x"));
		b.Post(new() { ["txtnd"] = "2026" }, "cmdQuery.x");
		// With the 1000 standard, the expected row has 1000.00 in three cells and 0.00 in one. The
		// last cell is their sum: 1000 + 1000 + 0 + 1000 = 3000.00.
		Assert.Contains("<td>F1D</td><td>孙导</td><td>费学院</td><td>1000.00</td><td>1000.00</td><td>0.00</td><td>1000.00</td><td>3000.00</td>", b.Html);
		// Printing with no checkbox ticked must give 请选择要打印的导师 rather than open the print page.
		Assert.Contains("请选择要打印的导师", b.Post(new(), "$linkPrint"));
		var chk = Regex.Match(b.Html, @"name=""(dgData\$ctl\d+\$chkSel)""").Groups[1].Value;
		// A ticked row makes the page answer with a window.open for py_ywfbztjdy.aspx. The test
		// then requests that page itself with a GET.
		Assert.Contains("window.open('py_ywfbztjdy.aspx')", b.Post(new() { [chk] = "on" }, "$linkPrint"));
		b.Get("Scheduling/py_ywfbztjdy.aspx");
		// The print page fills a cell report through cWeb.SetCellString calls in its script. Each
		// expected argument list must appear exactly, including the quoted text.
		foreach (var c in new[] { "(5,2,0,'F1D')", "(3,4,0,'孙导')", "(3,5,0,'1000.00')", "(5,6,0,'1000.00')", "(3,7,0,'3000.00')" })
			Assert.Contains("cWeb.SetCellString" + c, b.Html);
	}

	/// <summary>
	/// Same flow as the supervisor table, but one row per major. The 2000 xwdbz standard doubles
	/// every cell: 2000.00 three times, 0.00 once, and 6000.00 in total.
	/// </summary>
	[Fact]
	public void DegreePointFeeCountsTheMajorsStudentsByGradeAndPrintsTheChosenOnes()
	{
		FeeStudents("F2");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/py_xwdywfbztj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/py_xwdywfbztj.aspx");
		b.Post(new() { ["txtnd"] = "2026" }, "cmdQuery.x");
		Assert.Contains("<td>F201</td><td>费专业</td><td>赵主任</td><td>费学院</td><td>2000.00</td><td>2000.00</td><td>0.00</td><td>2000.00</td><td>6000.00</td>", b.Html);
		// Singleline lets ".*?" run from the F201 cell across line breaks to that row's checkbox.
		// Because the match starts at F201, the checkbox of the right row is ticked even when
		// other majors are listed.
		var chk = Regex.Match(b.Html, @"F201</td>.*?name=""(dgData\$ctl\d+\$chkSel)""", RegexOptions.Singleline).Groups[1].Value;
		Assert.Contains("window.open('py_xwdbztjdy.aspx')", b.Post(new() { [chk] = "on" }, "$linkPrint"));
		b.Get("Scheduling/py_xwdbztjdy.aspx");
		// The print page must show the major code, its fzr, the college name and the total 6000.00
		// in the given cells.
		foreach (var c in new[] { "(5,2,0,'F201')", "(3,4,0,'赵主任')", "(5,4,0,'费学院')", "(3,7,0,'6000.00')" })
			Assert.Contains("cWeb.SetCellString" + c, b.Html);
	}

	/// <summary>
	/// Walks the master-plan list for one college and year: year validation, saving the credits,
	/// opening the plan text page and saving the texts.
	/// </summary>
	[Fact]
	public void MasterPlansAreCreatedForTheCollegesMajorsOfTheYearAndTheirCreditsAndTextsSaved()
	{
		// Major PAZ1 has xwxf 12 and zxf 30 in py_zy. The list shows these before any plan of the
		// year exists, so 30.0 appears after the first search.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('PA1', N'方案学院') insert into py_zy (zydm, mc, jwzydm, xwxf, zxf) values ('PAZ1', N'方案专业', '070101', 12, 30) insert into py_xs_zy (xslb, xsbh, zydm) values ('0', 'PA1', 'PAZ1')");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/pyfa_xls.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pyfa_xls.aspx");
		// 1899 is refused with 请输入合法年度!, while 2031 in the next post is accepted.
		Assert.Contains("alert('请输入合法年度!')", b.Post(new() { ["drpyx"] = "PA1", ["txtnd"] = "1899" }, "btnSearch.x"));
		b.Post(new() { ["txtnd"] = "2031" }, "btnSearch.x");
		var row = Regex.Match(b.Html, @"<td>PAZ1</td><td>方案专业</td><td>070101</td>.*?name=""(dgData\$ctl\d+)\$xwxf""", RegexOptions.Singleline).Groups[1].Value;
		Assert.Contains("value=\"30.0\"", b.Html);
		// zgxf is posted empty along with the new xwxf and zxf. The save still succeeds, and the
		// page afterwards shows zxf as 32.0.
		Assert.Contains("alert('保存成功')", b.Post(new() { [row + "$xwxf"] = "14", [row + "$zxf"] = "32", [row + "$zgxf"] = "" }, "$Linkbutton3"));
		Assert.Contains("value=\"32.0\"", b.Html);
		// lnkFa of the row opens pyfa_edit.aspx with xslb=10 in its query string, the plan kind of
		// this list.
		b.Post(new(), "$" + row + "$lnkFa");
		Assert.Contains("pyfa_edit.aspx?xslb=10", b.Url.ToString());
		b.Post(new() { ["txtpymb"] = "目标甲", ["txtyjfx"] = "方向乙" }, "$cmdAdd");
		// After cmdAdd the Browser ends on the list page again, so saving returns to
		// pyfa_xls.aspx.
		Assert.EndsWith("pyfa_xls.aspx", b.Url.ToString());
		// Opening the edit page directly, with the same major, year and college in the query
		// string, shows the two texts just saved inside their textareas.
		b.Get("Scheduling/pyfa_edit.aspx?xslb=10&xslbmc=硕士&zydm=PAZ1&zymc=x&nd=2031&yxsh=PA1");
		Assert.Contains("目标甲</textarea>", b.Html);
		Assert.Contains("方向乙</textarea>", b.Html);
	}

	/// <summary>
	/// The search fixes the year, here 2033. The save post changes txtnd to 2034, yet the zxf of 33
	/// must be stored and shown for the listed year. This proves the save does not read the year
	/// box again.
	/// </summary>
	[Fact]
	public void MasterPlansSaveTheCreditsOfTheListedYearWhateverTheYearBoxHolds()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('P4Y1', N'年度学院') insert into py_zy (zydm, mc, jwzydm, xwxf, zxf) values ('P4Z1', N'年度专业', '070101', 12, 30) insert into py_xs_zy (xslb, xsbh, zydm) values ('0', 'P4Y1', 'P4Z1')");
		var b = Admin();
		b.Get("Scheduling/pyfa_xls.aspx");
		b.Post(new() { ["drpyx"] = "P4Y1", ["txtnd"] = "2033" }, "btnSearch.x");
		var row = Regex.Match(b.Html, @"<td>P4Z1</td>.*?name=""(dgData\$ctl\d+)\$xwxf""", RegexOptions.Singleline).Groups[1].Value;
		b.Post(new() { ["txtnd"] = "2034", [row + "$zxf"] = "33" }, "$Linkbutton3");
		Assert.Contains("value=\"33.0\"", b.Html);
	}

	/// <summary>
	/// Edits the course list of one plan: refusing a course marked never offered, adding several
	/// codes, grouping two courses, saving per-row fields, and deleting a course only when it is
	/// not in a group.
	/// </summary>
	[Fact]
	public void PlanCoursesAreAddedGroupedSavedAndDeletedOnlyOutsideAGroup()
	{
		Site.Sql("insert into py_pyfa_m (zydm, xsfl, nd, yxsh, zxf) values ('PBZ1', '10', '2031', 'PB1', 30) insert into dm_kclb (kclbm, kclb) values ('PBA', N'方案类') insert into dm_ksfs (ksfsm, ksfs) values ('PB', N'方案考')");
		// PBK1 to PBK3 have pybj '1', with 3, 2 and 1 credits. PBK9 has pybj '2', and the page
		// refuses it with 该课程永不开课.
		Site.Sql("insert into py_kc (kcbh, kcmc, kclbm, kcxf, kczxs, kkjj, pybj) values ('PBK1', N'课甲', 'PBA', 3, 54, '1', '1'), ('PBK2', N'课乙', 'PBA', 2, 36, '2', '1'), ('PBK3', N'课丙', 'PBA', 1, 18, '2', '1'), ('PBK9', N'永不课', 'PBA', 1, 18, '2', '2')");
		var b = Admin();
		b.Get("Scheduling/pyfa_editkc.aspx?xslb=10&xslbmc=硕士&zydm=PBZ1&zymc=方案&nd=2031&yxsh=PB1");
		Assert.Contains("本专业最低要求学分为:30.0", b.Html);
		// PBK1 is sent together with PBK9, and the whole list is refused. The next post adds PBK1
		// to PBK3, and the count then reads 3 courses.
		Assert.Contains("该课程永不开课", b.Post(new() { ["txtkcbh"] = "PBK1,PBK9," }, "ImageButton1.x"));
		b.Post(new() { ["txtkcbh"] = "PBK1,PBK2,PBK3," }, "ImageButton1.x");
		Assert.Contains("(共:3门课程)", b.Html);
		// The minimum credits start as the sum of all three courses: 3 + 2 + 1 = 6.0.
		Assert.Contains("lblminxf\">6.0<", b.Html);
		// Finds a row's prefix by its course code: the checkbox name is followed, with no tag in
		// between, by the cell that closes its td and then the code cell. The result has to be
		// read again after every post because rows may renumber.
		string Row(string kcbh) => Regex.Match(b.Html, @"name=""(dgData\$ctl\d+)\$chkSel""[^<]*</td><td>" + kcbh + "</td>").Groups[1].Value;
		// Grouping PBK2 and PBK3 with TextBox1 = 2 and TextBox4 = 1 is refused with 组内可选课程错误.
		Assert.Contains("组内可选课程错误", b.Post(new() { [Row("PBK2") + "$chkSel"] = "on", [Row("PBK3") + "$chkSel"] = "on", ["TextBox1"] = "2", ["TextBox4"] = "1" }, "ImageButton2.x"));
		b.Post(new() { [Row("PBK2") + "$chkSel"] = "on", [Row("PBK3") + "$chkSel"] = "on", ["TextBox1"] = "1", ["TextBox4"] = "", ["txtsm"] = "任选" }, "ImageButton2.x");
		// With TextBox1 = 1 and the remark 任选, both grouped rows carry the label 第1组,选1门任选, so it
		// occurs exactly twice.
		Assert.Equal(2, Regex.Matches(b.Html, "第1组,选1门任选").Count);
		// Choosing one of a group lowers the minimum to PBK1's 3 plus 1 for the group. 3 + 1 = 4.0
		// matches the smaller of PBK2 (2) and PBK3 (1), not the larger.
		Assert.Contains("lblminxf\">4.0<", b.Html);
		// The remark and exam type of one row are saved with cmdAdd. The page then shows the saved
		// remark and selects the option PB, 方案考.
		Assert.Contains("保存成功", b.Post(new() { [Row("PBK1") + "$txtbz"] = "备注甲", [Row("PBK1") + "$drpksfs"] = "PB" }, "$cmdAdd"));
		Assert.Contains("value=\"备注甲\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"PB\">方案考</option>", b.Html);
		// Deleting PBK2 while it is still grouped is refused with a message naming the course.
		Assert.Contains("PBK2已经设置了分组", b.Post(new(), "$" + Row("PBK2") + "$LinkButton1"));
		// ImageButton3 with only PBK3 ticked removes the group. Afterwards no row carries 第1组,
		// including PBK2's.
		b.Post(new() { [Row("PBK3") + "$chkSel"] = "on" }, "ImageButton3.x");
		Assert.DoesNotContain("第1组", b.Html);
		// Once the group is gone, PBK2's delete link works: the count drops to 2 and its row
		// disappears.
		b.Post(new(), "$" + Row("PBK2") + "$LinkButton1");
		Assert.Contains("(共:2门课程)", b.Html);
		Assert.DoesNotContain("<td>PBK2</td>", b.Html);
	}

	/// <summary>
	/// Professional degree plans are listed by field instead of by college. The course link carries
	/// the college taken from the py_xs_zy row with xslb '1'.
	/// </summary>
	[Fact]
	public void ProfessionalPlansAreListedByFieldAndOpenTheirCoursesWithTheMajorsCollege()
	{
		// Degree major PCW1 of field PC has zxf 28. The py_xs_zy row with xslb '1' ties it to
		// college PC1, which no other row in this test inserts.
		Site.Sql("insert into xk_gclydm (dm, dmmc) values ('PC', N'方案领域') insert into xk_sbxwzy (xwzydm, xwzymc, lbdm, zxf) values ('PCW1', N'专学方案', 'PC', 28) insert into py_xs_zy (xslb, xsbh, zydm) values ('1', 'PC1', 'PCW1')");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/pyfa_zyxws.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pyfa_zyxws.aspx");
		b.Post(new() { ["drolylb"] = "PC", ["txtnd"] = "2031" }, "btnSearch.x");
		var row = Regex.Match(b.Html, @"<td>PCW1</td><td>专学方案</td><td>方案领域</td>.*?name=""(dgData\$ctl\d+)\$xwxf""", RegexOptions.Singleline).Groups[1].Value;
		// Unlike the master-plan test, zgxf is given here as 40, and the page shows it afterwards
		// as 40.0.
		Assert.Contains("alert('保存成功')", b.Post(new() { [row + "$xwxf"] = "10", [row + "$zxf"] = "29", [row + "$zgxf"] = "40" }, "$Linkbutton3"));
		Assert.Contains("value=\"40.0\"", b.Html);
		// lnkKc opens the course editor with xslb=20. The URL must end with the searched year and
		// college PC1, and the editor shows the minimum of 29.0 just saved.
		b.Post(new(), "$" + row + "$lnkKc");
		Assert.Contains("pyfa_editkc.aspx?xslb=20", b.Url.ToString());
		Assert.EndsWith("&nd=2031&yxsh=PC1", b.Url.ToString());
		Assert.Contains("本专业最低要求学分为:29.0", b.Html);
	}

	/// <summary>
	/// The professional counterpart of the year-box test: the credits are saved for 2033, the
	/// listed year, even though the box says 2034 when saving.
	/// </summary>
	[Fact]
	public void ProfessionalPlansSaveTheCreditsOfTheListedYearWhateverTheYearBoxHolds()
	{
		Site.Sql("insert into xk_gclydm (dm, dmmc) values ('P4L', N'年度领域') insert into xk_sbxwzy (xwzydm, xwzymc, lbdm, zxf) values ('P4W1', N'年度专学', 'P4L', 28) insert into py_xs_zy (xslb, xsbh, zydm) values ('1', 'P4C1', 'P4W1')");
		var b = Admin();
		b.Get("Scheduling/pyfa_zyxws.aspx");
		b.Post(new() { ["drolylb"] = "P4L", ["txtnd"] = "2033" }, "btnSearch.x");
		var row = Regex.Match(b.Html, @"<td>P4W1</td>.*?name=""(dgData\$ctl\d+)\$xwxf""", RegexOptions.Singleline).Groups[1].Value;
		b.Post(new() { ["txtnd"] = "2034", [row + "$zxf"] = "31" }, "$Linkbutton3");
		Assert.Contains("value=\"31.0\"", b.Html);
	}

	// a college's master plan of 2032 with a course of its own and a group of two
	static void PrintablePlan(string p)
	{
		// Builds a complete master plan of year 2032 for printing. It creates college p1 and major
		// pZ, whose jwzydm pJ is tied to first-level discipline pY and category pM. It then adds
		// two course types and three courses.
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, N'印学院') insert into py_zy (zydm, mc, jwzydm) values (@p1, N'印专业', @p2) insert into py_xs_zy (xslb, xsbh, zydm) values ('0', @p0, @p1)", p + "1", p + "Z", p + "J");
		Site.Sql("insert into xk_ml (mldm, mlmc) values (@p0, N'印门类') insert into xk_yjxk (xkdm, xkmc) values (@p1, N'印一级') insert into xk_xwzydm (jwzydm, jwzymc, yjxkdm, mldm) values (@p2, N'印二级', @p1, @p0)", p + "M", p + "Y", p + "J");
		Site.Sql("insert into dm_kclb (kclbm, kclb) values (@p0 + 'A', N'印必修'), (@p0 + 'E', N'印选修') insert into py_kc (kcbh, kcmc) values (@p0 + 'K1', N'印课甲'), (@p0 + 'K2', N'印课乙'), (@p0 + 'K3', N'印课丙')", p);
		Site.Sql("insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf, pymb, yjfx) values (@p0, '10', '2032', @p1, 12, 30, N'印目标', N'印方向')", p + "Z", p + "1");
		// Plan rows: pK1 is a 3-credit course of type pA outside any group. pK2 and pK3 are type
		// pE in group '1', with zunum1 1 and remark 任选, and pK3 has kksj '9'.
		Site.Sql("insert into py_pyfa (zydm, xsfl, nd, yxsh, kcbh, kcxf, kcxs, kclx, kksj, zu, zunum1, zunum2, sm, bz) values (@p0, '10', '2032', @p1, @p2 + 'K1', 3, 54, @p2 + 'A', '1', '', 1, 0, null, N'必修'), (@p0, '10', '2032', @p1, @p2 + 'K2', 2, 36, @p2 + 'E', '2', '1', 1, 0, N'任选', ''), (@p0, '10', '2032', @p1, @p2 + 'K3', 1, 18, @p2 + 'E', '9', '1', 1, 0, N'任选', '')", p + "Z", p + "1", p);
	}

	/// <summary>
	/// The search page lists the plans of one college and year. Printing goes to pyfaprint.aspx,
	/// which fills the plan header and a course table.
	/// </summary>
	[Fact]
	public void PlanSearchListsTheCollegesPlansOfTheYearAndPrintsOne()
	{
		PrintablePlan("PD");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/pyfasearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pyfasearch.aspx");
		b.Post(new() { ["droxslb"] = "10", ["drond"] = "2032", ["drpyx"] = "PD1" }, "btnSearch.x");
		// The list row shows the major, its jwzydm, the year, and xwxf and zxf as 12.0 and 30.0.
		Assert.Contains("<td>PDZ</td><td>印专业</td><td>PDJ</td><td>2032</td><td>12.0</td><td>30.0</td>", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkPrint").Value);
		Assert.Contains("window.open('pyfaprint.aspx?zydm=PDZ&xslb=10&nd=2032&yxsh=PD1','Teacher')", b.Html);
		b.Get("Scheduling/pyfaprint.aspx?zydm=PDZ&xslb=10&nd=2032&yxsh=PD1");
		Assert.Contains("硕士研究生培养方案", b.Html);
		// The header labels must resolve the category, first-level and second-level names through
		// the xk_ml, xk_yjxk and xk_xwzydm rows inserted by the helper.
		Assert.Contains("<span id=\"lblml\">印门类</span>", b.Html);
		Assert.Contains("<span id=\"lblyjxkmc\">印一级</span>", b.Html);
		Assert.Contains("<span id=\"lblejxkmc\">印二级</span>", b.Html);
		Assert.Contains("<span id=\"lblpymb\">印目标</span>", b.Html);
		// pK1 is the only course of its type, so its type cell spans one row. The last cell holds
		// its kksj, '1'.
		Assert.Contains("<td rowspan=\"1\">印必修</td><td>PDK1</td><td>印课甲</td><td>54</td><td>3.0</td><td>1</td>", b.Html);
		Assert.Contains("<td rowspan=\"2\">印选修</td><td>PDK2</td>", b.Html);
		// pK2 and pK3 share both a type and a group, so the type cell and the group cell each span
		// two rows. The group cell combines zunum1 and the remark as "选1&nbsp;任选".
		Assert.Contains("<td rowspan=\"2\">选1&nbsp;任选</td>", b.Html);
		// pK3's kksj of '9' is printed as 未定 instead of the raw value.
		Assert.Contains("<td>PDK3</td><td>印课丙</td><td>18</td><td>1.0</td><td>未定</td>", b.Html);
	}

	/// <summary>
	/// The same listing on pyfa_searchprint.aspx, whose type drop-down is named
	/// StudentTypeDropDown.
	/// </summary>
	[Fact]
	public void PlanPrintListsTheCollegesPlansWithTheirMaximumAndPrintsOne()
	{
		PrintablePlan("PE");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/pyfa_searchprint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pyfa_searchprint.aspx");
		b.Post(new() { ["StudentTypeDropDown"] = "10", ["drond"] = "2032", ["drpyx"] = "PE1" }, "btnSearch.x");
		Assert.Contains("<td>PEZ</td><td>印专业</td><td>PEJ</td><td>2032</td><td>12.0</td><td>30.0</td>", b.Html);
		// PDZ comes from the search test's data, which may be in the same database. Filtering by
		// college PE1 must keep it out.
		Assert.DoesNotContain("<td>PDZ</td>", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkPrint").Value);
		Assert.Contains("window.open('pyfaprint.aspx?zydm=PEZ&xslb=10&nd=2032&yxsh=PE1','Teacher')", b.Html);
	}

	/// <summary>
	/// Copies one major's plan and its courses to another year and student category. Another
	/// major's plan of the same college and year must not be copied along.
	/// </summary>
	[Fact]
	public void PlanCopyCopiesTheChosenMajorsPlanWithItsCoursesIntoTheNewYearAndCategory()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('PF1', N'调入学院') insert into py_zy (zydm, mc) values ('PFZ1', N'调一'), ('PFZ2', N'调二') insert into py_xs_zy (xslb, xsbh, zydm) values ('0', 'PF1', 'PFZ1'), ('0', 'PF1', 'PFZ2')");
		Site.Sql("insert into py_pyfa_m (zydm, xsfl, nd, yxsh, zxf, pymb) values ('PFZ1', '10', '2033', 'PF1', 30, N'调目标'), ('PFZ2', '10', '2033', 'PF1', 20, N'调目二') insert into py_pyfa (zydm, xsfl, nd, yxsh, kcbh, kcxf) values ('PFZ1', '10', '2033', 'PF1', 'PFK1', 3), ('PFZ2', '10', '2033', 'PF1', 'PFK2', 2)");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/pyfa_intopyfa.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pyfa_intopyfa.aspx");
		// Choosing the department posts back and fills MajorDropDown with that college's majors.
		// PFZ2 is among them.
		b.Post(new() { ["DepartmentDropDown"] = "PF1" }, "$DepartmentDropDown");
		Assert.Contains("<option value=\"PFZ2\">调二</option>", b.Html);
		// A two-digit target year is refused with 请输入合法年度!.
		Assert.Contains("alert('请输入合法年度!')", b.Post(new() { ["drond"] = "2033", ["MajorDropDown"] = "PFZ1", ["YearTextBox"] = "99" }, "btnSearch.x"));
		// PFZ1's 2033 plan is copied into category 30 and year 2034. StudentCategoryMirror carries
		// the target category.
		Assert.Contains("alert('培养方案调入成功！')", b.Post(new() { ["drond"] = "2033", ["MajorDropDown"] = "PFZ1", ["StudentCategoryMirror"] = "30", ["YearTextBox"] = "2034" }, "btnSearch.x"));
		b.Get("Scheduling/pyfa_edit.aspx?xslb=30&xslbmc=同等学力&zydm=PFZ1&zymc=x&nd=2034&yxsh=PF1");
		// The copied plan keeps pymb, so the text page under category 30 and year 2034 shows 调目标.
		Assert.Contains("调目标</textarea>", b.Html);
		b.Get("Scheduling/pyfa_editkc.aspx?xslb=30&xslbmc=同等学力&zydm=PFZ1&zymc=x&nd=2034&yxsh=PF1");
		Assert.Contains("<td>PFK1</td>", b.Html);
		Assert.Contains("(共:1门课程)", b.Html);
		b.Get("Scheduling/pyfa_editkc.aspx?xslb=30&xslbmc=同等学力&zydm=PFZ2&zymc=x&nd=2034&yxsh=PF1");
		// PFZ2 was not chosen, so its plan under the new category and year has no courses.
		Assert.Contains("(共:0门课程)", b.Html);
	}

	// a college's course in the plans of a student of the college (reviewed by his supervisor, course done) and of another college
	static void PlannedCourse(string p)
	{
		// Builds colleges p1 and p2, student category p1 with xsfl '1', and supervisor pD. pX1 is
		// in college p1 and pX2 in college p2, and both have category p1 and supervisor pD.
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, N'计学院'), (@p1, N'计二院') insert into dm_xslb (xslbm, xslb, xsfl) values (@p0, N'计类别', '1') insert into xk_dsxx (dsbh, dsxm) values (@p2, N'计导师')", p + "1", p + "2", p + "D");
		Site.Sql("insert into xj (xh, xm, xb, yxsh, nj, xsfl, xslb, dsbh, status) values (@p0 + 'X1', N'计甲', N'男', @p1, '2026', '10', @p1, @p3, '1'), (@p0 + 'X2', N'计乙', N'女', @p2, '2025', '10', @p1, @p3, '1')", p, p + "1", p + "2", p + "D");
		// Course pK of college p1 is in both students' plans. pX1 has xklx '1' in term '1', and
		// pX2 has xklx '0' in term '2'.
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf, kczxs, yxsh) values (@p0 + 'K', N'计课', 2, 36, @p1) insert into py_pyjh (xh, kcbh, xklx, kcxf, xxxq) values (@p0 + 'X1', @p0 + 'K', '1', 2, '1'), (@p0 + 'X2', @p0 + 'K', '0', 2, '2')", p, p + "1");
		// Only pX1 has a py_cj row for the course and a py_pyjh_dssh row, so only pX1 counts as
		// done and as reviewed.
		Site.Sql("insert into py_cj (xh, kcbh) values (@p0 + 'X1', @p0 + 'K') insert into py_pyjh_dssh (xh, shrq) values (@p0 + 'X1', '2026-10-01')", p);
	}

	/// <summary>
	/// Counts how many students plan each course of a college, with and without the chkglyxxs
	/// filter, lists the planners of a course and exports them.
	/// </summary>
	[Fact]
	public void PlanCourseCountCountsThePlannedStudentsOfTheCollegesCoursesAndListsThem()
	{
		PlannedCourse("JA");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/pyjhcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pyjhcx.aspx");
		b.Post(new() { ["drpyx"] = "JA1" }, "btnSearch.x");
		// Without the filter, both planners count, so JAK shows 2 although JAX2 belongs to the
		// other college.
		Assert.Contains("<td>JAK</td><td>计课</td><td>2.0</td><td>计学院</td><td>2</td>", b.Html);
		b.Post(new() { ["chkglyxxs"] = "on" }, "btnSearch.x");
		// With chkglyxxs ticked the count falls to 1, leaving JAX1, the student of JA1.
		Assert.Contains("<td>JAK</td><td>计课</td><td>2.0</td><td>计学院</td><td>1</td>", b.Html);
		Assert.Contains("xsxkjhtj.csv", b.Post(new(), "$lnkToExcel"));
		// The page is requested again before the detail step so the filter box starts unticked,
		// and the detail then lists both students.
		b.Get("Scheduling/pyjhcx.aspx");
		b.Post(new() { ["drpyx"] = "JA1" }, "btnSearch.x");
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkMx").Value);
		Assert.Contains("pyjhcx_mx.aspx?kcbh=JAK", b.Url.ToString());
		// JAX2's xklx '0' is shown as 非学位课 and, with no py_cj row, as 未修. The term cell shows 2,
		// from xxxq.
		Assert.Contains("<td>JAX2</td><td>计乙</td><td>2025</td><td>&nbsp;</td><td>2</td><td>非学位课</td><td>未修</td>", b.Html);
		// JAX1's xklx '1' is shown as 学位课. Its py_cj row makes it 己修, spelled as the page writes
		// it.
		Assert.Contains("<td>JAX1</td><td>计甲</td><td>2026</td><td>&nbsp;</td><td>1</td><td>学位课</td><td>己修</td>", b.Html);
		Assert.Matches("window.open\\('/out/\\w+/pyjhxx.dbf'\\)", b.Post(new(), "$lnkToExcel"));
	}

	/// <summary>
	/// Opens one student's plan directly by xh. JBX1 has only the degree course, so no 非学位课 text
	/// appears anywhere on the page.
	/// </summary>
	[Fact]
	public void StudentPlanShowsTheStudentsCourses()
	{
		PlannedCourse("JB");
		var b = Admin();
		b.Get("Scheduling/pyjhcx_yxms.aspx?id=JBX1&returnUrl=pyjhdc.aspx");
		Assert.Contains("<span id=\"lblxm\">计甲</span>", b.Html);
		Assert.Contains("<td>学位课</td><td>JBK</td><td>计课</td><td>2.0</td><td>36</td><td>1</td>", b.Html);
		Assert.DoesNotContain("非学位课", b.Html);
	}

	/// <summary>
	/// Lists students of college JC1 who have plans, with name, xb, category and college. 计乙
	/// belongs to JC2 and is not listed.
	/// </summary>
	[Fact]
	public void PlanExportListsTheStudentsWithPlansOfTheCollegeAndExportsTheirCourses()
	{
		PlannedCourse("JC");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/pyjhdc.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pyjhdc.aspx");
		b.Post(new() { ["drpyx"] = "JC1" }, "cmdQuery.x");
		Assert.Contains(">计甲</a></td><td>男</td><td>计类别</td><td>计学院</td>", b.Html);
		Assert.DoesNotContain(">计乙</a>", b.Html);
		Assert.Matches("window.open\\('/out/\\w+/pyjhxxb.dbf'\\)", b.Post(new(), "$lnkToExcel"));
	}

	/// <summary>
	/// Switches between unreviewed and reviewed planners. A student counts as reviewed when a
	/// py_pyjh_dssh row exists, and the date is shown from shrq.
	/// </summary>
	[Fact]
	public void PlanReviewQueryListsTheStudentsNotYetOrAlreadyReviewed()
	{
		PlannedCourse("JD");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/pyjhshcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pyjhshcx.aspx");
		b.Post(new() { ["drpyx"] = "JD2" }, "cmdQuery.x");
		Assert.Contains("<td>JDX2</td><td>计乙</td><td>JDD</td><td>计导师</td><td>计二院</td><td>未审</td>", b.Html);
		// The college and the radio button rdoysh are posted together, and the button's own
		// postback refreshes the list.
		b.Post(new() { ["drpyx"] = "JD1", ["sh"] = "rdoysh" }, "$rdoysh");
		Assert.Contains("<td>JDX1</td><td>计甲</td><td>JDD</td><td>计导师</td><td>计学院</td><td>已审</td><td>2026-10-01</td>", b.Html);
		Assert.DoesNotContain("JDX2", b.Html);
	}

	/// <summary>
	/// Admin acts as supervisor KAD through jsbh_dsbh. The test reviews KAX1's plan, sees it on the
	/// reviewed lists of both pages, then withdraws the review.
	/// </summary>
	[Fact]
	public void SupervisorReviewsTheStudentsPlanAndTakesTheReviewBack()
	{
		Site.Sql("insert into xk_dsxx (dsbh, dsxm) values ('KAD', N'审导师') insert into jsbh_dsbh (jsbh, dsbh) values ('admin', 'KAD')");
		// KAX2's supervisor KAD9 is not mapped to admin, so KAX2 must never appear on the
		// supervisor's page.
		Site.Sql("insert into xj (xh, xm, xb, nj, dsbh, status) values ('KAX1', N'审甲', N'男', '2026', 'KAD', '1'), ('KAX2', N'审乙', N'女', '2026', 'KAD9', '1') insert into py_pyjh (xh, kcbh) values ('KAX1', 'KAK')");
		try
		{
			var b = Admin();
			Assert.Contains("<a href=\"Scheduling/pyjh_dssh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/pyjh_dssh.aspx");
			Assert.Contains("<td>KAX1</td><td><a href=# ", b.Html);
			Assert.Contains("pyjhcx_yxms.aspx?id=KAX1&amp;returnUrl=pyjh_dssh.aspx", b.Html);
			Assert.DoesNotContain("KAX2", b.Html);
			// lnkSh is taken from KAX1's own row. Singleline lets the match run from the student
			// code to the link inside that row.
			b.Post(new(), "$" + Regex.Match(b.Html, @"KAX1</td>.*?(dgData\$ctl\d+\$lnkSh)", RegexOptions.Singleline).Groups[1].Value);
			Assert.DoesNotContain("<td>KAX1</td>", b.Html);
			// After the review the student leaves the unreviewed list. Choosing rdoys shows him
			// among the reviewed.
			b.Post(new() { ["sh"] = "rdoys" }, "$rdoys");
			Assert.Contains("<td>KAX1</td>", b.Html);
			b.Get("Scheduling/pyjhshcx.aspx");
			// The general review query agrees: KAX1 is listed among the reviewed.
			Assert.Contains("<td>KAX1</td>", b.Post(new() { ["sh"] = "rdoysh" }, "$rdoysh"));
			b.Get("Scheduling/pyjh_dssh.aspx");
			// lnkQx withdraws the review. The page stays on the reviewed list, which no longer
			// contains KAX1.
			b.Post(new(), "$" + Regex.Match(b.Html, @"KAX1</td>.*?(dgData\$ctl\d+\$lnkQx)", RegexOptions.Singleline).Groups[1].Value);
			Assert.DoesNotContain("<td>KAX1</td>", b.Html);
		}
		finally { Site.Sql("delete from jsbh_dsbh where jsbh='admin'"); }
	}

	/// <summary>
	/// Lists master students of a college with or without plans and exports the plans of those
	/// ticked.
	/// </summary>
	[Fact]
	public void MasterPlanListShowsTheStudentsWithOrWithoutPlansAndExportsTheChosenOnesPlans()
	{
		// LAX1 has xsfl '10' and a plan. LAX2 has xsfl '10' and no plan. LAX3 has a plan but xsfl
		// '11', so only LAX1 fits the default view.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('LA1', N'历学院') insert into xj (xh, xm, xb, yxsh, xsfl, status) values ('LAX1', N'历甲', N'男', 'LA1', '10', '1'), ('LAX2', N'历乙', N'女', 'LA1', '10', '1'), ('LAX3', N'历丙', N'女', 'LA1', '11', '1')");
		Site.Sql("insert into py_pyjh (xh, kcbh, xklx, kcxf, xxxq) values ('LAX1', 'LAK1', '1', 2, '1'), ('LAX3', 'LAK1', '0', 2, '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/pyjh_xlss.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pyjh_xlss.aspx");
		b.Post(new() { ["drpyx"] = "LA1" }, "cmdQuery.x");
		Assert.Contains("<td>LAX1</td><td><a href=# ", b.Html);
		Assert.Contains("pyjhcx_yxms.aspx?id=LAX1&amp;returnUrl=pyjh_xlss.aspx", b.Html);
		Assert.DoesNotContain("LAX2", b.Html);
		Assert.DoesNotContain("LAX3", b.Html);
		// Exporting with nothing ticked gives 请选择导出学生. Ticking the first row's box produces the
		// dbf window.open.
		Assert.Contains("请选择导出学生", b.Post(new(), "$Linkbutton1"));
		var chk = Regex.Match(b.Html, @"name=""(dgData\$ctl\d+\$chkSel)""").Groups[1].Value;
		Assert.Matches("window.open\\('/out/\\w+/pyjhxxb.dbf'\\)", b.Post(new() { [chk] = "on" }, "$Linkbutton1"));
		// rdowtj switches to students without plans, so LAX2 appears and LAX1 does not.
		b.Post(new() { ["tj"] = "rdowtj" }, "$rdowtj");
		Assert.Contains("<td>LAX2</td>", b.Html);
		Assert.DoesNotContain("LAX1", b.Html);
	}

	/// <summary>
	/// The doctoral list keeps only xsfl '11' students with plans. LBX3 is listed and LBX1, with
	/// xsfl '10', is not.
	/// </summary>
	[Fact]
	public void DoctorPlanListShowsTheDoctoralStudentsWithPlans()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('LB1', N'博学院') insert into xj (xh, xm, xb, yxsh, xsfl, status) values ('LBX1', N'博甲', N'男', 'LB1', '10', '1'), ('LBX3', N'博丙', N'女', 'LB1', '11', '1')");
		Site.Sql("insert into py_pyjh (xh, kcbh, xklx, kcxf, xxxq) values ('LBX1', 'LBK1', '1', 2, '1'), ('LBX3', 'LBK1', '0', 2, '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/pyjh_xlbs.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pyjh_xlbs.aspx");
		b.Post(new() { ["drpyx"] = "LB1" }, "cmdQuery.x");
		Assert.Contains("<td>LBX3</td><td><a href=# ", b.Html);
		Assert.DoesNotContain("LBX1", b.Html);
	}

	/// <summary>
	/// A class plan takes courses from the college catalogue. Submitting it writes them into the
	/// plans of the class's students.
	/// </summary>
	[Fact]
	public void ClassPlanTakesCatalogueCoursesAndGivesThemToTheClassStudentsPlans()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('MA1', N'班学院') insert into xj_zyxwbjxx (bjbh, bjmc, nj) values ('MAB', N'班一', '2098') insert into xj (xh, xm, nj, bjbh, xsfl) values ('MAX1', N'班甲', '2098', 'MAB', '20'), ('MAX2', N'班乙', '2098', 'MAB', '20')");
		// MAK1 has kkjj '1' and is shown in the catalogue as 秋季. MAX2 already has MAK1 in his plan
		// before the class plan is submitted.
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf, kczxs, kkjj, pybj, yxsh, kclbm) values ('MAK1', N'班课', 2, 36, '1', '1', 'MA1', 'A'), ('MAK2', N'班课二', 3, 54, '2', '1', 'MA1', 'B') insert into py_pyjh (xh, kcbh, xklx) values ('MAX2', 'MAK1', '0')");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/pyjhzd_zyxws.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pyjhzd_zyxws.aspx");
		// Choosing the grade posts back and selects class MAB, the only class of that grade.
		b.Post(new() { ["drpnj"] = "2098" }, "$drpnj");
		Assert.Contains("<option selected=\"selected\" value=\"MAB\">班一</option>", b.Html);
		b.Post(new(), "$choosekc");
		// choosekc opens the catalogue, and changing txtYXSH to MA1 posts back to fill it with
		// that college's courses.
		b.Post(new() { ["txtYXSH"] = "MA1" }, "$txtYXSH");
		Assert.Contains("<td>MAK1</td><td>班课</td><td>2.0</td><td>36</td><td>秋季</td>", b.Html);
		// lnkXz from MAK1's catalogue row moves the course into the plan grid. The next regex then
		// reads the first plan row's term drop-down.
		b.Post(new(), "$" + Regex.Match(b.Html, @"MAK1</td>.*?(dgDatakc\$ctl\d+\$lnkXz)", RegexOptions.Singleline).Groups[1].Value);
		var row = Regex.Match(b.Html, @"name=""(dgData\$ctl\d+)\$drpxq""").Groups[1].Value;
		Assert.DoesNotContain("<td>MAK1</td><td>班课</td><td>2.0</td><td>36</td>", b.Html);
		// The course is submitted with term 2 and xklx '0'. MAX1's own plan afterwards shows it as
		// 非学位课 with term 2.
		Assert.Contains("提交成功", b.Post(new() { [row + "$drpxq"] = "2", [row + "$drpxklx"] = "0" }, "$cmdAdd"));
		b.Get("Scheduling/pyjhcx_yxms.aspx?id=MAX1");
		Assert.Contains("<td>非学位课</td><td>MAK1</td><td>班课</td><td>2.0</td><td>36</td><td>2</td>", b.Html);
		b.Get("Scheduling/pyjhzd_zyxws.aspx");
		b.Post(new() { ["drpnj"] = "2098" }, "$drpnj");
		// LinkButton1 of the class-plan row removes the course, and the page then shows no MAK1
		// cell at all.
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
		Assert.DoesNotContain("<td>MAK1</td>", b.Html);
	}

	/// <summary>
	/// Lists social practices of type '10' in a range of student numbers, reviewed or not. It
	/// exports them and opens the review page of one.
	/// </summary>
	[Fact]
	public void DepartmentListsSocialPracticesAndOpensTheReviewPage()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'SSA', N'社学院') insert into xj (xh, xm, yxsh) values (N'SSA01', N'社甲', N'SSA'), (N'SSA02', N'社乙', N'SSA')");
		// SSA01 has an unreviewed '10' row and a '20' row, and SSA02 has a reviewed '10' row. The
		// '20' row, 助教, must not appear on this list.
		Site.Sql("insert into py_sjhjdjb (xh, sjlb, sjxs, status) values (N'SSA01', '10', N'调研', '0'), (N'SSA02', '10', N'支教', '1'), (N'SSA01', '20', N'助教', '0')");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/shsjshlist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/shsjshlist.aspx");
		// The range runs from SSA01 to SSA02. The default list holds only the unreviewed practice,
		// so SSA02's reviewed one is absent.
		b.Post(new() { ["txtbxh"] = "SSA01", ["txtexh"] = "SSA02" }, "cmdQuery.x");
		Assert.Contains("<td>SSA01</td><td>社甲</td><td>社学院</td><td>调研</td><td>未审</td>", b.Html);
		Assert.DoesNotContain("助教", b.Html);
		Assert.DoesNotContain("<td>SSA02<", b.Html);
		Assert.Matches("/out/\\w+/shsjxx.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		// With rdoys, SSA02's reviewed practice is shown as 己审. Its lnkSh then leads to
		// InternshipReviewPage.aspx with that xh.
		b.Post(new() { ["sh"] = "rdoys" }, "cmdQuery.x");
		Assert.Contains("<td>SSA02</td><td>社乙</td><td>社学院</td><td>支教</td><td>己审</td>", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkSh").Value);
		Assert.Contains("InternshipReviewPage.aspx?xh=SSA02", b.Url.ToString());
	}

	/// <summary>
	/// Admin, mapped to supervisor SSD1, grades his own student's social practice. He then finds it
	/// on the reviewed list and opens it again for change.
	/// </summary>
	[Fact]
	public void SupervisorReviewsTheSocialPracticesOfHisStudents()
	{
		// The mapping is made before the try, so the finally block also runs if the seeding in the
		// try fails.
		Site.Sql("insert into jsbh_dsbh (jsbh, dsbh) values ('admin', 'SSD1')");
		try
		{
			Site.Sql("insert into xj (xh, xm, dsbh) values (N'SSD01', N'社丙', 'SSD1'), (N'SSD02', N'社丁', 'SSD2')");
			Site.Sql("insert into py_sjhjdjb (xh, sjlb, sjxs, status) values (N'SSD01', '10', N'调研', '0'), (N'SSD02', '10', N'调研', '0')");
			var b = Admin();
			Assert.Contains("<a href=\"Scheduling/shsjshlist_dssh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/shsjshlist_dssh.aspx");
			Assert.Contains("<td>SSD01</td><td>社丙</td>", b.Html);
			Assert.DoesNotContain("<td>SSD02<", b.Html);
			// txtbxh is sent with the review link, and the link opens shsjsh_ds.aspx for SSD01.
			b.Post(new() { ["txtbxh"] = "SSD01" }, "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkSh").Value);
			Assert.Contains("shsjsh_ds.aspx?xh=SSD01", b.Url.ToString());
			// After grading, the page returns to the list. The graded practice leaves the
			// unreviewed view and appears under rdoys.
			b.Post(new() { ["drpsjcj"] = "良好", ["txtzdjsyj"] = "踏实" }, "$cmdAdd");
			Assert.EndsWith("shsjshlist_dssh.aspx", b.Url.AbsolutePath);
			Assert.DoesNotContain("<td>SSD01<", b.Html);
			b.Post(new() { ["sh"] = "rdoys" }, "$rdoys");
			Assert.Contains("<td>SSD01</td><td>社丙</td>", b.Html);
			// lnkXg opens the graded practice again with the saved opinion and the selected grade.
			b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkXg").Value);
			Assert.Contains("踏实</textarea>", b.Html);
			Assert.Contains("<option selected=\"selected\" value=\"良好\">", b.Html);
		}
		finally { Site.Sql("delete from jsbh_dsbh where jsbh = 'admin'"); }
	}

	/// <summary>
	/// Grades a teaching practice, type '20', from PracticeReportList. The review page shows the
	/// supervisor's zdjsyj, and the graded row then shows as 己审.
	/// </summary>
	[Fact]
	public void TeachingPracticeIsGradedFromThePracticeListAndItsCreditsGiven()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'SHA', N'教实学院') insert into xj (xh, xm, yxsh) values (N'SHA01', N'教甲', N'SHA')");
		Site.Sql("insert into py_sjhjdjb (xh, sjlb, sjxs, sjzxs, zdjsyj, status) values (N'SHA01', '20', N'助教', '32', N'认真', '0')");
		var b = Admin();
		b.Get("Scheduling/PracticeReportList.aspx");
		b.Post(new() { ["drpyx"] = "SHA" }, "cmdQuery.x");
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkSh").Value);
		Assert.Contains("sjhd.aspx?xh=SHA01", b.Url.ToString());
		Assert.Contains("认真</textarea>", b.Html);
		// Grade 优秀 and the opinion are posted with cmdAdd, and the Browser ends on the list again.
		b.Post(new() { ["drpsjcj"] = "优秀", ["txtsjxzyj"] = "同意" }, "$cmdAdd");
		Assert.EndsWith("PracticeReportList.aspx", b.Url.AbsolutePath);
		b.Get("Scheduling/sjhd.aspx?xh=SHA01");
		Assert.Contains("同意</textarea>", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"优秀\">", b.Html);
		b.Get("Scheduling/PracticeReportList.aspx");
		// The college and rdoys are posted in one search, and the reviewed list must show SHA01
		// with 己审.
		Assert.Contains("<td>SHA01</td><td>教甲</td><td>教实学院</td><td>助教</td><td>己审</td>", b.Post(new() { ["drpyx"] = "SHA", ["sh"] = "rdoys" }, "cmdQuery.x"));
	}

	/// <summary>
	/// Runs twice, once for sjhd with PracticeReportList and once for jxsjsh with jxsjshlist. A
	/// secretary of college own may grade only students of own.
	/// </summary>
	[Theory]
	[InlineData("sjhd", "PracticeReportList", "SHD", "SHE")]
	[InlineData("jxsjsh", "jxsjshlist", "S2SL", "S2SM")]
	public void TeachingPracticeOfAnotherDepartmentsStudentIsNotGraded(string page, string list, string own, string other)
	{
		// Creates user own+"1", password pw, with ssyx own and group system. Each college gets one
		// teaching practice, type '20', for its student own+"01" or other+"01".
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, N'实审院'), (@p1, N'他审院') insert into sys_user (userid, username, passwd, ssyx, role, status) values (@p0 + '1', N'实审秘书', 'pw', @p0, '', '0') insert into t_comm_useringroup (userid, groupcode) values (@p0 + '1', 'system')", own, other);
		Site.Sql("insert into xj (xh, xm, yxsh) values (@p0 + '01', N'本院生', @p0), (@p1 + '01', N'外院生', @p1) insert into py_sjhjdjb (xh, sjlb, sjxs, status) values (@p0 + '01', '20', N'助教', '0'), (@p1 + '01', '20', N'助教', '0')", own, other);
		var b = new Browser();
		b.Login(own + "1", "pw");
		b.Get($"Scheduling/{page}.aspx?xh={own}01");
		b.Post(new() { ["drpsjcj"] = "优秀" }, "$cmdAdd");
		// Grading the student of the secretary's own college ends on the list page.
		Assert.EndsWith(list + ".aspx", b.Url.AbsolutePath);
		b.Get($"Scheduling/{page}.aspx?xh={other}01");
		Assert.Contains("该学生不在本院系", b.Post(new() { ["drpsjcj"] = "优秀" }, "$cmdAdd"));
		// If the other college's practice was marked '1' or a credit row exists for that student,
		// raiserror with severity 16 fails the statement, and the test relies on that error to
		// fail.
		Site.Sql("if exists (select * from py_sjhjdjb where xh = @p0 and status = '1') or exists (select * from py_sjhjxshdxf where xh = @p0) raiserror('graded', 16, 1)", other + "01");
	}

	/// <summary>
	/// The two print pages fill cell reports from a practice row and a reading-report row of the
	/// same student. That student's yxsh is null.
	/// </summary>
	[Fact]
	public void PracticeAndReadingReportsArePrintedIntoTheirCellReports()
	{
		Site.Sql("insert into xj (xh, xm, yxsh) values (N'SHB01', N'印甲', null) insert into py_sjhjdjb (xh, sjlb, sjxs, sjzxs, sjqzsj, sjjzsj, sjnr, zdjsyj, yxyj) values (N'SHB01', '10', N'调研', '40', '2026-07-01', '2026-08-31', N'走访', N'好', N'同意')");
		Site.Sql("insert into py_wxydbgjlb (xh, yjkt, bgcs, wxydqk, wwwxydml, pdcj, dsyj, yxyj) values (N'SHB01', N'课题甲', '3', N'读了', N'目录乙', N'良好', N'导师好', N'院系好')");
		var b = Admin();
		b.Get("Scheduling/sjhdkhPrint.aspx?xh=SHB01&sjlb=10");
		// The start and end times of the practice are joined by 至 into one cell, and the page's
		// template file sj_jxsjkhb.cll is named in the HTML.
		foreach (var c in new[] { "(3,3,0,'印甲')", "(7,3,0,'SHB01')", "(3,4,0,'调研')", "(7,4,0,'40')", "(3,5,0,'2026-07-01至2026-08-31')", "(2,7,0,'走访')", "(2,30,0,'同意')" })
			Assert.Contains("cWeb.SetCellString" + c, b.Html);
		Assert.Contains("sj_jxsjkhb.cll", b.Html);
		b.Get("Scheduling/wxydkhPrint.aspx?xh=SHB01");
		foreach (var c in new[] { "(3,4,0,'印甲')", "(17,4,0,'3')", "(3,6,0,'课题甲')", "(13,6,0,'良好')", "(2,8,0,'读了')", "(2,3,0,'目录乙')", "(2,17,0,'导师好')", "(2,28,0,'院系好')" })
			Assert.Contains("cWeb.SetCellString" + c, b.Html);
	}

	/// <summary>
	/// The teacher's class list shows enrolled students from xj and from xj_jxsjbxx, marks one of
	/// them in red, exports the list and prints it.
	/// </summary>
	[Fact]
	public void ClassListShowsTheTeachersClassStudentsAndPrintsThem()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('QA1', N'名单学院') insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, zjjsbh, xkrs, kcxf) values (1, N'名单班', 'QAK', N'名单课', 'QA1', 'admin', 2, 2)");
		// QAX1 comes from xj with qfbj '1', a plan row with xklx '1', and a py_cxxsjl row with bz
		// '5'. QAX2 exists only in xj_jxsjbxx.
		Site.Sql("insert into xj (xh, xm, yxsh, qfbj) values ('QAX1', N'名甲', 'QA1', '1') insert into xj_jxsjbxx (xh, xm, yxsh) values ('QAX2', N'进修乙', 'QA1') insert into py_pyjh (xh, kcbh, xklx) values ('QAX1', 'QAK', '1') insert into py_cxxsjl (xh, kcbh, xqbh, bz) values ('QAX1', 'QAK', 1, '5')");
		Site.Sql("insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'QAX1', id, '0', '2026-09-01' from py_kkbj where kcbh='QAK' union all select 'QAX2', id, '0', '2026-09-02' from py_kkbj where kcbh='QAK'");
		try
		{
			var b = Admin();
			Assert.Contains("<a href=\"Scheduling/skmdsearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/skmdsearch.aspx");
			// The class drop-down holds classes taught by admin, since zjjsbh is 'admin'. The
			// option's numeric value is the class id used by the later posts.
			var bj = Regex.Match(b.Html, @"<option[^>]*value=""(\d+)"">名单班</option>").Groups[1].Value;
			b.Post(new() { ["TermDrop"] = "1", ["drobj"] = bj }, "btnSearch.x");
			Assert.Contains("<span id=\"CourseNameLabel\">名单课</span>", b.Html);
			// QAX1's row reads 是, then the enrollment time as year/month/day, then 重修 from bz '5'.
			// The page colors some of it red.
			Assert.Contains("<td>QAX1</td><td>名甲</td><td>名单学院</td><td>是</td><td>2026/09/01</td><td>重修</td>", b.Html);
			Assert.Contains("style=\"color:Red;\"", b.Html);
			// QAX2's row reads 否 and has no extra mark.
			Assert.Contains("<td>QAX2</td><td>进修乙</td><td>名单学院</td><td>否</td><td>2026/09/02</td>", b.Html);
			Assert.Contains("选修名单统计.csv", b.Post(new(), "$lnkToExcel"));
			Assert.Contains("window.open('skmdsearchprint.aspx?bj=" + bj + "')", b.Post(new(), "$Linkbutton1"));
			b.Get("Scheduling/skmdsearchprint.aspx?bj=" + bj);
			// The printed sheet holds the class name, the xkrs of 2, the course name, and one
			// student per row, starting QAX1 and then QAX2.
			foreach (var c in new[] { "(3,4,0,'名单班')", "(18,5,0,'2')", "(11,6,0,'名单课')", "(6,8,0,'QAX1')", "(8,8,0,'名甲')", "(13,8,0,'是')", "(6,9,0,'QAX2')" })
				Assert.Contains("cWeb.SetCellString" + c, b.Html);
		}
		finally { Site.Sql("delete from py_kkbj where kcbh='QAK'"); }
	}

	[Fact]
	public void TermHolidaysAreAddedAndDeleted()
	{
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/tabtermjr.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/tabtermjr.aspx");
		// The add link's control name is read again from the current HTML every time Add() is
		// called, because each post re-renders the grid.
		string Add() => "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkAdd").Value;
		// An empty date is refused with 请输入日期!.
		Assert.Contains("alert('请输入日期!')", b.Post(new() { ["txtrq"] = "" }, Add()));
		b.Post(new() { ["txtrq"] = "2026-10-07" }, Add());
		Assert.Contains(">2026-10-07</span>", b.Html);
		// LinkButton1 is taken from the row that shows the added date. After the post the date is
		// gone from the page.
		b.Post(new(), "$" + Regex.Match(b.Html, @"2026-10-07</span>.*?(dgData\$ctl\d+\$LinkButton1)", RegexOptions.Singleline).Groups[1].Value);
		Assert.DoesNotContain("2026-10-07", b.Html);
	}

	/// <summary>
	/// Class 99001 is limited to chosen colleges: TB2 is moved into the chosen list, saved, and
	/// seen again after reload.
	/// </summary>
	[Fact]
	public void ClassEnrollmentIsLimitedToTheChosenColleges()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('TB1', N'限一院'), ('TB2', N'限二院')");
		var b = Admin();
		b.Get("Scheduling/xkxzsz.aspx?bjid=99001");
		// Saving with no college chosen gives 请选择院系.
		Assert.Contains("请选择院系", b.Post(new(), "$Linkbutton1"));
		b.Post(new() { ["lstEmp"] = "TB2" }, "cmdAdd");
		b.Post(new(), "$Linkbutton1");
		Assert.Contains("<span id=\"lblxzyxmc\">限二院</span>", b.Html);
		b.Get("Scheduling/xkxzsz.aspx?bjid=99001");
		// After reload the lstSelEmp select must hold exactly one option, TB2, with only
		// whitespace around it.
		Assert.Matches("<select[^>]*lstSelEmp[^>]*>\\s*<option value=\"TB2\">限二院</option>\\s*</select>", b.Html);
	}

	/// <summary>
	/// Counts enrollment per class and term, and adds a second term's classes when one is chosen.
	/// It then prints the report.
	/// </summary>
	[Fact]
	public void EnrollmentCountListsTheClassesOfTheTermsAndPrintsThem()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('TC1', N'统学院') insert into py_rkjs (jsbh, jsxm) values ('TCJ', N'统老师') insert into py_kc (kcbh, kcmc, bz) values ('TCK', N'统课', N'统备')");
		Site.Sql("insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, zjjsbh, xkrs, kcxf, kczxs) values (1, N'1班', 'TCK', N'统课', 'TC1', 'TCJ', 5, 2, 36), (1, N'2班', 'TCK', N'统课', 'TC1', 'TCJ', 7, 2, 36)");
		// A new term, TC2学期, gets its own 1班 of course TCK with 5 students. Its termCode is
		// generated, so the insert takes it from py_tabterm by name.
		Site.Sql("insert into py_tabterm (termName, currentxq) values (N'TC2学期', '0') insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, zjjsbh, xkrs, kcxf, kczxs) select termCode, N'1班', 'TCK', N'统课', 'TC1', 'TCJ', 5, 2, 36 from py_tabterm where termName = N'TC2学期'");
		try
		{
			var b = Admin();
			Assert.Contains("<a href=\"Scheduling/xkrstj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			// The value of the new term's option is read from the page, because termCode is
			// generated on insert.
			var term = Regex.Match(b.Get("Scheduling/xkrstj.aspx"), @"<option[^>]*value=""(\d+)"">TC2学期</option>").Groups[1].Value;
			b.Post(new() { ["ddlSemester"] = "1", ["txtCourseCode"] = "TCK" }, "btnSearch.x");
			Assert.Contains("<td>TCK</td><td>统课</td><td>36</td><td>2.0</td><td>5</td><td>统学院</td><td>统老师</td><td>统备</td>", b.Html);
			Assert.Contains("<td>TCK</td><td>统课</td><td>36</td><td>2.0</td><td>7</td>", b.Html);
			// With the second term chosen, a row shows 10. The only two counts that add to 10 are
			// the two 1班 classes, 5 + 5; 2班 has 7.
			Assert.Contains("<td>TCK</td><td>统课</td><td>36</td><td>2.0</td><td>10</td>", b.Post(new() { ["ddlSecondSemester"] = term }, "btnSearch.x"));
			Assert.Contains("doPrint.aspx?reportID=xkrsReport", b.Post(new(), "$Linkbutton1"));
			// The report page must contain the teacher's name from py_rkjs.
			Assert.Contains("统老师", b.Get("NsoftReport/doPrint.aspx?reportID=xkrsReport"));
		}
		finally { Site.Sql("delete from py_kkbj where kcbh='TCK' delete from py_tabterm where termName = N'TC2学期'"); }
	}

	/// <summary>
	/// The teaching-task query filters courses by kkjj. It counts the college's planners, prints
	/// the notice and lists a course's planners.
	/// </summary>
	[Fact]
	public void TeachingTaskQueryCountsThePlannedStudentsOfTheSeasonsCoursesAndPrintsTheNotice()
	{
		PlannedCourse("RW");
		// The course's kkjj is set to '1' after PlannedCourse. Searching with drpkkjj '0' must not
		// list it.
		Site.Sql("update py_kc set kkjj='1' where kcbh='RWK'");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/xyskrwscx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/xyskrwscx.aspx");
		b.Post(new() { ["drpyx"] = "RW1", ["drpkkjj"] = "0" }, "btnSearch.x");
		Assert.DoesNotContain("<td>RWK</td>", b.Html);
		b.Post(new() { ["drpkkjj"] = "1", ["chkglyxxs"] = "on" }, "btnSearch.x");
		// With kkjj '1' and chkglyxxs ticked, the count is 1, JAX1's counterpart RWX1. The empty
		// cell is the course's unset column.
		Assert.Contains("<td>RWK</td><td>计课</td><td>&nbsp;</td><td>36</td><td>2.0</td><td>计学院</td><td>1</td>", b.Html);
		// chkglyxxs is posted again with the print link.
		Assert.Contains("window.open('xyskrwscx_print.aspx')", b.Post(new() { ["chkglyxxs"] = "on" }, "$linkPrint"));
		b.Get("Scheduling/xyskrwscx_print.aspx");
		Assert.Contains("秋学期教学任务通知书", b.Html);
		// The print page names the college, course, hours and count, and writes 所有年级 in the grade
		// column.
		foreach (var c in new[] { "(2,4,0,'计学院')", "(3,4,0,'RWK')", "(4,4,0,'计课')", "(6,4,0,'36')", "(8,4,0,'所有年级')", "(10,4,0,'1')" })
			Assert.Contains("cWeb.SetCellString" + c, b.Html);
		b.Get("Scheduling/xyskrwscx.aspx");
		// After a fresh load, drpkkjj '2' also lists the course. Its detail opens pyjhcx_mx.aspx
		// and includes RWX2 of the other college.
		b.Post(new() { ["drpyx"] = "RW1", ["drpkkjj"] = "2" }, "btnSearch.x");
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkMx").Value);
		Assert.Contains("pyjhcx_mx.aspx?kcbh=RWK", b.Url.ToString());
		Assert.Contains("<td>RWX2</td><td>计乙</td>", b.Html);
	}

	/// <summary>
	/// A teacher is added from StaffEntryPage through rkjsedit.aspx. The test then changes the name
	/// and tutor code and checks both in the list.
	/// </summary>
	[Fact]
	public void TeachersAreAddedAndChangedFromTheTeacherList()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'RJ1', N'任课学院') insert into dm_zyjszw (zyjszwm, zyjszw) values ('RJ9', N'任讲师')");
		var b = Admin();
		b.Get("Scheduling/StaffEntryPage.aspx");
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("rkjsedit.aspx", b.Url.AbsolutePath);
		// The new teacher has code RJT01, college RJ1 and title RJ9, a birth date, a tutor code
		// and an email. The save returns to the list page.
		b.Post(new() { ["staffCodeBox"] = "RJT01", ["staffNameBox"] = "任一", ["drossyx"] = "RJ1", ["jobTitleDrop"] = "RJ9", ["birthDateEdit"] = "1980-05-06", ["tutorCodeBox"] = "RJD01", ["emailBox"] = "r@j.k" }, "$cmdAdd");
		Assert.EndsWith("StaffEntryPage.aspx", b.Url.AbsolutePath);
		// The list searches by the SearchYx1 college control with an empty text box.
		b.Post(new() { ["SearchYx1$drpyx"] = "RJ1", ["txtSearch"] = "" }, "cmdQuery.x");
		// The row shows the birth date with slashes, the college name, an empty cell, the title
		// name from dm_zyjszw, the email and the tutor code.
		Assert.Contains("<td>RJT01</td><td>任一</td><td>1</td><td>1980/05/06</td><td>任课学院</td><td>&nbsp;</td><td>任讲师</td><td>r@j.k</td><td>RJD01</td>", b.Html);
		b.Get("Scheduling/rkjsedit.aspx?jsbh=RJT01");
		Assert.Contains("value=\"1980-05-06\"", b.Html);
		Assert.Contains("value=\"RJD01\"", b.Html);
		// Only the name and tutor code are posted. The other stored fields must stay as they were.
		b.Post(new() { ["staffNameBox"] = "任二", ["tutorCodeBox"] = "RJD02" }, "$cmdAdd");
		b.Post(new() { ["SearchYx1$drpyx"] = "RJ1", ["txtSearch"] = "" }, "cmdQuery.x");
		Assert.Contains("<td>RJT01</td><td>任二</td><td>1</td><td>1980/05/06</td><td>任课学院</td><td>&nbsp;</td><td>任讲师</td><td>r@j.k</td><td>RJD02</td>", b.Html);
	}

	/// <summary>
	/// Lists a college's academic reports by review state, with a link counting each student's
	/// activities. It exports the list, opens the review page and returns from the activity page.
	/// </summary>
	[Fact]
	public void AcademicReportsOfTheCollegeAreListedByStateWithTheirActivitiesAndReviewed()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (N'BG1', N'报告学院') insert into xj (xh, xm, yxsh, nj) values (N'BGX1', N'报甲', N'BG1', '2026'), (N'BGX2', N'报乙', N'BG1', '2026')");
		// BGX1 has an unreviewed report and two activity rows, so his activity link reads 2.
		// BGX2's report has status '1' and is hidden from the default list.
		Site.Sql("insert into py_zxsbgdjb (xh, bgtm, status) values (N'BGX1', N'题甲', '0'), (N'BGX2', N'题乙', '1') insert into py_xscjxshddjb (xh, xshdnr) values (N'BGX1', N'讲座一'), (N'BGX1', N'讲座二')");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/xsbglist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/xsbglist.aspx");
		b.Post(new() { ["drpyx"] = "BG1" }, "cmdQuery.x");
		Assert.Contains("<td>BGX1</td><td><a href=# onclick=", b.Html);
		// The activity link uses rule=system, the college reviewer's view of
		// ActivityContentReview.aspx.
		Assert.Contains(">报甲</a></td><td><a href=\"ActivityContentReview.aspx?rule=system&amp;xh=BGX1\">2</a></td><td>题甲</td><td>报告学院</td>", b.Html);
		Assert.DoesNotContain("<td>BGX2</td>", b.Html);
		Assert.Matches("window.open\\('/out/\\w+/xsbgxx.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkSh").Value);
		Assert.Contains("ReportReviewPage2.aspx?xh=BGX1", b.Url.ToString());
		b.Get("Scheduling/xsbglist.aspx");
		b.Post(new() { ["drpyx"] = "BG1" }, "cmdQuery.x");
		// rdoys shows BGX2's reviewed report 题乙, and BGX1 is not on it.
		b.Post(new() { ["sh"] = "rdoys" }, "$rdoys");
		Assert.Contains("<td>题乙</td><td>报告学院</td>", b.Html);
		Assert.DoesNotContain("<td>BGX1</td>", b.Html);
		b.Get("Scheduling/ActivityContentReview.aspx?rule=system&xh=BGX1");
		// LinkButton2 on the activity page leads back to xsbglist.aspx. The test then repeats the
		// query there.
		b.Post(new(), "$LinkButton2");
		Assert.EndsWith("xsbglist.aspx", b.Url.AbsolutePath);
		b.Post(new() { ["drpyx"] = "BG1" }, "cmdQuery.x");
		// The student's name links to the report's print page with Action=view, and that page
		// shows the report title.
		Assert.Contains("window.open('/Scheduling/ReportStatusPrint.aspx?xh=BGX1&amp;Action=view'", b.Html);	// the name's link: the student's report
		Assert.Contains("题甲", b.Get("Scheduling/ReportStatusPrint.aspx?xh=BGX1&Action=view"));
	}

	/// <summary>
	/// Admin, mapped to supervisor BGD1, sees only his own students' reports. He grades one, and it
	/// then shows on the reviewed list with the opinion.
	/// </summary>
	[Fact]
	public void SupervisorListsTheAcademicReportsOfHisStudentsAndReviewsThem()
	{
		Site.Sql("insert into jsbh_dsbh (jsbh, dsbh) values ('admin', 'BGD1')");
		try
		{
			Site.Sql("insert into xj (xh, xm, dsbh) values (N'BGX3', N'报丙', 'BGD1'), (N'BGX4', N'报丁', 'BGD2') insert into py_zxsbgdjb (xh, bgtm, status) values (N'BGX3', N'题丙', '0'), (N'BGX4', N'题丁', '0')");
			var b = Admin();
			Assert.Contains("<a href=\"Scheduling/xsbglist_dssh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/xsbglist_dssh.aspx");
			Assert.Contains("<td>BGX3</td>", b.Html);
			// BGX3 has no activity rows, so his link reads 0. The link uses rule=ds instead of
			// rule=system.
			Assert.Contains("<a href=\"ActivityContentReview.aspx?rule=ds&amp;xh=BGX3\">0</a></td><td>题丙</td>", b.Html);
			Assert.Contains("window.open('/Scheduling/ReportStatusPrint.aspx?xh=BGX3&amp;Action=view'", b.Html);	// the name's link
			Assert.DoesNotContain("<td>BGX4</td>", b.Html);
			b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkSh").Value);
			Assert.Contains("ReportReviewDsPage.aspx?xh=BGX3", b.Url.ToString());
			// The grade and opinion are posted with cmdAdd. The list page then no longer shows
			// BGX3 among the unreviewed.
			b.Post(new() { ["ResultDropDown"] = "优秀", ["LeaderOpinionBox"] = "好" }, "$cmdAdd");
			Assert.EndsWith("xsbglist_dssh.aspx", b.Url.AbsolutePath);
			Assert.DoesNotContain("<td>BGX3</td>", b.Html);
			b.Post(new() { ["sh"] = "rdoys" }, "$rdoys");
			// lnkXg on the reviewed list opens the same review page with the saved opinion.
			b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkXg").Value);
			Assert.Contains("ReportReviewDsPage.aspx?xh=BGX3", b.Url.ToString());
			Assert.Contains("好</textarea>", b.Html);
			Assert.Contains("题丙", b.Get("Scheduling/ReportStatusPrint.aspx?xh=BGX3&Action=view"));
		}
		finally { Site.Sql("delete from jsbh_dsbh where jsbh = 'admin'"); }
	}

	/// <summary>
	/// The college class list narrows the choice through four drop-downs, each posting back before
	/// the next. It then shows, exports and prints the chosen class's students.
	/// </summary>
	[Fact]
	public void CollegeClassListShowsTheChosenClassesStudentsAndExportsThem()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('QB1', N'院名单学院') insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) values (1, N'院名单班', 'QBK', N'院名单课', 'QB1')");
		// QBX1 has a py_cxxsjl row with bz '6', where the other class-list test used '5'. Here the
		// row must read 缓考 instead of 重修.
		Site.Sql("insert into xj (xh, xm, yxsh, qfbj) values ('QBX1', N'院甲', 'QB1', '1') insert into xj_jxsjbxx (xh, xm, yxsh) values ('QBX2', N'院进修', 'QB1') insert into py_pyjh (xh, kcbh, xklx) values ('QBX1', 'QBK', '1') insert into py_cxxsjl (xh, kcbh, xqbh, bz) values ('QBX1', 'QBK', 1, '6')");
		Site.Sql("insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'QBX1', id, '0', '2026-09-03' from py_kkbj where kcbh='QBK' union all select 'QBX2', id, '0', '2026-09-04' from py_kkbj where kcbh='QBK'");
		try
		{
			var b = Admin();
			Assert.Contains("<a href=\"Scheduling/pygzcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/pygzcx.aspx");
			// College, term, course and class are posted one at a time, because each choice fills
			// the next drop-down.
			b.Post(new() { ["CollegeList"] = "QB1" }, "$CollegeList");
			b.Post(new() { ["TermList"] = "1" }, "$TermList");
			b.Post(new() { ["CourseList"] = "QBK" }, "$CourseList");
			var bj = Regex.Match(b.Html, @"<option[^>]*value=""(\d+)"">院名单班</option>").Groups[1].Value;
			b.Post(new() { ["drobj"] = bj }, "$drobj");
			Assert.Contains("<span id=\"lblCourseName\">院名单课</span>", b.Html);
			// Two records are counted: QBX1 from xj and QBX2 from xj_jxsjbxx.
			Assert.Contains("(共:2条记录)", b.Html);
			Assert.Contains("<td>QBX1</td><td>院甲</td><td>院名单学院</td>", b.Html);
			Assert.Contains("<td>院名单班</td><td>院名单课</td><td>是</td><td>2026/09/03</td><td>缓考</td>", b.Html);
			Assert.Contains("style=\"color:Red;\"", b.Html);
			Assert.Contains("<td>QBX2</td><td>院进修</td><td>院名单学院</td>", b.Html);
			Assert.Matches("window.open\\('/out/\\w+/xxmdtj.dbf'\\)", b.Post(new(), "$lnkToExcel"));
			Assert.Contains("window.open('skmdsearchprint.aspx?bj=" + bj + "')", b.Post(new(), "$Linkbutton1"));
		}
		finally { Site.Sql("delete from py_kkbj where kcbh='QBK'"); }
	}

	/// <summary>
	/// The college schedule lists a term's classes with time, teacher, credits, count, enrollment
	/// way and room. The chkrs filter narrows them before printing.
	/// </summary>
	[Fact]
	public void CollegeScheduleListsTheTermsClassesOfTheCollegeTheSmallOnesAndPrintsThem()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('PS1', N'排学院') insert into py_rkjs (jsbh, jsxm) values ('PSJ', N'排老师') insert into py_jsjbxx (jslbh, dz) values ('PSR', N'一教101')");
		// 排1班 has kkfs '1', 3 students, a time and a room. 排2班 has kkfs '0', 9 students, and no
		// time or room.
		Site.Sql("insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, zjjsbh, jsbh, kkfs, xkrs, kcxf, kczxs, sksj) values (1, N'排1班', 'PSK', N'排课', 'PS1', 'PSJ', 'PSR', '1', 3, 2, 36, N'周一1-2节'), (1, N'排2班', 'PSK', N'排课', 'PS1', 'PSJ', null, '0', 9, 2, 36, null)");
		try
		{
			var b = Admin();
			Assert.Contains("<a href=\"Scheduling/xsms_pkSearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
			b.Get("Scheduling/xsms_pkSearch.aspx");
			b.Post(new() { ["drpxq"] = "1", ["drpyx"] = "PS1" }, "btnSearch.x");
			// kkfs '1' is shown as 网上选课, and the room's dz 一教101 comes through jsbh.
			Assert.Contains("<td>PSK</td><td>排课</td><td>排1班</td><td>周一1-2节</td><td>排老师</td><td>2.0</td><td>36</td><td>3</td><td>网上选课</td><td>一教101</td>", b.Html);
			// kkfs '0' is shown as 人工安排, and the missing time renders as &nbsp;.
			Assert.Contains("<td>排2班</td><td>&nbsp;</td><td>排老师</td><td>2.0</td><td>36</td><td>9</td><td>人工安排</td>", b.Html);
			// Ticking chkrs leaves one record, 排1班 with 3 students, and drops 排2班 with 9.
			b.Post(new() { ["chkrs"] = "on" }, "$chkrs");
			Assert.Contains("(共:1条记录)", b.Html);
			Assert.DoesNotContain("排2班", b.Html);
			Assert.Contains("doPrint.aspx?reportID=yxpkqkReport", b.Post(new() { ["chkrs"] = "on" }, "$Linkbutton1"));
			var r = b.Get("NsoftReport/doPrint.aspx?reportID=yxpkqkReport");
			Assert.Contains("院系排课情况", r);
			Assert.Contains("周一1-2节", r);
		}
		finally { Site.Sql("delete from py_kkbj where kcbh='PSK'"); }
	}

	// a student of a major whose 2035 plan holds a course and a group of two, and a catalogue course of the college
	static void PlanToEnter(string p, string xsfl)
	{
		// Student pX of major pZ, category xsfl and college p. The 2035 plan of the major requires
		// xwxf 3, zxf 5 and zgxf 8.
		Site.Sql("insert into xj (xh, xm, zydm, xsfl, yxsh) values (@p0 + 'X', N'录生', @p0 + 'Z', @p1, @p0)", p, xsfl);
		Site.Sql("insert into py_pyfa_m (zydm, xsfl, nd, yxsh, xwxf, zxf, zgxf) values (@p0 + 'Z', @p1, '2035', @p0, 3, 5, 8)", p, xsfl);
		// pK1 to pK3 are type A courses of the college, offered with kkjj '1'. pK4 is a type B
		// course with kkjj '2', which appears in plans only when picked from the catalogue.
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf, kczxs, kclbm, yxsh, kkjj) values (@p0 + 'K1', N'录课一', 3, 54, 'A', @p0, '1'), (@p0 + 'K2', N'录课二', 2, 36, 'A', @p0, '1'), (@p0 + 'K3', N'录课三', 2, 36, 'A', @p0, '1'), (@p0 + 'K4', N'录选修', 2, 36, 'B', @p0, '2')", p);
		// In the plan, pK1 stands alone. pK2 and pK3 form group '1' with zunum1 1, so the student
		// must choose one of them.
		Site.Sql("insert into py_pyfa (zydm, xsfl, nd, yxsh, kcbh, kcxf, kcxs, kksj, zu, zunum1, zunum2, kclx) values (@p0 + 'Z', @p1, '2035', @p0, @p0 + 'K1', 3, 54, '1', '', 0, 0, 'A'), (@p0 + 'Z', @p1, '2035', @p0, @p0 + 'K2', 2, 36, '9', '1', 1, 0, 'A'), (@p0 + 'Z', @p1, '2035', @p0, @p0 + 'K3', 2, 36, '9', '1', 1, 0, 'A')", p, xsfl);
	}

	/// <summary>
	/// Enters a student's plan from the major's plan. It covers an unknown number, the group rule,
	/// a catalogue course and the refusal to enter a second plan.
	/// </summary>
	[Fact]
	public void APlanIsEnteredForAStudentWithItsGroupAndCreditRulesAndACatalogueCourse()
	{
		PlanToEnter("PJ", "10");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/pyjh_add.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/pyjh_add.aspx");
		// An unknown student number gives 该学号不存在 before any plan is loaded.
		Assert.Contains("该学号不存在", b.Post(new() { ["txtxh"] = "PJNONE" }, "btnOK"));
		b.Post(new() { ["txtxh"] = "PJX", ["drpnd"] = "2035" }, "btnOK");
		// The header repeats the plan's three limits with one decimal: 3.0, 5.0 and 8.0.
		Assert.Contains("本专业最低要求(学位分:3.0 总学分:5.0 最高学分:8.0)", b.Html);
		Assert.Contains("<td>PJK1</td><td>录课一</td><td>学位课</td><td>3.0</td><td>54</td>", b.Html);
		Assert.Equal(2, Regex.Matches(b.Html, "第1组，选1门").Count);
		// A group row is matched by its checkbox, then the label 第1组，选1门 and the three cells 1, 1,
		// 0, then the course code. Cells outside a group look different, so only pK2 and pK3 can
		// match.
		string Row(string kcbh) => Regex.Match(b.Html, @"name=""(dgData\$ctl\d+)\$chkSel""[^<]*</td><td>第1组，选1门</td><td>1</td><td>1</td><td>0</td><td>" + kcbh + "</td>").Groups[1].Value;
		// Saving with neither group course ticked is refused, and the message says 0 were chosen.
		Assert.Contains("第1组，选1门,你选择了0门", b.Post(new(), "$cmdAdd"));
		b.Post(new(), "$choosekc");
		// LinkButton2 of pK4's catalogue row adds pK4 to the plan as a non-degree course.
		b.Post(new(), "$" + Regex.Match(b.Html, @"PJK4</td>.*?(dgDatakc\$ctl\d+\$LinkButton2)", RegexOptions.Singleline).Groups[1].Value);
		Assert.Contains("<td>PJK4</td><td>录选修</td><td>非学位课</td><td>2.0</td>", b.Html);
		// Ticking both group courses is refused the same way, with a count of 2.
		Assert.Contains("第1组，选1门,你选择了2门", b.Post(new() { [Row("PJK2") + "$chkSel"] = "on", [Row("PJK3") + "$chkSel"] = "on" }, "$cmdAdd"));
		b.Get("Scheduling/pyjh_add.aspx");
		b.Post(new() { ["txtxh"] = "PJX", ["drpnd"] = "2035" }, "btnOK");
		// After reloading the student, ticking pK2 alone satisfies the group, and the plan is
		// saved.
		Assert.Contains("保存成功", b.Post(new() { [Row("PJK2") + "$chkSel"] = "on" }, "$cmdAdd"));
		// The totals count pK1 and pK2 as degree courses, 3 + 2 = 5.0 credits. pK4 is the single
		// non-degree course with 2.0.
		Assert.Contains("当前学位课:2门,5.0学分 非学位课:1门,2.0学分", b.Html);
		Assert.Matches("checked=\"checked\"[^<]*</td><td>第1组，选1门</td><td>1</td><td>1</td><td>0</td><td>PJK2</td>", b.Html);
		// LinkButton1 of pK4's plan row removes the catalogue course again.
		b.Post(new(), "$" + Regex.Match(b.Html, @"PJK4</td>.*?(dgData\$ctl\d+\$LinkButton1)", RegexOptions.Singleline).Groups[1].Value);
		Assert.DoesNotContain("<td>PJK4</td><td>录选修</td><td>非学位课</td>", b.Html);
		b.Get("Scheduling/pyjh_add.aspx");
		// Once a plan is saved, loading the same student gives 该学生已提交培养计划.
		Assert.Contains("该学生已提交培养计划", b.Post(new() { ["txtxh"] = "PJX", ["drpnd"] = "2035" }, "btnOK"));
	}

	/// <summary>
	/// A doctoral student picks English courses that must follow the method in py_bsyyxk. Picking
	/// none or only one is refused, and picking both is accepted.
	/// </summary>
	[Fact]
	public void ADoctorsEnglishCoursesAreChosenByOneOfTheWaysOfChoosing()
	{
		PlanToEnter("PK", "11");
		// PKE1 and PKE2 are linked to the same bsyykcbh, with sfmx '0'. Their bj values are A and
		// B, and both rows have xkfa1 'AB'.
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf, kclbm) values ('PKE1', N'博英写作', 2, 'A'), ('PKE2', N'博英交流', 1, 'A') insert into py_bsyyxk (sbhkcbh, bsyykcbh, sfmx, bj, xkfa1) values ('PKE1', 'B00002', '0', 'A', 'AB'), ('PKE2', 'B00002', '0', 'B', 'AB')");
		var b = Admin();
		b.Get("Scheduling/pyjh_add.aspx");
		b.Post(new() { ["txtxh"] = "PKX", ["drpnd"] = "2035" }, "btnOK");
		// Imagebutton1 opens the English grid dgDataYyKc with the method text 博士英语非免修的学生的选课方法.
		b.Post(new(), "Imagebutton1.x");
		Assert.Contains("博士英语非免修的学生的选课方法", b.Html);
		string Row(string kcbh) => Regex.Match(b.Html, @"name=""(dgDataYyKc\$ctl\d+)\$chkSel1""[^<]*</td><td>" + kcbh + "</td>").Groups[1].Value;
		Assert.Contains("请选择博士英语课程", b.Post(new(), "$Linkbutton4"));
		// PKE1 alone, with bj A, is refused with 所选博士英语课程请完全遵守下面的选课方法.
		Assert.Contains("所选博士英语课程请完全遵守下面的选课方法", b.Post(new() { [Row("PKE1") + "$chkSel1"] = "on" }, "$Linkbutton4"));
		// PKE1 and PKE2 together cover bj A and B. Both then join the plan as degree courses.
		b.Post(new() { [Row("PKE1") + "$chkSel1"] = "on", [Row("PKE2") + "$chkSel1"] = "on" }, "$Linkbutton4");
		Assert.Contains("<td>PKE1</td><td>博英写作</td><td>学位课</td><td>2.0</td>", b.Html);
		Assert.Contains("<td>PKE2</td><td>博英交流</td><td>学位课</td><td>1.0</td>", b.Html);
	}

	/// <summary>
	/// Opens a professional-degree class from OpenClassListPage and checks its fields and enrolled
	/// student. It saves a capacity and one time slot, checks the stored rows, and checks the page
	/// for a new class.
	/// </summary>
	[Fact]
	public void AProfessionalDegreeClassIsShownAndSavedWithItsTimesAndStudents()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values (N'XF1', N'专排学院') insert into py_rkjs (jsbh, jsxm) values ('XFJ', N'专排师') insert into py_jsjbxx (jslbh, dz, skrl) values ('XFR', N'九教901', 70)
			insert into dm_xslb (xslbm, xslb, xsfl) values ('XFL', N'专业学位F', '20') insert into py_kc_xslb (kcbh, xslb) values ('XFK', 'XFL')
			insert into xj (xh, xm, yxsh, status) values (N'XFX1', N'甲专', N'XF1', '1') insert into py_kcjc (mc, sortid, sjbz) values (N'XF第一节', 961, '1')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, jsbh, kkfs, rnrs, rnbxrs, rnxxrs, xkrs, sksj) values (1, N'专排班', 'XFK', N'专排课', 'XF1', 2, 32, 'XFJ', 'XFR', '1', 30, 30, 30, 1, N'周三')
			insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'XFX1', id, '0', '2049-02-01' from py_kkbj where kcbh = 'XFK'");
		// The slot is found by its label, 上午 plus the inserted py_kcjc name. Sortid 961 lets the
		// finally block delete exactly that row.
		try
		{
			var b = Admin();
			b.Get("Scheduling/OpenClassListPage.aspx");
			b.Post(new() { ["TermDropDown"] = "1", ["drpyx"] = "XF1" }, "btnSearch.x");
			// The list's LinkButton2 name is read from the HTML-encoded __doPostBack call. The
			// page replies with a window.open whose xsms_pk_fxlsedit.aspx?id=NN URL is captured.
			var url = Regex.Match(b.Post(new(), "$" + Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton2)&#39;").Groups[1].Value), @"window.open\('(xsms_pk_fxlsedit.aspx\?id=\d+)'\)").Groups[1].Value;
			b.Get("Scheduling/" + url);
			Assert.Contains("value=\"专排班\" name=\"txtbjmc\"", b.Html);
			// txtjsrnrs shows the room's skrl of 70, not the class's rnrs.
			Assert.Contains("value=\"70\" name=\"txtjsrnrs\"", b.Html);
			Assert.Contains("value=\"专排师\" name=\"txtzjjsxm\"", b.Html);
			Assert.Contains("<label for=\"chklistrgap_0\">XFX1 甲专</label>", b.Html);
			// An empty capacity is refused with 请输入容纳人数!.
			Assert.Contains("alert('请输入容纳人数!')", b.Post(new() { ["txtrnrs"] = "" }, "$cmdAdd"));
			b.Post(new(), "$LinkButton8");	// the selected week 1
			// Finds the first day column whose checkbox list holds the slot. Group 1 is that day's
			// label text and group 2 is the slot checkbox name. Without Singleline the day label
			// and the slot must be on one line of HTML.
			var cell = Regex.Match(b.Html, @"<span id=""lbl1\d"">([^<]+)</span><br /><span id=""chk1\d"">.*?name=""(chk1\d\$\d+)""[^>]*/><label for=""[^""]*"">上午XF第一节</label>");
			string day = cell.Groups[1].Value, slot = cell.Groups[2].Value;
			Assert.Contains("window.close()", b.Post(new() { ["txtrnrs"] = "40", [slot] = "on" }, "$cmdAdd"));
			// The day label is compared with py_kkbj_sj.rq. The query requires capacity 40, the
			// slot's row and the student's enrollment together, and raises 'not saved' otherwise.
			Site.Sql("if not exists (select * from py_kkbj k join py_kkbj_sj s on s.bjid = k.id join py_kkbj_xkjg x on x.bjid = k.id where k.kcbh = 'XFK' and k.rnrs = 40 and s.rq = @p0 and s.jcmc = N'上午XF第一节' and x.xh = 'XFX1') raiserror('not saved', 16, 1)", day);
			b.Get("Scheduling/" + url);
			b.Post(new(), "$LinkButton8");
			// After reopening and selecting week 1 again, the saved slot is rendered checked.
			Assert.Matches(@"checked=""checked""[^>]*/><label for=""[^""]*"">上午XF第一节</label>", b.Html);
			// Without an id the page has no course, and saving gives 请选择课程！.
			b.Get("Scheduling/xsms_pk_fxlsedit.aspx");
			Assert.Contains("alert('请选择课程！')", b.Post(new(), "$cmdAdd"));
		}
		finally { Site.Sql("delete from py_kcjc where sortid = 961 delete from py_kkbj where kcbh = 'XFK'"); }
	}

	/// <summary>
	/// The same flow on xsms_pkedit.aspx from CourseScheduleList. The student enrolled with lb '1'
	/// appears in chklistwsxk and must keep lb '1' after saving.
	/// </summary>
	[Fact]
	public void AClassIsShownAndSavedWithItsTimesAndStudents()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values (N'XP1', N'排班学院') insert into py_rkjs (jsbh, jsxm) values ('XPJ', N'排班师') insert into py_jsjbxx (jslbh, dz, skrl) values ('XPR', N'十教1001', 90)
			insert into xj (xh, xm, yxsh, status) values (N'XPX1', N'甲班', N'XP1', '1') insert into py_kcjc (mc, sortid, sjbz) values (N'XP第一节', 971, '1')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, kcxf, kczxs, zjjsbh, jsbh, kkfs, rnrs, rnbxrs, rnxxrs, xkrs, sksj) values (1, N'排班班', 'XPK', N'排班课', 'XP1', 2, 32, 'XPJ', 'XPR', '1', 30, 30, 30, 1, N'周四')
			insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'XPX1', id, '1', '2049-02-01' from py_kkbj where kcbh = 'XPK'");
		try
		{
			var b = Admin();
			b.Get("Scheduling/CourseScheduleList.aspx");
			b.Post(new() { ["TermDropDown"] = "1", ["drpyx"] = "XP1" }, "btnSearch.x");
			var url = Regex.Match(b.Post(new(), "$" + Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton2)&#39;").Groups[1].Value), @"window.open\('(xsms_pkedit.aspx\?id=\d+)'\)").Groups[1].Value;
			b.Get("Scheduling/" + url);
			Assert.Contains("value=\"排班班\" name=\"txtbjmc\"", b.Html);
			Assert.Contains("value=\"90\" name=\"txtjsrnrs\"", b.Html);
			Assert.Contains("<label for=\"chklistwsxk_0\">XPX1 甲班</label>", b.Html);
			// A capacity of 0 is below the one enrolled student, so the page refuses it with the
			// message that arranged and online counts exceed the capacity.
			Assert.Contains("人工安排和网上选课的人数已经超过了班级的容纳人数", b.Post(new() { ["txtrnrs"] = "0" }, "$cmdAdd"));
			b.Post(new(), "$LinkButton8");	// the selected week 1
			var cell = Regex.Match(b.Html, @"<span id=""lbl1\d"">([^<]+)</span><br /><span id=""chk1\d"">.*?name=""(chk1\d\$\d+)""[^>]*/><label for=""[^""]*"">上午XP第一节</label>");
			string day = cell.Groups[1].Value, slot = cell.Groups[2].Value;
			Assert.Contains("window.close()", b.Post(new() { ["txtrnrs"] = "50", [slot] = "on" }, "$cmdAdd"));
			// The check requires capacity 50, the slot under the day's label, and XPX1 still
			// enrolled with lb '1'.
			Site.Sql("if not exists (select * from py_kkbj k join py_kkbj_sj s on s.bjid = k.id join py_kkbj_xkjg x on x.bjid = k.id where k.kcbh = 'XPK' and k.rnrs = 50 and s.rq = @p0 and s.jcmc = N'上午XP第一节' and x.xh = 'XPX1' and x.lb = '1') raiserror('not saved', 16, 1)", day);
		}
		finally { Site.Sql("delete from py_kcjc where sortid = 971 delete from py_kkbj where kcbh = 'XPK'"); }
	}

	/// <summary>
	/// Opening either class page without an id selects the first rblYf item and week 1 in drpweek1.
	/// </summary>
	[Theory]
	[InlineData("xsms_pk_fxlsedit")]
	[InlineData("xsms_pkedit")]
	public void AClassPageSelectsWeek1AsTheWeekAndStartWeekAtFirst(string page)
	{
		var b = Admin();
		b.Get("Scheduling/" + page + ".aspx");
		Assert.Matches("id=\"rblYf_0\"[^>]*checked=\"checked\"", b.Html);
		Assert.Matches("id=\"drpweek1\">\\s*<option selected=\"selected\" value=\"1\">", b.Html);
	}

	/// <summary>
	/// Makes a new class on xsms_pkedit.aspx from a catalogue course and a room of the college,
	/// then checks the stored class.
	/// </summary>
	[Fact]
	public void ANewClassIsMadeFromACourseAndARoomOfTheCollege()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values (N'XN1', N'新班学院') insert into py_rkjs (jsbh, jsxm) values ('XNJ', N'新班师') insert into py_jsjbxx (jslbh, dz, skrl, yxsh) values ('XNR', N'新教1', 50, N'XN1')
			insert into py_kc (kcbh, kcmc, kcxf, kczxs, pybj, yxsh, kkjj, jsbh) values (N'XNK', N'新班课', 3, 48, '1', N'XN1', '2', 'XNJ')");
		try
		{
			var b = Admin();
			b.Get("Scheduling/xsms_pkedit.aspx");
			// Without a course, saving gives 请选择课程！. Without a room, it gives 请选择上课教室!.
			Assert.Contains("alert('请选择课程！')", b.Post(new(), "$cmdAdd"));
			b.Post(new() { ["txtYXSH"] = "XN1" }, "$choosekc");
			// lnkSel of XNK's catalogue row fills the course name, and the teacher's name from the
			// course's jsbh XNJ.
			b.Post(new(), "$" + Regex.Match(b.Html, @"XNK</td>.*?(dgDatakc\$ctl\d+\$lnkSel)", RegexOptions.Singleline).Groups[1].Value);
			Assert.Contains("value=\"新班课\" name=\"txtkcmc\"", b.Html);
			Assert.Contains("value=\"新班师\" name=\"txtzjjsxm\"", b.Html);
			Assert.Contains("alert('请选择上课教室!')", b.Post(new(), "$cmdAdd"));
			b.Post(new() { ["txtsearchjs"] = "XNR" }, "$LinkButton2");
			// The room search by code XNR fills dgDataJs, and its lnkSel puts the room's dz into
			// txtjsmc.
			b.Post(new(), "$" + Regex.Match(b.Html, @"XNR</td>.*?(dgDataJs\$ctl\d+\$lnkSel)", RegexOptions.Singleline).Groups[1].Value);
			Assert.Contains("value=\"新教1\" name=\"txtjsmc\"", b.Html);
			Assert.Contains("window.close()", b.Post(new() { ["txtrnrs"] = "30" }, "$cmdAdd"));
			// The saved class takes the course name as bjmc, plus the college, teacher, room, the
			// posted capacity of 30 and the course's 3 credits.
			Site.Sql("if not exists (select * from py_kkbj where kcbh = 'XNK' and bjmc = N'新班课' and yx = 'XN1' and zjjsbh = 'XNJ' and jsbh = 'XNR' and rnrs = 30 and kcxf = 3) raiserror('not saved', 16, 1)");
		}
		finally { Site.Sql("delete from py_kkbj where kcbh = 'XNK'"); }
	}

	/// <summary>
	/// Closes a language on zykfsz.aspx, checks that cet46Manage.aspx stops offering it, then opens
	/// it again.
	/// </summary>
	[Fact]
	public void ZykfszClosesAndReopensALanguageWhereCet46OffersIt()
	{
		Site.Sql("insert into dm_yzdmb (dm, dmmc) values ('Z4', N'四测语')");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/zykfsz.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		// The row prefix is read from the lblxh span whose text is Z4, so the rdozt radio names of
		// that row can be built.
		var row = Regex.Match(b.Get("Scheduling/zykfsz.aspx"), "id=\"dgData_(ctl\\d+)_lblxh\">Z4</span>").Groups[1].Value;
		Assert.Contains($"name=\"dgData${row}$rdozt\" value=\"1\" checked=\"checked\"", b.Html);	// a new language is open
		Assert.Contains("alert('保存成功！')", b.Post(new() { [$"dgData${row}$rdozt"] = "0" }, "$cmdAdd"));
		// With rdozt '0' saved, no 四测语 text appears on cet46Manage.aspx.
		Assert.DoesNotContain("四测语", b.Get("Scheduling/cet46Manage.aspx"));
		Assert.Contains($"name=\"dgData${row}$rdozt\" value=\"0\" checked=\"checked\"", b.Get("Scheduling/zykfsz.aspx"));
		// Setting rdozt back to '1' ends the test with the language open, as it was found.
		b.Post(new() { [$"dgData${row}$rdozt"] = "1" }, "$cmdAdd");
		Assert.Contains("<option value=\"Z4\">四测语</option>", b.Get("Scheduling/cet46Manage.aspx"));
	}

	/// <summary>
	/// Course codes typed without a trailing comma are all added. Two codes give a count of 2, and
	/// the last code, QSK2, is listed.
	/// </summary>
	[Fact]
	public void PlanCoursesTypedWithoutATrailingCommaAreAllAdded()
	{
		Site.Sql("insert into py_pyfa_m (zydm, xsfl, nd, yxsh, zxf) values ('QSZ1', '10', '2031', 'QS1', 30) insert into dm_kclb (kclbm, kclb) values ('QSA', N'逗号类')");
		Site.Sql("insert into py_kc (kcbh, kcmc, kclbm, kcxf, kczxs, kkjj, pybj) values ('QSK1', N'逗课甲', 'QSA', 3, 54, '1', '1'), ('QSK2', N'逗课乙', 'QSA', 2, 36, '2', '1')");
		var b = Admin();
		b.Get("Scheduling/pyfa_editkc.aspx?xslb=10&xslbmc=硕士&zydm=QSZ1&zymc=方案&nd=2031&yxsh=QS1");
		b.Post(new() { ["txtkcbh"] = "QSK1,QSK2" }, "ImageButton1.x");
		Assert.Contains("(共:2门课程)", b.Html);
		Assert.Contains("<td>QSK2</td>", b.Html);
	}

	/// <summary>
	/// With an empty college, both plan lists must list plans of every college, including the one
	/// made for prefix k.
	/// </summary>
	[Theory]
	[InlineData("pyfasearch", "QT", "droxslb")]
	[InlineData("pyfa_searchprint", "QW", "StudentTypeDropDown")]
	public void PlanListWithoutACollegeListsThePlansOfEveryCollege(string page, string k, string type)
	{
		PrintablePlan(k);
		var b = Admin();
		b.Get("Scheduling/" + page + ".aspx");
		b.Post(new() { [type] = "10", ["drond"] = "2032", ["drpyx"] = "" }, "btnSearch.x");
		Assert.Contains("<td>" + k + "Z</td><td>印专业</td><td>" + k + "J</td><td>2032</td>", b.Html);
	}

	/// <summary>
	/// After choosing the reviewed list once, a fresh GET of pyjh_dssh.aspx opens on the reviewed
	/// list again and shows QXX1.
	/// </summary>
	[Fact]
	public void SupervisorReviewReopensOnTheReviewedListLastChosen()
	{
		Site.Sql("insert into xk_dsxx (dsbh, dsxm) values ('QXD', N'复导师') insert into jsbh_dsbh (jsbh, dsbh) values ('admin', 'QXD')");
		Site.Sql("insert into xj (xh, xm, xb, nj, dsbh, status) values ('QXX1', N'复甲', N'男', '2026', 'QXD', '1') insert into py_pyjh_dssh (xh, shrq) values ('QXX1', '2026-10-01')");
		try
		{
			var b = Admin();
			b.Get("Scheduling/pyjh_dssh.aspx");
			b.Post(new() { ["sh"] = "rdoys" }, "$rdoys");
			Assert.Contains("<td>QXX1</td>", b.Html);
			b.Get("Scheduling/pyjh_dssh.aspx");
			Assert.Contains("<td>QXX1</td>", b.Html);
		}
		finally { Site.Sql("delete from jsbh_dsbh where jsbh='admin'"); }
	}

	/// <summary>
	/// A catalogue course, TQU1, added before saving the plan must still be in the plan grid after
	/// the save.
	/// </summary>
	[Fact]
	public void APlansTCourseStaysAfterThePlanIsSaved()
	{
		PlanToEnter("QU", "10");
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf, kczxs, kclbm, yxsh, kkjj) values ('TQU1', N'补修课', 2, 36, 'B', 'QU', '1')");
		var b = Admin();
		b.Get("Scheduling/pyjh_add.aspx");
		b.Post(new() { ["txtxh"] = "QUX", ["drpnd"] = "2035" }, "btnOK");
		b.Post(new(), "$choosekc");
		b.Post(new(), "$" + Regex.Match(b.Html, @"TQU1</td>.*?(dgDatakc\$ctl\d+\$LinkButton2)", RegexOptions.Singleline).Groups[1].Value);
		Assert.Contains("<td>TQU1</td><td>补修课</td><td>非学位课</td>", b.Html);
		string Row(string kcbh) => Regex.Match(b.Html, @"name=""(dgData\$ctl\d+)\$chkSel""[^<]*</td><td>第1组，选1门</td><td>1</td><td>1</td><td>0</td><td>" + kcbh + "</td>").Groups[1].Value;
		Assert.Contains("保存成功", b.Post(new() { [Row("QUK2") + "$chkSel"] = "on" }, "$cmdAdd"));
		Assert.Contains("<td>TQU1</td><td>补修课</td><td>非学位课</td>", b.Html);
	}

	/// <summary>
	/// Both English courses added through dgDataYyKc must still be in the plan grid after the save.
	/// </summary>
	[Fact]
	public void ADoctorsEnglishCoursesStayAfterThePlanIsSaved()
	{
		PlanToEnter("QV", "11");
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf, kclbm) values ('QVE1', N'留英写作', 2, 'A'), ('QVE2', N'留英交流', 1, 'A') insert into py_bsyyxk (sbhkcbh, bsyykcbh, sfmx, bj, xkfa1) values ('QVE1', 'B00002', '0', 'A', 'AB'), ('QVE2', 'B00002', '0', 'B', 'AB')");
		var b = Admin();
		b.Get("Scheduling/pyjh_add.aspx");
		b.Post(new() { ["txtxh"] = "QVX", ["drpnd"] = "2035" }, "btnOK");
		b.Post(new(), "Imagebutton1.x");
		string Yy(string kcbh) => Regex.Match(b.Html, @"name=""(dgDataYyKc\$ctl\d+)\$chkSel1""[^<]*</td><td>" + kcbh + "</td>").Groups[1].Value;
		b.Post(new() { [Yy("QVE1") + "$chkSel1"] = "on", [Yy("QVE2") + "$chkSel1"] = "on" }, "$Linkbutton4");
		Assert.Contains("<td>QVE1</td><td>留英写作</td><td>学位课</td>", b.Html);
		string Row(string kcbh) => Regex.Match(b.Html, @"name=""(dgData\$ctl\d+)\$chkSel""[^<]*</td><td>第1组，选1门</td><td>1</td><td>1</td><td>0</td><td>" + kcbh + "</td>").Groups[1].Value;
		Assert.Contains("保存成功", b.Post(new() { [Row("QVK2") + "$chkSel"] = "on" }, "$cmdAdd"));
		Assert.Contains("<td>QVE1</td><td>留英写作</td><td>学位课</td>", b.Html);
		Assert.Contains("<td>QVE2</td><td>留英交流</td><td>学位课</td>", b.Html);
	}

	/// <summary>
	/// An apostrophe in the fzr must not break the print script's quoted string.
	/// </summary>
	[Fact]
	public void DegreePointFeePrintKeepsANameWithAnApostropheInsideItsCell()
	{
		FeeStudents("F3");
		// In SQL the apostrophe is doubled inside the literal, so the stored value is O'Neil.
		Site.Sql("update py_zy set fzr = N'O''Neil' where zydm = 'F301'");
		var b = Admin();
		b.Get("Scheduling/py_xwdywfbztj.aspx");
		b.Post(new() { ["txtnd"] = "2026" }, "cmdQuery.x");
		var chk = Regex.Match(b.Html, @"F301</td>.*?name=""(dgData\$ctl\d+\$chkSel)""", RegexOptions.Singleline).Groups[1].Value;
		b.Post(new() { [chk] = "on" }, "$linkPrint");
		b.Get("Scheduling/py_xwdbztjdy.aspx");
		Assert.Contains("cWeb.SetCellString(3,4,0,'O\\u0027Neil')", b.Html);
	}

	/// <summary>
	/// After loading QYX, looking up QYS is refused because QYS already has a plan. Saving then
	/// must still write QYX's plan and leave QYS's alone.
	/// </summary>
	[Fact]
	public void APlanIsNotSavedOverAnotherStudentsSubmittedPlan()
	{
		PlanToEnter("QY", "10");
		Site.Sql("insert into xj (xh, xm, zydm, xsfl, yxsh) values ('QYS', N'已交生', 'QYZ', '10', 'QY') insert into py_pyjh (xh, kcbh, xklx, kcxf) values ('QYS', 'QYK9', '1', 2)");
		var b = Admin();
		b.Get("Scheduling/pyjh_add.aspx");
		b.Post(new() { ["txtxh"] = "QYX", ["drpnd"] = "2035" }, "btnOK");
		// Only txtxh is posted, with QYS. The refusal leaves the page holding QYX's plan, which
		// the next save writes.
		Assert.Contains("该学生已提交培养计划", b.Post(new() { ["txtxh"] = "QYS" }, "btnOK"));
		string Row(string kcbh) => Regex.Match(b.Html, @"name=""(dgData\$ctl\d+)\$chkSel""[^<]*</td><td>第1组，选1门</td><td>1</td><td>1</td><td>0</td><td>" + kcbh + "</td>").Groups[1].Value;
		Assert.Contains("保存成功", b.Post(new() { [Row("QYK2") + "$chkSel"] = "on" }, "$cmdAdd"));
		// QYS must keep QYK9 and must not have QYK1, a course of the major's plan. Otherwise the
		// check raises 'overwritten'.
		Site.Sql("if not exists (select * from py_pyjh where xh = 'QYS' and kcbh = 'QYK9') or exists (select * from py_pyjh where xh = 'QYS' and kcbh = 'QYK1') raiserror('overwritten', 16, 1)");
		Site.Sql("if not exists (select * from py_pyjh where xh = 'QYX' and kcbh = 'QYK1') raiserror('not saved', 16, 1)");
	}

	/// <summary>
	/// Grading a teaching practice as 未审核 must store that grade with 0 credits, even while
	/// syspara's jxsjxf is '2'.
	/// </summary>
	[Fact]
	public void ATeachingPracticeLeftUnreviewedGetsNoCredit()
	{
		Site.Sql("insert into xj (xh, xm) values (N'SHC01', N'未审甲') insert into py_sjhjdjb (xh, sjlb, sjxs, status) values (N'SHC01', '20', N'助教', '0') update syspara set jxsjxf = '2'");
		try
		{
			var b = Admin();
			b.Get("Scheduling/sjhd.aspx?xh=SHC01");
			b.Post(new() { ["drpsjcj"] = "未审核" }, "$cmdAdd");
			// The credit row must hold 未审核 and jxsjxf '0'. Any other credit raises 'credit given'.
			Site.Sql("if not exists (select * from py_sjhjxshdxf where xh = 'SHC01' and jxsjcj = N'未审核' and jxsjxf = '0') raiserror('credit given', 16, 1)");
		}
		finally { Site.Sql("update syspara set jxsjxf = null"); }
	}

	/// <summary>
	/// On the class print page, apostrophes in the class and student names are escaped as \' inside
	/// the quoted cell text.
	/// </summary>
	[Fact]
	public void ClassListPrintKeepsAnApostropheInNames()
	{
		Site.Sql("insert into py_kkbj (termcode, bjmc, kcbh, kcmc, zjjsbh, xkrs) values (1, N'D''Arcy班', 'QCK', N'撇号课', 'admin', 1) insert into xj (xh, xm) values ('QCX1', N'O''Neil')");
		// Enrollments of the class are deleted before the insert, so only QCX1 is on the printed
		// list.
		Site.Sql("delete from py_kkbj_xkjg where bjid in (select id from py_kkbj where kcbh='QCK') insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'QCX1', id, '0', '2026-09-01' from py_kkbj where kcbh='QCK'");
		try
		{
			var b = Admin();
			// The option text is HTML-encoded, so the apostrophe is matched as &#39;.
			var bj = Regex.Match(b.Get("Scheduling/skmdsearch.aspx"), @"<option[^>]*value=""(\d+)"">D&#39;Arcy班</option>").Groups[1].Value;
			b.Get("Scheduling/skmdsearchprint.aspx?bj=" + bj);
			Assert.Contains("cWeb.SetCellString(3,4,0,'D\\'Arcy班')", b.Html);
			Assert.Contains("cWeb.SetCellString(8,8,0,'O\\'Neil')", b.Html);
		}
		finally { Site.Sql("delete from py_kkbj_xkjg where bjid in (select id from py_kkbj where kcbh='QCK') delete from py_kkbj where kcbh='QCK'"); }
	}

	/// <summary>
	/// After searching with college k+"2" chosen, reopening the page must select that college
	/// again. The list of other colleges must then exclude k+"2" and include k+"1".
	/// </summary>
	[Theory]
	[InlineData("wyxbyxktj", "WC", "drpyx", "droxq", "drppyyx")]
	[InlineData("wyxktj", "WD", "ddlCultivationCollege", "ddlSemester", "ddlCollege")]
	public void OtherCollegeCountReopensWithTheOtherCollegesOfTheSavedCollege(string page, string k, string college, string term, string other)
	{
		OtherCollegeClass(k);
		var b = Admin();
		b.Get("Scheduling/" + page + ".aspx");
		b.Post(new() { [college] = k + "2" }, "$" + college);
		b.Post(new() { [term] = "1" }, "btnSearch.x");
		b.Get("Scheduling/" + page + ".aspx");
		Assert.Matches("<option selected=\"selected\" value=\"" + k + "2\">", b.Html);
		// Cuts out the select named by other, up to its closing tag, so the two checks below look
		// only inside that list.
		var list = Regex.Match(b.Html, "<select[^>]*" + other + ".*?</select>", RegexOptions.Singleline).Value;
		Assert.DoesNotContain("value=\"" + k + "2\"", list);
		Assert.Contains("value=\"" + k + "1\"", list);
	}

	// a college k with a class k+"K" of the given term (its own rows only); returns the class id as the class list opens it, with the list's term set to term 1
	static string ClassOfCollege(Browser b, string k, string term)
	{
		// Inserts college k and class kK in the given term, with rnrs 30 and xkrs 0. int.Parse
		// throws if term is not a number, for example when the caller's option regex found
		// nothing.
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, N'排课学院') insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, rnrs, xkrs) values (@p1, @p2, @p2, @p2, @p0, 30, 0)", k, int.Parse(term), k + "K");
		// Removes any enrollments and time rows of the class, so callers start with an empty
		// class.
		Site.Sql("delete from py_kkbj_xkjg where bjid in (select id from py_kkbj where kcbh = @p0) delete from py_kkbj_sj where bjid in (select id from py_kkbj where kcbh = @p0)", k + "K");
		b.Get("Scheduling/CourseScheduleList.aspx");
		b.Post(new() { ["TermDropDown"] = term, ["drpyx"] = k }, "btnSearch.x");
		// The search uses the given term, and the LinkButton2 post sets TermDropDown to "1". The
		// id is cut from the xsms_pkedit.aspx URL in the reply, and callers use it on either class
		// page.
		return Regex.Match(b.Post(new() { ["TermDropDown"] = "1" }, "$" + Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*LinkButton2)&#39;").Groups[1].Value), @"xsms_pkedit.aspx\?id=(\d+)").Groups[1].Value;
	}

	[Theory]
	[InlineData("xsms_pkedit")]
	[InlineData("xsms_pk_fxlsedit")]
	public void AClassOfAnotherTermIsShownWithThatTermsWeeks(string page)
	{
		// Each page gets its own prefix and term name, so the two cases never find each other's
		// rows.
		string k = page == "xsms_pkedit" ? "XQA" : "XQB";
		// The term runs three weeks from its begin date to the Friday of the third week. The class
		// page should therefore show week choices rblYf_0 to rblYf_2 and no rblYf_3.
		Site.Sql("insert into py_tabterm (termName, beginDate, endDate, currentxq) values (@p0, '2025-03-03', '2025-03-21', '0')", k + "学期");
		try
		{
			var b = Admin();
			// The term's option value is read from CourseScheduleList.aspx, because termCode is
			// generated on insert.
			var term = Regex.Match(b.Get("Scheduling/CourseScheduleList.aspx"), @"<option[^>]*value=""(\d+)"">" + k + "学期</option>").Groups[1].Value;
			b.Get("Scheduling/" + page + ".aspx?id=" + ClassOfCollege(b, k, term));
			Assert.Contains("id=\"rblYf_2\"", b.Html);
			Assert.DoesNotContain("id=\"rblYf_3\"", b.Html);
		}
		finally { Site.Sql("delete from py_kkbj where kcbh = @p0 delete from py_tabterm where termName = @p1", k + "K", k + "学期"); }
	}

	/// <summary>
	/// Removes one ticked, arranged student from a class. The other remains, and the count label
	/// shows 1.
	/// </summary>
	[Theory]
	[InlineData("xsms_pkedit")]
	[InlineData("xsms_pk_fxlsedit")]
	public void TickedArrangedStudentsAreRemovedFromAClass(string page)
	{
		string k = page == "xsms_pkedit" ? "XRA" : "XRB";
		var b = Admin();
		var id = ClassOfCollege(b, k, "1");
		// Both students are enrolled with lb '0', so both are listed under chklistrgap.
		Site.Sql("insert into xj (xh, xm) values (@p0, N'删甲'), (@p1, N'删乙') insert into py_kkbj_xkjg (xh, bjid, lb, xksj) values (@p0, @p2, '0', '2026-09-01'), (@p1, @p2, '0', '2026-09-01')", k + "1", k + "2", int.Parse(id));
		try
		{
			b.Get("Scheduling/" + page + ".aspx?id=" + id);
			// The checkbox is found by its label starting with k+"1" and a space, and Linkbutton12
			// removes the ticked student.
			b.Post(new() { [Regex.Match(b.Html, @"name=""(chklistrgap\$\d+)""[^>]*/><label for=""[^""]*"">" + k + "1 ").Groups[1].Value] = "on" }, "$Linkbutton12");
			Assert.DoesNotContain(k + "1 删甲</label>", b.Html);
			Assert.Contains(k + "2 删乙</label>", b.Html);
			Assert.Contains("<span id=\"Label2\">1</span>", b.Html);
		}
		finally { Site.Sql("delete from py_kkbj_xkjg where bjid = @p0 delete from py_kkbj where kcbh = @p1", int.Parse(id), k + "K"); }
	}

	/// <summary>
	/// Adds every student found by college, grade and category. The one already listed is not added
	/// again, so the count shows 2, not 3.
	/// </summary>
	[Theory]
	[InlineData("xsms_pkedit")]
	[InlineData("xsms_pk_fxlsedit")]
	public void AddingAllFoundStudentsSkipsOnlyThoseAlreadyListed(string page)
	{
		string k = page == "xsms_pkedit" ? "XSA" : "XSB";
		var b = Admin();
		var id = ClassOfCollege(b, k, "1");
		// Both students have the same college, category and grade, so one search finds them both.
		Site.Sql("insert into dm_xslb (xslbm, xslb) values (@p0, N'加人类别') insert into xj (xh, xm, yxsh, xslb, nj) values (@p1, N'加甲', @p0, @p0, '2071'), (@p2, N'加乙', @p0, @p0, '2071')", k, k + "1", k + "2");
		// Only k+"1" is enrolled beforehand, and Linkbutton15 adds k+"2".
		Site.Sql("insert into py_kkbj_xkjg (xh, bjid, lb, xksj) values (@p0, @p1, '0', '2026-09-01')", k + "1", int.Parse(id));
		try
		{
			b.Get("Scheduling/" + page + ".aspx?id=" + id);
			b.Post(new() { ["SearchYx1$drpyx"] = k, ["SearchNj1$drpnj"] = "2071", ["drpxslb"] = k }, "$Linkbutton15");
			Assert.Contains(k + "1 加甲</label>", b.Html);
			Assert.Contains(k + "2 加乙</label>", b.Html);
			Assert.Contains("<span id=\"Label2\">2</span>", b.Html);
		}
		finally { Site.Sql("delete from py_kkbj_xkjg where bjid = @p0 delete from py_kkbj where kcbh = @p1 delete from dm_xslb where xslbm = @p2", int.Parse(id), k + "K", k); }
	}

	/// <summary>
	/// Pages to the second page of a larger class, then switches to a smaller class. The export
	/// must hold the smaller class's student.
	/// </summary>
	[Fact]
	public void ClassListExportHoldsTheSmallerClassShownAfterPagingALargerOne()
	{
		Site.Sql("insert into py_kkbj (termcode, bjmc, kcbh, kcmc, zjjsbh) values (1, N'大名单班', 'QDK', N'大课', 'admin'), (1, N'小名单班', 'QEK', N'小课', 'admin') delete from py_kkbj_xkjg where bjid in (select id from py_kkbj where kcbh in ('QDK', 'QEK'))");
		// The loop inserts students QDX10 to QDX24 into the large class, 15 in all. Starting at 10
		// keeps every code two digits long.
		Site.Sql("declare @i int set @i = 10 while @i < 25 begin insert into xj (xh, xm) values ('QDX' + convert(varchar, @i), N'大生') insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'QDX' + convert(varchar, @i), id, '0', '2026-09-01' from py_kkbj where kcbh = 'QDK' set @i = @i + 1 end");
		Site.Sql("insert into xj (xh, xm) values ('QEX1', N'小生') insert into py_kkbj_xkjg (xh, bjid, lb, xksj) select 'QEX1', id, '0', '2026-09-01' from py_kkbj where kcbh = 'QEK'");
		try
		{
			var b = Admin();
			b.Get("Scheduling/skmdsearch.aspx");
			string Bj(string bjmc) => Regex.Match(b.Html, @"<option[^>]*value=""(\d+)"">" + bjmc + "</option>").Groups[1].Value;
			b.Post(new() { ["TermDrop"] = "1", ["drobj"] = Bj("大名单班") }, "btnSearch.x");
			// The first __doPostBack in the grid's own controls is posted. The next check expects
			// QDX24 on the page this reaches.
			b.Post(new(), "$" + Regex.Match(b.Html, @"__doPostBack\(&#39;(dgData\$[^&]*)&#39;").Groups[1].Value);	// its second page
			Assert.Contains("<td>QDX24</td>", b.Html);
			b.Post(new() { ["drobj"] = Bj("小名单班") }, "btnSearch.x");
			Assert.Contains("<td>QEX1</td>", b.Html);
			// The export reply's window.open URL is fetched, and the file must contain QEX1, the
			// small class's student.
			Assert.Contains("QEX1", b.Get(Regex.Match(b.Post(new(), "$lnkToExcel"), @"window.open\('([^']*)'\)").Groups[1].Value));
		}
		finally { Site.Sql("delete from py_kkbj_xkjg where bjid in (select id from py_kkbj where kcbh in ('QDK', 'QEK')) delete from py_kkbj where kcbh in ('QDK', 'QEK')"); }
	}
}
