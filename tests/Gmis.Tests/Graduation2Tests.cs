using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>留学过程信息添加(TrainingRecordAddPage), 留学过程信息修改(TrainingRecordEditPage), 研究生综合考核(StudentAssessmentList yjszhkhlist, StudentAssessmentEdit yjszhkh, StudentAssessmentPrint yjszhkhprint), 就业信息登记(EmploymentList, jyxxdjEdit), 就业信息导出(EmploymentExport), 拟毕业名单确定(GraduateListPage nbymdqd), 拟毕业生添加(pqzssc_add), 拟毕业名单维护(GraduateListPage2 pqzgsc), 协议书号编排(AgreementNumberPage xyshbp), 派遣资格库上报(QualificationListPage pqzgksb), 论文评审清单(ThesisReviewRequestPage, ThesisReviewRequestPrintPage), Graduation/exportfile (download of an uploaded file), 单位博士点学科代码(UnitDisciplinePage), 毕业答辩结果查询(bydbjgcx), 学历硕士毕业生名单(GraduateListReportPage xlssbysmd), 同等学力毕业生名单(tdxlbysmd), 盲审论文送审单位(ThesisUnitPage), 毕业证号编排(byzInfoList), 毕业证号删除(byzInfoListDel), 毕业证号重排(byzInfoListcp), 同等学力答辩申请审核(tdxlsdbsh), 专业学位答辩申请审核(ProfessionalDegreeDefenseReview zyxwdbsh), 论文二次送审登记(bydbecssdj), 同等学力生学位论文摘要(tdxlslwzysc), 学历生论文答辩信息(xls_lwdbxx, xls_lwdbxxedit), 同等学力论文答辩信息(tdxls_lwdbxx), 盲审论文成绩录入(ThesisScorePage), 毕业生推荐表(sxtjblist, sxtjedit, sxtjbprint), 学历生离校通知单打印(GraduationNoticePrintPage xlslxtzdprint, GraduationNoticePrintDetailPage xlslxtzdprint1), 毕业证书打印(byzsprint, byzsprint1), 博士生答辩申请(xlsdbsh_fwhedit), 学生答辩申请信息(ThesisDefenseInfoPage xlsdbxx).</summary>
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

	/// <summary>TrainingRecordAddPage: an attachment named as one already uploaded is stored under its own name and leaves the other record's file.</summary>
	[Fact]
	public void TrainingRecordAddKeepsAnAttachmentOfTheSameName()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		foreach (var id in new[] { "G2LX7", "G2LX8" })
		{
			b.Get("Graduation/TrainingRecordAddPage.aspx");
			PostWithFile(b, new() { ["txtBH"] = id, ["txtXM"] = "同名附件", ["txtKTMC"] = "同名课题", ["txtfbrq"] = "2098-04-01" }, "cmdAdd", "G2SAME.txt");
		}
		string Attachment(string id) => Regex.Match(b.Get("Graduation/TrainingRecordEditPage.aspx?id=" + id), "点击查看附件:([^<]*)").Groups[1].Value;
		Assert.NotEqual(Attachment("G2LX7"), Attachment("G2LX8"));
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
		Assert.Contains("cWeb.SetCellString(8,6,0,'合格');", b.Html);	// 科研能力
		Assert.Contains("cWeb.SetCellString(3,7,0,'良好');", b.Html);	// 综合考核, a cell of its own
		Assert.Contains("cWeb.SetCellString(6,7,0,'通过考核');", b.Html);
	}

	/// <summary>yjszhkhprint: a chosen student without an assessment gets no form; the page opens again after its selection was used.</summary>
	[Fact]
	public void StudentAssessmentPrintSkipsAStudentWithoutAssessment()
	{
		Site.Sql("insert into xj (xh, xm, nj) values ('G2KH05', N'未考核', '2096')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/yjszhkhlist.aspx");
		b.Post(new() { ["txtbxh"] = "G2KH05", ["txtexh"] = "G2KH05" }, "cmdQuery.x");
		b.Post(new() { [Regex.Match(b.Html, @"dgData\$ctl\d+\$chkSel").Value] = "on" }, "$linkPrint");
		Assert.DoesNotContain("yjszhkh.cll", b.Get("Graduation/yjszhkhprint.aspx"));
		Assert.DoesNotContain("yjszhkh.cll", b.Get("Graduation/yjszhkhprint.aspx"));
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

	/// <summary>EmploymentExport: lists a year's registered masters and writes the report file (统招 students, xslb 2) and the full file as dBASE files named by the school code; 博士生 (xsfl 11, xslb 9) go into the bs file, labelled 博士毕业.</summary>
	[Fact]
	public void EmploymentExportWritesTheYearsFiles()
	{
		Site.Sql("insert into xj (xh, xm, xb, xsfl, xslb) values ('G2DC01', N'导出甲', N'女', '10', '2'), ('G2DC02', N'导出乙', N'男', '10', '9'), ('G2DC03', N'导出丙', N'男', '11', '9')");
		Site.Sql("insert into jy_jyxxb (nd, xh, xm, jsdw) values ('2094', 'G2DC01', N'导出甲', N'导出公司'), ('2094', 'G2DC02', N'导出乙', N'乙公司'), ('2094', 'G2DC03', N'导出丙', N'丙公司')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation2/EmploymentExport.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation2/EmploymentExport.aspx");
		b.Post(new() { ["YearDropDown"] = "2094" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);
		Assert.Matches("window.open\\('/out/\\w+/ss10000.DBF'\\)", b.Post(new() { ["YearDropDown"] = "2094" }, "$cmdAdd"));
		var dbf = Dbf(b, Regex.Match(b.Html, "out/\\w+/").Value + "ss10000.dbf");
		Assert.Contains("\xb5\xbc\xb3\xf6\xb9\xab\xcb\xbe", dbf);	// 导出公司 in GBK
		Assert.DoesNotContain("\xd2\xd2\xb9\xab\xcb\xbe", dbf);	// 乙公司: the 单证 student (xslb 9) is not in it
		Assert.Matches("window.open\\('/out/\\w+/ss10000.DBF'\\)", b.Post(new() { ["YearDropDown"] = "2094" }, "$Linkbutton1"));
		Assert.Contains("G2DC01", Dbf(b, Regex.Match(b.Html, "out/\\w+/").Value + "ss10000.dbf"));
		Assert.DoesNotContain("G2DC02", Dbf(b, Regex.Match(b.Html, "out/\\w+/").Value + "ss10000.dbf"));
		b.Post(new() { ["xsfl"] = "OtherStudentRadio" }, "$OtherStudentRadio");
		Assert.Matches("window.open\\('/out/\\w+/bs10000.DBF'\\)", b.Post(new() { ["YearDropDown"] = "2094" }, "$Linkbutton1"));
		var bs = Dbf(b, Regex.Match(b.Html, "out/\\w+/").Value + "bs10000.dbf");
		Assert.Contains("G2DC03", bs);
		Assert.Contains("\xb2\xa9\xca\xbf\xb1\xcf\xd2\xb5", bs);	// 博士毕业 in GBK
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

	/// <summary>pqzgksb: the year's listed masters; 登记 opens jyxxdjEdit coming back here; 导出上报库 writes the 统招 students' file named by the school code, and the 博士生 (xsfl 11, xslb 9) in a bs file labelled 博士毕业.</summary>
	[Fact]
	public void QualificationListExportsTheYearsFile()
	{
		Site.Sql("insert into xj (xh, xm, xsfl, xslb) values ('G2ZG01', N'资格甲', '10', '2'), ('G2ZG02', N'资格乙', '10', '9'), ('G2ZG03', N'资格丙', '11', '9')");
		Site.Sql("insert into jy_jyxxb (nd, xh, xm) values ('2087', 'G2ZG01', N'资格甲'), ('2087', 'G2ZG02', N'资格乙'), ('2087', 'G2ZG03', N'资格丙')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation2/pqzgksb.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation2/pqzgksb.aspx");
		b.Post(new() { ["YearDropDown"] = "2087" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);
		Assert.Matches("window.open\\('/out/\\w+/ss10000.DBF'\\)", b.Post(new() { ["YearDropDown"] = "2087" }, "$cmdAdd"));
		Assert.Contains("G2ZG01", Dbf(b, Regex.Match(b.Html, "out/\\w+/").Value + "ss10000.dbf"));
		Assert.DoesNotContain("G2ZG02", Dbf(b, Regex.Match(b.Html, "out/\\w+/").Value + "ss10000.dbf"));
		b.Post(new() { ["YearDropDown"] = "2087" }, "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkEdit").Value);
		Assert.Contains("jyxxdjEdit.aspx", b.Url.AbsolutePath);
		Assert.Contains("href=\"pqzgksb.aspx\"", b.Html);
		b.Get("Graduation2/pqzgksb.aspx");
		b.Post(new() { ["xsfl"] = "OtherTypeRadio" }, "$OtherTypeRadio");
		Assert.Matches("window.open\\('/out/\\w+/bs10000.DBF'\\)", b.Post(new() { ["YearDropDown"] = "2087" }, "$cmdAdd"));
		var bs = Dbf(b, Regex.Match(b.Html, "out/\\w+/").Value + "bs10000.dbf");
		Assert.Contains("G2ZG03", bs);
		Assert.Contains("\xb2\xa9\xca\xbf\xb1\xcf\xd2\xb5", bs);	// 博士毕业 in GBK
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
		var resp = b.Http.GetAsync("Graduation/exportfile.aspx?url=UploadFiles/G2XZ1.txt&filename=a.txt").Result;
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

	/// <summary>byzInfoList: a pattern with letters and a short prefix: the serial fills the rest of the 18 characters, and 自动编排 counts on in the serial.</summary>
	[Fact]
	public void ByzInfoListNumbersAShortLetterPrefix()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, [by], byzh) values ('G2B5', N'字母类别', '1', 'QZYY')");
		Site.Sql("insert into xj (xh, xm, xslb, byzh) values ('G2BZ51', N'字母甲', 'G2B5', null), ('G2BZ52', N'字母乙', 'G2B5', null)");
		Site.Sql("insert into xj_dblwxxb (xh, status, bydbtg) values ('G2BZ51', '2', '1'), ('G2BZ52', '2', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/byzInfoList.aspx");
		b.Post(new() { ["StudentCategoryDrop"] = "G2B5", ["YearDrop"] = "2032" }, "Image2.x");
		Assert.Contains("value=\"QZ3200000000000001\"", b.Html);
		b.Post(new() { ["GraduationDateBox"] = "2032-07-01" }, "Button1");
		Assert.Contains("value=\"QZ3200000000000002\"", b.Html);
		Assert.Contains("value=\"QZ3200000000000003\"", b.Html);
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

	/// <summary>byzInfoListcp: with a short prefix the serial fills the rest of the 18 characters, so each student gets his own number.</summary>
	[Fact]
	public void ByzInfoListcpRenumbersAShortPrefix()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, [by], byzh) values ('G2B6', N'短前缀类别', '1', 'QCYY')");
		Site.Sql("insert into xj (xh, xm, xslb, byzh) values ('G2BC61', N'短前缀甲', 'G2B6', 'QC3200000000000005'), ('G2BC62', N'短前缀乙', 'G2B6', 'QC3200000000000006')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/byzInfoListcp.aspx");
		b.Post(new() { ["StudentCategoryDrop"] = "G2B6", ["YearDrop"] = "2032", ["NumberSuffixBox"] = "00000000000003" }, "Image2.x");
		b.Post(new(), "Button1");
		Assert.Contains("<td>QC3200000000000003</td>", b.Html);
		Assert.Contains("<td>QC3200000000000004</td>", b.Html);
	}

	/// <summary>tdxlsdbsh (同等学力答辩申请审核): the papers of the category's students whose defence application waits (status 0); 通过 sets the application to 1, which leaves the list.</summary>
	[Fact]
	public void TdxlsdbshPassesTheWaitingApplication()
	{
		Site.Sql("delete from jsbh_dsbh where jsbh='admin'");	// admin no supervisor (Scheduling1Tests make it one): the list shows every supervisor's students
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('G2T1', N'同等审核类', '31')");
		Site.Sql("insert into xj (xh, xm, xb, xslb) values ('G2TS01', N'同审甲', N'男', 'G2T1'), ('G2TS02', N'同审乙', N'女', 'G2T1')");
		Site.Sql("insert into xj_dblwxxb (xh, status) values ('G2TS01', '0'), ('G2TS02', '1')");
		Site.Sql("insert into xw_lwcg (xh, lwmc, kwm) values ('G2TS01', N'同审论文', N'甲刊'), ('G2TS02', N'已审论文', N'乙刊')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/tdxlsdbsh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/tdxlsdbsh.aspx");
		b.Post(new() { ["drpxslb"] = "G2T1" }, "$btncx");
		Assert.Contains("(共有1条)", b.Html);
		Assert.Contains("<td>同审论文</td><td>甲刊</td>", b.Html);
		Assert.Contains("window.open('/StudentRecords/tdxlsjbxx.aspx?xh=G2TS01&Action=view','','') >同审甲</a>", b.Html);
		b.Post(new(), "$" + Button(b, "LinkButton2"));
		Assert.Contains("(共有0条)", b.Html);
		b.Post(new() { ["drostatus"] = "1" }, "$drostatus$1");	// the passed, and 取消 sends one back
		Assert.Contains("<td>同审论文</td>", b.Html);
		Assert.Contains("<td>已审论文</td>", b.Html);
		Assert.Matches("id=\"dgData_ctl\\d+_LinkButton1\" onclick=\"return confirm\\(&#39;是否确认\\?&#39;\\)", b.Html);	// 取消 asks first
		b.Post(new(), "$" + Button(b, "LinkButton1"));
		Assert.Contains("(共有1条)", b.Html);
		Assert.Contains("value=\"同审甲\"", b.Get("StudentRecords/tdxlsjbxx.aspx?xh=G2TS01&Action=view"));	// the name's link
	}

	/// <summary>zyxwdbsh (专业学位答辩申请审核): the category's applications waiting or passed; 通过 passes one, 取消 among the passed sends it back.</summary>
	[Fact]
	public void ZyxwdbshPassesAndCancelsTheApplication()
	{
		Site.Sql("delete from jsbh_dsbh where jsbh='admin'");	// admin no supervisor (Scheduling1Tests make it one)
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('G2Z1', N'专业审核类', '20')");
		Site.Sql("insert into xj (xh, xm, xb, xslb, xsfl) values ('G2ZW01', N'专审甲', N'男', 'G2Z1', '20')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values ('G2ZW01', N'专审论文', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/zyxwdbsh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/zyxwdbsh.aspx");
		b.Post(new() { ["drpxslb"] = "G2Z1" }, "$LinkButton1");
		Assert.Contains("<td>专审论文</td>", b.Html);
		b.Post(new(), "$" + Button(b, "lnkPass"));
		Assert.Contains("(共有0条)", b.Html);
		b.Post(new() { ["drostatus"] = "1" }, "$drostatus$1");
		Assert.Contains("<td>专审论文</td>", b.Html);
		b.Post(new(), "$" + Button(b, "LinkButton2"));
		Assert.Contains("(共有0条)", b.Html);
		b.Post(new() { ["drostatus"] = "0" }, "$drostatus$0");
		Assert.Contains("<td>专审论文</td>", b.Html);
	}

	/// <summary>bydbecssdj (论文二次送审登记): the student's papers sent again and not yet back; 登记 closes the paper, registers a new paper number for him and shows it.</summary>
	[Fact]
	public void BydbecssdjRegistersTheSecondReview()
	{
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G2EC01', N'二送甲', '10')");
		Site.Sql("insert into xw_xwlwmsdjb (xh, wslwbh, wslwdjrq) values ('G2EC01', 'G2EC01-1', '2096-05-01')");
		Site.Sql("insert into db_xswsjlb (xh, wslwbh, wcbj, sfzcss) values ('G2EC01', 'G2EC01-1', '0', '1')");
		Site.Sql("insert into db_msxsxx (xh, msjg) values ('G2EC01', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/bydbecssdj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/bydbecssdj.aspx");
		b.Post(new() { ["txtxh"] = "G2EC01" }, "Image2.x");
		Assert.Contains("该学生已登记", b.Html);
		Assert.Contains("<td>G2EC01</td><td>二送甲</td><td>G2EC01-1</td>", b.Html);
		b.Post(new(), "$" + Button(b, "lnkDj"));
		Assert.Matches("该学生的二次送审的论文编号为：S\\d{8}", b.Html);
		Assert.Contains("信息共：(0条)", b.Html);
	}

	/// <summary>tdxlslwzysc (同等学力生学位论文摘要): the abstracts of 同等学力 students whose defence passed, by number; 导出 writes them to a CSV file and opens it.</summary>
	[Fact]
	public void TdxlslwzyscListsAndExportsTheAbstracts()
	{
		Site.Sql("insert into xj (xh, xm, nj, xsfl) values ('G2ZY01', N'同摘甲', '2095', '31'), ('G2ZY02', N'同摘乙', '2095', '31'), ('G2ZY03', N'硕摘', '2095', '10')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwztc, bydbtg) values ('G2ZY01', N'同等摘要论文', N'主题', '1'), ('G2ZY02', N'未过论文', null, '0'), ('G2ZY03', N'硕士论文', null, '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/tdxlslwzysc.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/tdxlslwzysc.aspx");
		b.Post(new() { ["drpCode1"] = "like", ["txtxhValue"] = "G2ZY" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>G2ZY01</td><td>同摘甲</td><td>2095</td><td>&nbsp;</td><td>&nbsp;</td><td>同等摘要论文</td><td>主题</td>", b.Html);
		Assert.Matches("window.open\\('../Graduation/exportfile.aspx\\?url=/Gmis/Byyxwgl/uploadfiles/\\w+/temp同等学力生学位论文摘要.csv", b.Post(new(), "$lnkToExcel"));
		Assert.Contains("G2ZY01,同摘甲,2095,,,同等摘要论文,主题", System.Text.Encoding.UTF8.GetString(b.Http.GetByteArrayAsync(Site.Root + Regex.Match(b.Html, @"Gmis/Byyxwgl/uploadfiles/\w+/temp同等学力生学位论文摘要.csv").Value).Result));
	}

	/// <summary>xls_lwdbxx (学历生论文答辩信息) and xls_lwdbxxedit: the submitted defences wait under 未录入; the edit form records the committee's vote (passing needs two thirds of those present, and a committee of the college), after which the defence shows under 已录入 and can be changed.</summary>
	[Fact]
	public void XlsLwdbxxRecordsTheDefenceVote()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G2DB', N'答辩学院'), ('G2DC', N'无会学院')");
		Site.Sql("insert into py_zy (zydm, mc) values ('G2DBZ', N'答辩专业')");
		Site.Sql("insert into dm_xslb (xslbm, xslb) values ('G2D1', N'答辩类别')");
		Site.Sql("insert into xj (xh, xm, xsfl, xslb, yxsh, zydm) values ('G2DB01', N'答辩甲', '10', 'G2D1', 'G2DB', 'G2DBZ'), ('G2DB02', N'答辩乙', '10', 'G2D1', 'G2DC', 'G2DBZ')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values ('G2DB01', N'答辩论文甲', '1'), ('G2DB02', N'答辩论文乙', '1')");
		Site.Sql("insert into by_dbwyhxx (bh, mc, zcry, ssyx) values ('G2DB01', N'答辩甲委员会', N'委员甲', 'G2DB')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/xls_lwdbxx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/xls_lwdbxx.aspx");
		b.Post(new() { ["drpCode1"] = "like", ["txtxhValue"] = "G2DB0" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);
		Assert.Contains("href=\"xls_lwdbxxedit.aspx?id=G2DB01&amp;exit=xls\"", b.Html);
		b.Get("Graduation/xls_lwdbxxedit.aspx?id=G2DB02&exit=xls");
		Assert.Contains("答辩委员会信息必须输入！", b.Post(new() { ["txtdbrq"] = "2096-06-01", ["txtcxrs"] = "5", ["txttyrs"] = "5" }, "$cmdAdd"));
		b.Get("Graduation/xls_lwdbxxedit.aspx?id=G2DB01&exit=xls");
		Assert.Contains("答辩论文甲", b.Html);
		var vote = new Dictionary<string, string> { ["txtdbrq"] = "2096-06-01", ["txtcxrs"] = "5", ["txttyrs"] = "3", ["txtbtyrs"] = "2", ["txtqqrs"] = "0" };
		Assert.Contains("只有当同意人数占出席人数三分之二以上时", b.Post(vote, "$cmdAdd"));
		vote["txttyrs"] = "4"; vote["txtbtyrs"] = "1";
		b.Post(vote, "$cmdAdd");
		Assert.EndsWith("Graduation/xls_lwdbxx.aspx", b.Url.AbsolutePath);
		b.Post(new() { ["droStatus"] = "1", ["drpCode1"] = "like", ["txtxhValue"] = "G2DB0" }, "$droStatus$1");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>答辩甲</td><td>答辩类别</td><td>答辩论文甲</td><td>2096/06/01</td><td>5</td><td>4</td><td>0</td><td>1</td><td>通过</td>", b.Html);
		b.Get("Graduation/xls_lwdbxxedit.aspx?id=G2DB01&exit=xls");
		Assert.Contains("value=\"2096-06-01\"", b.Html);
		b.Post(new() { ["rbldbjl"] = "0" }, "$cmdAdd");
		b.Post(new() { ["droStatus"] = "1", ["drpCode1"] = "like", ["txtxhValue"] = "G2DB0" }, "$droStatus$1");
		Assert.Contains("<td>1</td><td>未通过</td>", b.Html);
	}

	/// <summary>xls_lwdbxx: 刷新 lists the students the number asks for.</summary>
	[Fact]
	public void XlsLwdbxxRefreshSearchesByNumber()
	{
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G2XQ01', N'学查甲', '10'), ('G2XQ02', N'学查乙', '10')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values ('G2XQ01', N'学查论文甲', '1'), ('G2XQ02', N'学查论文乙', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/xls_lwdbxx.aspx");
		b.Post(new() { ["txtxhValue"] = "G2XQ01" }, "$cmdRefresh");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("href=\"xls_lwdbxxedit.aspx?id=G2XQ01&amp;exit=xls\"", b.Html);
	}

	/// <summary>xls_lwdbxxedit: a failed defence is saved with the attendance and the votes left empty.</summary>
	[Fact]
	public void XlsLwdbxxeditSavesAFailWithoutCounts()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G2DE', N'空票学院')");
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh) values ('G2DE01', N'空票甲', '10', 'G2DE')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values ('G2DE01', N'空票论文', '1')");
		Site.Sql("insert into by_dbwyhxx (bh, mc, zcry, ssyx) values ('G2DE01', N'空票委员会', N'委员', 'G2DE')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/xls_lwdbxx.aspx");
		b.Get("Graduation/xls_lwdbxxedit.aspx?id=G2DE01&exit=xls");
		b.Post(new() { ["txtdbrq"] = "2096-06-01", ["rbldbjl"] = "0" }, "$cmdAdd");
		Assert.EndsWith("Graduation/xls_lwdbxx.aspx", b.Url.AbsolutePath);
	}

	/// <summary>tdxls_lwdbxx (同等学力论文答辩信息): 同等学力 students' defences, those waiting under 未录入 and those recorded under 已录入 with the result; their number opens the edit form that comes back here.</summary>
	[Fact]
	public void TdxlsLwdbxxListsTheDefences()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G2TB', N'同答学院')");
		Site.Sql("insert into py_zy (zydm, mc) values ('G2TBZ', N'同答专业')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('G2D3', N'同答类别', '31')");
		Site.Sql("insert into xj (xh, xm, xsfl, xslb, yxsh, zydm) values ('G2TB01', N'同答甲', '31', 'G2D3', 'G2TB', 'G2TBZ'), ('G2TB02', N'同答乙', '31', 'G2D3', 'G2TB', 'G2TBZ')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values ('G2TB01', N'同答论文甲', '1'), ('G2TB02', N'同答论文乙', '2')");
		Site.Sql("insert into xw_lwdbxx (xh, dbrq, cjbjs, tys, qqs, fds, dbjl) values ('G2TB02', '2096-06-02', 5, 5, 0, 0, '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/tdxls_lwdbxx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/tdxls_lwdbxx.aspx");
		b.Post(new() { ["droxslb"] = "G2D3", ["droStatus"] = "1" }, "$droStatus$1");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("<td>同答乙</td><td>同答类别</td><td>同答论文乙</td><td>2096/06/02</td><td>5</td><td>5</td><td>0</td><td>0</td><td>通过</td>", b.Html);
		b.Post(new() { ["droStatus"] = "0" }, "$droStatus$0");
		Assert.Contains("href=\"xls_lwdbxxedit.aspx?id=G2TB01&amp;exit=tdxls\"", b.Html);
		Assert.DoesNotContain("G2TB02", b.Html);
	}

	/// <summary>tdxls_lwdbxx: 查询 lists the students the number asks for.</summary>
	[Fact]
	public void TdxlsLwdbxxSearchesByNumber()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('G2D4', N'同查类别', '31')");
		Site.Sql("insert into xj (xh, xm, xsfl, xslb) values ('G2TQ01', N'同查甲', '31', 'G2D4'), ('G2TQ02', N'同查乙', '31', 'G2D4')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, status) values ('G2TQ01', N'同查论文甲', '1'), ('G2TQ02', N'同查论文乙', '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/tdxls_lwdbxx.aspx");
		b.Post(new() { ["droxslb"] = "G2D4", ["txtxhValue"] = "G2TQ01" }, "Image2.x");
		Assert.Contains("(共有1人)", b.Html);
		Assert.Contains("href=\"xls_lwdbxxedit.aspx?id=G2TQ01&amp;exit=tdxls\"", b.Html);
	}

	/// <summary>ThesisScorePage (盲审论文成绩录入): the paper found by student or number; 保存 records its score and opinion, marks it for a second review when asked, and updates the student's blind-review result; the score must be a number.</summary>
	[Fact]
	public void ThesisScoreRecordsTheReviewResult()
	{
		Site.Sql("insert into xk_wsdwjbxx (dwdm, dwmc, dwbz) values ('G2CJ1', N'评审单位甲', '2')");
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G2CJ01', N'成绩甲', '11')");
		Site.Sql("insert into xw_xwlwmsdjb (xh, wslwbh, wslwdjrq) values ('G2CJ01', 'G2CJ01-1', '2096-05-01')");
		Site.Sql("insert into db_xswsjlb (xh, wslwbh, wsdwdm, wcbj) values ('G2CJ01', 'G2CJ01-1', 'G2CJ1', '0')");
		Site.Sql("insert into db_msxsxx (xh, msjg) values ('G2CJ01', null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		string Result() { b.Get("Graduation/BlindReviewEntryPage.aspx"); return b.Post(new() { ["xslb"] = "CategoryRadio3", ["StudentIdTextBox"] = "G2CJ01" }, "Image2.x"); }	// his result as 盲审结果录入 shows it
		Assert.Contains("<a href=\"Graduation/ThesisScorePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/ThesisScorePage.aspx");
		b.Post(new() { ["txtSearchInfo"] = "G2CJ01-1" }, "cmdQuery.x");
		Assert.Contains("<td>1</td><td>G2CJ01</td><td>成绩甲</td><td>G2CJ01-1</td><td>评审单位甲</td>", b.Html);
		Assert.Contains("请输入正确的成绩数值!", b.Post(new() { ["txtcj"] = "良" }, "$" + Button(b, "lnkSave")));
		b.Post(new() { ["txtcj"] = "58", ["drpdbjl"] = "0" }, "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$drpdbjl").Value);
		Assert.Matches("id=\"[^\"]*chkecss\"[^>]*checked", b.Html);
		Assert.Contains("保存成功!", b.Post(new(), "$" + Button(b, "lnkSave")));
		Assert.Contains("<option selected=\"selected\" value=\"2\">未返回</option>", Result());
		b.Get("Graduation/ThesisScorePage.aspx");
		b.Post(new() { ["txtSearchInfo"] = "G2CJ01" }, "cmdQuery.x");
		Assert.Contains("value=\"58\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"0\">不同意答辩</option>", b.Html);
		b.Post(new() { ["txtcj"] = "85", ["drpdbjl"] = "1" }, "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$drpdbjl").Value);
		Assert.Contains("保存成功!", b.Post(new(), "$" + Button(b, "lnkSave")));
		Assert.Contains("<option selected=\"selected\" value=\"1\">通过</option>", Result());
	}

	/// <summary>ThesisScorePage: the score of a paper whose student has no thesis registration is saved too.</summary>
	[Fact]
	public void ThesisScoreSavesWithoutThesisRegistration()
	{
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G2CJ05', N'成绩戊', '11')");
		Site.Sql("insert into db_xswsjlb (xh, wslwbh, wcbj) values ('G2CJ05', 'G2CJ05-1', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/ThesisScorePage.aspx");
		b.Post(new() { ["txtSearchInfo"] = "G2CJ05-1" }, "cmdQuery.x");
		Assert.Contains("保存成功!", b.Post(new() { ["txtcj"] = "85" }, "$" + Button(b, "lnkSave")));
	}

	/// <summary>sxtjblist (毕业生推荐表) and sxtjbprint: the students of a grade and number range; 批量填写评语 writes the typed comments for the chosen students (some must be chosen); 打印 hands the chosen ones to the print page, which fills the form with the student and his comments.</summary>
	[Fact]
	public void SxtjblistWritesCommentsAndPrints()
	{
		Site.Sql("insert into dm_zzmm (zzmmm, zzmm) values ('G2', N'推荐面貌')");
		Site.Sql("insert into xj (xh, xm, xb, nj, zzmmm, jtdz, sfzh) values ('G2TJ01', N'推荐甲', N'男', '2093', 'G2', N'甲地', 'G2TJSFZ1'), ('G2TJ02', N'推荐乙', N'女', '2093', null, null, null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/sxtjblist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/sxtjblist.aspx");
		b.Post(new() { ["GradeYearList"] = "2093", ["StartStudentNoBox"] = "G2TJ01", ["txtexh"] = "G2TJ02" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("请选要批量填写评语的学生!", b.Post(new() { ["ForeignLanguage"] = "英语六级", ["StudyComment"] = "学习认真" }, "$cmdRefresh"));
		var sel = Regex.Match(b.Html, @"dgData\$ctl\d+\$chkSel").Value;
		Assert.Contains("已成功填写评语!", b.Post(new() { [sel] = "on" }, "$cmdRefresh"));
		Assert.Contains("window.open('sxtjbprint.aspx')", b.Post(new() { [sel] = "on" }, "$linkPrint"));
		b.Get("Graduation/sxtjbprint.aspx");
		Assert.Contains("cWeb.SetCellString(3,4,0,'推荐甲');", b.Html);
		Assert.Contains("cWeb.SetCellString(9,5,0,'推荐面貌');", b.Html);
		Assert.Contains("cWeb.SetCellString(6,7,0,'英语六级');", b.Html);
		Assert.Contains("cWeb.SetCellString(4,12,0,'学习认真');", b.Html);
		Assert.Contains("cWeb.SetCellString(4,11,0,'无');", b.Html);
	}

	/// <summary>sxtjedit (填写 in 毕业生推荐表): shows the student with the comments typed on the list, saves his recommendation, and shows it next time.</summary>
	[Fact]
	public void SxtjeditSavesTheRecommendation()
	{
		Site.Sql("insert into xj (xh, xm, xb, nj, sfzh) values ('G2TJ11', N'推荐丙', N'女', '2092', 'G2TJSFZ11')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/sxtjblist.aspx");
		b.Post(new() { ["GradeYearList"] = "2092", ["StartStudentNoBox"] = "G2TJ11", ["txtexh"] = "G2TJ11" }, "cmdQuery.x");
		b.Post(new() { ["HealthStatus"] = "健康" }, "$" + Button(b, "lnkEdit"));
		Assert.EndsWith("Graduation/sxtjedit.aspx", b.Url.AbsolutePath);
		Assert.Contains("G2TJSFZ11", b.Html);
		Assert.Contains("value=\"健康\"", b.Html);
		Assert.Contains("保存成功!", b.Post(new() { ["xl"] = "硕士研究生", ["tcah"] = "围棋" }, "$cmdAdd"));
		b.Get("Graduation/sxtjedit.aspx?xh=G2TJ11");
		Assert.Contains("value=\"硕士研究生\"", b.Html);
		Assert.Contains("value=\"围棋\"", b.Html);
	}

	/// <summary>xlslxtzdprint (学历生离校通知单打印) and xlslxtzdprint1: the students of a category and number range; 打印 needs chosen students and hands them to the print page, which prints a notice for each.</summary>
	[Fact]
	public void XlslxtzdprintPrintsTheChosenStudentsNotices()
	{
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('G2L1', N'离校类别', '10')");
		Site.Sql("insert into xj (xh, xm, xb, xsfl, xslb, rxrq, bysj, byzh) values ('G2LX01', N'离校甲', N'男', '10', 'G2L1', '2093-09-01', '2096-07-01', 'G2LXZ1'), ('G2LX02', N'离校乙', N'女', '10', 'G2L1', '2093-09-01', null, null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/xlslxtzdprint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/xlslxtzdprint.aspx");
		b.Post(new() { ["StudentTypeList"] = "G2L1", ["BeginStudentNoBox"] = "G2LX01", ["txtexh"] = "G2LX02" }, "cmdQuery.x");
		Assert.Contains("(共:2人)", b.Html);
		Assert.Contains("<td>G2LX01</td><td>离校甲</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>2093-09-01</td><td>2096-07-01</td><td>G2LXZ1</td>", b.Html);
		Assert.Contains("请选择要打印的学生!", b.Post(new(), "$linkPrint"));
		var sel = Regex.Match(b.Html, @"dgData\$ctl\d+\$chkSel").Value;
		Assert.Contains("window.open('xlslxtzdprint1.aspx')", b.Post(new() { [sel] = "on" }, "$linkPrint"));
		b.Get("Graduation/xlslxtzdprint1.aspx");
		Assert.Contains("学号:G2LX01 姓名:离校甲 性别:男", b.Html);
		Assert.Contains("入学日期:2093-09-01 毕业时间:2096-07-01", b.Html);
		Assert.DoesNotContain("离校乙", b.Html);
	}

	/// <summary>The print pages open empty when opened again after their selection was used (or without one).</summary>
	[Theory]
	[InlineData("Graduation/sxtjbprint.aspx")]
	[InlineData("Graduation/xlslxtzdprint1.aspx")]
	public void PrintPageOpensWithoutAChosenStudent(string page)
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.DoesNotContain("学号:", b.Get(page));
	}

	/// <summary>byzsprint (毕业证书打印) and byzsprint1: students with a certificate number, by number or certificate range; 打印 needs chosen students and hands them to the certificate page, which prints each with his major's short name and length of study.</summary>
	[Fact]
	public void ByzsprintPrintsTheChosenCertificates()
	{
		Site.Sql("insert into py_zy (zydm, mc, jc, xz) values ('G2PRZ', N'证书专业', N'证简', '3')");
		Site.Sql("insert into xj (xh, xm, xb, xsfl, xslb, zydm, rxrq, bysj, byzh) values ('G2PR01', N'证书甲', N'男', '10', '2', 'G2PRZ', '2093-09-01', '2096-07-01', 'G2PRZ01'), ('G2PR02', N'证书乙', N'女', '10', '2', 'G2PRZ', null, null, 'G2PRZ02'), ('G2PR03', N'无证', N'女', '10', '2', 'G2PRZ', null, null, null)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Graduation/byzsprint.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=15"));
		b.Get("Graduation/byzsprint.aspx");
		b.Post(new() { ["drpCode1"] = "like", ["txtxhValue"] = "G2PR" }, "Image2.x");
		Assert.Contains("(共有2人)", b.Html);
		Assert.Contains("<td>2096/07/01</td><td>G2PRZ01</td>", b.Html);
		Assert.Contains("请选择要打印的学生信息!", b.Post(new(), "$Linkbutton1"));
		var sel = Regex.Match(b.Html, @"dgData\$ctl\d+\$chkSel").Value;
		Assert.Contains("window.open('byzsprint1.aspx?time=", b.Post(new() { [sel] = "on", ["dromb"] = "2" }, "$Linkbutton1"));
		b.Get(Regex.Match(b.Html, @"byzsprint1\.aspx\?time=[^']*&mblx=2").Value.Replace("byzsprint1", "Graduation/byzsprint1"));
		Assert.Contains("class=\"mb2\"", b.Html);
Assert.Contains("研究生 证书甲, 性别 男, 于 2093年9月 至 2096年7月\n在 证简 专业学习, 学制 3 年", b.Html);
		Assert.Contains("证书编号: G2PRZ01", b.Html);
		Assert.DoesNotContain("证书乙", b.Html);
	}

	/// <summary>xlsdbsh_fwhedit (修改 in 博士生论文成果审核): the doctor's defence application: 3 to 5 representative papers chosen from his published ones, academic reports added in the footer row (time needed), then the thesis saved and shown again.</summary>
	[Fact]
	public void XlsdbshFwheditSavesTheDefenceApplication()
	{
		Site.Sql("insert into xj (xh, xm, xsfl) values ('G2FW01', N'博申甲', '11')");
		Site.Sql("insert into xw_lwcg (xh, lwmc) values ('G2FW01', N'博作一'), ('G2FW01', N'博作二'), ('G2FW01', N'博作三')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/xlsdbsh_fwhedit.aspx?xh=G2FW01");
		var thesis = new Dictionary<string, string> { ["txttm"] = "博士申请论文", ["dbrq"] = "2096-06-01" };
		Assert.Contains("代表作品必须选择3-5篇", b.Post(thesis, "$cmdAdd"));
		for (int i = 0; i < 3; i++) b.Post(new(), "btnAdd");
		Assert.Matches("<select[^>]*ListLw1[^>]*>\\s*<option value=\"\\d+\">博作[一二三]</option>\\s*<option value=\"\\d+\">博作[一二三]</option>\\s*<option value=\"\\d+\">博作[一二三]</option>\\s*</select>", b.Html);
		var add = "$" + Regex.Match(b.Html, @"dgDataXstl\$ctl\d+\$lnkXstlAdd").Value;
		Assert.Contains("时间必须输入!", b.Post(new() { ["txtzbdw"] = "甲学会" }, add));
		b.Post(new() { ["txtzbdw"] = "甲学会", ["txtxsltsj"] = "2096-03-01", ["txtdd"] = "礼堂", ["txtbgr"] = "博申甲", ["txtbgzt"] = "报告主题" }, add);
		Assert.Contains("甲学会", b.Html);
		Assert.Contains("保存成功!", b.Post(thesis, "$cmdAdd"));
		b.Get("Graduation/xlsdbsh_fwhedit.aspx?xh=G2FW01");
		Assert.Contains("value=\"博士申请论文\"", b.Html);
		Assert.Contains("value=\"2096-06-01\"", b.Html);
		Assert.Contains("报告主题", b.Html);
	}

	/// <summary>xlsdbxx (class ThesisDefenseInfoPage; the student's name in 学历生答辩申请审核): the student's defence application, its conditions and his published papers.</summary>
	[Fact]
	public void XlsdbxxShowsTheDefenceApplication()
	{
		Site.Sql("delete from jsbh_dsbh where jsbh='admin'");	// admin no supervisor (Scheduling1Tests make it one)
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('G2XX', N'申请信息学院')");
		Site.Sql("insert into dm_lwlx (lwlxm, lwlx) values ('G2', N'申请类型')");
		Site.Sql("insert into dm_lwxtly (lwxtlym, lwxtly) values ('G2', N'申请来源')");
		Site.Sql("insert into xj (xh, xm, xsfl, yxsh, status) values ('G2XX01', N'申信甲', '10', 'G2XX', '1')");
		Site.Sql("insert into xj_dblwxxb (xh, lwtm, lwlx, lwxtly, dbdd, lwdbrq, lwjsrq, status) values ('G2XX01', N'申信论文', 'G2', 'G2', N'五号楼', '2096-06-09', '2096-05-01', '0')");
		Site.Sql("insert into py_ktbg (xh, ktrq) values ('G2XX01', '2095-03-01')");
		Site.Sql("insert into xw_lwcg (xh, lwmc, kwm) values ('G2XX01', N'申信发表', N'申信刊')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Graduation/ThesisReviewPage.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "G2XX" }, "$SearchButton");
		Assert.Contains("/Graduation/xlsdbxx.aspx?studentid=G2XX01", System.Net.WebUtility.HtmlDecode(b.Html).Replace("\\u0026", "&"));
		b.Get("Graduation/xlsdbxx.aspx?studentid=G2XX01&Action=view");
		Assert.Contains("value=\"申信论文\"", b.Html);
		Assert.Contains("<option selected=\"selected\" value=\"G2\">申请来源</option>", b.Html);
		Assert.Contains("value=\"2095-03-01\"", b.Html);
		Assert.Contains("value=\"2096-06-09\"", b.Html);
		Assert.Contains("<td>开题报告</td><td>已开题</td><td>已开题</td>", b.Html);
		Assert.Contains("(共有1条)", b.Html);
		Assert.Contains("<td>申信发表</td><td>申信刊</td>", b.Html);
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
		var resp = b.Http.PostAsync(b.Url, content).Result;
		b.Url = resp.RequestMessage.RequestUri;
		b.Html = resp.Content.ReadAsStringAsync().Result;
		Assert.True(resp.IsSuccessStatusCode, b.Html);
	}
}
