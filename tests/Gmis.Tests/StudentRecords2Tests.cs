using Xunit;

namespace Gmis.Tests;

/// <summary>studentrecords-2: zyxwscdsearch (专业学位研究生查询), wjxstotal (学生违纪情况统计), xlsSearch (学历生查询),
/// xlsSearch_yx (学生查询), zyxwsSearch (专业学位研究生查询(分页)), xlslist (学历生学籍管理), xlscdlist, xlscdsearch, tdxlcdlist,
/// zyxwscdlist (学历生/同等学力/专业学位出档学生), xlstotal, tdxlstotal (学历生/同等学力人员信息统计), zyxwsfbxx (专业学位研究生分班),
/// xsjfdj, xsjfdjedit (学生交费登记), xjexp (学籍信息导出), student_xjydpl (学籍批量异动).</summary>
[Collection("site")]
public class StudentRecords2Tests
{
	[Fact]
	public void ListsProfessionalDegreeStudentsOfTheChosenMajor()
	{
		CoreTests.Codes();
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/zyxwscdsearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/zyxwscdsearch.aspx");
		Assert.Contains("<td>测试工程硕士</td><td>测试一院</td><td>一院工程硕士</td>", b.Html);
		Assert.Contains(">王导师</a>", b.Html);
		Assert.DoesNotContain("张一", b.Html);	// xsfl 1x: not a professional degree student
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C1" }, "$SearchYxZy1$drpyx");
		b.Post(new() { ["SearchYxZy1$drpzy"] = "C185", ["SeachSel1$drpField"] = "" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("(共:0人)", b.Html);
	}

	// opens a page from the 学籍管理 menu as admin
	static Browser Menu(string page)
	{
		CoreTests.Codes();
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains($"<a href=\"StudentRecords/{page}\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/" + page);
		return b;
	}

	[Fact]
	public void SearchesDegreeStudentsByDepartmentAndCondition()
	{
		var b = Menu("xlsSearch.aspx");
		Assert.Contains(">张一</a>", b.Html);
		Assert.DoesNotContain("赵三", b.Html);	// xsfl 2x: a professional degree student
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.Contains(">李二</a>", b.Html);
		Assert.DoesNotContain("张一", b.Html);
		b.Post(new() { ["SearchYxZy1$drpyx"] = "" }, "$SearchYxZy1$drpyx");
		b.Post(new() { ["SeachSel1$drpField"] = "xm" }, "$SeachSel1$drpField");
		b.Post(new() { ["SeachSel1$txtValue"] = "张一" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>测试硕士</td><td>测试一院</td><td>一院专业</td>", b.Html);
	}

	[Fact]
	public void SearchesAllStudentsOfADepartment()
	{
		var b = Menu("xlsSearch_yx.aspx");
		Assert.DoesNotContain("张一", b.Html);	// lists only when asked
		b.Post(new() { ["SearchYx1$drpyx"] = "C1" }, "cmdQuery.x");
		Assert.Contains(">张一</a>", b.Html);
		Assert.Contains(">赵三</a>", b.Html);
		Assert.DoesNotContain("李二", b.Html);
	}

	[Fact]
	public void SearchesProfessionalDegreeStudentsPageByPage()
	{
		var b = Menu("zyxwsSearch.aspx");
		Assert.Contains(">赵三</a>", b.Html);
		Assert.DoesNotContain("张一", b.Html);
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("(共:0人)", b.Html);
	}

	// the form name of a grid row's control, the row found by a text in it
	static string RowButton(string html, string key, string id) =>
		System.Text.RegularExpressions.Regex.Match(html, System.Text.RegularExpressions.Regex.Escape(key) + @".*?(dgData\$ctl\d+\$" + id + ")", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;

	[Fact]
	public void DeletesAStudentWithHisGrades()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('S2D01', N'待删丁', 'C2', 'C201', '2019', 'C', '11', '1')
			insert into py_cj (xh, kcbh, cj) values ('S2D01', 'K1', 80)");
		var b = Menu("xlslist.aspx");
		Assert.Contains(">待删丁</a>", b.Html);
		b.Post(new(), "$" + RowButton(b.Html, "S2D01", "LinkButton1"));
		Assert.Contains("alert('删除成功！')", b.Html);
		Assert.DoesNotContain("S2D01", b.Html);
		Assert.Contains(">张一</a>", b.Html);
	}

	[Theory]
	[InlineData("xlscdlist.aspx", "11", "C101")]
	[InlineData("xlscdsearch.aspx", "12", "C101")]
	[InlineData("tdxlcdlist.aspx", "30", "C101")]
	[InlineData("zyxwscdlist.aspx", "20", "C185")]
	public void ListsStudentsWhoseFilesLeft(string page, string xsfl, string zy)
	{
		CoreTests.Codes();
		var xh = "S2C" + xsfl + page[0];
		Site.Sql("insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values (@p0, N'出档' + @p0, 'C1', @p1, '2020', 'C', @p2, '2')", xh, zy, xsfl);
		var b = Menu(page);
		if (page == "xlscdsearch.aspx") b.Post(new(), "cmdQuery.x");	// lists only when asked
		Assert.Contains("出档" + xh, b.Html);
		Assert.DoesNotContain("张一", b.Html);	// status 1: still here
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.DoesNotContain("出档" + xh, b.Html);
	}

	[Fact]
	public void CountsDegreeStudentsByNationalityPerDepartmentAndExports()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('S2Y', N'统计测试院')
			insert into dm_mz (mzm, mz) values ('S2M1', N'甲测族'), ('S2M2', N'乙测族')
			insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status, mzm) values ('S2T01', N'统甲', 'S2Y', 'C201', '2032', 'C', '11', '1', 'S2M1'),
			('S2T02', N'统乙', 'S2Y', 'C201', '2032', 'C', '11', '1', 'S2M1'), ('S2T03', N'统丙', 'S2Y', 'C201', '2032', 'C', '11', '1', 'S2M2'),
			('S2T04', N'统丁', 'S2Y', 'C201', '2032', 'C', '30', '1', 'S2M2'), ('S2T05', N'统戊', 'S2Y', 'C201', '2032', 'C', '11', '2', 'S2M2')");
		var b = Menu("xlstotal.aspx");
		b.Post(new() { ["drpSum"] = "" }, "cmdQuery.x");
		Assert.Contains("<span id=\"reqSum\" style=\"color:Red;\">", b.Html);
		Assert.DoesNotContain("合计", b.Html);
		b.Post(new() { ["SearchYxZy1$drpyx"] = "S2Y" }, "$SearchYxZy1$drpyx");
		b.Post(new() { ["drpSum"] = "mz", ["drpGroup"] = "py_xs.xsmc" }, "cmdQuery.x");	// 统丁 is no 学历生, 统戊 left
		Assert.Matches("<td>统计测试院</td><td>[12]</td><td>[12]</td>", b.Html);
		Assert.Contains("; 甲测族: 2", Alt(b.Html));
		Assert.Contains("; 乙测族: 1", Alt(b.Html));
		Assert.Matches("window.open\\('[^']*exportfile.aspx\\?url=[^']*信息统计表.csv", b.Post(new(), "$lnkToExcel"));
		b = Menu("tdxlstotal.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "S2Y" }, "$SearchYxZy1$drpyx");
		b.Post(new() { ["drpSum"] = "mz" }, "cmdQuery.x");
		Assert.Contains("<td>乙测族</td>", b.Html);
		Assert.DoesNotContain("甲测族", b.Html);
		Assert.Contains("; 乙测族: 1", Alt(b.Html));
	}

	[Fact]
	public void AssignsChosenProfessionalStudentsToAClass()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into dm_xslb (xslbm, xslb, xsfl) values ('S2E', N'分班硕士', '20')
			insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('S2F01', N'分班甲', 'C1', 'C185', '2031', 'S2E', '20', '3'), ('S2F02', N'分班乙', 'C1', 'C185', '2031', 'S2E', '20', '3')
			insert into xj_zyxwbjxx (bjbh, bjmc, nj) values ('S2B1', N'分班一班', '2031'), ('S2B2', N'分班二班', '2031')");
		var b = Menu("zyxwsfbxx.aspx");	// (status 3: not in other pages' lists)
		b.Post(new() { ["DrpGrade"] = "2031", ["DrpDegreeType"] = "S2E" }, "Image2.x");
		Assert.Contains(">分班乙</a>", b.Html);
		b.Post(new(), "Image1.x");
		Assert.Contains("alert('请选择学生!')", b.Html);
		b.Post(new() { ["DrpClassGrade"] = "2031" }, "$DrpClassGrade");
		b.Post(new() { [System.Text.RegularExpressions.Regex.Match(b.Html, @"name=""(dgData\$ctl\d+\$chkSel)"" /></td><td>S2F01<").Groups[1].Value] = "on", ["DrpClass"] = "S2B2" }, "Image1.x");
		Assert.Contains("alert('分配成功')", b.Html);
		Assert.Matches("S2F01</td><td>.*</td><td>2031</td><td>一院工程硕士</td><td>分班二班</td>", b.Html);
		Assert.Matches("S2F02</td><td>.*</td><td>2031</td><td>一院工程硕士</td><td>&nbsp;</td>", b.Html);
	}

	[Fact]
	public void RegistersEditsAndDeletesAFeePayment()
	{
		CoreTests.Codes();
		Site.Sql("insert into dm_xffylb (dm, dmmc) values ('S21', N'测住宿费') insert into dm_fkfs (dm, dmmc) values ('S2', N'测转账')");
		var b = Menu("xsjfdj.aspx");
		b.Post(new(), "$cmdAdd");
		b.Post(new() { ["txtxh"] = "NOPE" }, "$txtxh");
		b.Post(new() { ["txtdjh"] = "S2DJ1", ["txtnd"] = "2026", ["txtjfje"] = "1" }, "$cmdAdd");
		Assert.Contains("alert('没有此学号的学生!')", b.Html);
		b.Post(new() { ["txtxh"] = "C0002" }, "$txtxh");
		Assert.Contains("value=\"李二\"", b.Html);
		b.Post(new() { ["drpfylb"] = "S21", ["drpfkfs"] = "S2", ["txtnd"] = "20x6", ["txtjfje"] = "3217" }, "$cmdAdd");
		Assert.Contains("alert('请输入合法年度!')", b.Html);
		b.Post(new() { ["txtnd"] = "2026" }, "$cmdAdd");
		Assert.EndsWith("/xsjfdj.aspx", b.Url.AbsolutePath);
		Assert.Contains("<td>C0002</td><td>李二</td><td>二院专业</td><td>&nbsp;</td><td>&nbsp;</td><td>3217.00</td><td>2026</td><td>测住宿费</td><td>否</td>", b.Html);
		b.Get("StudentRecords/" + System.Text.RegularExpressions.Regex.Match(b.Html, @"3217.00.*?href=""(xsjfdjedit.aspx\?id=\d+)""", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value);
		Assert.Contains("readonly=\"ReadOnly\" name=\"txtdjh\"", b.Html);
		b.Post(new() { ["txtjfje"] = "3218", ["drpbx"] = "1" }, "$cmdAdd");
		Assert.Contains("<td>3218.00</td><td>2026</td><td>测住宿费</td><td>是</td>", b.Html);
		Assert.Matches("window.open\\('[^']*exportfile.aspx\\?url=[^']*学生交费表.csv", b.Post(new(), "$lnkToExcel"));
		b.Post(new() { ["xsfl"] = "rdozyxws" }, "$rdozyxws");	// C0002 is no professional degree student
		Assert.DoesNotContain("3218.00", b.Html);
		b.Post(new() { ["xsfl"] = "rdoxls" }, "$rdoxls");
		b.Post(new(), "$" + RowButton(b.Html, "3218.00", "LinkButton1"));
		Assert.DoesNotContain("3218.00", b.Html);
	}

	[Fact]
	public void ExportsTheChosenFieldsOfTheChosenStudents()
	{
		var b = Menu("xjexp.aspx");
		b.Post(new() { ["SearchYx1$drpyx"] = "C2" }, "cmdQuery.x");
		Assert.Contains(";\">李二</td>", b.Html);	// cells: white-space:nowrap
		Assert.Contains(";\">女</td>", b.Html);
		Assert.DoesNotContain("张一", b.Html);
		var xb = System.Text.RegularExpressions.Regex.Match(b.Html, @"name=""(chkSelField\$\d+)"" checked=""checked"" /><label for=""chkSelField_\d+"">性别<").Groups[1].Value;
		b.Post(new() { [xb] = "" }, "cmdQuery.x");
		Assert.Contains(";\">李二</td>", b.Html);
		Assert.DoesNotContain(";\">女</td>", b.Html);
		Assert.Contains("window.open('/out/xjexp.dbf')", b.Post(new(), "$lnkToExcel"));
		var none = new Dictionary<string, string>();	// no field: nothing listed
		foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(b.Html, @"name=""(chkSelField\$\d+)"" checked")) none[m.Groups[1].Value] = "";
		b.Post(none, "cmdQuery.x");
		Assert.Contains("(共:0人)", b.Html);
		Assert.DoesNotContain("李二", b.Html);
		b.Post(new() { ["CheckBox1"] = "on" }, "$CheckBox1");
		Assert.DoesNotMatch(@"name=""chkSelField\$\d+"" />", b.Html);	// all chosen
	}

	static string Check(string html, string xh) =>
		System.Text.RegularExpressions.Regex.Match(html, "<td>" + xh + @"</td><td><input [^>]*name=""(dgData\$ctl\d+\$chkSel)""").Groups[1].Value;

	[Fact]
	public void ChangesTheStatusOfTheChosenStudents()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into dm_xjyd (ydlbm, ydlb) values ('S21', N'测退学')
			if not exists (select * from dm_xjyd where ydlbm='109') insert into dm_xjyd (ydlbm, ydlb) values ('109', N'转院系')
			insert into py_xs (xsbh, xsmc) values ('S2X', N'异动测试院')
			insert into xj (xh, xm, yxsh, zydm, nj, xslb, xsfl, status) values ('S2Y01', N'异动甲', 'S2X', 'C101', '2030', 'C', '11', '1'),
			('S2Y02', N'异动乙', 'S2X', 'C101', '2030', 'C', '11', '1'), ('S2Y03', N'异动丙', 'S2X', 'C101', '2030', 'C', '11', '1')");
		var b = Menu("student_xjydpl.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "S2X" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		b.Post(new() { [Check(b.Html, "S2Y01")] = "on", [Check(b.Html, "S2Y02")] = "on", ["dlistyd"] = "S21" }, "$cmdAdd");
		Assert.Contains("alert('请输入异动日期')", b.Html);
		b.Post(new() { ["TransferDateEdit"] = "2026-10-01", ["TransferReasonBox"] = "退学" }, "$cmdAdd");
		b.Post(new(), "cmdQuery.x");	// the list again, none chosen
		b.Post(new() { ["dlistyd"] = "109" }, "$dlistyd");	// 转院系: the department list shows
		b.Post(new() { [Check(b.Html, "S2Y03")] = "on", ["DeptDropDown"] = "C2" }, "$cmdAdd");
		b.Post(new(), "cmdQuery.x");
		Assert.DoesNotContain("S2Y03", b.Html);
		Assert.Contains("S2Y01", b.Html);
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		b.Post(new(), "cmdQuery.x");
		Assert.Matches("S2Y03</td>.*</td><td>测试二院</td>", b.Html);
		b.Get("StudentRecords/xlscdlist.aspx");	// both chosen students left: 出档
		b.Post(new() { ["SearchYxZy1$drpyx"] = "S2X" }, "$SearchYxZy1$drpyx");	// (the department list keeps the last choice)
		b.Post(new(), "cmdQuery.x");
		Assert.Contains(">异动甲</a>", b.Html);
		Assert.Contains(">异动乙</a>", b.Html);
		Assert.DoesNotContain("异动丙", b.Html);
	}

	static string Alt(string html) => System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(html, "<img src=\"data:image/png;base64,[^\"]+\" alt=\"([^\"]*)\"").Groups[1].Value);

	[Fact]
	public void DisciplineSummaryCountsPerPunishmentAndDrawsTheChart()
	{
		CoreTests.Codes();
		Site.Sql(@"insert into dm_cf (cfm, cf) values ('C91', N'警告'), ('C92', N'记过')
			insert into xj_cfxx (xh, cfm, cfrq, zfbz) values ('C0001', 'C91', '2026-03-01', '0'), ('C0001', 'C99', '2026-03-10', '0'),
			('C0002', 'C91', '2026-04-01', '0'), ('C0002', 'C92', '2026-05-01', '0'), ('C0003', 'C92', '2026-03-01', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"StudentRecords/wjxstotal.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=11"));
		b.Get("StudentRecords/wjxstotal.aspx");
		b.Post(new(), "cmdQuery.x");	// C0003 (xsfl 20) is no 学历生; C99 has no name: 其他
		var alt = Alt(b.Html);
		Assert.StartsWith("学历生违纪情况统计 日期:", alt);
		foreach (var p in new[] { "; 警告: 2", "; 记过: 1", "; 其他: 1" }) Assert.Contains(p, alt);
		Assert.Contains("<td>50.00%</td>", b.Html);
		Assert.Contains("<td>25.00%</td>", b.Html);
		b.Post(new() { ["radGraph"] = "Column" }, "$radGraph");
		Assert.Contains("; 警告: 2", Alt(b.Html));
		b.Post(new() { ["drpGroup"] = "py_xs.xsmc", ["txtRqb"] = "2026-03-05" }, "cmdQuery.x");
		Assert.Matches("<td>测试二院</td>(<td>[01]</td>){3}", b.Html);
		Assert.Matches("<td>合计</td>(<td>1</td>){3}", b.Html);
		Assert.Matches("<td>百分比</td>(<td>33.33%</td>){3}", b.Html);
		Assert.DoesNotContain("警告: 2", Alt(b.Html));
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C2" }, "$SearchYxZy1$drpyx");
		b.Post(new() { ["txtRqb"] = "" }, "$LinkButton1");
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=wjxstjReport", b.Html);
		b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport");
		Assert.Contains("<h3 align=center>学生违纪情况统计</h3>", b.Html);
		Assert.Contains("院系:测试二院", b.Html);
		Assert.Matches("<td>测试二院</td>(<td>1</td>){2}</tr>", b.Html);
		Assert.DoesNotContain("测试一院", b.Html);
		b.Get("StudentRecords/wjxstotal.aspx");
		b.Post(new() { ["txtRqb"] = "2030-01-01" }, "cmdQuery.x");	// no rows: no table, no points
		Assert.DoesNotContain("合计", b.Html);
		Assert.DoesNotContain(": ", Alt(b.Html));
	}
}
