using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>graduation-2: 留学过程信息添加(TrainingRecordAddPage), 留学过程信息修改(TrainingRecordEditPage), 研究生综合考核(StudentAssessmentList yjszhkhlist, StudentAssessmentEdit yjszhkh, StudentAssessmentPrint yjszhkhprint), 就业信息登记(EmploymentList, jyxxdjEdit), 就业信息导出(EmploymentExport), 拟毕业名单确定(GraduateListPage nbymdqd), 拟毕业生添加(pqzssc_add), 拟毕业名单维护(GraduateListPage2 pqzgsc), 协议书号编排(AgreementNumberPage xyshbp), 派遣资格库上报(QualificationListPage pqzgksb), 论文评审清单(ThesisReviewRequestPage, ThesisReviewRequestPrintPage), Graduation/exportfile (download of an uploaded file), 单位博士点学科代码(UnitDisciplinePage), 毕业答辩结果查询(bydbjgcx), 学历硕士毕业生名单(GraduateListReportPage xlssbysmd), 同等学力毕业生名单(tdxlbysmd), 盲审论文送审单位(ThesisUnitPage), 毕业证号编排(byzInfoList), 毕业证号删除(byzInfoListDel), 毕业证号重排(byzInfoListcp).</summary>
[Collection("site")]
public class Graduation2Tests
{
	/// <summary>TrainingRecordAddPage (添加 of 留学过程信息): saves a record with its attachment and goes back to the list; a number may be used once.</summary>
	[Fact]
	public void TrainingRecordAddSavesTheRecordWithItsAttachmentOnce()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/RecordListPage.aspx");
		b.Post(new(), "$cmdAdd");
		Assert.Contains("TrainingRecordAddPage.aspx", b.Url.AbsolutePath);
		var fields = new Dictionary<string, string> { ["txtBH"] = "G2LX1", ["txtXM"] = "留学甲", ["txtDW"] = "甲大学", ["txtKTMC"] = "交流课题", ["txtLXLB"] = "访学", ["txtfbrq"] = "2098-04-01", ["txtJZRQ"] = "2098-10-01" };
		PostWithFile(b, fields, "cmdAdd", "G2LX1.txt");
		Assert.Contains("RecordListPage.aspx", b.Url.AbsolutePath);
		Assert.Contains("<a href=\"TrainingRecordEditPage.aspx?id=G2LX1\">G2LX1</a></td><td>留学甲</td><td>甲大学</td><td>交流课题</td><td>访学</td><td>2098-04-01</td>", b.Html);
		Assert.Equal("AB", b.Get("Graduation/UploadFiles/G2LX1.txt"));
		b.Get("Graduation/TrainingRecordAddPage.aspx");
		PostWithFile(b, fields, "cmdAdd", null);
		Assert.Contains("编号不可重复!", b.Html);
	}

	/// <summary>TrainingRecordEditPage (the number's link in 留学过程信息): shows the record with its attachment link, saves changes keeping the attachment.</summary>
	[Fact]
	public void TrainingRecordEditShowsAndSavesTheRecord()
	{
		Site.Sql("insert into LXGCXXB (XH, XM, DW, KTMC, LXLB, FJ, SJ, JZRQ) values ('G2LX2', N'留学乙', N'乙所', N'旧课题', N'进修', 'G2LX2.doc', '2098-05-01', '2098-06-01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/TrainingRecordEditPage.aspx?id=G2LX2");
		Assert.Contains("value=\"旧课题\"", b.Html);
		Assert.Contains("value=\"2098-06-01\"", b.Html);
		Assert.Contains("href=\"UploadFiles/G2LX2.doc\"", b.Html);
		PostWithFile(b, new() { ["txtKTMC"] = "新课题", ["txtJZRQ"] = "2098-12-31" }, "cmdAdd", null);
		Assert.Contains("RecordListPage.aspx", b.Url.AbsolutePath);
		Assert.Contains("<td>新课题</td><td>进修</td><td>2098-05-01</td>", b.Html);
		b.Get("Graduation/TrainingRecordEditPage.aspx?id=G2LX2");
		Assert.Contains("value=\"2098-12-31\"", b.Html);
		Assert.Contains("点击查看附件:G2LX2.doc", b.Html);
	}

	/// <summary>yjszhkhlist: the students of a number range with their assessment; 考核 opens yjszhkh, which saves the grades and goes back; 打印 needs a chosen student and hands him to yjszhkhprint.</summary>
	[Fact]
	public void StudentAssessmentIsEnteredListedAndPrinted()
	{
		Site.Sql("insert into xj (xh, xm, nj) values ('G2KH01', N'考核甲', '2096'), ('G2KH02', N'考核乙', '2096')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/yjszhkhlist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/yjszhkhlist.aspx");
		b.Post(new() { ["txtbxh"] = "G2KH01", ["txtexh"] = "G2KH02" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("alert('请选择要打印的学生!')", b.Post(new(), "$linkPrint"));
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkEdit").Value);
		Assert.Contains("value=\"考核甲\"", b.Html);
		b.Post(new() { ["drpsxzzkh"] = "优秀", ["drpxxcjkh"] = "良好", ["drpkynlkh"] = "合格", ["drpzhkh"] = "良好", ["txtkhjl"] = "通过考核" }, "$cmdAdd");
		Assert.Contains("<td>G2KH01</td><td>考核甲</td><td>&nbsp;</td><td>优秀</td><td>良好</td><td>合格</td><td>良好</td>", b.Html);
		Assert.Contains("<td>G2KH02</td><td>考核乙</td><td>&nbsp;</td><td>&nbsp;</td>", b.Html);
		var sel = Regex.Match(b.Html, @"dgData\$ctl\d+\$chkSel").Value;
		Assert.Contains("window.open('yjszhkhprint.aspx')", b.Post(new() { [sel] = "on" }, "$linkPrint"));
		b.Get("Graduation/yjszhkhprint.aspx");
		Assert.Contains("cWeb.SetCellString(3,5,0,'考核甲');", b.Html);
		Assert.Contains("cWeb.SetCellString(6,7,0,'通过考核');", b.Html);
	}

	/// <summary>EmploymentList: the masters registered for the chosen graduation year; 登记 opens jyxxdjEdit, which shows the student and saves his employment.</summary>
	[Fact]
	public void EmploymentIsListedByYearAndRegistered()
	{
		Site.Sql("insert into dm_gxbyqx (gxbyqxm, gxbyqx) values ('G2', N'签就业协议')");
		Site.Sql("insert into xj (xh, xm, xb, xsfl, sfzh) values ('G2JY01', N'就业甲', N'男', '10', 'G2SFZ01'), ('G2JY02', N'就业博', N'女', '11', 'G2SFZ02')");
		Site.Sql("insert into jy_jyxxb (nd, xh, xm, rxnf) values ('2095', 'G2JY01', N'就业甲', '2092'), ('2095', 'G2JY02', N'就业博', '2091')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation2/EmploymentList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation2/EmploymentList.aspx");
		b.Post(new() { ["YearDropDown"] = "2095" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>G2JY01</td><td>就业甲</td><td>男</td>", b.Html);
		Assert.DoesNotContain("G2JY02", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkEdit").Value);
		Assert.Contains("value=\"G2SFZ01\"", b.Html);
		Assert.Contains("href=\"EmploymentList.aspx\"", b.Html);
		Assert.Contains("alert('保存成功！')", b.Post(new() { ["drpbyqx"] = "G2", ["txtjsdw"] = "甲公司", ["txtxyzsh"] = "G2XY01", ["chksfycjy"] = "on" }, "$cmdAdd"));
		b.Get("Graduation2/jyxxdjEdit.aspx?xh=G2JY01");
		Assert.Contains("<option selected=\"selected\" value=\"G2\">签就业协议</option>", b.Html);
		Assert.Contains("value=\"甲公司\"", b.Html);
		Assert.Matches("id=\"chksfycjy\"[^>]*checked", b.Html);
		b.Get("Graduation2/EmploymentList.aspx");
		b.Post(new() { ["YearDropDown"] = "2095" }, "Image2.x");
		Assert.Contains("<td>G2XY01</td>", b.Html);
	}

	/// <summary>EmploymentExport: lists a year's registered masters and writes the report file (统招 students, xslb 2) and the full file as dBASE files named by the school code.</summary>
	[Fact]
	public void EmploymentExportWritesTheYearsFiles()
	{
		Site.Sql("insert into xj (xh, xm, xb, xsfl, xslb) values ('G2DC01', N'导出甲', N'女', '10', '2'), ('G2DC02', N'导出乙', N'男', '10', '9')");
		Site.Sql("insert into jy_jyxxb (nd, xh, xm, jsdw) values ('2094', 'G2DC01', N'导出甲', N'导出公司'), ('2094', 'G2DC02', N'导出乙', N'乙公司')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation2/EmploymentExport.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation2/EmploymentExport.aspx");
		b.Post(new() { ["YearDropDown"] = "2094" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);
		Assert.Contains("window.open('/out/ss10000.DBF')", b.Post(new() { ["YearDropDown"] = "2094" }, "$cmdAdd"));
		var dbf = Dbf(b, "out/ss10000.dbf");
		Assert.Contains("\xb5\xbc\xb3\xf6\xb9\xab\xcb\xbe", dbf);	// 导出公司 in GBK
		Assert.DoesNotContain("\xd2\xd2\xb9\xab\xcb\xbe", dbf);	// 乙公司: the 单证 student (xslb 9) is not in it
		Assert.Contains("window.open('/out/ss10000.DBF')", b.Post(new() { ["YearDropDown"] = "2094" }, "$Linkbutton1"));
		Assert.Contains("G2DC01", Dbf(b, "out/ss10000.dbf"));
		Assert.DoesNotContain("G2DC02", Dbf(b, "out/ss10000.dbf"));
	}

	// a file the program wrote, its bytes as Latin-1 text
	static string Dbf(Browser b, string path) => System.Text.Encoding.Latin1.GetString(b.Http.GetByteArrayAsync(Site.Root + path).Result);

	/// <summary>nbymdqd: the students who entered three years before the graduation year; the chosen ones, or one by number, go into the year's employment list; 撤消 takes one out. The year is required.</summary>
	[Fact]
	public void GraduateListPutsTheChosenStudentsIntoTheYearsList()
	{
		Site.Sql("insert into xj (xh, xm, xsfl, rxrq, xz) values ('G2NB01', N'拟毕甲', '10', '2089-09-01', '3'), ('G2NB02', N'拟毕乙', '10', '2089-09-01', '3'), ('G2NB03', N'晚入学', '10', '2090-09-01', '3')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation2/nbymdqd.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation2/nbymdqd.aspx");
		Assert.Contains("alert('请输入毕业时间！')", b.Post(new(), "Image2.x"));
		b.Post(new() { ["GraduationYearBox"] = "2092" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);
		Assert.Contains("<td>G2NB01</td><td>拟毕甲</td>", b.Html);
		Assert.DoesNotContain("G2NB03", b.Html);
		var row = Regex.Match(b.Html, @"dgData\$ctl\d+\$(?=chkSel""[^>]*>\s*</td><td>G2NB01)").Value;
		Assert.Contains("alert('保存成功！')", b.Post(new() { [row + "chkSel"] = "on" }, "Image1.x"));
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("alert('保存成功！')", b.Post(new() { ["StudentIdBox"] = "G2NB02" }, "AddStudentButton"));
		Assert.Contains("(共有0人)", b.Html);
		b.Post(new() { ["qd"] = "SignedRadio" }, "$SignedRadio");
		Assert.Contains("(共有2人)", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkDel").Value);
		Assert.Contains("alert('撤消成功！')", b.Html);
		Assert.Contains("(共有1人)", b.Html);
	}

	/// <summary>pqzssc_add: a graduate student's number shows him; 保存 puts him into the graduation year's list once. The number must exist and the year be a year.</summary>
	[Fact]
	public void GraduateAddPutsOneStudentIntoTheYearsListOnce()
	{
		Site.Sql("insert into dm_jylsfs (jylsfsm, jylsfs) values ('G2', N'非定向')");
		Site.Sql("insert into xj (xh, xm, xsfl, rxrq, xz) values ('G2ZS01', N'增加甲', '10', '2090-09-01', '3')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation2/pqzssc_add.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation2/pqzssc_add.aspx");
		Assert.Contains("alert('请输入正确的学号！')", b.Post(new() { ["StudentIdBox"] = "G2ZS99" }, "$StudentIdBox"));
		b.Post(new() { ["StudentIdBox"] = "G2ZS01" }, "$StudentIdBox");
		Assert.Contains("value=\"增加甲\"", b.Html);
		Assert.Contains(">硕士</span>", b.Html);
		Assert.Contains("alert('请输入正确的毕业时间！')", b.Post(new() { ["GraduationYearBox"] = "明年" }, "$cmdAdd"));
		Assert.Contains("alert('保存成功！')", b.Post(new() { ["GraduationYearBox"] = "2093", ["TrainingModeDropDown"] = "G2" }, "$cmdAdd"));
		Assert.Contains("value=\"2093\"", b.Html);
		Assert.Contains("alert('该学生拟毕业名单已确定!')", b.Post(new() { ["GraduationYearBox"] = "2093" }, "$cmdAdd"));
	}

	/// <summary>pqzgsc: the year's listed masters, by number; 添加 opens pqzssc_add; deletes one from the list.</summary>
	[Fact]
	public void GraduateListMaintenanceListsAndDeletes()
	{
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G2WH01', N'维护甲', '10'), ('G2WH02', N'维护乙', '10')");
		Site.Sql("insert into jy_jyxxb (nd, xh, xm, xysh) values ('2093', 'G2WH01', N'维护甲', 'G2XY11'), ('2093', 'G2WH02', N'维护乙', null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation2/pqzgsc.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation2/pqzgsc.aspx");
		b.Post(new() { ["YearDropDown"] = "2093", ["txtSearch"] = "G2WH01" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>G2WH01</td><td>维护甲</td>", b.Html);
		Assert.Contains("<td>G2XY11</td>", b.Html);
		Assert.Contains("alert('删除成功!')", b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$LinkDel").Value));
		Assert.Contains("(共有0人)", b.Html);
		b.Post(new() { ["txtSearch"] = "" }, "Image2.x");
		Assert.Contains("<td>G2WH02</td>", b.Html);
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("Graduation2/pqzssc_add.aspx", b.Url.AbsolutePath);
	}

	/// <summary>xyshbp: numbers the year's listed masters' agreements (10, the year's last two digits, the school code, a running number) and saves them; 分配 keeps one number, which may be neither empty nor another's.</summary>
	[Fact]
	public void AgreementNumbersAreNumberedAndSaved()
	{
		Site.Sql("insert into xj (xh, xm, xsfl, zkzh) values ('G2BH01', N'编号甲', '10', '1'), ('G2BH02', N'编号乙', '10', '2')");
		Site.Sql("insert into jy_jyxxb (nd, xh, xm) values ('2088', 'G2BH01', N'编号甲'), ('2088', 'G2BH02', N'编号乙')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation2/xyshbp.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation2/xyshbp.aspx");
		b.Post(new() { ["YearDropDown"] = "2088" }, "Image1.x");
		Assert.Contains("(共有2人)", b.Html);
		b.Post(new(), "Image2.x");
		Assert.Contains("value=\"0881000000001\"", b.Html);
		Assert.Contains("value=\"0881000000002\"", b.Html);
		Assert.Contains("alert('保存成功')", b.Post(new(), "$cmdAdd"));
		var rows = Regex.Matches(b.Html, @"dgData\$ctl\d+\$").Select(m => m.Value).Distinct().ToList();
		Assert.Contains("alert('协议书号不可为空!')", b.Post(new() { [rows[0] + "txtxyzsbh"] = "" }, "$" + rows[0] + "lnkSave"));
		Assert.Contains("alert('协议书号不可重复!')", b.Post(new() { [rows[0] + "txtxyzsbh"] = "0881000000002" }, "$" + rows[0] + "lnkSave"));
		Assert.Contains("alert('分配成功!')", b.Post(new() { [rows[0] + "txtxyzsbh"] = "G2XY99" }, "$" + rows[0] + "lnkSave"));
		Assert.Contains("value=\"G2XY99\"", b.Html);
		Assert.Contains("value=\"0881000000002\"", b.Html);
	}

	/// <summary>pqzgksb: the year's listed masters; 登记 opens jyxxdjEdit coming back here; 导出上报库 writes the 统招 students' file named by the school code.</summary>
	[Fact]
	public void QualificationListExportsTheYearsFile()
	{
		Site.Sql("insert into xj (xh, xm, xsfl, xslb) values ('G2ZG01', N'资格甲', '10', '2'), ('G2ZG02', N'资格乙', '10', '9')");
		Site.Sql("insert into jy_jyxxb (nd, xh, xm) values ('2087', 'G2ZG01', N'资格甲'), ('2087', 'G2ZG02', N'资格乙')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation2/pqzgksb.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation2/pqzgksb.aspx");
		b.Post(new() { ["YearDropDown"] = "2087" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);
		Assert.Contains("window.open('/out/ss10000.DBF')", b.Post(new() { ["YearDropDown"] = "2087" }, "$cmdAdd"));
		Assert.Contains("G2ZG01", Dbf(b, "out/ss10000.dbf"));
		Assert.DoesNotContain("G2ZG02", Dbf(b, "out/ss10000.dbf"));
		b.Post(new() { ["YearDropDown"] = "2087" }, "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkEdit").Value);
		Assert.Contains("jyxxdjEdit.aspx", b.Url.AbsolutePath);
		Assert.Contains("href=\"pqzgksb.aspx\"", b.Html);
	}

	/// <summary>ThesisReviewRequestPage: the papers sent to a review unit, registered in the date range or at any date (p_lwmswsqd_proc); 打印 hands them to ThesisReviewRequestPrintPage.</summary>
	[Fact]
	public void ThesisReviewRequestListsTheUnitsPapersAndPrints()
	{
		Site.Sql("insert into xk_wsdwjbxx (dwdm, dwmc, dwbz) values ('G2QD', N'清单大学', '2')");
		Site.Sql("insert into py_zy (zydm, mc) values ('G2QD01', N'清单专业')");
		Site.Sql("insert into xj (xh, xm, xsfl, zydm) values ('G2QD01', N'清单甲', '10', 'G2QD01')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm) values ('G2QD01', N'清单论文')");
		Site.Sql("insert into xw_xwlwmsdjb (xh, wslwbh, wslwdjrq) values ('G2QD01', 'G2QDS-1', '2086-03-01'), ('G2QD01', 'G2QDS-2', '2086-06-01')");
		Site.Sql("insert into db_xswsjlb (xh, wslwbh, wsdwdm) values ('G2QD01', 'G2QDS-1', 'G2QD'), ('G2QD01', 'G2QDS-2', 'G2QD')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ThesisReviewRequestPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ThesisReviewRequestPage.aspx");
		b.Post(new() { ["SubmitUnitDropDown"] = "G2QD", ["StartDateTextBox"] = "2086-01-01", ["EndDateTextBox"] = "2086-04-30" }, "cmdQuery.x");
		Assert.Contains("共:1篇", b.Html);
		Assert.Contains("<td>1</td><td>G2QDS-1</td><td>清单专业</td><td>清单论文</td>", b.Html);
		b.Post(new() { ["SubmitUnitDropDown"] = "G2QD", ["DateRangeCheckBox"] = "on" }, "$DateRangeCheckBox");
		Assert.Contains("共:2篇", b.Html);
		Assert.Contains("<td>2</td><td>G2QDS-2</td>", b.Html);
		Assert.Contains("window.open('ThesisReviewRequestPrintPage.aspx'", b.Post(new() { ["SubmitUnitDropDown"] = "G2QD", ["DateRangeCheckBox"] = "on" }, "$Linkbutton2"));
		b.Get("Graduation/ThesisReviewRequestPrintPage.aspx");
		Assert.Contains("cWeb.SetCellString(2,2,0,'报送清单大学学位论文评审清单' );", b.Html);
		Assert.Contains("cWeb.SetCellString(2,6,0,'G2QDS-2');", b.Html);
	}

	/// <summary>Graduation/exportfile: sends a file of UploadFiles as an attachment under the given name; refuses a file outside that folder.</summary>
	[Fact]
	public void ExportFileSendsAnUploadedFileOnly()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/TrainingRecordAddPage.aspx");
		PostWithFile(b, new() { ["txtBH"] = "G2XZ1", ["txtXM"] = "下载", ["txtKTMC"] = "下载课题", ["txtfbrq"] = "2098-04-01" }, "cmdAdd", "G2XZ1.txt");
		var http = b.Http;
		var resp = http.GetAsync("Graduation/exportfile.aspx?url=UploadFiles/G2XZ1.txt&filename=a.txt").Result;
		Assert.Equal("AB", resp.Content.ReadAsStringAsync().Result);
		Assert.Equal("a.txt", resp.Content.Headers.ContentDisposition.FileName);
		Assert.Contains("alert('未找到相关的文件！该文件可能已被移动或删除。')", b.Get("Graduation/exportfile.aspx?url=../web.config&filename=a.txt"));
	}

	/// <summary>UnitDisciplinePage (?dwdm= of a 盲审单位): adds a unit's 博士点学科代码 and changes it; a code is required and may be used once per unit.</summary>
	[Fact]
	public void UnitDisciplineAddsAndChangesTheCodes()
	{
		Site.Sql("insert into xk_wsdwjbxx (dwdm, dwmc, dwbz) values ('G2DW1', N'学科单位甲', '2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("学科单位甲", b.Get("Graduation/UnitDisciplinePage.aspx?dwdm=G2DW1"));
		b.Post(new() { ["txtxkdm"] = "G2X701" }, "$" + Button(b, "lnkAdd"));
		Assert.Contains("G2X701", b.Html);
		Assert.Contains("博士点学科代码不可以重复,请确定后输入!", b.Post(new() { ["txtxkdm"] = "G2X701" }, "$" + Button(b, "lnkAdd")));
		Assert.Contains("博士点学科代码不可为空!", b.Post(new() { ["txtxkdm"] = "" }, "$" + Button(b, "lnkAdd")));
		b.Post(new(), "$" + Button(b, "lnkEdit"));
		b.Post(new() { ["txtxkdm1"] = "G2X702" }, "$" + Button(b, "lnkUpdate"));
		Assert.Contains("G2X702", b.Html);
		Assert.DoesNotContain("G2X701", b.Html);
	}

	/// <summary>UnitDisciplinePage: 删除 removes the code from the unit.</summary>
	[Fact]
	public void UnitDisciplineDeletesACode()
	{
		Site.Sql("insert into dm_gxbsdjlb (gxdwdm, bsdxkdm) values ('G2DW2', 'G2X801')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("G2X801", b.Get("Graduation/UnitDisciplinePage.aspx?dwdm=G2DW2"));
		Assert.DoesNotContain("G2X801", b.Post(new(), "$" + Button(b, "LinkButton1")));
	}

	/// <summary>bydbjgcx: the defence results of the students found, 通过 when the thesis passed (status 2 or more and bydbtg '1'); the 通过/未通过 choice filters them; 打印 hands them to the report.</summary>
	[Fact]
	public void DefenseResultsAreListedFilteredAndPrinted()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G2JG', N'结果学院')");
		Site.Sql("insert into py_zy (zydm, mc) values ('G2JGZ', N'结果专业')");
		Site.Sql("insert into dm_xslb (xslbm, xslb) values ('G2JL', N'结果类别')");
		Site.Sql("insert into xj (xh, xm, nj, yxsh, zydm, xslb) values ('G2JG01', N'结果甲', '2096', 'G2JG', 'G2JGZ', 'G2JL'), ('G2JG02', N'结果乙', '2096', 'G2JG', 'G2JGZ', 'G2JL')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, status, bydbtg) values ('G2JG01', N'甲论文', '3', '1'), ('G2JG02', N'乙论文', '1', '0')");
		Site.Sql("insert into xw_lwdbxx (xh, dbrq, cjbjs, tys, qqs, fds) values ('G2JG01', '2096-06-01', 5, 5, 0, 0), ('G2JG02', '2096-06-02', 5, 2, 1, 2)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/bydbjgcx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/bydbjgcx.aspx");
		b.Post(new() { ["drpCode1"] = "like", ["txtxhValue"] = "G2JG" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);
		Assert.Contains("<td>G2JG01</td><td>结果甲</td><td>结果类别</td><td>结果学院</td><td>甲论文</td><td>2096/06/01</td><td>5</td><td>5</td><td>0</td><td>0</td><td>通过</td>", b.Html);
		Assert.Contains("<td>G2JG02</td><td>结果乙</td><td>结果类别</td><td>结果学院</td><td>乙论文</td><td>2096/06/02</td><td>5</td><td>2</td><td>1</td><td>2</td><td>未通过</td>", b.Html);
		b.Post(new() { ["jl"] = "rdowtg" }, "$rdowtg");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("结果乙", b.Html);
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$Linkbutton2"));
		Assert.Contains("结果乙", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
	}

	/// <summary>xlssbysmd: masters (xsfl 10, 12) with a certificate number, by department; prints the list.</summary>
	[Fact]
	public void MasterGraduatesWithACertificateAreListedAndPrinted()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G2SB', N'硕毕学院')");
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh, byzh, bysj) values ('G2SB01', N'硕毕一', '10', 'G2SB', 'XX2099000021', '2099-07-01'), ('G2SB02', N'硕未毕', '10', 'G2SB', null, null), ('G2SB03', N'博毕', '11', 'G2SB', 'XX2099000023', '2099-07-01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/xlssbysmd.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/xlssbysmd.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "G2SB" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>G2SB01</td><td>硕毕一</td><td>硕毕学院</td><td>&nbsp;</td><td>2099-07-01</td><td>2099000021</td>", b.Html);
		Assert.Contains("/BelbedorReport/doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$cmdAdd"));
		Assert.Contains("<td>G2SB01</td><td>硕毕一</td>", b.Get("BelbedorReport/doPrint.aspx?reportID=wjxstjReport"));
	}

	/// <summary>tdxlbysmd: 同等学力 students (xsfl 3..) with a certificate number, with department, major and supervisor; prints the list.</summary>
	[Fact]
	public void EquivalentGraduatesWithACertificateAreListedAndPrinted()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G2TD', N'同等学院')");
		Site.Sql("insert into py_zy (zydm, mc) values ('G2TDZ', N'同等专业')");
		Site.Sql("insert into xk_dsxx (dsbh, dsxm) values ('G2TDDS', N'同导师')");
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh, zydm, dsbh, rxrq, byzh, bysj) values ('G2TD01', N'同毕一', '31', 'G2TD', 'G2TDZ', 'G2TDDS', '2096-09-01', 'XX2099000031', '2099-07-01'), ('G2TD02', N'同未毕', '31', 'G2TD', 'G2TDZ', null, null, null, null), ('G2TD03', N'硕毕', '10', 'G2TD', 'G2TDZ', null, null, 'XX2099000033', '2099-07-01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/tdxlbysmd.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/tdxlbysmd.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "G2TD" }, "cmdQuery.x");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("<td>G2TD01</td><td>同毕一</td><td>同等学院</td><td>同等专业</td><td>同导师</td><td>2096-09-01</td><td>2099-07-01</td><td>XX2099000031</td>", b.Html);
		Assert.Contains("/NsoftReport/doPrint.aspx?reportID=wjxstjReport", b.Post(new(), "$cmdAdd"));
		Assert.Contains("<td>G2TD01</td><td>同毕一</td>", b.Get("NsoftReport/doPrint.aspx?reportID=wjxstjReport"));
	}

	/// <summary>ThesisUnitPage: the paper found by student or paper number; 保存 records the chosen 盲审单位 for the year (db_xswsjlb), which the list then shows; a unit must be chosen.</summary>
	[Fact]
	public void ThesisUnitSavesTheChosenReviewUnit()
	{
		Site.Sql("insert into xk_wsdwjbxx (dwdm, dwmc, dwbz) values ('G2SD1', N'送审单位甲', '2')");
		Site.Sql("insert into xj (xh, xm) values ('G2SS01', N'送审甲')");
		Site.Sql("insert into xw_xwlwmsdjb (xh, wslwbh, wslwdjrq) values ('G2SS01', 'G2SS01-1', '2096-05-01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/ThesisUnitPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ThesisUnitPage.aspx");
		b.Post(new() { ["txtssnd"] = "2096", ["txtSearchInfo"] = "G2SS01-1" }, "cmdQuery.x");
		Assert.Contains("<td>1</td><td>G2SS01</td><td>送审甲</td>", b.Html);
		Assert.Contains("请选择送审单位!", b.Post(new(), "$" + Button(b, "lnkSave")));
		Assert.Contains("保存成功!", b.Post(new() { ["drpssdw"] = "G2SD1" }, "$" + Button(b, "lnkSave")));
		b.Post(new(), "cmdQuery.x");
		Assert.Contains("<option selected=\"selected\" value=\"G2SD1\">送审单位甲</option>", b.Html);
	}

	/// <summary>byzInfoList (毕业证号编排): the category's passed students without a number; 自动编排 numbers them from the next free number of the category's pattern for the year; a number in use is refused.</summary>
	[Fact]
	public void ByzInfoListNumbersThePassedStudents()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, [by], byzh) values ('G2B1', N'编排类别', '1', '77YYYY1234')");
		Site.Sql("insert into xj (xh, xm, xslb, byzh) values ('G2BZ01', N'编排甲', 'G2B1', null), ('G2BZ02', N'编排乙', 'G2B1', ''), ('G2BZ03', N'未通过', 'G2B1', null), ('G2BZ04', N'已编号', 'G2B1', '772030123400000007')");
		Site.Sql("insert into xj_dblwxxb (xh, status, bydbtg) values ('G2BZ01', '2', '1'), ('G2BZ02', '4', '1'), ('G2BZ03', '2', '0'), ('G2BZ04', '2', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/byzInfoList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/byzInfoList.aspx");
		b.Post(new() { ["StudentCategoryDrop"] = "G2B1", ["YearDrop"] = "2030" }, "Image2.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("value=\"772030123400000008\"", b.Html);
		Assert.DoesNotContain("G2BZ03", b.Html);
		b.Post(new() { ["DiplomaNumberBox"] = "772030123400000007" }, "$" + Button(b, "LinkButton1"));
		Assert.Contains("毕业证号分配重复", b.Html);
		b.Post(new() { ["DiplomaNumberBox"] = "772030123400000008", ["GraduationDateBox"] = "2030-07-01" }, "Button1");
		Assert.Contains("value=\"772030123400000009\"", b.Html);
		Assert.Contains("value=\"772030123400000010\"", b.Html);
		b.Post(new(), "Image2.x");
		Assert.Contains("(共:0人)", b.Html);
		Assert.Contains("value=\"772030123400000010\"", b.Html);
	}

	/// <summary>byzInfoListDel (毕业证号删除): needs a student or certificate number to search; 删除 clears the student's number and graduation date.</summary>
	[Fact]
	public void ByzInfoListDelClearsTheCertificateNumber()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, [by]) values ('G2B2', N'删除类别', '1')");
		Site.Sql("insert into xj (xh, xm, xslb, byzh, bysj) values ('G2BD01', N'删号甲', 'G2B2', 'G2BDZ01', '2030-07-01'), ('G2BD02', N'删号乙', 'G2B2', 'G2BDZ02', '2030-07-01')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/byzInfoListDel.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/byzInfoListDel.aspx");
		Assert.Contains("alert('请输入需要查询的学号或毕业证号！')", b.Post(new() { ["StudentCategoryDrop"] = "G2B2" }, "$Linkbutton2"));
		b.Post(new() { ["DiplomaNumberStartBox"] = "G2BDZ01", ["DiplomaNumberEndBox"] = "G2BDZ02" }, "$Linkbutton2");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>2030/07/01</td><td>G2BDZ01</td>", b.Html);
		b.Post(new(), "$" + Button(b, "LinkButton3"));
		Assert.DoesNotContain("<td>G2BDZ01</td>", b.Html);
		b.Post(new(), "$Linkbutton2");
		Assert.Contains("(共:1人)", b.Html);
		Assert.Contains("G2BDZ02", b.Html);
	}

	/// <summary>byzInfoListcp (毕业证号重排): the year's numbers of the category from the given serial on, numbered again from that serial.</summary>
	[Fact]
	public void ByzInfoListcpRenumbersFromTheSerial()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, [by], byzh) values ('G2B3', N'重排类别', '1', '66YYYY1234')");
		Site.Sql("insert into xj (xh, xm, xslb, byzh) values ('G2BC01', N'重排甲', 'G2B3', '662031123400000001'), ('G2BC02', N'重排乙', 'G2B3', '662031123400000005'), ('G2BC03', N'重排丙', 'G2B3', '662031123400000006')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/byzInfoListcp.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/byzInfoListcp.aspx");
		b.Post(new() { ["StudentCategoryDrop"] = "G2B3", ["YearDrop"] = "2031", ["NumberSuffixBox"] = "00000003" }, "Image2.x");
		Assert.Contains("(共:2人)", b.Html);
		b.Post(new(), "Button1");
		Assert.Contains("<td>662031123400000003</td>", b.Html);
		Assert.Contains("<td>662031123400000004</td>", b.Html);
		Assert.Contains("value=\"662031123400000005\"", b.Html);
		b.Post(new() { ["NumberSuffixBox"] = "00000001" }, "Image2.x");
		Assert.Contains("(共:3人)", b.Html);
		Assert.DoesNotContain("662031123400000006", b.Html);
	}

	// the postback target of the grid's link button with that id
	static string Button(Browser b, string id) => Regex.Match(b.Html, @"dgData\$ctl\d+\$" + id).Value;

	// posts the form as multipart/form-data (the pages read their file input), with a small file in filefj when fileName is given
	static void PostWithFile(Browser b, Dictionary<string, string> fields, string target, string fileName)
	{
		var form = new Dictionary<string, string>();
		foreach (Match m in Regex.Matches(b.Html, @"<input\b[^>]*\bname=""([^""]*)""[^>]*>"))
			if (!Regex.IsMatch(m.Value, @"type=""(submit|image|button|file|checkbox|radio)""")) form[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(Regex.Match(m.Value, @"value=""([^""]*)""").Groups[1].Value);
		foreach (var f in fields) form[f.Key] = f.Value;
		form["__EVENTTARGET"] = target;
		var content = new MultipartFormDataContent();
		foreach (var f in form) content.Add(new StringContent(f.Value), f.Key);
		var file = new ByteArrayContent(fileName == null ? new byte[0] : new byte[] { 65, 66 });
		file.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"filefj\"", FileName = "\"" + fileName + "\"" };
		content.Add(file);
		var http = b.Http;
		var resp = http.PostAsync(b.Url, content).Result;
		b.Url = resp.RequestMessage.RequestUri;
		b.Html = resp.Content.ReadAsStringAsync().Result;
		Assert.True(resp.IsSuccessStatusCode, b.Html);
	}
}
