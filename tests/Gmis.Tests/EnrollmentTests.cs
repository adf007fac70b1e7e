/*
 * Drives the supervisor-management pages of the graduate system end to end through a Browser
 * helper. Each test seeds rows with Site.Sql, logs in (usually as admin through Admin), gets a
 * page, posts form fields together with the control that posts back, and asserts on fragments of
 * the returned HTML. Most grid tests rest on two helpers: Click finds a row button's __doPostBack
 * target in the current page and posts it, and GridJob runs one validate, add, edit and delete
 * round on a grid. Supervisors seeds a shared set of YQ rows only where they are missing. Tests in
 * the xUnit collection "site" run one at a time against one site and database, and many seeded
 * rows stay behind, so each test uses its own codes.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>导师科研信息 (dskyInfo/dsInfo: the supervisor's own info; dskyInfoMain with dskyTop, dskyTree, dskyBody for 硕导, dskyInfoBsMain with main for 博导),
/// dskyInfo1 and dskyInfoBs1 (基本情况), dskyInfo11 (导师简历), dskyInfo2 (近三年科研情况汇总), the grids dskyInfo3 (主要学历与工作经历), dskyInfo4 (发表论文情况),
/// dskyInfo6 (成果获奖情况), dskyInfo7 (主持指导工程情况), dskyInfo8 (目前承担项目), dskyInfo9 (主讲课程), dskyInfo10 (协作人员);
/// 博导的 dskyInfoBs3 (主要研究方向), dskyInfoBs4 (近五年科研情况汇总) and the grids dskyInfoBs2, 5, 7, 8, 9, 10, 11, 12, 13, 14;
/// yjsdsxxwh (导师信息维护), yjsdsxxSearch (导师信息查询), GraduateTutorMaintenance (导师在职维护), yjsdsfc (导师风采, ?id=),
/// dsyz (导师延招), dsyzsearch (导师延招查询), dstz (导师停招) with dstz_kxxPrint (停招通知打印),
/// rkjs (研究生处教师信息) with rkjsedit, jsbh_dsbh_wh (教师对应导师编号), wsdwjbxx (外审单位信息维护), SupervisorStatistics (导师所带学生统计), SupervisorFundingSettings (导师经费标准设置),
/// jfcx_talraro (导师经费查询) with jfcx_talraro_dy, dsjf_tdxy (研究生科研业务费) with jfcx_tyxy_dy, dsjf (导师经费汇总), kcjx_tdxy (课程教学工作量) with kcjx_talraro_dy,
/// TeachingWorkloadReport (研究生指导教学工作量) with TeachingWorkloadPrint.</summary>
[Collection("site")]
public class EnrollmentTests
{
	/// <summary>
	/// Each call makes a new Browser with its own login, so a test that needs two separate sessions
	/// calls it twice.
	/// </summary>
	static Browser Admin()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		return b;
	}

	/// <summary>
	/// A login mapped to a supervisor number through jsbh_dsbh opens that supervisor's frames. E1DS
	/// has dslbm '2' and gets dskyInfoMain with its tree and top frames. A dsbh query for E1BS,
	/// which has dslbm '1', gets the doctoral frame set main.aspx instead. The user e1nx has no
	/// mapping and gets the page's notice instead of a redirect.
	/// </summary>
	[Fact]
	public void ResearchInfoOpensTheSupervisorsOwnFramesByKind()
	{
		Site.Sql(@"insert into sys_user (userid, username, passwd, ssyx, role, status) values ('e1ds', N'E硕导', 'pw', '', '', '0'), ('e1nx', N'E无导师', 'pw', '', '', '0')
			insert into t_comm_useringroup (userid, groupcode) values ('e1ds', 'system'), ('e1nx', 'system')
			insert into jsbh_dsbh (jsbh, dsbh) values ('e1ds', 'E1DS')
			insert into xk_dsxx (dsbh, dsxm, dslbm) values ('E1DS', N'E一硕导', '2'), ('E1BS', N'E一博导', '1')");
		var b = new Browser();
		b.Login("e1ds", "pw");
		Assert.Contains("<a href=\"Enrollment/dskyInfo/dsInfo.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/dskyInfo/dsInfo.aspx");
		// dsInfo.aspx redirects instead of rendering, so after the Get the browser's URL carries
		// the number resolved from the login.
		Assert.Contains("dskyInfoMain.aspx?dsbh=E1DS", b.Url.PathAndQuery);
		Assert.Contains("src=\"dskyTree.aspx?dsbh=E1DS\"", b.Html);
		Assert.Contains("href=\"dskyInfo4.aspx?id=E1DS\" target=\"dskyBody\"", b.Get("Enrollment/dskyInfo/dskyTree.aspx?dsbh=E1DS"));
		Assert.Contains("返回", b.Get("Enrollment/dskyInfo/dskyTop.aspx"));
		// The dsbh in the query string replaces the login's own number. E1BS has dslbm '1', which
		// selects the doctoral layout.
		b.Get("Enrollment/dskyInfo/dsInfo.aspx?dsbh=E1BS");	// 博导: 博士生导师的页
		Assert.Contains("src=\"main.aspx?dsbh=E1BS\"", b.Html);
		Assert.Contains("href=\"dskyInfoBs1.aspx?id=E1BS\"", b.Get("Enrollment/dskyInfo/main.aspx?dsbh=E1BS"));
		Assert.Contains("href=\"dskyInfoBs6.aspx?id=E1BS\"", b.Html);
		var n = new Browser();
		n.Login("e1nx", "pw");
		Assert.Contains("批准通过后可以修改", n.Get("Enrollment/dskyInfo/dsInfo.aspx"));	// 不是导师
	}

	/// <summary>
	/// The edit page fills its boxes and lists from xk_dsxx, Imagebutton1 writes them back, and an
	/// empty page refuses LinkButton1 until a number is typed; cmdSaveExi then adds a new
	/// supervisor. The finally block removes both supervisors, the major and the category, so a
	/// rerun can insert them again.
	/// </summary>
	[Fact]
	public void BasicInfoEditsAndAddsASupervisor()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into dm_dslb (dslbm, dslb) values ('E1', N'E类导师') insert into xk_dsxx (dsbh, dsxm, yxsh) values ('E1D2', N'E二导师', 'C2')
			insert into py_zy (zydm, mc, jwzydm) values ('E101', N'E专业', 'E1J1')");
		try
		{
			var b = Admin();
			b.Get("Enrollment/dskyInfo/dskyInfo1.aspx?id=E1D2");
			Assert.Contains("value=\"E二导师\"", b.Html);
			Assert.Contains("<option selected=\"selected\" value=\"C2\">测试二院</option>", b.Html);
			// txtYXSH moves the supervisor from C2 to C1, drpzzxx '2' comes back below as the
			// option labelled 退休, and both major lists are posted with the school major E101.
			b.Post(new() { ["txtDSXM"] = "E二改", ["txtYXSH"] = "C1", ["txtCSRQ"] = "1970-05-06", ["txtDSLBM"] = "E1", ["txtCSZYM"] = "E101", ["txtCSZYM2"] = "E101", ["txtyjfx"] = "E方向", ["drpzzxx"] = "2", ["txtSFCY"] = "on" }, "Imagebutton1.x");
			Assert.Contains("保存成功", b.Html);
			b.Get("Enrollment/dskyInfo/dskyInfo1.aspx?id=E1D2");
			Assert.Contains("value=\"E二改\"", b.Html);
			Assert.Contains("value=\"1970-05-06\"", b.Html);
			Assert.Contains("<option selected=\"selected\" value=\"E1\">E类导师</option>", b.Html);
			Assert.Contains("<option selected=\"selected\" value=\"E101\">E专业</option>", b.Html);	// 存的是教委专业代码, 显示回本校专业
			// Two selected E101 options, one in each major list, show that both stored codes map
			// back. A single match would mean the second list lost its value.
			Assert.Equal(2, Regex.Matches(b.Html, "<option selected=\"selected\" value=\"E101\">E专业</option>").Count);	// 第二专业也选回
			Assert.Contains("<option selected=\"selected\" value=\"2\">退休</option>", b.Html);
			b.Get("Enrollment/dskyInfo/dskyInfo1.aspx");
			// With no number typed, the page answers with a message and writes nothing. The same
			// page then accepts E1D3 through cmdSaveExi.
			b.Post(new(), "$LinkButton1");
			Assert.Contains("必须先输入导师编号!", b.Html);
			b.Post(new() { ["txtDSBH"] = "E1D3", ["txtDSXM"] = "E三导师", ["txtYXSH"] = "C1" }, "cmdSaveExi.x");
			Assert.Contains("保存成功", b.Html);
			Assert.Contains("value=\"E三导师\"", b.Get("Enrollment/dskyInfo/dskyInfo1.aspx?id=E1D3"));
		}
		finally { Site.Sql("delete from xk_dsxx where dsbh in ('E1D2', 'E1D3') delete from py_zy where zydm = 'E101' delete from dm_dslb where dslbm = 'E1'"); }
	}

	/// <summary>
	/// The doctoral basic-info page and dskyInfo11 both edit the resume column dsjl, so a save on
	/// either page shows on the other. A resume-only save through dskyInfo11 leaves the name dsxm
	/// as it was.
	/// </summary>
	[Fact]
	public void DoctoralBasicInfoSavesTheResumeToo()
	{
		Site.Sql("insert into xk_dsxx (dsbh, dsxm, dsjl) values ('E1B2', N'E博导', N'旧简历')");
		try
		{
			var b = Admin();
			b.Get("Enrollment/dskyInfo/dskyInfoBs1.aspx?id=E1B2");
			Assert.Contains("旧简历</textarea>", b.Html);
			b.Post(new() { ["txtCSRQ"] = "1960-01-02", ["message"] = "新简历", ["txtxsjz"] = "E兼职" }, "Imagebutton1.x");
			Assert.Contains("保存成功", b.Html);
			b.Get("Enrollment/dskyInfo/dskyInfoBs1.aspx?id=E1B2");
			Assert.Contains("新简历</textarea>", b.Html);
			Assert.Contains("value=\"1960-01-02\"", b.Html);
			Assert.Contains("E兼职</textarea>", b.Html);
			Assert.Contains("新简历</textarea>", b.Get("Enrollment/dskyInfo/dskyInfo11.aspx?id=E1B2"));
			b.Post(new() { ["message"] = "再改简历" }, "cmdSaveExi.x");
			Assert.Contains("保存成功", b.Html);
			Assert.Contains("再改简历</textarea>", b.Get("Enrollment/dskyInfo/dskyInfo11.aspx?id=E1B2"));
			Assert.Contains("value=\"E博导\"", b.Get("Enrollment/dskyInfo/dskyInfoBs1.aspx?id=E1B2"));	// 其他信息不变
		}
		finally { Site.Sql("delete from xk_dsxx where dsbh = 'E1B2'"); }
	}

	// clicks a LinkButton of the grid dgData (the first of that id)
	static string Click(Browser b, string id, Dictionary<string, string> fields = null) =>
		b.Post(fields ?? new(), "$" + Regex.Match(b.Html, @"__doPostBack\(&#39;(dgData\$ctl\d+\$" + id + ")&#39;").Groups[1].Value);

	// a supervisor's grid: adding without one field gives its message, adding shows the row, editing changes a field, deleting removes the row
	static void GridJob(string page, Dictionary<string, string> add, string missing, string message, string[] shown, string editId, string edited)
	{
		// The final checks look for shown and edited anywhere in the page, so the grid must start
		// without any row that holds those strings.
		var b = Admin();
		b.Get(page);
		// A null missing skips the validation step. The doctoral paper grid uses this because it
		// has no required text box.
		if (missing != null)
		{
			// new(add) copies the add fields, so the blanked field does not leak into the real add
			// below. The alert must match message exactly, punctuation included.
			Click(b, "lnkAdd", new(add) { [missing] = "" });
			Assert.Contains("alert('" + message + "')", b.Html);
		}
		// Adds the full row. Every string in shown must then appear in the page.
		Click(b, "lnkAdd", add);
		foreach (var s in shown) Assert.Contains(s, b.Html);
		// lnkEdit on the first row switches it to edit mode and renders boxes named like editId.
		// lnkUpdate then posts only that box's new value.
		Click(b, "lnkEdit");
		Click(b, "lnkUpdate", new() { [editId] = edited });
		Assert.Contains(edited, b.Html);
		// shown[0] must be the value that editId holds, because it has to disappear once the edit
		// replaces it.
		Assert.DoesNotContain(shown[0], b.Html);
		// LinkButton1 is the row's delete button. After it runs, the edited value must be gone
		// from the page.
		Click(b, "LinkButton1");
		Assert.DoesNotContain(edited, b.Html);
	}

	/// <summary>
	/// The first save with Imagebutton1 stores a summary for E2DS, and the later cmdSaveExi save
	/// updates it while the 12篇 entered earlier remains. JFDK is a money column: left empty it
	/// reads back as 0.00, and 15.5 reads back as 15.50.
	/// </summary>
	[Fact]
	public void ResearchSummaryIsAddedOnceThenUpdated()
	{
		var b = Admin();
		b.Get("Enrollment/dskyInfo/dskyInfo2.aspx?id=E2DS");
		b.Post(new() { ["txtHGJJJ"] = "2项", ["txtFBZW"] = "12篇" }, "Imagebutton1.x");
		b.Get("Enrollment/dskyInfo/dskyInfo2.aspx?id=E2DS");
		Assert.Contains("value=\"2项\"", b.Html);
		Assert.Contains("value=\"0.00\" name=\"txtJFDK\"", b.Html);	// 空经费存 0
		b.Post(new() { ["txtHGJJJ"] = "3项", ["txtJFDK"] = "15.5" }, "cmdSaveExi.x");
		b.Get("Enrollment/dskyInfo/dskyInfo2.aspx?id=E2DS");
		Assert.Contains("value=\"3项\"", b.Html);
		Assert.Contains("value=\"12篇\"", b.Html);
		Assert.Contains("value=\"15.50\" name=\"txtJFDK\"", b.Html);
	}

	/// <summary>
	/// Each grid test passes the required box to blank, its alert, the strings the added row shows,
	/// and the edit box whose value replaces shown[0]. Here an empty 至何年月 must be refused.
	/// </summary>
	[Fact]
	public void HistoryGridAddsEditsDeletes() =>
		GridJob("Enrollment/dskyInfo/dskyInfo3.aspx?id=E3DS", new() { ["txtqsny"] = "2001-09", ["txtjzny"] = "2005-07", ["txtgzbm"] = "E3部门", ["txtrz"] = "E3讲师" },
			"txtjzny", "请输入至何年月!", new[] { "E3讲师", "E3部门" }, "txtrz1", "E3教授");

	/// <summary>
	/// drpgnw '1' is shown as 国外, and the ticked chkei and chksci boxes appear together as "EI SCI"
	/// in one cell.
	/// </summary>
	[Fact]
	public void PaperGridAddsEditsDeletes() =>
		GridJob("Enrollment/dskyInfo/dskyInfo4.aspx?id=E4DS", new() { ["txtlwtm"] = "E4论文", ["txtzz"] = "E4作者", ["txtkwmc"] = "E4学报", ["drpgnw"] = "1", ["chkei"] = "on", ["chksci"] = "on", ["txtjq"] = "3(2)", ["txtpm"] = "1" },
			"txtkwmc", "请输入刊物名称!", new[] { "E4论文", "国外", "EI SCI" }, "txtlwtm1", "E4新题");

	/// <summary>
	/// Seeds the award grade E6 so that drodj has an option to pick. drbjbm '2' shows as 省部, drojx
	/// '3' as 发明奖, and the typed 2020-05-01 as 2020/05/01.
	/// </summary>
	[Fact]
	public void AwardGridAddsEditsDeletes()
	{
		Site.Sql("insert into dm_lwhjdc (lwhjdcm, lwhjdc) values ('E6', N'E6等')");
		GridJob("Enrollment/dskyInfo/dskyInfo6.aspx?id=E6DS", new() { ["txtcgmc"] = "E6成果", ["drbjbm"] = "2", ["drodj"] = "E6", ["drojx"] = "3", ["txtrq"] = "2020-05-01", ["txtzsh"] = "Z6", ["txtpm"] = "2" },
			"txtzsh", "请输入证书号", new[] { "E6成果", "省部", "E6等", "发明奖", "2020/05/01" }, "txtcgmc1", "E6新成果");
	}

	/// <summary>
	/// Seeds the source code E7 in dm_lwxtly. The drorwly list offers it and the grid shows it by
	/// its name.
	/// </summary>
	[Fact]
	public void EngineeringGridAddsEditsDeletes()
	{
		Site.Sql("insert into dm_lwxtly (lwxtlym, lwxtly) values ('E7', N'E7来源')");
		GridJob("Enrollment/dskyInfo/dskyInfo7.aspx?id=E7DS", new() { ["txtxmmc"] = "E7工程", ["drorwly"] = "E7", ["txtwcxs"] = "报告", ["txtjdysdw"] = "E7单位", ["txtzyjl"] = "合格", ["txtpm"] = "1" },
			"txtjdysdw", "请输入鉴定验收单位!", new[] { "E7工程", "E7来源", "E7单位" }, "txtxmmc1", "E7新工程");
	}

	/// <summary>
	/// The project row needs both a source and a category, so E8 is seeded into dm_lwxtly and
	/// dm_xmlb. Both names must appear in the added row.
	/// </summary>
	[Fact]
	public void ProjectGridAddsEditsDeletes()
	{
		Site.Sql("insert into dm_lwxtly (lwxtlym, lwxtly) values ('E8', N'E8来源') insert into dm_xmlb (dm, dmmc) values ('E8', N'E8类别')");
		GridJob("Enrollment/dskyInfo/dskyInfo8.aspx?id=E8DS", new() { ["txtxmmc"] = "E8项目", ["droxmly"] = "E8", ["droxmlb"] = "E8", ["txtqzsj"] = "2020-2022", ["txtkyjf"] = "30万", ["txtbrcdrw"] = "负责" },
			"txtkyjf", "请输入科研经费!", new[] { "E8项目", "E8来源", "E8类别", "30万" }, "txtxmmc1", "E8新项目");
	}

	/// <summary>
	/// Only the course name shows in the row, so shown has one entry, and txtkcmc1 is the box that
	/// replaces it.
	/// </summary>
	[Fact]
	public void CourseGridAddsEditsDeletes() =>
		GridJob("Enrollment/dskyInfo/dskyInfo9.aspx?id=E9DS", new() { ["txtsj"] = "2021", ["txtkcmc"] = "E9课程", ["txtxs"] = "48" },
			"txtkcmc", "请输入课程名称!", new[] { "E9课程" }, "txtkcmc1", "E9新课程");

	/// <summary>
	/// Only the member's name is checked. txtxm1 replaces it, and 职称 is the required box.
	/// </summary>
	[Fact]
	public void MemberGridAddsEditsDeletes() =>
		GridJob("Enrollment/dskyInfo/dskyInfo10.aspx?id=E0DS", new() { ["txtxm"] = "E0协作", ["txtzc"] = "副教授", ["txtcdgznr"] = "实验" },
			"txtzc", "请输入职称!", new[] { "E0协作" }, "txtxm1", "E0新人");

	/// <summary>
	/// The doctoral research-direction page has two text areas, and an update of message alone must
	/// leave txtwcjjxm as first saved. The doctoral summary page saves like dskyInfo2: JFDK 8 still
	/// reads back as 8.00 after a later update of txtHGJJJ alone.
	/// </summary>
	[Fact]
	public void DoctoralResearchFieldAndSummaryAreAddedThenUpdated()
	{
		var b = Admin();
		b.Get("Enrollment/dskyInfo/dskyInfoBs3.aspx?id=EB3D");
		b.Post(new() { ["message"] = "EB3方向", ["txtwcjjxm"] = "EB3项目" }, "Imagebutton1.x");
		b.Get("Enrollment/dskyInfo/dskyInfoBs3.aspx?id=EB3D");
		Assert.Contains("EB3方向</textarea>", b.Html);
		b.Post(new() { ["message"] = "EB3新方向" }, "cmdSaveExi.x");
		Assert.Contains("EB3新方向</textarea>", b.Get("Enrollment/dskyInfo/dskyInfoBs3.aspx?id=EB3D"));
		Assert.Contains("EB3项目</textarea>", b.Html);
		b.Get("Enrollment/dskyInfo/dskyInfoBs4.aspx?id=EB4D");
		b.Post(new() { ["txtHGJJJ"] = "1项", ["txtXZBRDW"] = "EB4单位", ["txtJFDK"] = "8" }, "Imagebutton1.x");
		b.Get("Enrollment/dskyInfo/dskyInfoBs4.aspx?id=EB4D");
		Assert.Contains("value=\"EB4单位\"", b.Html);
		b.Post(new() { ["txtHGJJJ"] = "4项" }, "cmdSaveExi.x");
		b.Get("Enrollment/dskyInfo/dskyInfoBs4.aspx?id=EB4D");
		Assert.Contains("value=\"4项\"", b.Html);
		Assert.Contains("value=\"8.00\" name=\"txtJFDK\"", b.Html);
	}

	/// <summary>
	/// Same layout as the master's history grid, but the blanked field here is 工作部门.
	/// </summary>
	[Fact]
	public void DoctoralHistoryGridAddsEditsDeletes() =>
		GridJob("Enrollment/dskyInfo/dskyInfoBs2.aspx?id=EB2D", new() { ["txtqsny"] = "1990-09", ["txtjzny"] = "1995-07", ["txtgzbm"] = "EB2部门", ["txtrz"] = "EB2讲师" },
			"txtgzbm", "请输入工作部门!", new[] { "EB2讲师", "EB2部门" }, "txtrz1", "EB2教授");

	/// <summary>
	/// Passes null for missing and message, so GridJob skips validation. drcgmc '1' is shown as 专著,
	/// and txtcgbz1 edits the description.
	/// </summary>
	[Fact]
	public void DoctoralPaperGridAddsEditsDeletes() =>
		GridJob("Enrollment/dskyInfo/dskyInfoBs5.aspx?id=EB5D", new() { ["drcgmc"] = "1", ["txtcgbz"] = "EB5专著", ["txtpm"] = "1" },
			null, null, new[] { "EB5专著", "专著" }, "txtcgbz1", "EB5新著");

	/// <summary>
	/// drolb '2' is shown as 教材, the same label that the master's publication grid shows for that
	/// code.
	/// </summary>
	[Fact]
	public void DoctoralBookGridAddsEditsDeletes() =>
		GridJob("Enrollment/dskyInfo/dskyInfoBs7.aspx?id=EB7D", new() { ["txtmc"] = "EB7教程", ["drolb"] = "2", ["txtcbdw"] = "EB7出版社", ["txtrq"] = "2019-06-01", ["txtpm"] = "1" },
			"txtcbdw", "请输入出版单位!", new[] { "EB7教程", "教材", "EB7出版社" }, "txtmc1", "EB7新书");

	/// <summary>
	/// Seeds the grade EB8 for drodj. drbjbm '3' is shown as 校厅, and 完成日期 is shown as typed
	/// (2018-03).
	/// </summary>
	[Fact]
	public void DoctoralAwardGridAddsEditsDeletes()
	{
		Site.Sql("insert into dm_lwhjdc (lwhjdcm, lwhjdc) values ('EB8', N'EB8等')");
		GridJob("Enrollment/dskyInfo/dskyInfoBs8.aspx?id=EB8D", new() { ["txtcgmc"] = "EB8成果", ["drbjbm"] = "3", ["drodj"] = "EB8", ["txtwcrq"] = "2018-03", ["txtzsh"] = "Z8", ["txtpm"] = "2" },
			"txtwcrq", "请输入完成日期!", new[] { "EB8成果", "校厅", "EB8等", "2018-03" }, "txtcgmc1", "EB8新成果");
	}

	/// <summary>
	/// Seeds EB9 for the task-source list. A row without 主要结论 is refused.
	/// </summary>
	[Fact]
	public void DoctoralEngineeringGridAddsEditsDeletes()
	{
		Site.Sql("insert into dm_lwxtly (lwxtlym, lwxtly) values ('EB9', N'EB9来源')");
		GridJob("Enrollment/dskyInfo/dskyInfoBs9.aspx?id=EB9D", new() { ["txtxmmc"] = "EB9工程", ["drorwly"] = "EB9", ["txtwcxs"] = "报告", ["txtwcrq"] = "2017", ["txtjdysdw"] = "EB9单位", ["txtzyjl"] = "好", ["txtpm"] = "1" },
			"txtzyjl", "请输入主要结论!", new[] { "EB9工程", "EB9来源", "EB9单位" }, "txtxmmc1", "EB9新工程");
	}

	/// <summary>
	/// Seeds EBA into both the source and the category table, then checks that 起讫时间 is required.
	/// </summary>
	[Fact]
	public void DoctoralProjectGridAddsEditsDeletes()
	{
		Site.Sql("insert into dm_lwxtly (lwxtlym, lwxtly) values ('EBA', N'EBA来源') insert into dm_xmlb (dm, dmmc) values ('EBA', N'EBA类别')");
		GridJob("Enrollment/dskyInfo/dskyInfoBs10.aspx?id=EBAD", new() { ["txtxmmc"] = "EBA项目", ["droxmly"] = "EBA", ["droxmlb"] = "EBA", ["txtqzsj"] = "2021-2023", ["txtkyjf"] = "50万", ["txtbrcdrw"] = "主持" },
			"txtqzsj", "请输入起讫时间!", new[] { "EBA项目", "EBA来源", "EBA类别" }, "txtxmmc1", "EBA新项目");
	}

	/// <summary>
	/// The enrolment grid requires 年度. Both student names must appear, and txtzsssxm1 replaces the
	/// first.
	/// </summary>
	[Fact]
	public void DoctoralEnrolmentGridAddsEditsDeletes() =>
		GridJob("Enrollment/dskyInfo/dskyInfoBs11.aspx?id=EBBD", new() { ["txtnd"] = "2022", ["txtzsssxm"] = "EBB甲", ["txtsxwxm"] = "EBB乙" },
			"txtnd", "请输入年度!", new[] { "EBB甲", "EBB乙" }, "txtzsssxm1", "EBB丙");

	/// <summary>
	/// The order of shown matters: EBC博士 comes first because txtbssxxm1 is the box that replaces
	/// it.
	/// </summary>
	[Fact]
	public void DoctoralSupervisionGridAddsEditsDeletes() =>
		GridJob("Enrollment/dskyInfo/dskyInfoBs12.aspx?id=EBCD", new() { ["txtsj"] = "2020-2023", ["txtdsxm"] = "EBC导师", ["txtbssxxm"] = "EBC博士", ["txtbrcdgz"] = "指导" },
			"txtdsxm", "请输入导师姓名!", new[] { "EBC博士", "EBC导师" }, "txtbssxxm1", "EBC新博士");

	/// <summary>
	/// droskdx '1' is shown as 博士. 课时 is the required box.
	/// </summary>
	[Fact]
	public void DoctoralCourseGridAddsEditsDeletes() =>
		GridJob("Enrollment/dskyInfo/dskyInfoBs13.aspx?id=EBDD", new() { ["txtsj"] = "2022", ["txtkcmc"] = "EBD课程", ["txtks"] = "32", ["droskdx"] = "1" },
			"txtks", "请输入课时!", new[] { "EBD课程", "博士" }, "txtkcmc1", "EBD新课程");

	/// <summary>
	/// 承担工作内容 is the required box. The member's name is what the edit replaces.
	/// </summary>
	[Fact]
	public void DoctoralMemberGridAddsEditsDeletes() =>
		GridJob("Enrollment/dskyInfo/dskyInfoBs14.aspx?id=EBED", new() { ["txtxm"] = "EBE协作", ["txtzc"] = "讲师", ["txtcdgznr"] = "计算" },
			"txtcdgznr", "请输入承担工作内容!", new[] { "EBE协作" }, "txtxm1", "EBE新人");

	/// <summary>
	/// Seeds with insert … where not exists, so the tests that call it can run in any order and
	/// rerun without key clashes; nothing here is deleted afterwards. YQ01 and YQ02 are in
	/// department YQ1 and YQ03 in YQ2. YQ01 holds the major YQZ as cszym and YQ02 as cszym2, and
	/// the major filter tests rely on that split.
	/// </summary>
	static void Supervisors()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into dm_dslb (dslbm, dslb) select 'YQ', N'YQ类' where not exists (select * from dm_dslb where dslbm = 'YQ')
			insert into py_xs (xsbh, xsmc) select 'YQ1', N'YQ一院' where not exists (select * from py_xs where xsbh = 'YQ1')
			insert into py_xs (xsbh, xsmc) select 'YQ2', N'YQ二院' where not exists (select * from py_xs where xsbh = 'YQ2')
			insert into py_zy (zydm, mc) select 'YQZ', N'YQ专业' where not exists (select * from py_zy where zydm = 'YQZ')
			insert into xk_dsxx (dsbh, dsxm, xbm, yxsh, zgxx, dslbm, cszym, pzsdny) select 'YQ01', N'YQ甲', '1', 'YQ1', '1', 'YQ', 'YQZ', '2001-09' where not exists (select * from xk_dsxx where dsbh = 'YQ01')
			insert into xk_dsxx (dsbh, dsxm, xbm, yxsh, zgxx, dslbm, cszym2) select 'YQ02', N'YQ乙', '2', 'YQ1', '2', 'YQ', 'YQZ' where not exists (select * from xk_dsxx where dsbh = 'YQ02')
			insert into xk_dsxx (dsbh, dsxm, xbm, yxsh, zgxx, dslbm) select 'YQ03', N'YQ丙', '1', 'YQ2', '1', 'YQ' where not exists (select * from xk_dsxx where dsbh = 'YQ03')");
	}

	[Fact]
	public void SupervisorMaintenanceQueriesExportsAndDeletes()
	{
		Supervisors();
		// YQ09 is the only YQ supervisor with zgxx '3', so the third query lists it alone. The
		// test deletes it through the page, so no finally block is needed.
		Site.Sql("insert into xk_dsxx (dsbh, dsxm, yxsh, zgxx, dslbm) values ('YQ09', N'YQ删', 'YQ2', '3', 'YQ')");
		var b = Admin();
		Assert.Contains("<a href=\"Enrollment/yjsdsxxwh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/yjsdsxxwh.aspx");
		// YQ1 with zgxx '1' matches YQ01 only, because YQ02 has zgxx '2'. The row links the name
		// to dsInfo in view mode and shows sex code 1 as 男 and zgxx 1 as 在岗.
		b.Post(new() { ["drpyx"] = "YQ1", ["drpzzxx"] = "1" }, "cmdQuery.x");
		Assert.Contains("导师信息共：(1条)", b.Html);
		Assert.Contains("<td>YQ01</td><td><a href = ./dskyInfo/dsInfo.aspx?returnUrl=../yjsdsxxwh.aspx&dsbh=YQ01&Action=view target=_blank >YQ甲</a></td><td>男</td><td>YQ一院</td><td>&nbsp;</td><td>&nbsp;</td><td>在岗</td><td>YQ类</td><td>2001-09</td>", b.Html);
		// Blank lists place no condition. YQ01 matches YQZ through cszym and YQ02 through cszym2,
		// so the count is 2.
		b.Post(new() { ["drpyx"] = "", ["drpzzxx"] = "", ["drpdslb"] = "", ["Drpsxzy"] = "YQZ" }, "cmdQuery.x");	// 从事专业: 任一
		Assert.Contains("导师信息共：(2条)", b.Html);
		Assert.Contains("YQ乙", b.Html);
		// lnkToExcel writes a dBase file under out/ into a folder whose name varies, hence the
		// pattern.
		Assert.Matches("out/\\w+/DsInfo.dbf", b.Post(new(), "$lnkToExcel"));
		// Only the posted lists change. drpzzxx '3' now selects YQ09.
		b.Post(new() { ["Drpsxzy"] = "", ["drpzzxx"] = "3" }, "cmdQuery.x");
		Assert.Contains("YQ删", b.Html);
		Click(b, "LinkButton1");
		Assert.DoesNotContain("YQ删", b.Html);
		Assert.Contains("导师信息共：(0条)", b.Html);
	}

	/// <summary>
	/// The search page filters like the maintenance page but offers no delete button. YQ1 lists
	/// YQ01 and YQ02, and YQ2 lists YQ03 without YQ01.
	/// </summary>
	[Fact]
	public void SupervisorSearchFiltersByDepartmentAndMajor()
	{
		Supervisors();
		var b = Admin();
		Assert.Contains("<a href=\"Enrollment/yjsdsxxSearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/yjsdsxxSearch.aspx");
		b.Post(new() { ["drpyx"] = "YQ1", ["drpdslb"] = "" }, "cmdQuery.x");
		Assert.Contains("导师信息共：(2条)", b.Html);
		Assert.DoesNotContain("YQ丙", b.Html);
		b.Post(new() { ["drpyx"] = "YQ2" }, "cmdQuery.x");
		Assert.Contains("YQ丙", b.Html);
		Assert.DoesNotContain("YQ甲", b.Html);
		Assert.DoesNotContain("LinkButton1", b.Html);	// 只查询
	}

	[Fact]
	public void TutorMaintenanceTogglesWhetherASupervisorIsInPost()
	{
		Supervisors();
		// YQ05 is in YQ2 through yxsh and in YQ1 through sxm, and its row shows both names. sfzg
		// '1' lists it as 在职.
		Site.Sql("insert into xk_dsxx (dsbh, dsxm, yxsh, sxm, sfzg, dslbm) values ('YQ05', N'YQ在职', 'YQ2', 'YQ1', '1', 'YQ')");
		try
		{
			var b = Admin();
			Assert.Contains("<a href=\"Enrollment/GraduateTutorMaintenance.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
			b.Get("Enrollment/GraduateTutorMaintenance.aspx");
			b.Post(new() { ["drpyx"] = "YQ2" }, "cmdQuery.x");
			Assert.Contains("导师信息共：(2条)", b.Html);
			Assert.Contains("<td>YQ05</td><td><a href = ./ssdsjbxx/ssdsjbxx.aspx?returnUrl=yjsdsxxwh.aspx&id=YQ05&Action=view target=_blank >YQ在职</a></td><td>女</td><td>YQ二院</td><td>YQ一院</td><td>在职</td><td>YQ类</td>", b.Html);
			var t = Admin();	// the link: nginx sends the old folder Enrollment/ssdsjbxx/ to DisciplineBuild/TutorInfo/
			Assert.Contains("value=\"YQ在职\"", t.Get("Enrollment/ssdsjbxx/ssdsjbxx.aspx?returnUrl=yjsdsxxwh.aspx&id=YQ05&Action=view"));
			Assert.EndsWith("/DisciplineBuild/TutorInfo/ssdsjbxx.aspx?returnUrl=yjsdsxxwh.aspx&id=YQ05&Action=view", t.Url.ToString());
			// RadioButtonList1 '1' lists only supervisors in post, here YQ05 alone. Its
			// LinkButton1 reads 转为不在职, and clicking it empties this view.
			b.Post(new() { ["RadioButtonList1"] = "1" }, "cmdQuery.x");
			Assert.Contains("导师信息共：(1条)", b.Html);
			Assert.Contains("转为不在职", b.Html);
			Click(b, "LinkButton1");
			Assert.Contains("导师信息共：(0条)", b.Html);	// 转为不在职
			// '0' lists those not in post, where YQ05 now appears beside YQ03.
			b.Post(new() { ["RadioButtonList1"] = "0" }, "cmdQuery.x");
			Assert.Contains("导师信息共：(2条)", b.Html);
			Assert.Contains("YQ在职", b.Html);
		}
		finally { Site.Sql("delete from xk_dsxx where dsbh = 'YQ05'"); }
	}

	/// <summary>
	/// dslbm '2' makes the profile read the master's tables xk_ssdssqb_*, so the paper seeded in
	/// the doctoral table must stay hidden. In the master's paper row, gnw '1' is shown as 国外 and
	/// ei '1' as EI. YQ01 has category YQ, reads the doctoral tables, and so shows none of YQ06's
	/// master's rows.
	/// </summary>
	[Fact]
	public void SupervisorProfileShowsInfoAndResearchOfItsKind()
	{
		Supervisors();
		Site.Sql(@"insert into xk_dsxx (dsbh, dsxm, xbm, yxsh, dslbm, sfys, sfcy, yjfx, hxlsj) values ('YQ06', N'YQ硕导', '2', 'YQ1', '2', '1', '1', N'YQ方向', '1990-07-01')
			insert into xk_ssdssqb_fblwqk (userid, lwtm, kwmc, gnw, ei) values ('YQ06', N'YQ硕论文', N'YQ刊', '1', '1')
			insert into xk_bsdssqb_fblwqk (userid, lwtm, kwmc) values ('YQ06', N'YQ博论文', N'YQ刊')
			insert into xk_ssdssqb_mqcdxm (userid, xmmc, kyjf) values ('YQ06', N'YQ硕项目', N'9万')");
		try
		{
			var b = Admin();
			b.Get("Enrollment/yjsdsfc.aspx?id=YQ06");
			Assert.Contains("<span id=\"lbldsxm\">YQ硕导</span>", b.Html);
			Assert.Contains("<span id=\"lbldsxb\">女</span>", b.Html);
			Assert.Contains("<span id=\"lblyx\">YQ一院</span>", b.Html);
			Assert.Contains("<span id=\"lblsj\">1990-07-01</span>", b.Html);
			// sfys is seeded as '1' here, which the page shows as 否.
			Assert.Contains("<span id=\"lblys\">否</span>", b.Html);	// sfys '0' 为院士
			Assert.Contains("<td>YQ硕论文</td><td>&nbsp;</td><td>YQ刊</td><td>国外</td><td>EI</td>", b.Html);
			Assert.DoesNotContain("YQ博论文", b.Html);	// 硕导读硕导的表
			Assert.Contains("<td>YQ硕项目</td>", b.Html);
			b.Get("Enrollment/yjsdsfc.aspx?id=YQ01");	// 其他类别的导师读博导的表
			Assert.Contains("<span id=\"lbldsxm\">YQ甲</span>", b.Html);
			Assert.DoesNotContain("YQ硕论文", b.Html);
		}
		finally { Site.Sql("delete from xk_dsxx where dsbh = 'YQ06' delete from xk_ssdssqb_fblwqk where userid = 'YQ06' delete from xk_bsdssqb_fblwqk where userid = 'YQ06' delete from xk_ssdssqb_mqcdxm where userid = 'YQ06'"); }
	}

	/// <summary>
	/// The extension page refuses a count without a date. After it records count 2 and date
	/// 2031-05-06, the extension query finds YQ07 in a May 2031 range and not in a June one.
	/// </summary>
	[Fact]
	public void ExtensionIsRecordedAndFoundByDate()
	{
		Supervisors();
		Site.Sql("insert into xk_dsxx (dsbh, dsxm, xbm, yxsh, sftz) values ('YQ07', N'YQ延招', '1', 'YQ2', '1')");
		try
		{
			var b = Admin();
			Assert.Contains("<a href=\"Enrollment/dsyz.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
			b.Get("Enrollment/dsyz.aspx");
			// txtdsinfo takes part of a number or a name; 延招 matches YQ07's name.
			b.Post(new() { ["drpyx"] = "YQ2", ["txtdsinfo"] = "延招" }, "cmdQuery.x");
			Assert.Contains("<td>YQ07</td><td>YQ延招</td><td>男</td>", b.Html);
			Click(b, "lnkYz", new() { ["txtyzcs"] = "2" });
			Assert.Contains("延招日期不可以为空!", b.Html);
			Click(b, "lnkYz", new() { ["txtyzcs"] = "2", ["txtyzrq"] = "2031-05-06" });
			Assert.Contains("操作成功!", b.Html);
			Assert.Contains("value=\"2031-05-06\"", b.Html);
			b.Get("Enrollment/dsyzsearch.aspx");
			b.Post(new() { ["txtbsj"] = "2031-05-01", ["txtesj"] = "2031-05-31" }, "cmdQuery.x");
			// The row shows the count 2 and the date exactly as recorded. The empty cells are
			// fields that YQ07 was seeded without.
			Assert.Contains("<td>YQ07</td><td>YQ延招</td><td>男</td><td>&nbsp;</td><td>&nbsp;</td><td>2</td><td>2031-05-06</td>", b.Html);
			b.Post(new() { ["txtbsj"] = "2031-06-01", ["txtesj"] = "2031-06-30" }, "cmdQuery.x");
			Assert.DoesNotContain("YQ延招", b.Html);
		}
		finally { Site.Sql("delete from xk_dsxx where dsbh = 'YQ07'"); }
	}

	// 16 supervisors: the list's pager (15 a page) leads to the second page and back
	[Fact]
	public void ExtensionListPagesWithItsPager()
	{
		// Sixteen supervisors, YZP01 to YZP16, share the name part YZ翻页, so one name search lists
		// them all: YZP01 to YZP15 on page 1 and YZP16 alone on page 2.
		var rows = string.Join(", ", Enumerable.Range(1, 16).Select(i => $"('YZP{i:00}', N'YZ翻页{i:00}', '1')"));
		Site.Sql("insert into xk_dsxx (dsbh, dsxm, xbm) values " + rows);
		try
		{
			var b = Admin();
			b.Get("Enrollment/dsyz.aspx");
			b.Post(new() { ["txtdsinfo"] = "YZ翻页" }, "cmdQuery.x");
			Assert.Contains("<td>YZP01</td>", b.Html);
			Assert.DoesNotContain("<td>YZP16</td>", b.Html);
			// The pager posts the page number it goes to as __EVENTARGUMENT, counting from 1.
			b.Post(new() { ["__EVENTARGUMENT"] = "2" }, "$pager");
			Assert.Contains("<td>YZP16</td>", b.Html);
			Assert.DoesNotContain("<td>YZP01</td>", b.Html);
			b.Post(new() { ["__EVENTARGUMENT"] = "1" }, "$pager");
			Assert.Contains("<td>YZP01</td>", b.Html);
			Assert.DoesNotContain("<td>YZP16</td>", b.Html);
		}
		finally { Site.Sql("delete from xk_dsxx where dsbh like 'YZP%'"); }
	}

	[Fact]
	public void StopIsRecordedCancelledAndItsNoticePrinted()
	{
		Supervisors();
		Site.Sql("insert into xk_dsxx (dsbh, dsxm, yxsh) values ('YQ08', N'YQ停招', 'YQ2')");
		try
		{
			var b = Admin();
			Assert.Contains("<a href=\"Enrollment/dstz.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
			b.Get("Enrollment/dstz.aspx");
			// The number YQ08 as txtdsinfo narrows the list to this one supervisor, so Click acts
			// on its row.
			b.Post(new() { ["drpyx"] = "YQ2", ["txtdsinfo"] = "YQ08" }, "cmdQuery.x");
			Click(b, "lnkTz");
			Assert.Contains("停招日期不可以为空!", b.Html);
			// With a date the stop is recorded, and the default view then drops YQ08.
			Click(b, "lnkTz", new() { ["txttzrq"] = "2032-07-01" });
			Assert.Contains("操作成功!", b.Html);
			Assert.DoesNotContain("YQ停招", b.Html);	// 未停招的才列出
			// Posting the rdoytz radio switches the list to stopped supervisors, where YQ08 shows
			// with its stop date.
			b.Post(new() { ["tz"] = "rdoytz" }, "$rdoytz");
			Assert.Contains("<td>YQ08</td><td>YQ停招</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>2032-07-01</td>", b.Html);
			// Printing needs at least one ticked chkSel. With one ticked, the page answers with a
			// script that opens the notice.
			Assert.Contains("请选择要打印的导师信息!", b.Post(new(), "$Linkbutton1"));
			Assert.Contains("window.open('dstz_kxxPrint.aspx'", b.Post(new() { ["chkSel"] = "on" }, "$Linkbutton1"));
			b.Get("Enrollment/dstz_kxxPrint.aspx");
			// The notice page fills its cell sheet through cWeb.SetCellString calls. The name goes
			// to one cell, and the year taken from 2032-07-01 goes to another as 2032年.
			Assert.Contains("cWeb.SetCellString(2,4,0,'YQ停招');  cWeb.SetCellString(7,11,0,'2032年');", b.Html);
			// A fresh Get resets the view to unstopped supervisors, so rdoytz is posted again
			// before the query that finds YQ08.
			b.Get("Enrollment/dstz.aspx");
			b.Post(new() { ["tz"] = "rdoytz" }, "$rdoytz");
			b.Post(new() { ["drpyx"] = "YQ2", ["txtdsinfo"] = "YQ08" }, "cmdQuery.x");
			// lnkQx cancels the stop, which removes YQ08 from the stopped list.
			Click(b, "lnkQx");
			Assert.Contains("取消成功!", b.Html);
			Assert.DoesNotContain("YQ停招", b.Html);
		}
		finally { Site.Sql("delete from xk_dsxx where dsbh = 'YQ08'"); }
	}

	[Fact]
	public void OfficeTeachersAreAddedEditedExportedAndDeleted()
	{
		// Teachers here belong to department 990 (研究生处), which is inserted only if absent. The
		// title code YQ is removed in finally.
		Site.Sql("insert into py_xs (xsbh, xsmc) select '990', N'研究生处' where not exists (select * from py_xs where xsbh = '990') insert into dm_zyjszw (zyjszwm, zyjszw) values ('YQ', N'YQ研究员')");
		try
		{
			var b = Admin();
			Assert.Contains("<a href=\"Enrollment/rkjs.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
			b.Get("Enrollment/rkjs.aspx");
			// cmdAdd on the list opens rkjsedit.aspx. The same button name on the edit page saves
			// and returns to rkjs.aspx.
			b.Post(new(), "$cmdAdd");
			Assert.EndsWith("rkjsedit.aspx", b.Url.AbsolutePath);
			b.Post(new() { ["TeacherCodeBox"] = "YQT1", ["TeacherNameBox"] = "YQ教师", ["GenderDrop"] = "2", ["BirthDateBox"] = "1980-02-03", ["drossyx"] = "990", ["TitleDrop"] = "YQ" }, "$cmdAdd");
			Assert.EndsWith("rkjs.aspx", b.Url.AbsolutePath);
			b.Post(new() { ["drpyx"] = "990", ["txtSearch"] = "YQT" }, "cmdQuery.x");
			Assert.Contains("(共:1人)", b.Html);
			// The grid shows the gender code 2 as stored and the birth date as 1980/02/03, while
			// the edit box below shows 1980-02-03.
			Assert.Contains("<td>YQT1</td><td>YQ教师</td><td>2</td><td>1980/02/03</td><td>研究生处</td><td>&nbsp;</td><td>YQ研究员</td>", b.Html);
			// The teacher export answers with a link to a CSV file.
			Assert.Contains(".csv", b.Post(new(), "$lnkToExcel"));
			b.Get("Enrollment/rkjsedit.aspx?jsbh=YQT1");
			Assert.Contains("value=\"1980-02-03\"", b.Html);
			// With jsbh in the query string, the edit page's cmdAdd updates YQT1 instead of adding
			// a teacher.
			b.Post(new() { ["TeacherNameBox"] = "YQ改名" }, "$cmdAdd");
			b.Post(new() { ["drpyx"] = "990", ["txtSearch"] = "YQT" }, "cmdQuery.x");
			Assert.Contains("<td>YQ改名</td>", b.Html);
			Click(b, "LinkButton1");
			Assert.Contains("(共:0人)", b.Html);
		}
		finally { Site.Sql("delete from py_rkjs where jsbh = 'YQT1' delete from dm_zyjszw where zyjszwm = 'YQ'"); }
	}

	/// <summary>
	/// YQT2 is named YQ甲, like supervisor YQ01. The save first checks that the typed number exists
	/// (YQ99 does not) and that its name equals the teacher's (YQ02 is YQ乙), and only then writes
	/// jsbh_dsbh. The finally block removes the teacher and the mapping.
	/// </summary>
	[Fact]
	public void TeacherGetsTheSupervisorNumberOfTheSameName()
	{
		Supervisors();
		Site.Sql("insert into py_rkjs (jsbh, jsxm, yxsh) values ('YQT2', N'YQ甲', 'YQ1')");
		try
		{
			var b = Admin();
			Assert.Contains("<a href=\"Enrollment/jsbh_dsbh_wh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
			b.Get("Enrollment/jsbh_dsbh_wh.aspx");
			b.Post(new() { ["drpyx"] = "YQ1", ["txtSearch"] = "YQT2" }, "cmdQuery.x");
			Assert.Contains("(共:1人)", b.Html);
			Click(b, "lnkSave", new() { ["txtdsbh"] = "YQ99" });
			Assert.Contains("请输入正确的导师编号!", b.Html);
			Click(b, "lnkSave", new() { ["txtdsbh"] = "YQ02" });	// YQ乙: 姓名不同
			Assert.Contains("的导师姓名不同", b.Html);
			Click(b, "lnkSave", new() { ["txtdsbh"] = "YQ01" });
			Assert.Contains("保存成功!", b.Html);
			// Once saved, the row shows the matched supervisor's name and keeps YQ01 in its box.
			Assert.Contains("<td>YQ甲</td><td><a id=", b.Html);	// 导师姓名
			Assert.Contains("value=\"YQ01\"", b.Html);
		}
		finally { Site.Sql("delete from py_rkjs where jsbh = 'YQT2' delete from jsbh_dsbh where jsbh = 'YQT2'"); }
	}

	[Fact]
	public void ReviewUnitsAreAddedEditedRepricedAndDeleted()
	{
		try
		{
			var b = Admin();
			Assert.Contains("<a href=\"Enrollment/wsdwjbxx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
			b.Get("Enrollment/wsdwjbxx.aspx");
			// txtpsfbz 'x' is not a number, so the first add is refused. The same fields with 300
			// then add the unit.
			var unit = new Dictionary<string, string> { ["txtdwdm"] = "YQW1", ["txtdwmc"] = "YQ大学", ["txtyzbm"] = "100000", ["txtskrxm"] = "YQ收", ["txtskrdz"] = "YQ路", ["txtpsfbz"] = "x", ["txtglfbz"] = "50" };
			Click(b, "lnkAdd", unit);
			Assert.Contains("评审费,管理费请输入正确的数值!", b.Html);
			Click(b, "lnkAdd", new(unit) { ["txtpsfbz"] = "300" });
			// Image2.x searches units by part of their code. YQW matches YQW1.
			b.Post(new() { ["txtdw"] = "YQW" }, "Image2.x");
			Assert.Contains("信息共：(1条)", b.Html);
			Assert.Contains(">YQW1</span></td><td>YQ大学</td><td>100000</td><td>YQ收</td><td>YQ路</td><td>300</td><td>50</td>", b.Html);
			// Adding the same dwdm a second time is refused.
			Click(b, "lnkAdd", new(unit) { ["txtpsfbz"] = "300" });
			Assert.Contains("外审单位代码不可重复", b.Html);
			Click(b, "lnkEdit");
			// An edit may change the code itself. YQW1 becomes YQW2, which the finally block's
			// like 'YQW%' still removes.
			Click(b, "lnkUpdate", new() { ["txtdwdm1"] = "YQW2", ["txtdwmc1"] = "YQ学院" });
			Assert.Contains(">YQW2</span></td><td>YQ学院</td>", b.Html);
			// cmdUpDate takes the fees from txtpsf and txtglf, and the unit's row then shows 400
			// and 60.
			b.Post(new() { ["txtpsf"] = "400", ["txtglf"] = "60" }, "cmdUpDate");
			Assert.Contains("更新成功！", b.Html);
			Assert.Contains("<td>400</td><td>60</td>", b.Html);
			Click(b, "LinkButton1");
			Assert.Contains("信息共：(0条)", b.Html);
		}
		finally { Site.Sql("delete from xk_wsdwjbxx where dwdm like 'YQW%'"); }
	}

	[Fact]
	public void StatisticsCountTheStudentsOfEachSupervisor()
	{
		Supervisors();
		Site.Sql("insert into xj (xh, xm, dsbh) values ('YQS1', N'YQ生一', 'YQ01'), ('YQS2', N'YQ生二', 'YQ01'), ('YQS3', N'YQ生三', 'YQ03')");
		try
		{
			var b = Admin();
			Assert.Contains("<a href=\"Enrollment/SupervisorStatistics.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
			b.Get("Enrollment/SupervisorStatistics.aspx");
			// Posting drossyx triggers a postback that refills SupervisorDropDown with YQ1's
			// supervisors.
			b.Post(new() { ["drossyx"] = "YQ1" }, "$drossyx");
			Assert.Contains("<option value=\"YQ02\">YQ乙</option>", b.Html);	// 该院系的导师
			b.Post(new() { ["SupervisorDropDown"] = "YQ01" }, "cmdQuery.x");
			// YQ01 has YQS1 and YQS2 in xj, so its count is 2. YQS3 belongs to YQ03 and is not in
			// this list.
			Assert.Contains("<td>YQ01</td><td>YQ甲</td><td>男</td><td>YQ一院</td><td>2</td>", b.Html);
			Assert.DoesNotContain("YQ丙", b.Html);
			b.Post(new() { ["SupervisorDropDown"] = "YQ02" }, "cmdQuery.x");
			// A supervisor without students is still listed, with count 0.
			Assert.Contains("<td>YQ02</td><td>YQ乙</td><td>女</td><td>YQ一院</td><td>0</td>", b.Html);
			Assert.DoesNotContain("<td>YQ01</td>", b.Html);
		}
		finally { Site.Sql("delete from xj where xh in ('YQS1', 'YQS2', 'YQS3')"); }
	}

	[Fact]
	public void FundingStandardsAreSeededPerDisciplineAndSaved()
	{
		// The major's jwzydm Y81201 begins with the discipline code Y812. Choosing Y812 lists two
		// rows, one ending in 2 and one in 9.
		Site.Sql("insert into xk_yjxk (xkdm, xkmc) values ('Y812', N'YQ学科') insert into py_zy (zydm, mc, jwzydm) values ('YQZ9', N'YQ学科专业', 'Y81201')");
		try
		{
			var b = Admin();
			Assert.Contains("<a href=\"Enrollment/SupervisorFundingSettings.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
			b.Get("Enrollment/SupervisorFundingSettings.aspx");
			b.Post(new() { ["DisciplineDropDown"] = "Y812" }, "$DisciplineDropDown");
			Assert.Contains("(共:2条记录)", b.Html);	// 硕士、博士各一行
			Assert.Contains("<td>Y812</td><td>2</td>", b.Html);
			Assert.Contains("<td>Y812</td><td>9</td>", b.Html);
			// names collects each row's jfbz, jfbzw and qjjfbz boxes in page order, three per row.
			// names[0] is the first row's jfbz, names[3] the second row's jfbz, and names[5] its
			// qjjfbz.
			var names = Regex.Matches(b.Html, "name=\"([^\"]*\\$(jfbz|jfbzw|qjjfbz))\"").Select(m => m.Groups[1].Value).ToArray();
			b.Post(new() { [names[0]] = "1500", [names[3]] = "abc" }, "$Linkbutton2");
			// The message names 博士计划内, so the second row is the doctoral one and jfbz its 计划内
			// standard.
			Assert.Contains("保存出错!错误信息:YQ学科博士计划内经费标准输入数值不合法!", b.Html);
			b.Post(new() { [names[0]] = "1500", [names[3]] = "3000", [names[5]] = "800" }, "$Linkbutton2");
			Assert.Contains("保存成功", b.Html);
			// Saved amounts read back with two decimals: 1500 as 1500.00 and 800 as 800.00.
			Assert.Contains("value=\"1500.00\"", b.Html);
			Assert.Contains("value=\"800.00\"", b.Html);
		}
		finally { Site.Sql("delete from py_dsjfbz where yjxkdm = 'Y812' delete from xk_yjxk where xkdm = 'Y812' delete from py_zy where zydm = 'YQZ9'"); }
	}

	[Fact]
	public void ApplicationFormPagesArePickedAndPrinted()
	{
		// e9sq has both a master's and a doctoral application, with a project whose source E9 is
		// shown by its name in print.
		Site.Sql(@"insert into sys_user (userid, username, passwd, ssyx, role, status) values ('e9sq', N'E申请人', 'pw', '', '', '0')
			insert into t_comm_useringroup (userid, groupcode) values ('e9sq', 'system')
			insert into dm_lwxtly (lwxtlym, lwxtly) values ('E9', N'E9来源')
			insert into xk_ssdssqb_jbxx (userid, xm, xbm, csrq, zyyjfx) values ('e9sq', N'E九硕', '1', '1970-02-03', N'E9方向')
			insert into xk_ssdssqb_mqcdxm (userid, xmmc, xmly, kyjf) values ('e9sq', N'E9项目', 'E9', '30万')
			insert into xk_bsdssqb_jbxx (userid, xm, xbm, dzsj) values ('e9sq', N'E九博', '2', '1990-01-02')");
		var b = new Browser();
		b.Login("e9sq", "pw");
		Assert.Contains("<a href=\"Enrollment/sdsqb_list.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/sdsqb_list.aspx");
		// Printing needs at least one ticked form. cksdsqbprint2 alone opens the shared print page
		// under xkjsb.
		Assert.Contains("请选择打印的项目！", b.Post(new(), "$linkPrint"));
		Assert.Contains("window.open('../xkjsb/sdsqb_print.aspx')", b.Post(new() { ["cksdsqbprint2"] = "on" }, "$linkPrint"));
		try
		{
			// The school code in syspara decides which list page serves the user: with 10058 the
			// Get lands on sdsqb_list_talraro. It is set back to 10000 in finally right after the
			// Get, so later requests and other tests see the usual value.
			Site.Sql("update syspara set xxdm='10058'");
			b.Get("Enrollment/sdsqb_list.aspx");
		}
		finally { Site.Sql("update syspara set xxdm='10000'"); }
		Assert.EndsWith("Enrollment/sdsqb_list_talraro.aspx", b.Url.ToString());
		// With both the master's and the doctoral box ticked, the answer opens print_talraro,
		// which fills both sheets in one page.
		Assert.Contains("window.open('print_talraro.aspx')", b.Post(new() { ["cksdsqbprint2"] = "on", ["ckbdsqbprint2"] = "on" }, "$linkPrint"));
		b.Get("Enrollment/print_talraro.aspx");
		Assert.Contains("/celltemplate/talraro/ssdssqbd2.cll','');", b.Html);
		// The master's birth date is printed as stored. In the doctoral sheet, xbm '2' prints as 女
		// and dzsj 1990-01-02 as 19900102.
		Assert.Contains("cWeb.SetCellString(3,7,0,'E九硕'); ", b.Html);
		Assert.Contains("cWeb.SetCellString(8,7,0,'1970-02-03'); ", b.Html);
		Assert.Contains("'E9项目'", b.Html);
		Assert.Contains("'E9来源'", b.Html);
		Assert.Contains("cWeb.SetCellString(3,7,0,'E九博'); ", b.Html);
		Assert.Contains("cWeb.SetCellString(5,7,0,'女'); ", b.Html);
		Assert.Contains("cWeb.SetCellString(5,8,0,'19900102'); ", b.Html);	// 定职时间 yyyymmdd
	}

	[Fact]
	public void VoteSummaryListsTheCommitteesUnapprovedApplicantsAndPrintsThem()
	{
		// Committee E9F1 covers department E9X, and both applications are dated 2093. e9a has pzzt
		// null, while e9b has pzzt '1' and is left out as approved.
		Site.Sql(@"insert into xk_xwh (xwhbh, xwhmc, qybz) values ('E9F1', N'E九分委会', '1') insert into xw_fwh_yx (fwhbh, yxsh) values ('E9F1', 'E9X')
			insert into py_xs (xsbh, xsmc) values ('E9X', N'E九院')
			insert into xk_ssdssqb_jbxx (userid, xm, sqxkzymc, dw, sqrq, pzzt, fwhbjty, fwhbjbty) values ('e9a', N'E九甲', N'E专业', 'E9X', '2093-03-01', null, 7, '1'), ('e9b', N'E九乙', N'E专业', 'E9X', '2093-03-02', '1', 8, '0')");
		var b = Admin();
		Assert.Contains("<a href=\"Enrollment/dssbhzbjpPrint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/dssbhzbjpPrint.aspx");
		b.Post(new() { ["DegreeProgramDropDown"] = "E9F1", ["SupervisorTypeDropDown"] = "硕士", ["YearDropDown"] = "2093" }, "cmdQuery.x");
		// 7 and 1 are e9a's fwhbjty and fwhbjbty as stored.
		Assert.Contains("<td>e9a</td><td>E九甲</td><td>E专业</td><td>7</td><td>1</td>", b.Html);
		Assert.DoesNotContain("E九乙", b.Html);	// 已批准
		// cmdRefresh answers with a script that opens the print page. That page numbers the rows
		// from 1 and titles them with the year and the 硕导 type.
		Assert.Contains("window.open('dssbhzbjpPrint1.aspx')", b.Post(new(), "$cmdRefresh"));
		b.Get("Enrollment/dssbhzbjpPrint1.aspx");
		Assert.Contains("2093年度硕导申请表决汇总表", b.Html);
		Assert.Contains("<td>1</td><td>E九甲</td><td>E专业</td><td>7</td><td>1</td>", b.Html);
	}

	[Fact]
	public void DoctoralApplicationFeesAreSavedAndTheirListPrinted()
	{
		// Only applications with status '1' are listed. e9d has status '0'.
		Site.Sql(@"insert into xk_bsdssqb_jbxx (userid, xm, sqxkzymc, dw, sqrq, status) values ('e9c', N'E九丙', N'E博专业', 'E9Y', '2092-04-01', '1'), ('e9d', N'E九丁', N'E博专业', 'E9Y', '2092-04-01', '0')");
		var b = Admin();
		Assert.Contains("<a href=\"Enrollment/bdsqjflr.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/bdsqjflr.aspx");
		b.Post(new() { ["drpnd"] = "2092" }, "cmdQuery.x");
		Assert.Contains("<td>1</td><td>e9c</td><td>E九丙</td>", b.Html);
		Assert.DoesNotContain("E九丁", b.Html);	// 未提交
		// The amount box's name holds a generated ctl number, so it is read from the page. The
		// account box's name is derived by replacing txtje.
		var je = Regex.Match(b.Html, "name=\"(dgData\\$ctl\\d+\\$txtje)\"").Groups[1].Value;
		var zh = je.Replace("txtje", "txtzzzh");
		// A non-numeric amount is refused with a message.
		Assert.Contains("请输入正确的数值金额数值!", b.Post(new() { [je] = "abc" }, "$LinkButton1"));
		Assert.Contains("保存成功!", b.Post(new() { [je] = "300", [zh] = "E9账号" }, "$LinkButton1"));
		// A new query reads the saved values back, so the account appears in its box.
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("value=\"E9账号\"", b.Html);
		Assert.Contains("window.open('bdsqjfmdprint.aspx')", b.Post(new(), "$cmdprint"));
		b.Get("Enrollment/bdsqjfmdprint.aspx");
		Assert.Contains("2092年博导申请交费名单", b.Html);
		// The print list numbers the rows and shows the saved account and amount 300.
		Assert.Contains("<td>1</td><td>e9c</td><td>E九丙</td><td>E博专业</td><td>E9账号</td><td>300", b.Html);
	}

	[Fact]
	public void ReviewUnitsAreAssignedToADoctoralApplicant()
	{
		Site.Sql(@"insert into xk_bsdssqb_jbxx (userid, xm, sqxkzymc, sqrq, status) values ('e9f', N'E九戊', N'E博专业', '2091-05-01', '1')
			insert into xk_wsdwjbxx (dwdm, dwmc, dwbz) values ('E9W1', N'E九外审甲', '1'), ('E9W2', N'E九外审乙', '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Enrollment/ReportingUnitAssignmentPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/ReportingUnitAssignmentPage.aspx");
		b.Post(new() { ["drpnd"] = "2091" }, "cmdQuery.x");
		Assert.Contains("<td>1</td><td>e9f</td><td>E九戊</td>", b.Html);
		// The two unit lists of the first row are named like drpssdw1 and drpssdw2 with the same
		// ctl number, so the second name is derived from the first.
		var d1 = Regex.Match(b.Html, "name=\"(dgData\\$ctl\\d+\\$drpssdw1)\"").Groups[1].Value;
		Click(b, "lnkUpdate", new() { [d1] = "E9W1", [d1.Replace("drpssdw1", "drpssdw2")] = "E9W2" });
		Assert.Contains("保存成功!", b.Html);
		b.Post(new(), "cmdQuery.x");
		// After the save, a fresh query selects both chosen units in their lists.
		Assert.Contains("<option selected=\"selected\" value=\"E9W1\">E九外审甲</option>", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"E9W2\">E九外审乙</option>", b.Html);
	}

	[Fact]
	public void ReviewResultsAreEnteredForAssignedApplicants()
	{
		Site.Sql(@"insert into xk_bsdssqb_jbxx (userid, xm, sqxkzymc, sqrq, status) values ('e9g', N'E九己', N'E博专业', '2090-05-01', '1'), ('e9h', N'E九庚', N'E博专业', '2090-05-01', '1')
			insert into xw_bsdswsjlb (sqnd, sqid, wsdwdm) values ('2090', 'e9g', 'E9W1')");
		var b = Admin();
		Assert.Contains("<a href=\"Enrollment/OnlineResultEntryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/OnlineResultEntryPage.aspx");
		b.Post(new() { ["drpnd"] = "2090" }, "cmdQuery.x");
		Assert.Contains("<td>1</td><td>e9g</td><td>E九己</td>", b.Html);
		Assert.DoesNotContain("E九庚", b.Html);	// 未分配外审单位
		// TextBox1 to TextBox3 of the row share its ctl number, so their names are derived from
		// the first.
		var t1 = Regex.Match(b.Html, "name=\"(dgData\\$ctl\\d+\\$TextBox1)\"").Groups[1].Value;
		Assert.Contains("保存成功!", b.Post(new() { [t1] = "5", [t1.Replace("TextBox1", "TextBox2")] = "1", [t1.Replace("TextBox1", "TextBox3")] = "0" }, "$cmdRefresh"));
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("value=\"5\"", b.Html);
		Assert.Contains("value=\"1\"", b.Html);
		// The delete matches only if the save set status '2' and wsty '5'. The row vanishing from
		// the next query proves that the save wrote those values.
		Site.Sql("delete from xk_bsdssqb_jbxx where userid = 'e9g' and status = '2' and wsty = '5'");	// 已送审状态
		b.Post(new(), "cmdQuery.x");
		Assert.DoesNotContain("E九己", b.Html);
	}

	[Fact]
	public void DeclaredSupervisorsAreListedAndDeleted()
	{
		// E9S1 already exists in xk_dsxx as E九在册, so deleting its declaration below can be checked
		// not to touch that row.
		Site.Sql("insert into py_zy (zydm, mc) values ('E9SZ', N'E九申报专业') insert into xk_dsxx (dsbh, dsxm) values ('E9S1', N'E九在册')");
		var b = Admin();
		Assert.Contains("<a href=\"Enrollment/yjsdssbwh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/yjsdssbwh.aspx");
		b.Post(new(), "$cmdAdd");
		// cmdAdd leads to the declaration form. Saving without TutorCategoryCode is refused with
		// an alert.
		Assert.Contains("alert('请选择导师类别!')", b.Post(new() { ["TutorNumber"] = "E9S1", ["TutorName"] = "E九申报" }, "cmdSaveExi.x"));
		// Each pass reopens the form. GenderCode '2' lists as 女, TutorCategoryCode '0' as 硕导 and
		// '1' as 博导, and MajorName by its py_zy name.
		foreach (var (dsbh, xm, xb, lb) in new[] { ("E9S1", "E九申报", "2", "0"), ("E9S2", "E九申博", "1", "1") })
		{
			b.Get("Enrollment/yjsdssb.aspx");
			b.Post(new() { ["TutorNumber"] = dsbh, ["TutorName"] = xm, ["GenderCode"] = xb, ["MajorName"] = "E9SZ", ["TutorCategoryCode"] = lb }, "cmdSaveExi.x");
		}
		// After a save the page shows the declaration list, so both rows are checked on the last
		// answer.
		Assert.Contains("<td>E9S1</td><td>E九申报</td><td>女</td><td>&nbsp;</td><td>E九申报专业</td><td>硕导</td>", b.Html);
		Assert.Contains("<td>E9S2</td><td>E九申博</td><td>男</td><td>&nbsp;</td><td>E九申报专业</td><td>博导</td>", b.Html);
		b.Get("Enrollment/yjsdssb.aspx");
		// A second declaration with a number already declared is refused.
		Assert.Contains("alert('该导师编号已申报!')", b.Post(new() { ["TutorNumber"] = "E9S1", ["TutorName"] = "E九重复", ["TutorCategoryCode"] = "0" }, "cmdSaveExi.x"));
		b.Get("Enrollment/yjsdssbwh.aspx");
		Click(b, "LinkButton1");	// 第一行: E9S1
		// The trailing < keeps E九申报专业, still shown for E9S2, from matching.
		Assert.DoesNotContain("E九申报<", b.Html);
		Assert.Contains("<td>E9S2</td>", b.Html);
		Assert.Contains("value=\"E九在册\"", b.Get("DisciplineBuild/TutorInfo/ssdsjbxx.aspx?id=E9S1"));	// xk_dsxx 的导师还在
	}

	[Fact]
	public void DeclaredSupervisorsPastTheFirstPageAreReachedThroughThePager()
	{
		try
		{
			var b = Admin();
			// Declares fifteen supervisors, E9P01 to E9P15, through the form.
			for (int i = 1; i <= 15; i++)
			{
				b.Get("Enrollment/yjsdssb.aspx");
				b.Post(new() { ["TutorNumber"] = $"E9P{i:00}", ["TutorName"] = $"E九分页{i:00}", ["TutorCategoryCode"] = "0" }, "cmdSaveExi.x");
			}
			b.Get("Enrollment/yjsdssbwh.aspx");
			Assert.Equal(14, Regex.Matches(b.Html, @"dgData\$ctl\d+\$LinkButton1").Count);	// 第 1 页 14 行
			var seen = new HashSet<string>();
			for (int p = 0; p < 10; p++)	// 翻到最后一页: 分页链接 ">" 的回发目标如 dgData$ctl17$page2
			{
				// Codes on each page go into a set, so a page shown twice cannot raise the count;
				// all 15 must be reached.
				foreach (Match m in Regex.Matches(b.Html, @"<td>(E9P\d\d)</td>")) seen.Add(m.Groups[1].Value);
				// The next-page link is the one whose text is >, encoded as &gt;. Without it the
				// last page is reached.
				var next = Regex.Match(b.Html, @"__doPostBack\(&#39;(dgData\$ctl\d+\$page\d+)&#39;,&#39;&#39;\)"">&gt;</a>");
				if (!next.Success) break;
				b.Post(new(), "$" + next.Groups[1].Value);
			}
			Assert.Equal(15, seen.Count);
			// The loop stops once the < link is gone, meaning the first page is shown, or once no
			// delete button is left. The bound of 14 caps the number of deletes.
			for (int n = 0; n < 14 && b.Html.Contains("&lt;</a>") && Regex.IsMatch(b.Html, @"dgData\$ctl\d+\$LinkButton1"); n++)	// 删去末页各行: 页号超出页数时回到前一页, 不留空页
				b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkButton1").Value);
			// Back on the first page, its 14 rows remain, so only rows of later pages were
			// deleted.
			Assert.Equal(14, Regex.Matches(b.Html, @"dgData\$ctl\d+\$LinkButton1").Count);
		}
		finally { Site.Sql("delete from xk_dsxxsb where dsbh like 'E9P%'"); }	// 其他测试的申报在第 1 页
	}

	[Fact]
	public void SupervisorListShowsEachSupervisorWithItsMajor()
	{
		// The supervisor's cszym E9J1 equals the jwzydm of E9Z1, and the list shows that major's
		// name in the first cell.
		Site.Sql("insert into py_zy (zydm, mc, jwzydm) values ('E9Z1', N'E九专业', 'E9J1') insert into xk_dsxx (dsbh, dsxm, xbm, cszym) values ('E9L1', N'E九列表', '1', 'E9J1')");
		var b = Admin();
		Assert.Contains("<a href=\"Enrollment/dsxk.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/dsxk.aspx");
		Assert.Contains("研究生指导教师列表", b.Html);
		Assert.Contains("<tr><td>E九专业</td><td>E9L1</td><td>E九列表</td><td>男</td>", b.Html);
	}

	[Fact]
	public void SupervisorExportListsTheChosenFieldsAndWritesADbf()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('E9Y', N'E九导出院')
			insert into xk_dsxx (dsbh, dsxm, yxsh, dslbm) values ('E9X1', N'E九导出甲', 'E9Y', '1'), ('E9X2', N'E九导出乙', 'E9Y', '2'), ('E9X3', N'E九他院', 'C1', '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Enrollment/dsexp.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/dsexp.aspx");
		// SearchYx1$drpyx is the department list inside a nested control. With category 1 only
		// E9X1 remains: E9X2 has category 2 and E9X3 another department.
		b.Post(new() { ["SearchYx1$drpyx"] = "E9Y", ["drpdslb"] = "1" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains(">E九导出甲</td>", b.Html);
		Assert.DoesNotContain("E九导出乙", b.Html);
		Assert.DoesNotContain("E九他院", b.Html);
		var f = new Dictionary<string, string>();	// the shipped fields, all ticked: two kept
		// Clears every field box that is ticked by default, then ticks only the boxes labelled
		// 导师编号 and 姓名.
		foreach (Match m in Regex.Matches(b.Html, @"name=""(chkSelField\$\d+)"" checked")) f[m.Groups[1].Value] = "";
		f[CoreTests.Box(b.Html, "导师编号")] = f[CoreTests.Box(b.Html, "姓名")] = "on";
		b.Post(f, "cmdQuery.x");
		// lnkToExcel answers with a window.open script. The folder under /out/ is read from it,
		// and the file is fetched directly.
		var dir = Regex.Match(b.Post(new(), "$lnkToExcel"), "window.open\\('/out/(\\w+)/dsexp.dbf'\\)").Groups[1].Value;
		Assert.NotEmpty(dir);
		var dbf = System.Text.Encoding.ASCII.GetString(b.Http.GetByteArrayAsync("out/" + dir + "/dsexp.dbf").Result);
		// A dBase file starts with a 32-byte header, followed by 32-byte field descriptors: an
		// 11-byte name padded with NULs, the type letter C, and 20 more bytes. The 0x0D right
		// after the second descriptor shows that dsbh and dsxm are the only fields, in that order.
		Assert.Matches("(?s)^.{32}dsbh\0{7}C.{20}dsxm\0{7}C.{20}\r", dbf);
	}

	// a column header sorts the list, a second click the other way round
	[Fact]
	public void SupervisorExportSortsByAColumn()
	{
		// The rows are inserted out of order (E9Q2, E9Q1, E9Q3), so neither sort direction can
		// pass by insertion order.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('E9Q', N'E九排序院')
			insert into xk_dsxx (dsbh, dsxm, yxsh, dslbm) values ('E9Q2', N'E九排乙', 'E9Q', '1'), ('E9Q1', N'E九排甲', 'E9Q', '1'), ('E9Q3', N'E九排丙', 'E9Q', '1')");
		var b = Admin();
		b.Get("Enrollment/dsexp.aspx");
		b.Post(new() { ["SearchYx1$drpyx"] = "E9Q" }, "cmdQuery.x");
		// header() reads the 导师编号 header's postback target from the current page on each call, so
		// the second click uses the page that the first sort returned.
		string header() => "$" + Regex.Match(b.Html, @"__doPostBack\(&#39;(dgData\$ctl\d+\$ctl\d+)&#39;,&#39;&#39;\)"">导师编号<").Groups[1].Value;
		b.Post(new(), header());
		Assert.Matches("(?s)>E9Q1<.*>E9Q2<.*>E9Q3<", b.Html);
		b.Post(new(), header());
		Assert.Matches("(?s)>E9Q3<.*>E9Q2<.*>E9Q1<", b.Html);
	}

	[Fact]
	public void YearlyFundingStandardIsCheckedSavedAndShown()
	{
		Site.Sql("insert into xj (xh, xm, nj) values ('E9NJ', N'E九年级生', '2089')");
		var b = Admin();
		Assert.Contains("<a href=\"Enrollment/dsjf_talraro.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/dsjf_talraro.aspx");
		// Linkbutton6 saves the year's standard. With no year chosen it is refused.
		Assert.Contains("请选择年度!", b.Post(new(), "$Linkbutton6"));
		var f = new Dictionary<string, string> { ["drpnd"] = "2089", ["ssyjf"] = "", ["ssejf"] = "1200", ["bsyjf"] = "3000", ["bsejf"] = "2500", ["bssjf"] = "2000", ["ssysm"] = "E9说明" };
		// An empty ssyjf is refused by name. Setting it to 1500 lets the same fields save.
		Assert.Contains("一年级硕士经费不可为空!", b.Post(f, "$Linkbutton6"));
		f["ssyjf"] = "1500";
		Assert.Contains("保存成功！", b.Post(f, "$Linkbutton6"));
		b.Get("Enrollment/dsjf_talraro.aspx");
		// Querying the year reads the standard back with two decimals, together with its note.
		b.Post(new() { ["drpnd"] = "2089" }, "cmdQuery.x");
		Assert.Contains("value=\"1500.00\"", b.Html);
		Assert.Contains("value=\"E9说明\"", b.Html);
	}

	[Fact]
	public void SupervisorSearchListsADepartmentAndCountsItBySex()
	{
		// Three supervisors of E9V: E9T1 and E9T3 are male, and E9T2 is female and has sfzg '0'.
		// The list still counts 3, so in-post status does not filter it.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('E9V', N'E九统计院')
			insert into xk_dsxx (dsbh, dsxm, xbm, yxsh, sfzg) values ('E9T1', N'E九统甲', '1', 'E9V', '1'), ('E9T2', N'E九统乙', '2', 'E9V', '0'), ('E9T3', N'E九统丙', '1', 'E9V', '1')");
		var b = Admin();
		Assert.Contains("<a href=\"Enrollment/dssearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/dssearch.aspx");
		b.Post(new() { ["SearchYx1$drpyx"] = "E9V" }, "cmdQuery.x");
		Assert.Contains("导师信息共：(3条)", b.Html);
		Assert.Contains("<td>E9T2</td><td><a href = ./ssdsjbxx/ssdsjbxx.aspx?returnUrl=yjsdsxxwh.aspx&id=E9T2&Action=view target=_blank >E九统乙</a></td><td>女</td><td>E九统计院</td>", b.Html);
		b.Post(new(), "$SummaryTabLink");
		// drpSum 'xb' groups by sex: 2 male and 1 female out of 3, shown as 66.67% and 33.33% to
		// two decimals.
		b.Post(new() { ["drpSum"] = "xb" }, "cmdQuery.x");
		Assert.Contains("<td>男</td><td>女</td>", b.Html);
		Assert.Contains("<td>2</td><td>1</td>", b.Html);
		Assert.Contains("<td>66.67%</td><td>33.33%</td>", b.Html);
		// ListTabLink switches back to the list, which still holds the last query's rows.
		b.Post(new(), "$ListTabLink");
		Assert.Contains("E九统甲", b.Html);
	}

	/// <summary>
	/// drolb '2' is shown as 教材, and the publication date is shown as typed.
	/// </summary>
	[Fact]
	public void PublicationGridAddsEditsDeletes() =>
		GridJob("Enrollment/dskyInfo/dskyInfo5.aspx?id=E5DS", new() { ["txtmc"] = "E5著作", ["drolb"] = "2", ["txtcbdw"] = "E5出版社", ["txtrq"] = "2001-02-03", ["txtpm"] = "1" },
			"txtcbdw", "请输入出版单位!", new[] { "E5著作", "教材", "E5出版社", "2001-02-03" }, "txtmc1", "E5新著");

	/// <summary>
	/// The doctoral paper grid requires 年期. drpgnw '1' shows as 国外 and chkei as EI.
	/// </summary>
	[Fact]
	public void DoctoralPublishedPaperGridAddsEditsDeletes() =>
		GridJob("Enrollment/dskyInfo/dskyInfoBs6.aspx?id=E6DS", new() { ["txtlwtm"] = "E6论文", ["txtkwmc"] = "E6学报", ["drpgnw"] = "1", ["chkei"] = "on", ["txtjq"] = "3(2)", ["txtpm"] = "1" },
			"txtjq", "请输入年期!", new[] { "E6论文", "国外", "EI", "E6学报" }, "txtlwtm1", "E6新题");

	[Fact]
	public void ApplicationSummaryPrintCountsEachApplicantsMaterials()
	{
		// e9p has status '1' and is counted. e9q has status '0' and null vote figures and must not
		// appear.
		Site.Sql(@"insert into xk_bsdssqb_jbxx (userid, xm, sqxkzymc, sqrq, status, zgxw, hdsj, fwhbjty, fwhbjrs) values ('e9p', N'E九汇总', N'E汇总专业', '2088-03-01', '1', '2', '1995-07-01', 9, 11), ('e9q', N'E九未交', N'E汇总专业', '2088-03-01', '0', '2', null, null, null)
			insert into xk_bsdssqb_fblwqk (userid, lwtm, gnw, pm, sci) values ('e9p', N'E9论文一', '1', '1', '1'), ('e9p', N'E9论文二', '2', '1', '0'), ('e9p', N'E9论文三', '1', '2', '0')
			insert into xk_bsdssqb_zjkc (userid, kcmc, skdx) values ('e9p', N'E9博课一', '1'), ('e9p', N'E9博课二', '1'), ('e9p', N'E9硕课', '2')");
		var b = Admin();
		b.Get("DeclarationPages/BsdssqbHz.aspx");
		b.Post(new() { ["drpnd"] = "2088", ["drpnd1"] = "2088" }, "cmdQuery.x");
		b.Post(new(), "$Linkbutton1");	// 汇总条件存入会话
		b.Get("Enrollment/DeclarationPages/bsdssqbhzprint.aspx");
		Assert.Contains("2088年度博士生指导教师申请材料汇总表", b.Html);
		Assert.Contains("(共:1人)", b.Html);
		// e9p's row shows its hdsj as stored, followed by an empty cell.
		Assert.Contains("<td>1</td><td>E九汇总</td><td>E汇总专业</td><td>1995-07-01</td><td></td>", b.Html);
		// Of e9p's three papers, 论文一 (gnw 1, pm 1) is the one foreign first-author paper and 论文二
		// (gnw 2, pm 1) the domestic one. 论文三 has pm 2 and counts only in the total of 3. Only 论文一
		// has sci '1'.
		Assert.Contains("<td>1</td><td>1</td><td>3</td><td>1</td>", b.Html);	// 国外第一作者, 国内第一作者, 总数, 收录
		// skdx '1' counts e9p's two doctoral courses and '2' its one master's course. 9 and 11 are
		// fwhbjty and fwhbjrs as stored.
		Assert.Contains("<td>2</td><td>1</td><td>9</td><td>11</td></tr>", b.Html);	// 博士课程, 硕士课程, 表决同意, 表决人数
		Assert.DoesNotContain("E九未交", b.Html);
	}

	// saves the 计划内 standards of a first-level discipline's master's and doctoral rows through SupervisorFundingSettings
	static void DisciplineStandards(Browser b, string xkdm, string ss, string bs)
	{
		// Opens the settings page anew, so the discipline postback lays out the rows of xkdm.
		// names holds only the jfbz boxes in page order: the master's row first, the doctoral row
		// second.
		b.Get("Enrollment/SupervisorFundingSettings.aspx");
		b.Post(new() { ["DisciplineDropDown"] = xkdm }, "$DisciplineDropDown");
		var names = Regex.Matches(b.Html, "name=\"([^\"]*\\$jfbz)\"").Select(m => m.Groups[1].Value).ToArray();
		Assert.Contains("保存成功", b.Post(new() { [names[0]] = ss, [names[1]] = bs }, "$Linkbutton2"));
	}

	[Fact]
	public void FundingQueryCountsEachSupervisorsStudentsByYearOfStudyAndPrints()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('EF1', N'EF一院')
			insert into xk_dsxx (dsbh, dsxm, yxsh) values ('EFD1', N'EF甲', 'EF1'), ('EFD2', N'EF乙', 'EF1')
			insert into xj (xh, xm, dsbh, nj, xslb) values ('EFS1', N'EF生一', 'EFD1', '2053', '2'), ('EFS2', N'EF生二', 'EFD1', '2052', '2'), ('EFS3', N'EF生三', 'EFD1', '2051', '9'),
				('EFS4', N'EF生四', 'EFD2', '2053', '2'), ('EFS5', N'EF生五', 'EFD1', '2050', '2')");
		var b = Admin();
		b.Get("Enrollment/dsjf_talraro.aspx");
		// The 2053 standards are saved first: 1000 and 800 for master's years one and two, and
		// 3000, 2500 and 2000 for doctoral years one to three. The notes EF硕一 and EF博三 go to
		// master's year one and doctoral year three.
		Assert.Contains("保存成功！", b.Post(new() { ["drpnd"] = "2053", ["ssyjf"] = "1000", ["ssejf"] = "800", ["bsyjf"] = "3000", ["bsejf"] = "2500", ["bssjf"] = "2000", ["ssysm"] = "EF硕一", ["bsssm"] = "EF博三" }, "$Linkbutton6"));
		Assert.Contains("<a href=\"Enrollment/jfcx_talraro.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/jfcx_talraro.aspx");
		b.Post(new() { ["txtnd"] = "2053", ["drpyx"] = "EF1" }, "cmdQuery.x");
		// The same checks run on the query page and on the print page whose URL comes from the
		// linkPrint script, so both must compute the same figures.
		foreach (var html in new[] { b.Html, b.Get("Enrollment/" + Regex.Match(b.Post(new(), "$linkPrint"), @"window.open\('(jfcx_talraro_dy.aspx\?nd=2053&yxsh=EF1)'\)").Groups[1].Value) })
		{
			// Year of study is 2053 minus nj plus one. EFS1 (nj 2053) is a first-year and EFS2
			// (2052) a second-year master's student, EFS3 (2051, xslb 9) a third-year doctoral
			// student, and EFS5 (2050) is left out. EFD1 gets 1000 + 800 = 1800 plus 2000, a total
			// of 3800. EFD2's single first-year student gives 1000. That makes three rows.
			Assert.Contains("信息列表（共：3条记录）", html);
			// 导师与导师合计两格合并其各行; 硕士一、二年级按 1000、800, 博士三年级按 2000
			Assert.Contains("<td rowspan=\"2\">EFD1 EF甲</td><td>硕士</td><td>1</td><td>1</td><td>0</td><td>1800.00</td><td rowspan=\"2\">3800.00</td><td>EF硕一</td>", html);
			Assert.Contains("<td>博士</td><td>0</td><td>0</td><td>1</td><td>2000.00</td><td>EF博三</td>", html);
			Assert.Contains("<td rowspan=\"1\">EFD2 EF乙</td><td>硕士</td><td>1</td><td>0</td><td>0</td><td>1000.00</td><td rowspan=\"1\">1000.00</td>", html);
		}
		// Only the query page carries the department and year heading.
		Assert.Contains("EF一院(2053年)", b.Html);
	}

	[Fact]
	public void FundingQueryRefusesABadYearAYearWithoutStandardsAndAPrintWithoutDepartment()
	{
		var b = Admin();
		b.Get("Enrollment/jfcx_talraro.aspx");
		// The year must be a number. A year without saved standards is refused, and no list is
		// drawn.
		Assert.Contains("alert('请输入正确的年度格式 如：2005')", b.Post(new() { ["txtnd"] = "20x3" }, "cmdQuery.x"));
		Assert.Contains("alert('请维护该年度经费标准!')", b.Post(new() { ["txtnd"] = "2058" }, "cmdQuery.x"));
		Assert.DoesNotContain("信息列表", b.Html);
		// Printing needs a year and a department, each checked with its own alert.
		Assert.Contains("alert('请输入年度')", b.Post(new() { ["txtnd"] = "" }, "$linkPrint"));
		Assert.Contains("alert('请选择院系')", b.Post(new() { ["txtnd"] = "2058", ["drpyx"] = "" }, "$linkPrint"));
	}

	[Fact]
	public void GradeFundingSheetListsEachStudentAtItsDisciplineStandardAndPrints()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('EF2', N'EF二院') insert into xk_yjxk (xkdm, xkmc) values ('EF12', N'EF学科') insert into py_zy (zydm, mc, jwzydm) values ('EFZ1', N'EF专业', 'EF1201')
			insert into xk_dsxx (dsbh, dsxm, yxsh) values ('EFD3', N'EF丙', 'EF2'), ('EFD4', N'EF丁', 'EF2')
			insert into xj (xh, xm, dsbh, nj, xslb, zydm) values ('EFT1', N'EF级一', 'EFD3', '2054', '2', 'EFZ1'), ('EFT2', N'EF级二', 'EFD3', '2054', '9', 'EFZ1'), ('EFT3', N'EF级三', 'EFD4', '2054', '2', 'EFZ1'), ('EFT4', N'EF级四', 'EFD4', '2053', '2', 'EFZ1')");
		var b = Admin();
		// Saves discipline EF12's standards as 1500 for master's and 3000 for doctoral students.
		// The major EFZ1 has jwzydm EF1201, which begins with EF12.
		DisciplineStandards(b, "EF12", "1500", "3000");
		Assert.Contains("<a href=\"Enrollment/dsjf_tdxy.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/dsjf_tdxy.aspx");
		// drpnj picks grade 2054, so EFT4 of grade 2053 is left out. EFT1 and EFT3 (xslb 2) get
		// the master's 1500 and EFT2 (xslb 9) the doctoral 3000. EFD3's two students share one
		// merged supervisor cell.
		b.Post(new() { ["drpnj"] = "2054", ["drpyx"] = "EF2" }, "cmdQuery.x");
		foreach (var html in new[] { b.Html, b.Get("Enrollment/" + Regex.Match(b.Post(new(), "$linkPrint"), @"window.open\('(jfcx_tyxy_dy.aspx\?nj=2054&yxsh=EF2)'\)").Groups[1].Value) })
		{
			Assert.Contains("信息列表（共：3条记录）", html);
			Assert.Contains("<td rowspan=\"2\">EFD3 EF丙</td><td>EFT1</td><td>EF级一</td><td>硕士</td><td>EF专业</td><td>EF学科</td><td>1500.00</td>", html);
			Assert.Contains("<td>EFT2</td><td>EF级二</td><td>博士</td><td>EF专业</td><td>EF学科</td><td>3000.00</td>", html);
			Assert.Contains("<td rowspan=\"1\">EFD4 EF丁</td><td>EFT3</td>", html);
			Assert.DoesNotContain("EFT4", html);
		}
		// Only the query page carries the grade title.
		Assert.Contains("2054级研究生科研业务费导师签收表", b.Html);
	}

	[Fact]
	public void DisciplineFundingSumsTheYearsStudentsAtTheirStandards()
	{
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('EF3', N'EF三院') insert into xk_yjxk (xkdm, xkmc) values ('EF13', N'EF学科二') insert into py_zy (zydm, mc, jwzydm) values ('EFZ2', N'EF专业二', 'EF1301')
			insert into xj (xh, xm, yxsh, nj, xslb, zydm) values ('EFU1', N'EF汇一', 'EF3', '2056', '2', 'EFZ2'), ('EFU2', N'EF汇二', 'EF3', '2055', '2', 'EFZ2'), ('EFU3', N'EF汇三', 'EF3', '2054', '9', 'EFZ2'), ('EFU4', N'EF汇四', 'EF3', '2054', '2', 'EFZ2')");
		var b = Admin();
		// Sets discipline EF13's standards to 1200 for master's and 2400 for doctoral students.
		// The major EFZ2 has jwzydm EF1301.
		DisciplineStandards(b, "EF13", "1200", "2400");
		Assert.Contains("<a href=\"Enrollment/dsjf.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/dsjf.aspx");
		// For 2056 the master's students of grades 2056 and 2055 count: 2 × 1200 = 2400. The
		// doctoral student of grade 2054 counts: 1 × 2400 = 2400. The total is 4800. The master's
		// student of grade 2054 adds nothing.
		b.Post(new() { ["SearchYx1$drpyx"] = "EF3", ["TextBox1"] = "2056" }, "cmdQuery.x");
		Assert.Contains("<h3>EF三院 2056年度导师经费</h3>", b.Html);
		// 硕士两个年级 2 人, 博士三个年级 1 人; 2054 级硕士已毕业
		Assert.Contains("<tr><td>EF13</td><td>EF学科二</td><td>2</td><td>1200.00</td><td>2400.00</td><td>1</td><td>2400.00</td><td>2400.00</td><td>4800.00</td></tr>", b.Html);
		// Button1 leaves the page for index.aspx.
		b.Post(new() { ["Button1"] = "返回" });
		Assert.EndsWith("/index.aspx", b.Url.ToString());
	}

	[Fact]
	public void CourseWorkloadOfAYearCountsTheClassesOfItsTermsAndPrints()
	{
		// py_gzl_kcxsbzb is emptied before its single row goes in, so these coefficients are the
		// only ones read. Each class gets one chosen student in py_kkbj_xkjg. py_gzl_kcjqb marks
		// EF2班's course as new for its teacher and term.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('EF5', N'EF五院') insert into py_rkjs (jsbh, jsxm) values ('EFJ1', N'EF老师')
			insert into py_tabterm (termName, year, term) values (N'EF2057学期', '2057', '1'), (N'EF2058学期', '2058', '1')
			insert into py_kc (kcbh, kcmc, kcjbm, kclbm) values ('EFK1', N'EF课一', '10', 'EFL'), ('EFK2', N'EF课二', '11', '')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, zjjsbh, kczxs) select termcode, N'EF1班', 'EFK1', N'EF课一', 'EF5', 'EFJ1', 40 from py_tabterm where termName = N'EF2057学期'
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, zjjsbh, kczxs) select termcode, N'EF2班', 'EFK2', N'EF课二', 'EF5', 'EFJ1', 20 from py_tabterm where termName = N'EF2057学期'
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, zjjsbh, kczxs) select termcode, N'EF3班', 'EFK1', N'EF课一', 'EF5', 'EFJ1', 30 from py_tabterm where termName = N'EF2058学期'
			insert into py_kkbj_xkjg (xh, bjid, lb) select 'EFX' + bjmc, id, '0' from py_kkbj where kcbh in ('EFK1', 'EFK2')
			insert into py_gzl_bjbzb (xsfl, kcjb, kclx, rsxx, rssx, bzxs) values ('10', '10', 'EFL', 1, 30, 1.5)
			delete from py_gzl_kcxsbzb insert into py_gzl_kcxsbzb (bskcxs, sskcxs, zyxwkcxs, kcjqxs1, kcjqxs2) values (2, 1.2, 1, 1, 1.5)
			insert into py_gzl_kcjqb (termcode, jsbh, kcbh, xkbj) select termcode, 'EFJ1', 'EFK2', '1' from py_tabterm where termName = N'EF2057学期'");
		var b = Admin();
		Assert.Contains("<a href=\"Enrollment/kcjx_tdxy.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/kcjx_tdxy.aspx");
		// Only terms whose year is 2057 count, so EF3班 of the 2058 term is not listed.
		b.Post(new() { ["txtnd"] = "2057", ["drpyx"] = "EF5" }, "cmdQuery.x");
		foreach (var html in new[] { b.Html, b.Get("Enrollment/" + Regex.Match(b.Post(new(), "$linkPrint"), @"window.open\('(kcjx_talraro_dy.aspx\?nd=2057&yxsh=EF5)'\)").Groups[1].Value) })
		{
			Assert.Contains("信息列表（共：2条记录）", html);	// 2058 年的学期不算
			// The workload is the product of the shown factors. EF1班 has 40 hours and one student,
			// a class-size factor of 1.50 from the py_gzl_bjbzb row for 1 to 30 students, then
			// 1.20 and 1.00: 40 × 1.5 × 1.2 × 1.0 = 72.
			Assert.Contains("<td>EFJ1</td><td>EF老师</td><td>EF2057学期</td><td>EFK1</td><td>EF课一</td><td>EF1班</td><td>40</td><td>1</td><td>1.50</td><td>1.20</td><td>1.00</td><td>72.000000</td>", html);
			// EF2班 matches no py_gzl_bjbzb row and shows 1.00. Its 2.00 is bskcxs, and 1.50 is
			// kcjqxs2 because the class is marked new: 20 × 1 × 2 × 1.5 = 60.
			Assert.Contains("<td>EFK2</td><td>EF课二</td><td>EF2班</td><td>20</td><td>1</td><td>1.00</td><td>2.00</td><td>1.50</td><td>60.000000</td>", html);	// 博士, 新开课
		}
		Assert.Contains("2057年度研究生课程教学工作量", b.Html);
	}

	// a department's user, whose query pages offer only its department, prints only its department's classes and supervisors
	[Fact]
	public void WorkloadAndFundingPrintsOfADepartmentsUserShowItsDepartmentOnly()
	{
		// ezyx1 belongs to EZ1 through sys_user.ssyx. There is one class and one supervisor per
		// department, plus a 2064 funding standard, so every print page has rows to show.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('EZ1', N'EZ一院'), ('EZ2', N'EZ二院') insert into py_tabterm (termName, year, term) values (N'EZ2064学期', '2064', '1')
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, zjjsbh, kczxs) select termcode, N'EZ一院班', 'EZK', N'EZ课', 'EZ1', 'EZJ', 40 from py_tabterm where termName = N'EZ2064学期'
			insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx, zjjsbh, kczxs) select termcode, N'EZ二院班', 'EZK', N'EZ课', 'EZ2', 'EZJ', 30 from py_tabterm where termName = N'EZ2064学期'
			insert into sys_user (userid, username, passwd, ssyx, role, status) values ('ezyx1', N'EZ一院秘书', 'pw', 'EZ1', '', '0') insert into t_comm_useringroup (userid, groupcode) values ('ezyx1', 'system')
			insert into xk_dsxx (dsbh, dsxm, yxsh) values ('EZD1', N'EZ一院导师', 'EZ1'), ('EZD2', N'EZ二院导师', 'EZ2') insert into xk_dsjf (nd, ssyjf) values ('2064', 100)
			insert into xj (xh, xm, dsbh, nj, xslb, xsfl) values ('EZX1', N'EZ生一', 'EZD1', '2064', '2', '10'), ('EZX2', N'EZ生二', 'EZD2', '2064', '2', '10')");
		var b = new Browser();
		b.Login("ezyx1", "pw");
		// Each print page is requested with no department and with EZ2. It must still list only
		// EZ1's class and supervisor, so the user's own department takes the place of the yxsh
		// query value.
		foreach (var yxsh in new[] { "", "EZ2" })
		{
			var html = b.Get("Enrollment/kcjx_talraro_dy.aspx?nd=2064&yxsh=" + yxsh);
			Assert.Contains("EZ一院班", html);
			Assert.DoesNotContain("EZ二院班", html);
			foreach (var page in new[] { "TeachingWorkloadPrint.aspx?nd", "jfcx_tyxy_dy.aspx?nj", "jfcx_talraro_dy.aspx?nd" })
			{
				html = b.Get("Enrollment/" + page + "=2064&yxsh=" + yxsh);
				Assert.Contains("EZ一院导师", html);
				Assert.DoesNotContain("EZ二院导师", html);
			}
		}
	}

	[Fact]
	public void SupervisionWorkloadOfAYearSumsTheCoefficientsOfTheStudentsByGradeAndPrints()
	{
		// py_gzl_yjszdbz is emptied first, so these three rows alone give the coefficients by
		// student class (xsfl) and year of study.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('EF6', N'EF六院') insert into xk_dsxx (dsbh, dsxm, yxsh) values ('EFD6', N'EF戊', 'EF6')
			insert into xj (xh, xm, dsbh, nj, xsfl) values ('EFW1', N'EF指一', 'EFD6', '2058', '10'), ('EFW2', N'EF指二', 'EFD6', '2057', '11'), ('EFW3', N'EF指三', 'EFD6', '2056', '10'), ('EFW4', N'EF指四', 'EFD6', '2051', '10')
			delete from py_gzl_yjszdbz insert into py_gzl_yjszdbz (xsfl, ynj, enj, snj) values ('10', 1, 0.8, 0.8), ('11', 2, 1.5, 1), ('20', 0.5, 0.5, 0.5)");
		var b = Admin();
		Assert.Contains("<a href=\"Enrollment/TeachingWorkloadReport.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("Enrollment/TeachingWorkloadReport.aspx");
		b.Post(new() { ["txtnd"] = "2058", ["CollegeList"] = "EF6" }, "cmdQuery.x");
		foreach (var html in new[] { b.Html, b.Get("Enrollment/" + Regex.Match(b.Post(new(), "$linkPrint"), @"window.open\('(TeachingWorkloadPrint.aspx\?nd=2058&yxsh=EF6)'\)").Groups[1].Value) })
		{
			Assert.Contains("信息列表（共：1条记录）", html);
			// For 2058, EFW1 (grade 2058, xsfl 10) is a first-year at 1, EFW2 (2057, xsfl 11) a
			// second-year at 1.5, and EFW3 (2056, xsfl 10) a third-year at 0.8. That gives 1 + 1.5
			// + 0.8 = 3.30, with one student in each grade column. EFW4 of 2051 is not counted.
			Assert.Contains("<td>EFD6</td><td>EF戊</td><td>EF六院</td><td>1</td><td>1</td><td>1</td><td>3.30</td>", html);
		}
		Assert.Contains("2058年度研究生指导教学工作量", b.Html);
	}

	[Fact]
	public void WorkloadAndFundingQueriesRefuseAYearThatIsNotANumberAndPrintsNeedAYear()
	{
		var b = Admin();
		// Both workload queries refuse a non-numeric year before drawing any list, and both prints
		// need a year.
		foreach (var page in new[] { "kcjx_tdxy", "TeachingWorkloadReport" })
		{
			b.Get("Enrollment/" + page + ".aspx");
			Assert.Contains("alert('请输入正确的年度格式 如：2005')", b.Post(new() { ["txtnd"] = "20x7" }, "cmdQuery.x"));
			Assert.DoesNotContain("信息列表", b.Html);
			Assert.Contains("alert('请输入年度')", b.Post(new() { ["txtnd"] = "" }, "$linkPrint"));
		}
		b.Get("Enrollment/dsjf.aspx");
		b.Post(new() { ["TextBox1"] = "20x6" }, "cmdQuery.x");
		// dsjf.aspx checks the year with a validator, which shows its message in a red span, and
		// no data row is drawn.
		Assert.Contains("<span id=\"RegularExpressionValidator1\" style=\"color:Red;\">请输入正确的年度格式 如：2005</span>", b.Html);
		Assert.DoesNotContain("<tr><td>", b.Html);
	}
}
