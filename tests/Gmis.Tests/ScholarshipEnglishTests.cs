/*
 * End-to-end xUnit tests that drive the site's scholarship, degree English and admissions import
 * pages through a Browser logged in as admin, posting form fields and control targets and
 * asserting on the HTML that comes back. Many tests seed rows with Site.Sql using codes that no
 * other test in this class uses. Each test then takes one page through its rejected inputs, an
 * add, a query, an edit and a delete. Cmd turns a grid link into a postback target, and Upload
 * rebuilds the current page's form as multipart data with a file attached. Upload reads its fields
 * from b.Html, so several tests rewrite b.Html before uploading to choose box values and
 * selections. All tests are in the "site" collection, so they run one after another against shared
 * data, and a few tests delete the shared code rows they added before they finish.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>奖学金类别代码维护(ScholarshipCategoryPage), 院系奖学金管理(FacultyScholarshipList, FacultyScholarshipEdit), 专项奖学金管理(ScholarshipListPage, ScholarshipEditPage), 助研津贴审核(ScholarshipAuditPage), 普通奖学金分配设置(AllocationStandardSettings), 院系奖学金分配设置(AwardAllocationSettings), 专项奖学金分配标准(zxjxjyxfp), 专项奖学金院系分配(zxjxjsblr), 奖学金申报录入(ScholarshipAwardListPage, ScholarshipAwardEditPage), 普通奖学金分配(GeneralScholarshipAllocation), 普通奖学金查询(GeneralScholarshipSearch), 其它奖学金查询(OtherScholarshipSearch), 奖学金申报审核(ScholarshipReview), 基础生活津贴(jcshjt, jcshjt_ydxx); 学位英语: 校区代码维护(CampusCodePage), 校内单位维护(CampusUnitMaintenance), 教学楼维护(TeachingBuildingMaintenance), 监考人员维护(InvigilatorMaintenance), 考期维护(ExamPeriodPage), 题型设置(QuestionTypeSettingsPage), 证书编排与打印(AdmissionTicketPage, xwyyzkzdy_print), 成绩查询(DegreeEnglishScoreQueryPage), 成绩录入(ScoreEntryPage), 桌面标签打印(applyPrint_zmb, 由报名结果页打开); 招生: 入学考试成绩查询(Admissions2/cjSearch), 数据导入字段对照(DataImportManagePage), 专业学位新生导入(dataimpzyxws), 全日制专业学位新生导入(dataimpzyxws_qrz), 入学考试成绩导入(dataimpcscj), 学历硕士新生导入(dataimpxlss), 学历博士新生导入(dataimpxlbs), 同等学力硕士导入(TdxlssDataImportPage), 同等学力博士导入(UploadImportPage), 硕士入学英语成绩导入(ScoreImportPage), 照片批量上传(zpplsc).</summary>
[Collection("site")]
public class ScholarshipEnglishTests
{
	/// <summary>
	/// Adds C7 three times: with no name it is refused, with a name it is stored, and a second add
	/// under the same code is refused even with a different name, so uniqueness rests on the code
	/// alone. In edit mode only the name and remark can change, so C7 stays the key, and the blank
	/// txtbz1 shows as an empty cell.
	/// </summary>
	[Fact]
	public void ScholarshipCategoriesAreAddedEditedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		// Each test first checks that the left menu for its ma value links the page into the main
		// frame, so a page that works but is missing from the menu still fails.
		Assert.Contains("<a href=\"Scholarship/ScholarshipCategoryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/ScholarshipCategoryPage.aspx");
		// Cmd searches b.Html for the text after, then for the first __doPostBack link after it
		// whose target ends in $id; the HTML-encoded quotes (&#39;) come from the rendered link.
		// For a link rendered as __doPostBack(&#39;g$ctl02$btnEdit&#39;,&#39;&#39;), Cmd returns
		// "$g$ctl02$btnEdit", the same "$" form used for targets such as "$cmdAdd". With after
		// empty it takes the first link on the page with that id. If nothing matches, the group is
		// empty and only "$" is returned.
		Assert.Contains("alert('请输入分配奖学金类别名称!')", b.Post(new() { ["txtlbdm"] = "C7" }, Cmd(b, "", "btnAdd")));
		// The page is fetched again after each expected alert, so the next post starts from the
		// page as first served and not from the alert response.
		b.Get("Scholarship/ScholarshipCategoryPage.aspx");
		b.Post(new() { ["txtlbdm"] = "C7", ["txtlbmc"] = "测试奖", ["txtbz"] = "备" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("lbllbdm\">C7</span></td><td>测试奖</td><td>备</td>", b.Html);
		Assert.Contains("alert('不能输入重复的奖学金代码!')", b.Post(new() { ["txtlbdm"] = "C7", ["txtlbmc"] = "重复" }, Cmd(b, "", "btnAdd")));
		b.Get("Scholarship/ScholarshipCategoryPage.aspx");
		// The angle brackets in ">C7<" tie the match to a cell holding exactly C7 and not to a
		// longer value that contains it. In edit mode the row's inputs carry a 1 suffix (txtlbmc1,
		// txtbz1), and the next post fills those fields.
		b.Post(new(), Cmd(b, ">C7<", "btnEdit"));
		b.Post(new() { ["txtlbmc1"] = "改名奖", ["txtbz1"] = "" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("lbllbdm\">C7</span></td><td>改名奖</td><td></td>", b.Html);
		// LinkButton1 is the row's delete link on this grid and on the other grids in this class.
		// After the post the code no longer appears anywhere in the page.
		b.Post(new(), Cmd(b, ">C7<", "LinkButton1"));
		Assert.DoesNotContain(">C7<", b.Html);
	}

	/// <summary>
	/// Unlike the category page, the code itself can be edited here. txtdm1 takes X8 in place of
	/// X7, so the later delete has to find the row by the new code X8.
	/// </summary>
	[Fact]
	public void CampusesAreAddedRecodedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"DegreeEnglish/CampusCodePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("DegreeEnglish/CampusCodePage.aspx");
		Assert.Contains("alert('校区名称不可为空!')", b.Post(new() { ["txtdm"] = "X7" }, Cmd(b, "", "btnAdd")));
		b.Get("DegreeEnglish/CampusCodePage.aspx");
		b.Post(new() { ["txtdm"] = "X7", ["txtmc"] = "东校区" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("lbldm\">X7</span></td><td>东校区</td>", b.Html);
		Assert.Contains("alert('代码不可重复，请确定后输入!')", b.Post(new() { ["txtdm"] = "X7", ["txtmc"] = "重复" }, Cmd(b, "", "btnAdd")));
		b.Get("DegreeEnglish/CampusCodePage.aspx");
		b.Post(new(), Cmd(b, ">X7<", "btnEdit"));
		b.Post(new() { ["txtdm1"] = "X8", ["txtmc1"] = "西校区" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("lbldm\">X8</span></td><td>西校区</td>", b.Html);
		b.Post(new(), Cmd(b, ">X8<", "LinkButton1"));
		Assert.DoesNotContain(">X8<", b.Html);
	}

	[Fact]
	public void CampusUnitsAreAddedRecodedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"DegreeEnglish/CampusUnitMaintenance.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("DegreeEnglish/CampusUnitMaintenance.aspx");
		// Only a missing code is checked here. Posting just txtmc must draw the empty-code alert,
		// and no duplicate-code case is tried on this page.
		Assert.Contains("alert('校内单位代码不可为空!')", b.Post(new() { ["txtmc"] = "无码" }, Cmd(b, "", "btnAdd")));
		b.Get("DegreeEnglish/CampusUnitMaintenance.aspx");
		b.Post(new() { ["txtdm"] = "U7", ["txtmc"] = "外语学院" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("lbldm\">U7</span></td><td>外语学院</td>", b.Html);
		b.Post(new(), Cmd(b, ">U7<", "btnEdit"));
		b.Post(new() { ["txtdm1"] = "U8", ["txtmc1"] = "文学院" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("lbldm\">U8</span></td><td>文学院</td>", b.Html);
		b.Post(new(), Cmd(b, ">U8<", "LinkButton1"));
		Assert.DoesNotContain(">U8<", b.Html);
	}

	[Fact]
	public void TeachingBuildingsBelongToACampus()
	{
		// Two campuses are seeded so the building can be moved from one to the other. The grid
		// shows the campus by its dmmc text from dm_xq, not by the drpxqbm code that was posted.
		Site.Sql("insert into dm_xq (dm, dmmc) values ('B1', N'南校区'), ('B2', N'北校区')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"DegreeEnglish/TeachingBuildingMaintenance.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("DegreeEnglish/TeachingBuildingMaintenance.aspx");
		Assert.Contains("alert('教学楼名称不可为空!')", b.Post(new() { ["txtjxlbm"] = "J7", ["drpxqbm"] = "B1" }, Cmd(b, "", "btnAdd")));
		b.Get("DegreeEnglish/TeachingBuildingMaintenance.aspx");
		b.Post(new() { ["txtjxlbm"] = "J7", ["drpxqbm"] = "B1", ["txtmc"] = "一号楼" }, Cmd(b, "", "btnAdd"));
		// Assert.Matches with [^\"]* accepts whatever generated id prefix the grid puts before
		// lbljxlbm1. The campus name cell must come directly before the building code.
		Assert.Matches("<td>南校区</td><td><span id=\"[^\"]*lbljxlbm1\">J7</span></td><td>一号楼</td>", b.Html);
		Assert.Contains("alert('教学楼编码不可重复，请确定后输入!')", b.Post(new() { ["txtjxlbm"] = "J7", ["drpxqbm"] = "B1", ["txtmc"] = "又一" }, Cmd(b, "", "btnAdd")));
		b.Get("DegreeEnglish/TeachingBuildingMaintenance.aspx");
		b.Post(new(), Cmd(b, ">J7<", "btnEdit"));
		Assert.Contains("<option selected=\"selected\" value=\"B1\">", b.Html);	// 编辑行选中原校区
		// The update posts the campus, code and name together in one request. The row moves to B2
		// and is recoded from J7 to J8, so the delete afterwards looks the row up under J8.
		b.Post(new() { ["drpxqbm1"] = "B2", ["txtjxlbm1"] = "J8", ["txtmc1"] = "二号楼" }, Cmd(b, "", "btnUpdate"));
		Assert.Matches("<td>北校区</td><td><span id=\"[^\"]*lbljxlbm1\">J8</span></td><td>二号楼</td>", b.Html);
		b.Post(new(), Cmd(b, ">J8<", "LinkButton1"));
		Assert.DoesNotContain(">J8<", b.Html);
	}

	[Fact]
	public void InvigilatorsAreAddedEditedAndDeleted()
	{
		// The drpxndw values V1 and V2 are seeded in dm_xndw, and the grid shows their dmmc names.
		// Invigilators have no code column, so Cmd finds their rows by the person's name.
		Site.Sql("insert into dm_xndw (dm, dmmc) values ('V1', N'数学系'), ('V2', N'物理系')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"DegreeEnglish/InvigilatorMaintenance.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("DegreeEnglish/InvigilatorMaintenance.aspx");
		// Posting only the unit, with no txtxm, must be refused with the empty-invigilator alert.
		Assert.Contains("alert('监考人员不可为空!')", b.Post(new() { ["drpxndw"] = "V1" }, Cmd(b, "", "btnAdd")));
		b.Get("DegreeEnglish/InvigilatorMaintenance.aspx");
		b.Post(new() { ["drpxndw"] = "V1", ["txtxm"] = "监考甲", ["txtbz"] = "主监" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("</span>数学系</td><td>监考甲</td><td>主监</td>", b.Html);
		b.Post(new(), Cmd(b, "监考甲", "btnEdit"));
		// The row is found by 监考甲, then the unit, name and remark are all replaced. The delete
		// that follows has to use the new name 监考乙.
		b.Post(new() { ["drpxndw1"] = "V2", ["txtxm1"] = "监考乙", ["txtbz1"] = "" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("</span>物理系</td><td>监考乙</td><td></td>", b.Html);
		b.Post(new(), Cmd(b, "监考乙", "LinkButton1"));
		Assert.DoesNotContain("监考乙", b.Html);
	}

	[Fact]
	public void ExamPeriodsAreAddedSearchedEditedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"DegreeEnglish/ExamPeriodPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("DegreeEnglish/ExamPeriodPage.aspx");
		// kq is the base set of period fields, and each later post copies it with new(kq) and
		// overrides one key through the indexer initializer. The dictionary itself is never
		// changed. As given, its end-of-registration date 2031-03-01 is earlier than its start
		// date 2031-03-10.
		var kq = new Dictionary<string, string> { ["txtkqbh"] = "K71", ["txtkqmc"] = "七一考期", ["txttknf"] = "2031", ["txtksbkrq"] = "2031-03-10", ["txtjsbkrq"] = "2031-03-01", ["txtksrq"] = "2031-05-10", ["txtkssj"] = "09:00" };
		// The base fields, sent unchanged, trip the date-order check: 2031-03-01 comes before
		// 2031-03-10.
		Assert.Contains("alert('结束报名时间小于开始报名时间!')", b.Post(kq, Cmd(b, "", "btnAdd")));
		b.Get("DegreeEnglish/ExamPeriodPage.aspx");
		// The dates are still out of order here, but the alert shown is the empty-time one, so the
		// page checks for a missing exam time before it compares the dates.
		Assert.Contains("alert('考试时间不能为空!')", b.Post(new(kq) { ["txtkssj"] = "" }, Cmd(b, "", "btnAdd")));
		b.Get("DegreeEnglish/ExamPeriodPage.aspx");
		// Moving the end date to 2031-03-20 puts it after the 2031-03-10 start, so the add
		// succeeds. The grid then shows every field in the order it was typed.
		b.Post(new(kq) { ["txtjsbkrq"] = "2031-03-20" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("lblkqbh\">K71</span></td><td>七一考期</td><td>2031</td><td>2031-03-10</td><td>2031-03-20</td><td>2031-05-10</td><td>09:00</td>", b.Html);
		Assert.Contains("alert('考期编号重复!')", b.Post(new(kq) { ["txtjsbkrq"] = "2031-03-20" }, Cmd(b, "", "btnAdd")));
		b.Get("DegreeEnglish/ExamPeriodPage.aspx");
		// Image2.x is the search image button. The term 七一 is only part of 七一考期, and the count (1)
		// shows that the search matches part of the number or name.
		b.Post(new() { ["txtkqbhmc"] = "七一" }, "Image2.x");
		Assert.Contains("信息共有：(1)条", b.Html);
		b.Post(new(), Cmd(b, ">K71<", "btnEdit"));
		// The same post clears txtkqbhmc and changes the number and name through the edit-row
		// fields. The tknf value 2031 still shows afterwards, so fields that are not posted keep
		// their stored values.
		b.Post(new() { ["txtkqbhmc"] = "", ["txtkqbh1"] = "K72", ["txtkqmc1"] = "七二考期" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("lblkqbh\">K72</span></td><td>七二考期</td><td>2031</td>", b.Html);
		b.Post(new(), Cmd(b, ">K72<", "LinkButton1"));
		Assert.DoesNotContain(">K72<", b.Html);
	}

	[Fact]
	public void QuestionTypesAreAddedSearchedEditedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"DegreeEnglish/QuestionTypeSettingsPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("DegreeEnglish/QuestionTypeSettingsPage.aspx");
		// The question range runs from 1 to 20 with 20 questions. txtzfs is left empty so that the
		// first add fails on the total score.
		var tx = new Dictionary<string, string> { ["txttxbh"] = "T71", ["txttxmc"] = "阅读理解", ["txtksth"] = "1", ["txtjsth"] = "20", ["txtts"] = "20", ["txtzfs"] = "" };
		Assert.Contains("alert('总分数不能为空!')", b.Post(tx, Cmd(b, "", "btnAdd")));
		b.Get("DegreeEnglish/QuestionTypeSettingsPage.aspx");
		b.Post(new(tx) { ["txtzfs"] = "40" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("lbltxbh\">T71</span></td><td>阅读理解</td><td>1</td><td>20</td><td>20</td><td>40", b.Html);
		Assert.Contains("alert('题型编号重复!')", b.Post(new(tx) { ["txtzfs"] = "40" }, Cmd(b, "", "btnAdd")));
		b.Get("DegreeEnglish/QuestionTypeSettingsPage.aspx");
		// SearchTextBox holds the term on this page in place of txtkqbhmc. 阅读 matches part of the
		// name 阅读理解, and one row is listed.
		b.Post(new() { ["SearchTextBox"] = "阅读" }, "Image2.x");
		Assert.Contains("信息共有：(1)条", b.Html);
		b.Post(new(), Cmd(b, ">T71<", "btnEdit"));
		// The count drops to 10 while the range stays 1 to 20, and the update is still accepted.
		// So the page does not require the count to equal jsth − ksth + 1, here 20.
		b.Post(new() { ["SearchTextBox"] = "", ["txttxbh1"] = "T72", ["txttxmc1"] = "完形填空", ["txtts1"] = "10" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("lbltxbh\">T72</span></td><td>完形填空</td><td>1</td><td>20</td><td>10</td>", b.Html);
		b.Post(new(), Cmd(b, ">T72<", "LinkButton1"));
		Assert.DoesNotContain(">T72<", b.Html);
	}

	[Fact]
	public void FacultyScholarshipsAreRecordedQueriedEditedAndDeleted()
	{
		// The student FS001 is seeded with yxsh FS1, a faculty named in py_xs. The edit page shows
		// the student's name and that faculty's name, and two award levels, FJ1 and FJ2, are
		// available.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('FS1', N'奖助学院')");
		Site.Sql("insert into xj (xh, xm, yxsh, nj) values ('FS001', N'院奖生', 'FS1', '2093')");
		Site.Sql("insert into dm_yxjxj (jldm, jlmc) values ('FJ1', N'院一等奖'), ('FJ2', N'院二等奖')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scholarship/FacultyScholarshipList.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/FacultyScholarshipList.aspx");
		// On the list page, $cmdAdd takes the browser to the edit page, and the URL assertion
		// confirms the redirect. The "$StudentIdBox" posts that follow raise the text box's own
		// change postback, which looks up the number typed.
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("/FacultyScholarshipEdit.aspx", b.Url.AbsolutePath);
		Assert.Contains("alert('没有该学生的记录！')", b.Post(new() { ["StudentIdBox"] = "FS999" }, "$StudentIdBox"));
		b.Post(new() { ["StudentIdBox"] = "FS001" }, "$StudentIdBox");
		Assert.Contains("value=\"院奖生\"", b.Html);
		Assert.Contains("value=\"奖助学院\"", b.Html);
		// A level and an amount without a date are refused. The message names both the amount and
		// the date, so the page checks them together.
		Assert.Contains("alert('请填写获奖金额及获奖时间！')", b.Post(new() { ["AwardLevelList"] = "FJ1", ["AmountBox"] = "800" }, "$cmdAdd"));
		b.Post(new() { ["AwardLevelList"] = "FJ1", ["AmountBox"] = "800", ["AwardDateBox"] = "2093-06-01", ["RemarkBox"] = "优秀" }, "$cmdAdd");
		Assert.EndsWith("/FacultyScholarshipList.aspx", b.Url.AbsolutePath);
		b.Post(new() { ["dronj"] = "2093", ["YearList"] = "2093" }, "cmdQuery.x");
		Assert.Contains("信息列表：共1人", b.Html);
		// (\\.00)? lets the amount render with or without two decimals. The row ends with "admin,"
		// after the date, so the user who saved the row appears in the list after the date.
		Assert.Matches("<td>FS001</td><td>院奖生</td><td>奖助学院</td><td>[^<]*</td><td>院一等奖</td><td>800(\\.00)?</td><td>2093-06-01</td><td>admin,", b.Html);
		// Edit opens the edit page with an id in the query string and preselects the stored level
		// FJ1. Saving again with $cmdAdd then updates that record rather than adding a second one,
		// as the later delete leaves 0 rows.
		b.Post(new(), Cmd(b, "FS001", "btnEdit"));
		Assert.Contains("FacultyScholarshipEdit.aspx?id=", b.Url.PathAndQuery);
		Assert.Contains("<option selected=\"selected\" value=\"FJ1\">", b.Html);
		b.Post(new() { ["AwardLevelList"] = "FJ2", ["AmountBox"] = "500" }, "$cmdAdd");
		b.Post(new() { ["dronj"] = "2093" }, "cmdQuery.x");
		Assert.Matches("<td>FS001</td><td>院奖生</td><td>奖助学院</td><td>[^<]*</td><td>院二等奖</td><td>500(\\.00)?</td>", b.Html);
		b.Post(new(), Cmd(b, "FS001", "LinkButton1"));
		Assert.Contains("信息列表：共0人", b.Html);
	}

	[Fact]
	public void SpecialScholarshipsAreRecordedQueriedEditedAndDeleted()
	{
		// The special-scholarship pages type the award name and level as free text, unlike the
		// faculty pages, which pick the level from dm_yxjxj.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('ZS1', N'专项学院')");
		Site.Sql("insert into xj (xh, xm, yxsh, nj) values ('ZS001', N'专项生', 'ZS1', '2094')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scholarship/ScholarshipListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/ScholarshipListPage.aspx");
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("/ScholarshipEditPage.aspx", b.Url.AbsolutePath);
		b.Post(new() { ["txtxh"] = "ZS001" }, "$txtxh");
		Assert.Contains("value=\"专项生\"", b.Html);
		// Name, amount and date are given but txtjldj is missing. The single combined alert lists
		// all four required fields.
		Assert.Contains("alert('请填写获奖名称、获奖等级、获奖金额及获奖时间！')", b.Post(new() { ["txtjlmc"] = "科技奖", ["txtjlje"] = "300", ["txtjlsj"] = "2094-05-01" }, "$cmdAdd"));
		b.Post(new() { ["txtjlmc"] = "科技奖", ["txtjldj"] = "一等", ["txtjlje"] = "300", ["txtjlsj"] = "2094-05-01" }, "$cmdAdd");
		Assert.EndsWith("/ScholarshipListPage.aspx", b.Url.AbsolutePath);
		b.Post(new() { ["dronj"] = "2094" }, "cmdQuery.x");
		Assert.Matches("<td>ZS001</td><td>专项生</td><td>专项学院</td><td>[^<]*</td><td>科技奖</td><td>一等</td><td>300(\\.00)?</td><td>2094-05-01</td>", b.Html);
		b.Post(new(), Cmd(b, "ZS001", "btnEdit"));
		Assert.Contains("value=\"科技奖\"", b.Html);
		// In edit mode only the level and amount are posted. The name 科技奖 is still in the form and
		// is saved unchanged.
		b.Post(new() { ["txtjldj"] = "特等", ["txtjlje"] = "600" }, "$cmdAdd");
		b.Post(new() { ["dronj"] = "2094" }, "cmdQuery.x");
		Assert.Matches("<td>科技奖</td><td>特等</td><td>600(\\.00)?</td>", b.Html);
		b.Post(new(), Cmd(b, "ZS001", "LinkButton1"));
		Assert.Contains("信息列表：共0人", b.Html);
	}

	[Fact]
	public void AllowancesAreAuditedAndUnaudited()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('SA1', N'津贴学院')");
		Site.Sql("insert into xk_dsxx (dsbh, dsxm, yxsh) values ('SAD1', N'津贴导师', 'SA1')");
		// SA001 belongs to tutor SAD1 and SA002 has no tutor. Both have allowance rows with shbj
		// '0', so neither is audited when the test starts.
		Site.Sql("insert into xj (xh, xm, yxsh, nj, dsbh) values ('SA001', N'津贴生', 'SA1', '2095', 'SAD1'), ('SA002', N'别的生', 'SA1', '2095', '')");
		Site.Sql("insert into dm_zyjtlb (lbdm, lbmc) values ('SJ1', N'助研津贴')");
		Site.Sql("insert into jxj_zyjt (xh, jtlb, kssj, jssj, yfcje, hjcje, kh, bz, shbj) values ('SA001', 'SJ1', '2095-03-01', '2095-12-31', 1200, 100, '6222', N'按月', '0'), ('SA002', 'SJ1', '2095-03-01', '2095-12-31', 900, 0, '6223', '', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scholarship/ScholarshipAuditPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/ScholarshipAuditPage.aspx");
		// Posting the partial tutor number SAD through the box's change event fills TutorDrop with
		// the matching tutors, shown as number and name.
		b.Post(new() { ["TutorIdBox"] = "SAD" }, "$TutorIdBox");
		Assert.Contains("<option value=\"SAD1\">SAD1 津贴导师</option>", b.Html);
		// Grade 2095 together with tutor SAD1 leaves only SA001, because SA002's dsbh is empty.
		// The dates show as year and month, and the last cell is the shbj value 0.
		b.Post(new() { ["GradeDrop"] = "2095", ["TutorDrop"] = "SAD1" }, "cmdQuery.x");
		Assert.Contains("信息列表：共1人", b.Html);
		Assert.Matches("<td>SA001</td><td>津贴生</td><td>津贴学院</td><td>[^<]*</td><td>助研津贴</td><td>2095年03月</td><td>2095年12月</td><td>1200(\\.00)?</td><td>100(\\.00)?</td><td>6222</td><td>按月</td><td>0</td>", b.Html);
		// Linkbutton1 audits the row: its last cell turns to 1 and a cancel-audit link appears.
		b.Post(new(), Cmd(b, "SA001", "Linkbutton1"));
		Assert.Contains("<td>按月</td><td>1</td>", b.Html);
		Assert.Contains("取消审核", b.Html);
		// With the tutor filter cleared, the unaudited radio lists only SA002. The audited radio
		// then lists SA001, and Linkbutton2 undoes its audit, so the audited list becomes empty.
		b.Post(new() { ["TutorIdBox"] = "", ["sh"] = "rdowsh" }, "$rdowsh");
		Assert.Contains("信息列表：共1人", b.Html);	// 只剩未审核的 SA002
		Assert.Contains("<td>SA002</td>", b.Html);
		b.Post(new() { ["sh"] = "rdoysh" }, "$rdoysh");
		Assert.Contains("<td>SA001</td>", b.Html);
		b.Post(new(), Cmd(b, "SA001", "Linkbutton2"));
		Assert.Contains("信息列表：共0人", b.Html);
	}

	[Fact]
	public void CertificatesAreNumberedForPassedStudentsAndPrinted()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('AT1', N'证书学院')");
		// Three students take period K81 with scores of 75, 50 and 80. Only two of them pass,
		// which is what the later certificate numbers and the passed-only count of 2 rest on.
		Site.Sql("insert into xj (xh, xm, xb, nj, yxsh, sfzh) values ('AT001', N'证书甲', N'男', '2096', 'AT1', '110'), ('AT002', N'证书乙', N'女', '2096', 'AT1', '120'), ('AT003', N'证书丙', N'男', '2096', 'AT1', '130')");
		Site.Sql("insert into yytk_kq (kqbh, kqmc, tknf, ksbkrq, jsbkrq, ksrq, kssj) values ('K81', N'八一考期', '2096', '2096-03-01', '2096-03-20', '2096-05-10', '09:00')");
		Site.Sql("insert into yytk_bxcj (kqbh, xh, xm, zkzh, kscj, cxcj) values ('K81', 'AT001', N'证书甲', 'Z1', 75, 75), ('K81', 'AT002', N'证书乙', 'Z2', 50, 50), ('K81', 'AT003', N'证书丙', 'Z3', 80, 80)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"DegreeEnglish/AdmissionTicketPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("DegreeEnglish/AdmissionTicketPage.aspx");
		// On this page, posting BtnCancel.x with dlistxq set is what lists the period's students:
		// all three of them.
		b.Post(new() { ["dlistxq"] = "K81" }, "BtnCancel.x");
		Assert.Contains("记录数共有：(3)条", b.Html);
		// Numbering gives the passing students the period number followed by a four-digit
		// sequence. AT001 (75) gets K810001, AT003 (80) gets K810002, and AT002 (50) is skipped
		// with an empty cell.
		Assert.Contains("alert('编排成功')", b.Post(new() { ["dlistxq"] = "K81" }, "ArrangeButton"));
		Assert.Matches("<td>AT001</td><td>证书甲</td><td>男</td><td>2096</td><td>证书学院</td><td>[^<]*</td><td>110</td><td>Z1</td><td>75</td><td>75</td><td>K810001</td>", b.Html);
		Assert.Contains("<td>50</td><td>&nbsp;</td>", b.Html);	// 不及格者无证书号
		Assert.Contains("<td>80</td><td>K810002</td>", b.Html);
		b.Post(new() { ["PassedOnlyCheckBox"] = "on" }, "BtnCancel.x");
		Assert.Contains("记录数共有：(2)条", b.Html);
		// Printing with no checkbox ticked only raises the alert.
		Assert.Contains("alert('请选择要打印的学生!')", b.Post(new(), "$linkPrint"));
		// With Singleline, .*? runs across line breaks from AT003's cell to the first chkSel
		// checkbox after it. That checkbox's name is posted as on to select AT003.
		var chk = Regex.Match(b.Html, "AT003</td>.*?name=\"([^\"]*chkSel)\"", RegexOptions.Singleline).Groups[1].Value;
		Assert.Contains("window.open('xwyyzkzdy_print.aspx')", b.Post(new() { [chk] = "on" }, "$linkPrint"));
		// The print page is fetched by a plain GET with no query string, yet it holds the student
		// picked in the previous post. So the selection is carried from the previous post and not
		// in the URL. The cells contain the student's name and certificate number.
		b.Get("DegreeEnglish/xwyyzkzdy_print.aspx");
		Assert.Contains("cWeb.SetCellString(7,14,0,'2096'); cWeb.SetCellString(9,14,0,'5'); cWeb.SetCellString(5,14,0,'证书丙'); cWeb.SetCellString(5,23,0,'K810002');", b.Html);
		b.Get("DegreeEnglish/AdmissionTicketPage.aspx");
		b.Post(new() { ["dlistxq"] = "K81" }, "BtnCancel.x");
		// After the delete the period lists two students, and AT002 is gone from the page.
		b.Post(new(), Cmd(b, "AT002", "LinkButton1"));
		Assert.Contains("记录数共有：(2)条", b.Html);
		Assert.DoesNotContain("AT002", b.Html);
	}

	[Fact]
	public void DegreeEnglishScoresAreQueriedExportedAndDeleted()
	{
		// Two faculties sit for period K91. The faculty filter then narrows the list from 2 rows
		// to 1.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('EQ1', N'成绩学院'), ('EQ2', N'别的学院')");
		Site.Sql("insert into xj (xh, xm, xb, nj, yxsh) values ('EQ001', N'查分甲', N'女', '2097', 'EQ1'), ('EQ002', N'查分乙', N'男', '2097', 'EQ2')");
		Site.Sql("insert into yytk_kq (kqbh, kqmc, tknf) values ('K91', N'九一考期', '2097')");
		Site.Sql("insert into yytk_bxcj (kqbh, xh, xm, zkzh, kscj, cxcj) values ('K91', 'EQ001', N'查分甲', 'Q1', 66, 66), ('K91', 'EQ002', N'查分乙', 'Q2', 58, 58)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"DegreeEnglish/DegreeEnglishScoreQueryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("DegreeEnglish/DegreeEnglishScoreQueryPage.aspx");
		Assert.Contains("<option value=\"EQ1\">成绩学院</option>", b.Html);	// 院系取自报名者
		b.Post(new() { ["dlistxq"] = "K91" }, "BtnCancel.x");
		Assert.Contains("记录数共有：(2)条", b.Html);
		b.Post(new() { ["dlistxq"] = "K91", ["FacultyList"] = "EQ1" }, "BtnCancel.x");
		Assert.Contains("记录数共有：(1)条", b.Html);
		Assert.Matches("<td>EQ001</td><td>查分甲</td><td>女</td><td>2097</td><td>成绩学院</td><td>[^<]*</td><td>[^<]*</td><td>Q1</td><td>66</td><td>66</td>", b.Html);
		// $lnkToExcel answers with a script that points at a 学位英语.dbf file under an /out/ folder.
		// \\w+ accepts any single path segment in between.
		Assert.Matches("/out/\\w+/学位英语.dbf'\\)", b.Post(new(), "$lnkToExcel"));
		// The faculty filter is cleared first so that EQ002 is listed again and can be deleted.
		// That leaves 1 row.
		b.Post(new() { ["FacultyList"] = "" }, "BtnCancel.x");
		b.Post(new(), Cmd(b, "EQ002", "LinkButton1"));
		Assert.Contains("记录数共有：(1)条", b.Html);
		Assert.DoesNotContain("EQ002", b.Html);
	}

	[Fact]
	public void GeneralScholarshipStandardsAreNumberedEditedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scholarship/AllocationStandardSettings.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/AllocationStandardSettings.aspx");
		// A name and an amount without the start of the work-years range are refused.
		Assert.Contains("alert('请输入工作年限开始日期!')", b.Post(new() { ["txtfpszmc"] = "标准甲", ["txtfped"] = "1000" }, Cmd(b, "", "btnAdd")));
		b.Get("Scholarship/AllocationStandardSettings.aspx");
		b.Post(new() { ["txtfpszmc"] = "标准甲", ["txtfped"] = "1000", ["txtgznxq"] = "1", ["txtgznxz"] = "3", ["txtbz"] = "一至三年" }, Cmd(b, "", "btnAdd"));
		// The regex captures the generated code, a 1 followed by at least two digits. The captured
		// code is reused later to show that editing keeps it.
		var m = Regex.Match(b.Html, "<td>(1\\d\\d+)</td><td>标准甲</td><td>1000(\\.00)?</td><td>1</td><td>3</td><td>一至三年</td>");
		Assert.True(m.Success, b.Html);	// 代码自 101 起依次编
		b.Post(new(), Cmd(b, "标准甲", "btnEdit"));
		// Only the name and amount change in the edit. The work-years range 1 to 3 stays as it
		// was.
		b.Post(new() { ["txtfpszmc1"] = "标准乙", ["txtfped1"] = "1500" }, Cmd(b, "", "btnUpdate"));
		Assert.Matches("<td>" + m.Groups[1].Value + "</td><td>标准乙</td><td>1500(\\.00)?</td><td>1</td><td>3</td>", b.Html);
		b.Post(new(), Cmd(b, "标准乙", "LinkButton1"));
		Assert.DoesNotContain("标准乙", b.Html);
	}

	[Fact]
	public void FacultyScholarshipQuotasAreNumberedWithinTheirCategory()
	{
		// Category 27 is made up for this test so that its quota codes are predictable. lb '0' is
		// set as in the other seeded categories.
		Site.Sql("insert into dm_jxjlbdmb (lbdm, lbmc, lb) values ('27', N'名额奖', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scholarship/AwardAllocationSettings.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/AwardAllocationSettings.aspx");
		// cmdQuery.x with AwardCategoryList 27 selects the category, so the rows added next belong
		// to it. After the alert the test queries again, instead of using Get, so that 27 stays
		// selected.
		b.Post(new() { ["AwardCategoryList"] = "27" }, "cmdQuery.x");
		Assert.Contains("alert('请输入要求人数!')", b.Post(new() { ["AwardCategoryList"] = "27", ["txtfpszmc"] = "名额甲", ["txtfped"] = "800" }, Cmd(b, "", "btnAdd")));
		b.Post(new() { ["AwardCategoryList"] = "27" }, "cmdQuery.x");
		b.Post(new() { ["txtfpszmc"] = "名额甲", ["txtfped"] = "800", ["txtyqrs"] = "5" }, Cmd(b, "", "btnAdd"));
		b.Post(new() { ["txtfpszmc"] = "名额乙", ["txtfped"] = "500", ["txtyqrs"] = "9" }, Cmd(b, "", "btnAdd"));
		// Codes are the category code followed by a sequence number. The first quota under 27 gets
		// 271 and the second gets 272.
		Assert.Matches("<td>271</td><td>名额甲</td><td>800(\\.00)?</td><td>5</td>", b.Html);
		Assert.Matches("<td>272</td><td>名额乙</td><td>500(\\.00)?</td><td>9</td>", b.Html);
		b.Post(new(), Cmd(b, ">271<", "btnEdit"));
		// Only the required count is posted in edit mode. The name and amount of 271 stay the
		// same.
		b.Post(new() { ["txtyqrs1"] = "6" }, Cmd(b, "", "btnUpdate"));
		Assert.Matches("<td>271</td><td>名额甲</td><td>800(\\.00)?</td><td>6</td>", b.Html);
		b.Post(new(), Cmd(b, ">272<", "LinkButton1"));
		Assert.DoesNotContain("名额乙", b.Html);
		Site.Sql("delete from dm_jxjlbdmb where lbdm='27'");	// 奖学金分类的下拉框以第一类为默认
	}

	[Fact]
	public void SpecialScholarshipStandardsAreAddedEditedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scholarship/zxjxjyxfp.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/zxjxjyxfp.aspx");
		// bz lists every field of a standard. txtsb is blank so that the first add fails on that
		// amount, and the copy with new(bz) then supplies 1500.
		var bz = new Dictionary<string, string> { ["txtfpszmc"] = "科研专项", ["txtslz"] = "校友会", ["txtyqrs"] = "10", ["txtfpzed"] = "10000", ["txtssbzed"] = "1000", ["txtbsbzed"] = "2000", ["txtsb"] = "", ["txtbz"] = "" };
		Assert.Contains("alert('请输入硕博额度!')", b.Post(bz, Cmd(b, "", "btnAdd")));
		b.Get("Scholarship/zxjxjyxfp.aspx");
		b.Post(new(bz) { ["txtsb"] = "1500" }, Cmd(b, "", "btnAdd"));
		// Generated codes for special standards start with 4. The captured code is reused after
		// the edit.
		var m = Regex.Match(b.Html, "<td>(4\\d+)</td><td>科研专项</td><td>校友会</td><td>10</td><td>10000(\\.00)?</td><td>1000(\\.00)?</td><td>2000(\\.00)?</td><td>1500(\\.00)?</td>");
		Assert.True(m.Success, b.Html);
		b.Post(new(), Cmd(b, "科研专项", "btnEdit"));
		b.Post(new() { ["txtfpzed1"] = "12000" }, Cmd(b, "", "btnUpdate"));
		Assert.Matches("<td>" + m.Groups[1].Value + "</td><td>科研专项</td><td>校友会</td><td>10</td><td>12000(\\.00)?</td>", b.Html);
		b.Post(new(), Cmd(b, "科研专项", "LinkButton1"));
		Assert.DoesNotContain("科研专项", b.Html);
	}

	[Fact]
	public void SpecialScholarshipQuotasAreSharedOutToCollegesWithinTheTotal()
	{
		// Standard 4801 allows 5000 in all, at 1000 per master student (ssbzed), 2000 per doctoral
		// student (bsbzed) and 1500 per sbbzed place. These figures drive the checks that follow.
		Site.Sql("insert into dm_zxjxjfpbzszb (fpszdm, fpszmc, yqrs, fpzed, ssbzed, bsbzed, sbbzed) values ('4801', N'院系专项', 5, 5000, 1000, 2000, 1500)");
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('CA1', N'分配学院')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scholarship/zxjxjsblr.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/zxjxjsblr.aspx");
		// $add with no YearInput is refused. With a year it shows the standard's total and
		// per-person amounts.
		Assert.Contains("alert('分配年度不可为空!')", b.Post(new() { ["TypeSelector"] = "4801" }, "$add"));
		b.Post(new() { ["TypeSelector"] = "4801", ["YearInput"] = "2098" }, "$add");
		Assert.Matches("奖学金项目金额共：5000(\\.00)?<font color=red>元</font>分配标准：博士2000(\\.00)?<font color=red>元/人</font>硕士1000(\\.00)?", b.Html);
		// 5 masters and 1 doctor come to 5×1000 + 1×2000 = 7000, which is more than the 5000
		// total, so the share is refused.
		Assert.Contains("alert('输入的博士金额、硕士金额、硕博金额与总金额不符，请重新输入!')", b.Post(new() { ["droyxsh"] = "CA1", ["txtssrs"] = "5", ["txtbsrs"] = "1" }, Cmd(b, "", "btnAdd")));
		// The standard and year are posted again with $add so that the share form is shown again
		// before the valid add.
		b.Post(new() { ["TypeSelector"] = "4801", ["YearInput"] = "2098" }, "$add");
		b.Post(new() { ["droyxsh"] = "CA1", ["txtssrs"] = "2", ["txtbsrs"] = "1", ["txtsbrs"] = "" }, Cmd(b, "", "btnAdd"));
		// 2 masters and 1 doctor come to 2×1000 + 1×2000 = 4000, which is within 5000. The row
		// shows the counts, then 2000, 2000, an empty third amount and the 4000 total.
		Assert.Matches("<td>2098</td><td><span id=\"[^\"]*\">分配学院</span></td><td>2</td><td>1</td><td></td><td>2000(\\.00)?</td><td>2000(\\.00)?</td><td>&nbsp;</td><td>4000(\\.00)?</td>", b.Html);
		b.Post(new(), Cmd(b, "分配学院</span></td>", "btnEdit"));
		b.Post(new() { ["droyxsh1"] = "CA1", ["txtssrs1"] = "1", ["txtbsrs1"] = "0", ["txtsbrs1"] = "2" }, Cmd(b, "", "btnUpdate"));
		// 1 master, 0 doctors and 2 places at 1500 come to 1000 + 0 + 3000 = 4000, which again
		// stays within the 5000 total.
		Assert.Matches("<td>2098</td><td><span id=\"[^\"]*\">分配学院</span></td><td>1</td><td>0</td><td>2</td><td>1000(\\.00)?</td><td>0(\\.00)?</td><td>3000(\\.00)?</td><td>4000(\\.00)?</td>", b.Html);
		b.Post(new(), Cmd(b, "分配学院</span></td>", "LinkButton1"));
		Assert.DoesNotContain(">分配学院</span>", b.Html);
	}

	[Fact]
	public void ScholarshipAwardsAreEnteredWithinTheCollegeQuota()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('AW1', N'申报学院')");
		// Ten students, AW001 to AW010, in faculty AW1 and grade 2099 make up the base the quota
		// is counted from. {i:000} pads the number to three digits, and the first student's name
		// is 申报甲.
		for (int i = 1; i <= 10; i++) Site.Sql("insert into xj (xh, xm, yxsh, nj, zydm) values (@p0, @p1, 'AW1', '2099', '0101')", $"AW{i:000}", i == 1 ? "申报甲" : "申报" + i);
		// "if not exists" guards the shared category 20, because several tests in this class
		// insert it and the rows persist between tests.
		Site.Sql("if not exists (select * from dm_jxjlbdmb where lbdm='20') insert into dm_jxjlbdmb (lbdm, lbmc, lb) values ('20', N'院系奖学金', '0')");
		Site.Sql("insert into dm_yxjxjfpszb (fpszdm, fpszmc, fped, yqrs, sjdm) values ('201', N'院一等', 3000, 2, '20')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scholarship/ScholarshipAwardListPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/ScholarshipAwardListPage.aspx");
		// $cmdAdd with category 20 opens the edit page, with the year passed in its query string.
		b.Post(new() { ["drojxjfl"] = "20" }, "$cmdAdd");
		Assert.Contains("ScholarshipAwardEditPage.aspx?fpnd=", b.Url.PathAndQuery);
		b.Post(new() { ["txtxh"] = "AW001" }, "$txtxh");
		Assert.Contains("value=\"申报甲\"", b.Html);
		// A year with no scholarship type (drojxjlb) selected is refused.
		Assert.Contains("alert('请选择奖学金类别!')", b.Post(new() { ["txtfpnd"] = "2099" }, "$cmdAdd"));
		b.Post(new() { ["drojxjlb"] = "201" }, "$drojxjlb");
		Assert.Matches("value=\"3000(\\.00)?\" name=\"txtjxjje\"", b.Html);	// 金额取分配设置的额度
		// The amount is not posted, so the 3000 filled in from the setting is saved.
		b.Post(new() { ["txtfpnd"] = "2099", ["drojxjlb"] = "201", ["txtbz"] = "首次" }, "$cmdAdd");
		Assert.EndsWith("/ScholarshipAwardListPage.aspx", b.Url.AbsolutePath);
		// $Linkbutton6 is the list's query link for category 20 and year 2099.
		b.Post(new() { ["drojxjfl"] = "20", ["drofpnd"] = "2099" }, "$Linkbutton6");
		Assert.Matches("<td>AW001</td><td>申报甲</td><td>申报学院</td><td>[^<]*</td><td>201</td><td>3000(\\.00)?</td><td>首次</td>", b.Html);
		b.Post(new(), Cmd(b, "AW001", "btnEdit"));
		Assert.Contains("ScholarshipAwardEditPage.aspx?id=", b.Url.PathAndQuery);
		b.Post(new() { ["txtxh"] = "AW002" }, "$txtxh");
		b.Post(new() { ["txtxh"] = "AW001", ["txtjxjje"] = "2500" }, "$txtxh");	// 名额按学号框取来的院系年级算: 改学号后才有
		b.Post(new() { ["drojxjlb"] = "201", ["txtjxjje"] = "2500" }, "$cmdAdd");
		b.Post(new() { ["drojxjfl"] = "20", ["drofpnd"] = "2099" }, "$Linkbutton6");
		Assert.Matches("<td>AW001</td><td>申报甲</td><td>申报学院</td><td>[^<]*</td><td>201</td><td>2500(\\.00)?</td>", b.Html);
		// AW003 is inserted straight into the table as a second holder of 201 for AW1 in 2099.
		Site.Sql("insert into xj_jxjxsfpjlb (xh, xm, fpnd, ssyx, jxjlb, jxjje) values ('AW003', N'申报3', '2099', 'AW1', '201', 3000)");
		b.Get("Scholarship/ScholarshipAwardEditPage.aspx?fpnd=2099&&jxjfl=20");
		b.Post(new() { ["txtxh"] = "AW002" }, "$txtxh");
		// AW002 is refused because AW001 and the directly inserted AW003 already hold the places,
		// as the comment beside this assert counts. Nothing is saved for AW002.
		Assert.Contains("alert('分配名额以满!')", b.Post(new() { ["drojxjlb"] = "201", ["txtjxjje"] = "3000" }, "$cmdAdd"));	// 十人的一成为 1, 已有两人
		b.Get("Scholarship/ScholarshipAwardListPage.aspx");
		b.Post(new() { ["drojxjfl"] = "20", ["drofpnd"] = "2099" }, "$Linkbutton6");
		// The list is queried again before the delete so that AW001's row, and so its delete link,
		// is on the page.
		b.Post(new(), Cmd(b, "AW001", "LinkButton1"));
		Assert.DoesNotContain("AW001", b.Html);
	}

	[Fact]
	public void GeneralScholarshipsAreAllocatedByEnrolmentDate()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('GA1', N'普奖学院')");
		// GA001 and GA002 are both type 10 but enrolled a year apart. GA003 is type 11 and should
		// not be allocated anything when type 10 is chosen.
		Site.Sql("insert into xj (xh, xm, yxsh, nj, xsfl, rxrq) values ('GA001', N'普奖甲', 'GA1', '2088', '10', '2088-09-01'), ('GA002', N'普奖乙', 'GA1', '2088', '10', '2087-09-01'), ('GA003', N'普奖丙', 'GA1', '2088', '11', '2088-09-01')");
		// Each standard covers one calendar year of enrolment dates: 2088 pays 1000 and 2087 pays
		// 800.
		Site.Sql("insert into xj_ptjxjfpszb (fpszdm, fpszmc, fped, gznxq, gznxz) values ('1081', N'新生标准', 1000, '2088-01-01', '2088-12-31'), ('1082', N'老生标准', 800, '2087-01-01', '2087-12-31')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scholarship/GeneralScholarshipAllocation.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/GeneralScholarshipAllocation.aspx");
		// Allocation without YearBox is refused with the empty-year alert.
		Assert.Contains("alert('分配年度不可能为空')", b.Post(new() { ["dronj"] = "2088" }, "Image1.x"));
		b.Get("Scholarship/GeneralScholarshipAllocation.aspx");
		// For year 2089 and type 10, GA001 (enrolled 2088-09-01) falls in 新生标准 and GA002 (enrolled
		// 2087-09-01) falls in 老生标准. That makes 2 students and 1000 + 800 = 1800. The 1 and 2
		// shown match 2089 less each enrolment year.
		b.Post(new() { ["YearBox"] = "2089", ["dronj"] = "2088", ["StudentTypeDrop"] = "10" }, "Image1.x");
		Assert.Matches("信息列表：共2人统计金额：1800(\\.00)?元", b.Html);
		Assert.Contains("<td>GA001</td><td>普奖甲</td><td>2089</td><td>普奖学院</td><td>1</td><td>新生标准</td>", b.Html);
		Assert.Contains("<td>GA002</td><td>普奖乙</td><td>2089</td><td>普奖学院</td><td>2</td><td>老生标准</td>", b.Html);
		b.Post(new(), "Image1.x");	// 再分配一次: 替换, 不重复
		Assert.Matches("信息列表：共2人统计金额：1800(\\.00)?元", b.Html);
		// Querying type 11 lists nobody, because GA003 was not part of the type 10 allocation.
		b.Post(new() { ["StudentTypeDrop"] = "11" }, "cmdQuery.x");
		Assert.Contains("信息列表：共0人", b.Html);
	}

	[Fact]
	public void GeneralScholarshipsAreSearchedExportedAndDeleted()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('GS1', N'查询学院')");
		// GS002 is type 11 and GS001 and GS003 are type 10. Their amounts are 600, 700 and 500,
		// for 1800 in all.
		Site.Sql("insert into xj (xh, xm, yxsh, nj, xsfl) values ('GS001', N'查询甲', 'GS1', '2086', '10'), ('GS002', N'查询乙', 'GS1', '2086', '11'), ('GS003', N'查询丙', 'GS1', '2086', '10')");
		Site.Sql("insert into dm_jxjlbdmb (lbdm, lbmc) values ('10', N'普通奖学金')");
		Site.Sql("insert into xj_ptjxjfpszb (fpszdm, fpszmc, fped) values ('1071', N'查询标准', 600)");
		Site.Sql("insert into xj_jxjxsfpjlb (xh, xm, fpnd, ssyx, jxjlb, gznx, jxjje) values ('GS001', N'查询甲', '2090', 'GS1', '1071', 2, 600), ('GS002', N'查询乙', '2090', 'GS1', '1071', 2, 700), ('GS003', N'查询丙', '2090', 'GS1', '1071', 2, 500)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scholarship/GeneralScholarshipSearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/GeneralScholarshipSearch.aspx");
		var q = new Dictionary<string, string> { ["dronj"] = "2086", ["drofpnd"] = "2090" };
		b.Post(q, "cmdQuery.x");
		Assert.Matches("信息列表共：3人奖学金额统计：1800(\\.00)?元", b.Html);
		Assert.Contains("<td>GS001</td><td>查询甲</td><td>查询学院</td><td>&nbsp;</td><td>查询标准</td><td>2</td>", b.Html);
		// drpCode2 "like" with 乙 keeps only GS002, so the count drops to 1 and the total to 700.
		b.Post(new(q) { ["drpCode2"] = "like", ["txtxmvalue"] = "乙" }, "cmdQuery.x");
		Assert.Matches("信息列表共：1人奖学金额统计：700(\\.00)?元", b.Html);
		// The export answer contains the CSV file name for the list.
		Assert.Contains("普通奖学金名单.csv", b.Post(new(), "$lnkToExcel"));
		b.Post(new(q) { ["txtxmvalue"] = "" }, "cmdQuery.x");
		// Deleting GS003 leaves GS001 and GS002.
		b.Post(new(), Cmd(b, "GS003", "LinkButton1"));
		Assert.Matches("信息列表共：2人", b.Html);
		// The batch delete for type 10 removes GS001. GS002 is type 11 and is kept, so with the
		// type filter cleared one student and 700 remain.
		b.Post(new() { ["droxslb"] = "10" }, "$delete");	// 删去 2086 级硕士 2090 年度的普通奖学金
		b.Post(new() { ["droxslb"] = "" }, "cmdQuery.x");
		Assert.Matches("信息列表共：1人奖学金额统计：700(\\.00)?元", b.Html);
		Assert.Contains("<td>GS002</td>", b.Html);
	}

	[Fact]
	public void OtherScholarshipsAreSearchedAndDeleted()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('OS1', N'其它学院')");
		Site.Sql("insert into xj (xh, xm, yxsh, nj) values ('OS001', N'其它甲', 'OS1', '2085'), ('OS002', N'其它乙', 'OS1', '2085')");
		Site.Sql("insert into dm_jxjlbdmb (lbdm, lbmc) values ('60', N'其它奖')");
		Site.Sql("insert into dm_yxjxjfpszb (fpszdm, fpszmc, fped, sjdm) values ('601', N'其它一等', 900, '60')");
		// Both students hold 601 under category 60, 900 each, for a total of 1800.
		Site.Sql("insert into xj_jxjxsfpjlb (xh, xm, fpnd, ssyx, jxjlb, jxjje) values ('OS001', N'其它甲', '2091', 'OS1', '601', 900), ('OS002', N'其它乙', '2091', 'OS1', '601', 900)");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scholarship/OtherScholarshipSearch.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/OtherScholarshipSearch.aspx");
		b.Post(new() { ["drojxjfl"] = "60", ["dronj"] = "2085", ["drofpnd"] = "2091" }, "$Linkbutton6");
		Assert.Matches("奖学金金额统计共：1800(\\.00)?元", b.Html);
		Assert.Contains("<td>OS001</td><td>其它甲</td><td>其它学院</td><td>&nbsp;</td><td>其它一等</td>", b.Html);
		// Deleting OS001 leaves OS002 alone, so the total drops to 900.
		b.Post(new(), Cmd(b, "OS001", "LinkButton1"));
		Assert.Matches("奖学金金额统计共：900(\\.00)?元", b.Html);
		Assert.DoesNotContain("OS001", b.Html);
		// Category 60 is removed at the end so that it does not stay among the shared category
		// rows for later tests.
		Site.Sql("delete from dm_jxjlbdmb where lbdm='60'");
	}

	[Fact]
	public void ScholarshipAwardsArePassedAndFailedInReview()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('RV1', N'审核学院')");
		Site.Sql("insert into xj (xh, xm, yxsh, nj) values ('RV001', N'审核甲', 'RV1', '2084'), ('RV002', N'审核乙', 'RV1', '2084')");
		Site.Sql("if not exists (select * from dm_jxjlbdmb where lbdm='20') insert into dm_jxjlbdmb (lbdm, lbmc, lb) values ('20', N'院系奖学金', '0')");
		Site.Sql("insert into dm_yxjxjfpszb (fpszdm, fpszmc, fped, sjdm) values ('2081', N'审核一等', 800, '20')");
		// Both awards start with shjg '0' and the same 800 type under category 20. One is marked
		// and one is left for the state filter to separate.
		Site.Sql("insert into xj_jxjxsfpjlb (xh, xm, fpnd, ssyx, jxjlb, jxjje, shjg) values ('RV001', N'审核甲', '2092', 'RV1', '2081', 800, '0'), ('RV002', N'审核乙', '2092', 'RV1', '2081', 800, '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scholarship/ScholarshipReview.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/ScholarshipReview.aspx");
		// q holds the type, year and faculty filters. It is copied into later posts with rdoState
		// added, so the filters stay in place while the state changes.
		var q = new Dictionary<string, string> { ["AwardTypeDrop"] = "20", ["YearDrop"] = "2092", ["SearchYx1$drpyx"] = "RV1" };
		b.Post(q, "btnSearch.x");
		Assert.Contains("(共:2条记录)", b.Html);
		Assert.Contains("<td>RV001</td><td>审核甲</td><td>审核学院</td><td>&nbsp;</td><td>审核一等</td>", b.Html);
		// LinkButton1 marks RV001 as checked with a not-passed result. Under the 0 state only
		// RV002 is still listed.
		b.Post(new(), Cmd(b, "RV001", "LinkButton1"));
		Assert.Matches("RV001</td>.*?<td>己审核</td>.*?>未通过</font>", b.Html);
		b.Post(new(q) { ["rdoState"] = "0" }, "$rdoState");
		Assert.Contains("(共:1条记录)", b.Html);
		Assert.Contains("<td>RV002</td>", b.Html);
		// Under the 1 state, clicking RV001's link a second time takes the mark back, so that list
		// becomes empty.
		b.Post(new(q) { ["rdoState"] = "1" }, "$rdoState");
		b.Post(new(), Cmd(b, "RV001", "LinkButton1"));	// 再点一次: 撤回
		Assert.Contains("(共:0条记录)", b.Html);
	}

	[Fact]
	public void LivingAllowancesAreSetInBatchAndTheirStopsRecorded()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('JT1', N'津贴二院')");
		// Both students are in JT1, grade 2083. One stop reason, T1, is seeded for the stop
		// record.
		Site.Sql("insert into xj (xh, xm, yxsh, nj) values ('JT001', N'生活甲', 'JT1', '2083'), ('JT002', N'生活乙', 'JT1', '2083')");
		Site.Sql("insert into dm_jcshjttfyy (tfdm, tfmc) values ('T1', N'休学')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Scholarship/jcshjt.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=16"));
		b.Get("Scholarship/jcshjt.aspx");
		b.Post(new() { ["SearchYx1$drpyx"] = "JT1", ["dronj"] = "2083" }, "cmdQuery.x");
		Assert.Contains("信息列表：共2人", b.Html);
		// The batch amount is refused when no checkbox is ticked.
		Assert.Contains("alert('请选择学生！')", b.Post(new() { ["txtjebz1"] = "600" }, "btnplbz"));
		// This checkbox sits in the cell just before the student number: [^<]* only allows the
		// rest of the input tag before </td><td>JT001. That ties the name to JT001's row.
		var chk = Regex.Match(b.Html, "name=\"([^\"]*chkSel)\"[^<]*</td><td>JT001</td>").Groups[1].Value;
		// Only JT001 is ticked, so only its amount box shows 600 afterwards.
		Assert.Contains("alert('批量更新成功！')", b.Post(new() { [chk] = "on", ["txtjebz1"] = "600" }, "btnplbz"));
		Assert.Matches("<td>JT001</td><td>生活甲</td><td>津贴二院</td><td>&nbsp;</td><td><input type=\"text\" value=\"600(\\.00)?\"", b.Html);
		// The txtqfsj box in JT002's row is found the same way as the score boxes, from the
		// student number forward. It is saved with $cmdAdd, and the month 2083-09 is shown back in
		// that box.
		var qf = Regex.Match(b.Html, "JT002</td>.*?name=\"([^\"]*txtqfsj)\"", RegexOptions.Singleline).Groups[1].Value;
		Assert.Contains("alert('保存成功！')", b.Post(new() { [qf] = "2083-09" }, "$cmdAdd"));
		Assert.Matches("JT002</td>.*?value=\"2083-09\" name=\"[^\"]*txtqfsj\"", b.Html);
		// lnkydxx opens the stop-record page for JT001, with the student number in the query
		// string.
		b.Post(new(), Cmd(b, "JT001", "lnkydxx"));
		Assert.Contains("jcshjt_ydxx.aspx?xh=JT001", b.Url.PathAndQuery);
		Assert.Contains(">生活甲</span>", b.Html);
		// The record is stored with an empty resume month. Editing it then fills txthfsj1 with
		// 2084-06, and the other cells stay as they were.
		b.Post(new() { ["txttfsj"] = "2084-01", ["drptfyy"] = "T1", ["txthfsj"] = "", ["txtbz"] = "因病" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("JT001</td><td>生活甲</td><td>2084-01</td><td>休学</td><td></td><td>因病</td>", b.Html);
		b.Post(new(), Cmd(b, "因病", "btnEdit"));
		b.Post(new() { ["txthfsj1"] = "2084-06" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("JT001</td><td>生活甲</td><td>2084-01</td><td>休学</td><td>2084-06</td><td>因病</td>", b.Html);
		b.Get("Scholarship/jcshjt.aspx");
		// drpydxx 1 keeps only students who have stop records, so JT002 drops out and the column
		// reads 有.
		b.Post(new() { ["SearchYx1$drpyx"] = "JT1", ["dronj"] = "2083", ["drpydxx"] = "1" }, "cmdQuery.x");
		Assert.Contains("信息列表：共1人", b.Html);	// 有异动信息的只 JT001
		Assert.Contains("<td>有</td>", b.Html);
		b.Get("Scholarship/jcshjt_ydxx.aspx?xh=JT001");
		// The stop record is deleted through its own page, which is reloaded by number, leaving
		// (0) records.
		b.Post(new(), Cmd(b, "因病", "LinkButton1"));
		Assert.Contains("记录共有：(0)条", b.Html);
	}

	[Fact]
	public void ApplicantsLookUpTheirExamScoresByNumberAndId()
	{
		Site.Sql("insert into py_zy (zydm, mc) values ('CJ01', N'成绩专业')");
		Site.Sql("insert into dm_lqlb (lqlbm, lqlb) values ('C9', N'非定向')");
		// Two rows share the number K9001: cjlb 1 with a total of 365 and cjlb 2 with 80. The page
		// must pick the 365 row.
		Site.Sql("insert into zs_rxcjjlb (ksbh, zjhm, xm, zydm, zzll, wgy, ywk1, ywk2, zf, bmrs, zypm, tzjsdz, sflq, lqlbm, cjlb) values ('K9001', '110101', N'考生甲', 'CJ01', '70', '65', '120', '110', '365', '40', '3', N'北京', N'是', 'C9', '1'), ('K9001', '110101', N'考生甲', 'CJ01', '80', '', '', '', '80', '', '', '', '', '', '2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Admissions2/cjSearch.aspx?lb=sscs\" target=\"main\">", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions2/cjSearch.aspx?lb=sscs");
		Assert.DoesNotContain("lblksbh", b.Html);	// 先只有查询框
		// A wrong number and a wrong id number draw different alerts, so the number is checked
		// before the id number.
		Assert.Contains("alert('考生编号不存在!')", b.Post(new() { ["txtksbh"] = "K9999", ["txtzjhm"] = "110101" }, "btnLogin.x"));
		Assert.Contains("alert('证件号码不正确!')", b.Post(new() { ["txtksbh"] = "K9001", ["txtzjhm"] = "999" }, "btnLogin.x"));
		b.Post(new() { ["txtksbh"] = "K9001", ["txtzjhm"] = "110101" }, "btnLogin.x");
		Assert.Contains("<span id=\"lblxm\">考生甲</span>", b.Html);
		Assert.Contains("<span id=\"lblzy\">成绩专业</span>", b.Html);
		Assert.Contains("<span id=\"lblzf\">365</span>", b.Html);	// 初试(成绩类别 1)的成绩
		Assert.Contains("<span id=\"lbllqlb\">非定向</span>", b.Html);
		// After a successful lookup the query boxes are gone, and only the result labels remain.
		Assert.DoesNotContain("txtksbh", b.Html);
	}

	[Fact]
	public void DegreeEnglishScoresAreEnteredAndImported()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('SE1', N'录分学院')");
		Site.Sql("insert into xj (xh, xm, yxsh, nj) values ('SE001', N'录分甲', 'SE1', '2082'), ('SE002', N'录分乙', 'SE1', '2082')");
		Site.Sql("insert into yytk_kq (kqbh, kqmc, tknf) values ('K61', N'六一考期', '2082')");
		// The scores are left empty so that entry and import can fill them.
		Site.Sql("insert into yytk_bxcj (kqbh, xh, xm, zkzh) values ('K61', 'SE001', N'录分甲', 'E1'), ('K61', 'SE002', N'录分乙', 'E2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"DegreeEnglish/ScoreEntryPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=14"));
		b.Get("DegreeEnglish/ScoreEntryPage.aspx");
		b.Post(new() { ["dlistxq"] = "K61" }, "BtnCancel.x");
		Assert.Contains("记录数共有：(2)条", b.Html);
		// The first txtcj box after SE001's cell is the one for that student. Its generated name
		// is posted with the score 72.
		var cj = Regex.Match(b.Html, "SE001</td>.*?name=\"([^\"]*txtcj)\"", RegexOptions.Singleline).Groups[1].Value;
		Assert.Contains("alert('保存成功！')", b.Post(new() { [cj] = "72" }, "$btnSave"));
		b.Post(new(), "BtnCancel.x");
		Assert.Matches("SE001</td>.*?value=\"72\" name=\"[^\"]*txtcj\"", b.Html);
		// A score of 七十 is not a number, so the save reports that part of the scores failed.
		Assert.Contains("alert('部分成绩保存失败！')", b.Post(new() { [cj] = "七十" }, "$btnSave"));
		b.Post(new(), "BtnCancel.x");
		// $cmdAdd shows the import controls. Upload then posts the page, as it is then, together
		// with the file.
		b.Post(new(), "$cmdAdd");
		// A .txt file is refused by its extension before its contents are read.
		Assert.Contains("alert('请选择正确的ACCESS/EXCEL/DBF/XML文件!')", Upload(b, "btnInsert", "cj.txt", "SE002,81"u8.ToArray()));
		Assert.Contains("alert('导入失败：", Upload(b, "btnInsert", "cj0.xml", "<NewDataSet><row><xh>SE002</xh></row></NewDataSet>"u8.ToArray()));	// no cj column
		// With both xh and cj present the import succeeds, and SE002's box shows 81.
		Assert.Contains("alert('导入成功')", Upload(b, "btnInsert", "cj.xml", "<NewDataSet><row><xh>SE002</xh><cj>81</cj></row></NewDataSet>"u8.ToArray()));
		Assert.Matches("SE002</td>.*?value=\"81\" name=\"[^\"]*txtcj\"", b.Html);
	}

	/// <summary>
	/// Sends the clicked control as a plain field with an empty value, not as an image button's x/y
	/// pair. It is used for pages whose import control is Button1.
	/// </summary>
	static string UploadButton(Browser b, string click, string name, byte[] data) => Upload(b, click, name, data, true);

	// 上传文件: 以 b 当前页的表单(隐藏字段、文本框与下拉框)加文件 upFile 提交, 点图片按钮(或按钮) click
	internal static string Upload(Browser b, string click, string name, byte[] data, bool button = false)
	{
		// The multipart body is built from b.Html alone, so rewriting b.Html beforehand changes
		// what is sent. Hidden inputs are only found when their attributes come in the order type,
		// name, id, value, and their values are HTML-decoded so they go back as the page holds
		// them.
		var form = new MultipartFormDataContent();
		foreach (Match m in Regex.Matches(b.Html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
			form.Add(new StringContent(System.Net.WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
		// The value and name are pulled from each text input separately, so attribute order does
		// not matter there. A box without a value attribute is sent as an empty string, since a
		// failed match gives an empty group.
		foreach (Match m in Regex.Matches(b.Html, "<input type=\"text\"[^>]*>"))
			form.Add(new StringContent(System.Net.WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value)), Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value);
		// The tempered (?:(?!</select>).)*? keeps each match inside one select. The first selected
		// option is sent, and a select with no selected option is not sent at all. Checkboxes,
		// radios and textareas are not gathered.
		foreach (Match m in Regex.Matches(b.Html, "<select name=\"([^\"]*)\"[^>]*>(?:(?!</select>).)*?<option selected=\"selected\" value=\"([^\"]*)\"", RegexOptions.Singleline))
			form.Add(new StringContent(m.Groups[2].Value), m.Groups[1].Value);
		// An image button is sent, as browsers do, as click.x and click.y coordinates, here 5 and
		// 5.
		if (button) form.Add(new StringContent(""), click);
		else { form.Add(new StringContent("5"), click + ".x"); form.Add(new StringContent("5"), click + ".y"); }
		// The file goes in the upFile part under the name given. The name can be a full client
		// path, as in the photo test.
		form.Add(new ByteArrayContent(data), "upFile", name);
		// The form is posted back to the current URL, as a postback would be, and .Result waits
		// for the answer.
		var resp = b.Http.PostAsync(b.Url, form).Result;
		// b.Html is set before the status check, so a failed status shows the page in the message
		// and later Cmd calls see the new page.
		b.Html = resp.Content.ReadAsStringAsync().Result;
		Assert.True(resp.IsSuccessStatusCode, b.Html);
		return b.Html;
	}

	[Fact]
	public void ImportFieldMappingsAreAddedEditedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Admissions2/DataImportManagePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions2/DataImportManagePage.aspx");
		// impssyyrxcj is the same action the entrance-score import test seeds. That test deletes
		// all its rows at the end so the two do not mix.
		b.Post(new() { ["dropKeyword"] = "impssyyrxcj" }, "$dropKeyword");
		// The add row's fields carry a 1 suffix. In edit mode the fields have no suffix, as the
		// linkSave post uses txtdesc and drptfieldtype.
		b.Post(new() { ["drpstablename1"] = "导入时选择", ["txtsfield1"] = "ksh", ["drpsfieldtype1"] = "字符型", ["txtttablename1"] = "xj", ["txttfield1"] = "xh", ["drptfieldtype1"] = "字符型", ["txtdesc1"] = "考生号", ["txtsformat1"] = "" }, Cmd(b, "", "linkAdd"));
		Assert.Contains("<td>导入时选择</td><td>ksh</td><td>字符型</td><td>xj</td><td>xh</td><td>字符型</td><td>考生号</td>", b.Html);
		b.Post(new(), Cmd(b, "考生号", "linkEdit"));
		b.Post(new() { ["txtdesc"] = "学号", ["drptfieldtype"] = "字符型" }, Cmd(b, "", "linkSave"));
		Assert.Contains("<td>xh</td><td>字符型</td><td>学号</td>", b.Html);
		// Ticking ZsXjCheck by its change postback changes the target table shown for the mapping
		// from xj to zs_xj.
		b.Post(new() { ["ZsXjCheck"] = "on" }, "$ZsXjCheck");	// 目标表改为招生学籍
		Assert.Contains("<td>zs_xj</td><td>xh</td>", b.Html);
		b.Post(new(), Cmd(b, "学号", "linkDel"));
		Assert.DoesNotContain("<td>ksh</td>", b.Html);
	}

	[Fact]
	public void ProfessionalDegreeFreshmenAreImportedAndCleared()
	{
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('Z9', N'导入硕士')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('Z91', N'导入在职', '20')");
		foreach (var (sf, tf, st, tt, desc) in new[] { ("xh", "xh", "导入时选择", "字符型", "学号"), ("xm", "xm", "导入时选择", "字符型", "姓名"), ("@nj", "nj", "指定值", "字符型", "年级"), ("@rxrq", "rxrq", "指定值", "日期型", "入学日期"), ("@xsfl", "xsfl", "指定值", "字符型", "分类"), ("@xslb", "xslb", "指定值", "字符型", "类别"), ("@xwlx", "xwlx", "指定值", "字符型", "学位类型") })
			Site.Sql("insert into dataimpexp (actionid, stablename, sfield, sfieldtype, ttablename, tfield, tfieldtype, [desc], sformat) values ('impzyxws', @p0, @p1, N'字符型', 'xj', @p2, @p3, @p4, '')", st, sf, tf, tt, desc);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Admissions2/dataimpzyxws.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions2/dataimpzyxws.aspx");
		// Replace only works if the page filled nd with the current year and rxrq with today's
		// date. Otherwise the boxes keep the page's own values and the upload sends those instead
		// of 2081.
		b.Html = b.Html.Replace("value=\"" + DateTime.Now.ToString("yyyy") + "\" name=\"nd\"", "value=\"2081\" name=\"nd\"").Replace("value=\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\" name=\"rxrq\"", "value=\"2081-09-01\" name=\"rxrq\"");
		// Marks the Z9 and Z91 options as selected, so that Upload sends them for their selects.
		b.Html = Regex.Replace(b.Html, "<option (selected=\"selected\" )?value=\"Z9\">", "<option selected=\"selected\" value=\"Z9\">");
		b.Html = Regex.Replace(b.Html, "<option (selected=\"selected\" )?value=\"Z91\">", "<option selected=\"selected\" value=\"Z91\">");
		Assert.Contains("alert('导入失败：", Upload(b, "btnInsert", "xs.xml", "<NewDataSet><r><xh>ZY001</xh></r></NewDataSet>"u8.ToArray()));	// 缺姓名列: 提示, 不是错误页
		Assert.Contains("alert('导入成功')", Upload(b, "btnInsert", "xs.xml", "<NewDataSet><r><xh>ZY001</xh><xm>专甲</xm></r><r><xh>ZY002</xh><xm>专乙</xm></r></NewDataSet>"u8.ToArray()));
		Assert.Contains("<th>学号</th><th>姓名</th>", b.Html);	// 列名换成对照的说明
		Assert.Contains("<td>ZY001</td><td>专甲</td>", b.Html);
		// The grade 2081 shown comes from the nd box set in the page, since the file only holds xh
		// and xm.
		Assert.Contains("2081</td>", b.Html);
		Assert.Contains("<td>ZY002</td><td>专乙</td>", b.Html);
		b.Post(new(), "btnClear.x");
		Assert.DoesNotContain("ZY001", b.Html);
	}

	[Fact]
	public void FullTimeProfessionalDegreeFreshmenAreImportedAndClearedByCategory()
	{
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('Q9', N'全日制导入')");
		Site.Sql("insert into dm_xslb (xslbm, xslb, xsfl) values ('Q91', N'全日制类', '20')");
		foreach (var (sf, tf, st, desc) in new[] { ("xh", "xh", "导入时选择", "学号"), ("xm", "xm", "导入时选择", "姓名"), ("@nj", "nj", "指定值", "年级"), ("@rxrq", "rxrq", "指定值", "入学日期"), ("@xsfl", "xsfl", "指定值", "分类"), ("@xslb", "xslb", "指定值", "类别"), ("@xwlx", "xwlx", "指定值", "学位类型") })
			Site.Sql("insert into dataimpexp (actionid, stablename, sfield, sfieldtype, ttablename, tfield, tfieldtype, [desc], sformat) values ('impqrzzyxws', @p0, @p1, N'字符型', 'xj', @p2, N'字符型', @p3, '')", st, sf, tf, desc);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Admissions2/dataimpzyxws_qrz.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions2/dataimpzyxws_qrz.aspx");
		// Here the year, date and selections are set by a real change postback on xwlx instead of
		// editing b.Html. Upload then reads them back from that response.
		b.Post(new() { ["nd"] = "2079", ["rxrq"] = "2079-09-01", ["xwlx"] = "Q9", ["xslb"] = "Q91" }, "$xwlx");
		Assert.Contains("alert('导入失败：", Upload(b, "btnInsert", "qrz.xml", "<NewDataSet><r><xh>QZ001</xh></r></NewDataSet>"u8.ToArray()));	// 缺姓名列
		Assert.Contains("alert('导入成功')", Upload(b, "btnInsert", "qrz.xml", "<NewDataSet><r><xh>QZ001</xh><xm>全甲</xm></r></NewDataSet>"u8.ToArray()));
		Assert.Contains("<td>QZ001</td><td>全甲</td>", b.Html);
		// Clearing with no student type selected is refused. With Q91 the imported row goes.
		Assert.Contains("alert('请选择学生类别')", b.Post(new() { ["xslb"] = "" }, "btnClear.x"));
		b.Post(new() { ["xslb"] = "Q91" }, "btnClear.x");
		Assert.DoesNotContain("QZ001", b.Html);
	}

	[Fact]
	public void ExamScoresAreImportedForAYearAndKindAndCleared()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Admissions2/dataimpcscj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions2/dataimpcscj.aspx");
		b.Post(new() { ["nd"] = "2078", ["drplb"] = "2" }, "$drplb");
		// {0} is filled twice by string.Format. Row 1 becomes K781, 781, 复试1, fscj 81 and zypm 1,
		// and row 2 becomes K782 and so on. No dataimpexp rows are seeded, so the columns the page
		// expects are the ones written here.
		var row = "<ksbh>K78{0}</ksbh><zjhm>78{0}</zjhm><xm>复试{0}</xm><lqlbm></lqlbm><ksfsm></ksfsm><zydm></zydm><zzll>60</zzll><wgy>55</wgy><ywk1>100</ywk1><ywk2>90</ywk2><zf>305</zf><sflq>是</sflq><fscj>8{0}</fscj><js1mc></js1mc><js1cj></js1cj><js2mc></js2mc><js2cj></js2cj><zypm>{0}</zypm><bmrs>20</bmrs><tzjsdz></tzjsdz>";
		var xml = "<NewDataSet><r>" + string.Format(row, 1) + "</r><r>" + string.Format(row, 2) + "</r></NewDataSet>";
		// The contents are valid XML, but the .csv name is refused, so the file type is judged by
		// extension.
		Assert.Contains("alert('请选择正确的ACCESS/EXCEL/DBF/XML文件!')", Upload(b, "btnInsert", "cj.csv", System.Text.Encoding.UTF8.GetBytes(xml)));
		// Removing only tzjsdz makes the import fail, so every column listed in the template must
		// be present.
		Assert.Contains("alert('导入失败：", Upload(b, "btnInsert", "cj.xml", System.Text.Encoding.UTF8.GetBytes(xml.Replace("<tzjsdz></tzjsdz>", ""))));	// 缺一列
		Assert.Contains("alert('导入成功')", Upload(b, "btnInsert", "cj.xml", System.Text.Encoding.UTF8.GetBytes(xml)));
		Assert.Contains("<th>考生编号</th><th>证件号码</th><th>姓名</th><th>年度</th>", b.Html);	// 列名为中文说明
		Assert.Contains("<td>K781</td><td>781</td><td>复试1</td><td>2078</td>", b.Html);
		Assert.Contains("<td>K782</td><td>782</td><td>复试2</td><td>2078</td>", b.Html);
		// Switching drplb to 1 lists a different score kind in which the imported rows do not
		// appear. btnClear.x with drplb 2 then clears the kind they were imported under.
		b.Post(new() { ["drplb"] = "1" }, "$drplb");
		Assert.DoesNotContain("K781", b.Html);	// 初试成绩里没有
		b.Post(new() { ["drplb"] = "2" }, "btnClear.x");
		Assert.DoesNotContain("K781", b.Html);
	}

	[Fact]
	public void MasterFreshmenAreImportedAndCleared()
	{
		foreach (var (sf, tf, st, desc) in new[] { ("xh", "xh", "导入时选择", "学号"), ("xm", "xm", "导入时选择", "姓名"), ("@nj", "nj", "指定值", "年级"), ("@rxrq", "rxrq", "指定值", "入学日期"), ("@xsfl", "xsfl", "指定值", "分类"), ("@xslb", "xslb", "指定值", "类别"), ("@xwlx", "xwlx", "指定值", "学位类型") })
			Site.Sql("insert into dataimpexp (actionid, stablename, sfield, sfieldtype, ttablename, tfield, tfieldtype, [desc], sformat) values ('impxlss', @p0, @p1, N'字符型', 'xj', @p2, N'字符型', @p3, '')", st, sf, tf, desc);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Admissions2/dataimpxlss.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions2/dataimpxlss.aspx");
		// Any current value of YearBox and EnrollDateBox is replaced, so these tests do not depend
		// on what the page puts there by default.
		b.Html = Regex.Replace(b.Html, "value=\"[^\"]*\" name=\"YearBox\"", "value=\"2077\" name=\"YearBox\"");
		b.Html = Regex.Replace(b.Html, "value=\"[^\"]*\" name=\"EnrollDateBox\"", "value=\"2077-09-01\" name=\"EnrollDateBox\"");
		Assert.Contains("alert('导入失败：", Upload(b, "btnInsert", "ss.xml", "<NewDataSet><r><xh>XS001</xh></r></NewDataSet>"u8.ToArray()));	// 缺姓名列
		Assert.Contains("alert('导入成功')", Upload(b, "btnInsert", "ss.xml", "<NewDataSet><r><xh>XS001</xh><xm>硕甲</xm></r></NewDataSet>"u8.ToArray()));
		Assert.Contains("<th>学号</th><th>姓名</th>", b.Html);
		Assert.Contains("<td>XS001</td><td>硕甲</td>", b.Html);
		b.Post(new(), "btnClear.x");
		Assert.DoesNotContain("XS001", b.Html);
	}

	[Fact]
	public void DoctoralFreshmenAreImportedAndCleared()
	{
		foreach (var (sf, tf, st, desc) in new[] { ("xh", "xh", "导入时选择", "学号"), ("xm", "xm", "导入时选择", "姓名"), ("@nj", "nj", "指定值", "年级"), ("@rxrq", "rxrq", "指定值", "入学日期"), ("@xsfl", "xsfl", "指定值", "分类"), ("@xslb", "xslb", "指定值", "类别"), ("@xwlx", "xwlx", "指定值", "学位类型") })
			Site.Sql("insert into dataimpexp (actionid, stablename, sfield, sfieldtype, ttablename, tfield, tfieldtype, [desc], sformat) values ('impxlbs', @p0, @p1, N'字符型', 'xj', @p2, N'字符型', @p3, '')", st, sf, tf, desc);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Admissions2/dataimpxlbs.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions2/dataimpxlbs.aspx");
		b.Html = Regex.Replace(b.Html, "value=\"[^\"]*\" name=\"YearTextBox\"", "value=\"2076\" name=\"YearTextBox\"");
		b.Html = Regex.Replace(b.Html, "value=\"[^\"]*\" name=\"EnrollDateTextBox\"", "value=\"2076-09-01\" name=\"EnrollDateTextBox\"");
		Assert.Contains("alert('导入失败：", Upload(b, "btnInsert", "bs.xml", "<NewDataSet><r><xh>XB001</xh></r></NewDataSet>"u8.ToArray()));	// 缺姓名列
		Assert.Contains("alert('导入成功')", Upload(b, "btnInsert", "bs.xml", "<NewDataSet><r><xh>XB001</xh><xm>博甲</xm></r></NewDataSet>"u8.ToArray()));
		Assert.Contains("<td>XB001</td><td>博甲</td>", b.Html);
		b.Post(new(), "btnClear.x");
		Assert.DoesNotContain("XB001", b.Html);
	}

	[Fact]
	public void EquivalentMasterCandidatesAreImportedAndCleared()
	{
		Site.Sql("if not exists (select * from dm_xwlx where xwlxm='3') insert into dm_xwlx (xwlxm, xwlx) values ('3', N'同等学力')");
		foreach (var (sf, tf, st, desc) in new[] { ("xh", "xh", "导入时选择", "学号"), ("xm", "xm", "导入时选择", "姓名"), ("@nj", "nj", "指定值", "年级"), ("@rxrq", "rxrq", "指定值", "入学日期"), ("@xsfl", "xsfl", "指定值", "分类"), ("@xslb", "xslb", "指定值", "类别"), ("@xwlx", "xwlx", "指定值", "学位类型") })
			Site.Sql("insert into dataimpexp (actionid, stablename, sfield, sfieldtype, ttablename, tfield, tfieldtype, [desc], sformat) values ('imptdxlss', @p0, @p1, N'字符型', 'xj', @p2, N'字符型', @p3, '')", st, sf, tf, desc);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Admissions2/TdxlssDataImportPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions2/TdxlssDataImportPage.aspx");
		Assert.Matches("<option (selected=\"selected\" )?value=\"3\">", b.Html);	// 学位类型不列 1、2
		b.Html = Regex.Replace(b.Html, "value=\"[^\"]*\" name=\"YearTextBox\"", "value=\"2075\" name=\"YearTextBox\"");
		b.Html = Regex.Replace(b.Html, "value=\"[^\"]*\" name=\"EnrollDateTextBox\"", "value=\"2075-09-01\" name=\"EnrollDateTextBox\"");
		b.Html = Regex.Replace(b.Html, "<option (selected=\"selected\" )?value=\"3\">", "<option selected=\"selected\" value=\"3\">");	// 导入时学位类型为 3
		// Button1 is a plain button, so the upload goes through UploadButton. The clear here is
		// likewise posted as btnClear without .x.
		Assert.Contains("alert('导入失败：", UploadButton(b, "Button1", "td.xml", "<NewDataSet><r><xh>TD001</xh></r></NewDataSet>"u8.ToArray()));	// 缺姓名列
		Assert.Contains("alert('导入成功')", UploadButton(b, "Button1", "td.xml", "<NewDataSet><r><xh>TD001</xh><xm>同甲</xm></r></NewDataSet>"u8.ToArray()));
		Assert.Contains("<td>TD001</td><td>同甲</td>", b.Html);
		// Clearing with StudentTypeDropDown 3 removes TD001, which was imported under type 3.
		b.Post(new() { ["StudentTypeDropDown"] = "3" }, "btnClear");
		Assert.DoesNotContain("TD001", b.Html);
		// 选了别的学位类型导入: 记录以所选类型存入, 按所选类型列出
		Site.Sql("if not exists (select * from dm_xwlx where xwlxm='4') insert into dm_xwlx (xwlxm, xwlx) values ('4', N'同等学力乙')");
		b.Get("Admissions2/TdxlssDataImportPage.aspx");
		b.Html = Regex.Replace(b.Html, "value=\"[^\"]*\" name=\"YearTextBox\"", "value=\"2075\" name=\"YearTextBox\"");
		b.Html = Regex.Replace(b.Html, "value=\"[^\"]*\" name=\"EnrollDateTextBox\"", "value=\"2075-09-01\" name=\"EnrollDateTextBox\"");
		// Every selected option on the page is deselected first, and then only the option with
		// value 4 is selected. Any select left without a selected option is then not sent by
		// Upload.
		b.Html = Regex.Replace(b.Html.Replace("<option selected=\"selected\" value=", "<option value="), "<option value=\"4\">", "<option selected=\"selected\" value=\"4\">");
		Assert.Contains("alert('导入成功')", UploadButton(b, "Button1", "td4.xml", "<NewDataSet><r><xh>TD002</xh><xm>同乙</xm></r></NewDataSet>"u8.ToArray()));
		Assert.Contains("<td>TD002</td><td>同乙</td>", b.Html);
		// The stored row must carry xwlx 4 and grade 2075, so the type chosen in the page is what
		// is saved.
		Grades1Tests.Check("exists (select * from xj where xh='TD002' and xwlx='4' and nj='2075')");
		b.Post(new() { ["StudentTypeDropDown"] = "4" }, "btnClear");
		Assert.DoesNotContain("TD002", b.Html);
	}

	[Fact]
	public void EquivalentDoctoralCandidatesAreImportedAndCleared()
	{
		foreach (var (sf, tf, st, desc) in new[] { ("xh", "xh", "导入时选择", "学号"), ("xm", "xm", "导入时选择", "姓名"), ("@nj", "nj", "指定值", "年级"), ("@rxrq", "rxrq", "指定值", "入学日期"), ("@xsfl", "xsfl", "指定值", "分类"), ("@xslb", "xslb", "指定值", "类别"), ("@xwlx", "xwlx", "指定值", "学位类型") })
			Site.Sql("insert into dataimpexp (actionid, stablename, sfield, sfieldtype, ttablename, tfield, tfieldtype, [desc], sformat) values ('imptdxlbs', @p0, @p1, N'字符型', 'xj', @p2, N'字符型', @p3, '')", st, sf, tf, desc);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Admissions2/UploadImportPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions2/UploadImportPage.aspx");
		b.Html = Regex.Replace(b.Html, "value=\"[^\"]*\" name=\"Year\"", "value=\"2074\" name=\"Year\"");
		b.Html = Regex.Replace(b.Html, "value=\"[^\"]*\" name=\"EnrollDate\"", "value=\"2074-09-01\" name=\"EnrollDate\"");
		Assert.Contains("alert('导入失败：", UploadButton(b, "Button1", "tb.xml", "<NewDataSet><r><xh>TB001</xh></r></NewDataSet>"u8.ToArray()));	// 缺姓名列
		Assert.Contains("alert('导入成功')", UploadButton(b, "Button1", "tb.xml", "<NewDataSet><r><xh>TB001</xh><xm>同博甲</xm></r></NewDataSet>"u8.ToArray()));
		Assert.Contains("<td>TB001</td><td>同博甲</td>", b.Html);
		b.Post(new(), "btnClear");
		Assert.DoesNotContain("TB001", b.Html);
	}

	[Fact]
	public void EntranceEnglishScoresAreImportedForATerm()
	{
		// The entrance-score mapping targets py_ssrxyycj. xh, xm and cj come from the file, and
		// xqbh is filled from the page as 指定值.
		foreach (var (sf, tf, st, desc) in new[] { ("xh", "xh", "导入时选择", "学号"), ("xm", "xm", "导入时选择", "姓名"), ("cj", "cj", "导入时选择", "成绩"), ("@xq", "xqbh", "指定值", "学期") })
			Site.Sql("insert into dataimpexp (actionid, stablename, sfield, sfieldtype, ttablename, tfield, tfieldtype, [desc], sformat) values ('impssyyrxcj', @p0, @p1, N'字符型', 'py_ssrxyycj', @p2, N'字符型', @p3, '')", st, sf, tf, desc);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Admissions2/ScoreImportPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions2/ScoreImportPage.aspx");
		// A .doc file is refused by extension before it is read.
		Assert.Contains("alert('请选择正确的ACCESS/EXCEL/DBF/XML文件!')", Upload(b, "btnInsert", "yy.doc", "x"u8.ToArray()));
		Assert.Contains("alert('导入成功')", Upload(b, "btnInsert", "yy.xml", "<NewDataSet><r><xh>YY001</xh><xm>英甲</xm><cj>66</cj></r></NewDataSet>"u8.ToArray()));
		Assert.Contains("<th>学号</th><th>姓名</th>", b.Html);	// 列名换成对照的说明
		// [^<]* skips the cell between the name and the score, which holds the term filled from
		// the page, so the assert does not depend on its value.
		Assert.Matches("<td>YY001</td><td>英甲</td><td>[^<]*</td><td>66</td>", b.Html);
		Site.Sql("delete from dataimpexp where actionid='impssyyrxcj'");	// 字段对照的测试也用这个动作
	}

	[Fact]
	public void DeskLabelsArePrintedForTheCandidatesListedOnTheRegistrationPage()
	{
		// One batch seeds the period, faculty, student, registration and seating row. kssj is
		// stored with a leading space.
		Site.Sql(@"insert into yytk_kq (kqbh, kqmc, ksrq, kssj) values ('K51', N'标签考期', '2073-05-10', ' 09:00') insert into py_xs (xsbh, xsmc) values ('ZB1', N'标签学院')
			insert into xj (xh, xm, nj, yxsh) values (N'ZB001', N'标签甲', '2073', 'ZB1')
			insert into yytk_bxcj (kqbh, zkzh, xh, xm) values ('K51', '107301', N'ZB001', N'标签甲')
			insert into py_xwyykcap (kqbh, xh, zkzh, jsbh, kch) values ('K51', N'ZB001', '107301', 'ZBR1', '07')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scheduling/DegreeEnglishRegistrationPage.aspx");
		// The registration page is opened directly, without a menu check. The period and faculty
		// filters list ZB001 so that it is part of what gets printed.
		b.Post(new() { ["dlistxq"] = "K51", ["FacultyList"] = "ZB1" }, "BtnCancel.x");
		// $linkPrint answers with a script that opens the label page one folder up, in
		// DegreeEnglish.
		Assert.Contains("window.open('../DegreeEnglish/applyPrint_zmb.aspx')", b.Post(new(), "$linkPrint"));
		b.Get("DegreeEnglish/applyPrint_zmb.aspx");
		// The label shows kch 07, then ksrq followed straight by kssj: '2073-05-10' + ' 09:00'
		// gives '2073-05-10 09:00' through the stored leading space. The admission number and name
		// follow.
		Assert.Contains("cWeb.SetCellString(5,2,0,'07'); cWeb.SetCellString(7,2,0,'2073-05-10 09:00'); cWeb.SetCellString(2,3,0,'107301'); cWeb.SetCellString(7,3,0,'标签甲');", b.Html);
		Assert.Contains("cWeb.PrintSheet(0,0);", b.Html);
	}

	// 表格里 after 之后第一个 id 为 id 的 LinkButton 的 __EVENTTARGET
	static string Cmd(Browser b, string after, string id) => "$" + Regex.Match(b.Html, Regex.Escape(after) + ".*?__doPostBack\\(&#39;([^&]*\\$" + id + ")&#39;", RegexOptions.Singleline).Groups[1].Value;

	/// <summary>zpplsc (照片批量上传): saves the uploaded file under its own name (the part after the client path's last '\') into StudentPhotoa/; the other files of the client's folder are not touched.</summary>
	[Fact]
	public void PhotoBatchUploadSavesTheFileUnderItsName()
	{
		// Eight hex characters of a new Guid give each run its own temporary folder. It holds two
		// empty files, so the test can show that only the uploaded one is written.
		var dir = Path.Combine(Path.GetTempPath(), "zpplsc" + Guid.NewGuid().ToString("N")[..8]);
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "ZP01.jpg"), "");
		File.WriteAllText(Path.Combine(dir, "ZP02.jpg"), "");
		// The test assembly's folder minus the length of tests/Gmis.Tests/bin/Debug/net10.0 leaves
		// the repository root with its trailing separator. Only the length of that string is used,
		// so the kind of slash in it does not matter. StudentPhotoa under src is then where saved
		// photos land.
		var photos = Path.Combine(Path.GetDirectoryName(typeof(Site).Assembly.Location)[..^"tests/Gmis.Tests/bin/Debug/net10.0".Length], "src", "StudentPhotoa");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Admissions2/zpplsc.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=10"));
		b.Get("Admissions2/zpplsc.aspx");
		// The file name is sent with a backslash client path, dir + "\\ZP01.jpg", the way some
		// browsers send a full path.
		Assert.Contains("上传成功", Upload(b, "btnInsert", dir + "\\ZP01.jpg", "photo"u8.ToArray()));
		Assert.Equal("photo", File.ReadAllText(Path.Combine(photos, "ZP01.jpg")));
		Assert.False(File.Exists(Path.Combine(photos, "ZP02.jpg")));	// not the same photo under every name of the folder
		// The saved photo and the temporary folder are removed, so that neither the next run nor
		// other tests find them.
		File.Delete(Path.Combine(photos, "ZP01.jpg"));
		Directory.Delete(dir, true);
	}

	[Fact]
	public void FacultyScholarshipIsNotSavedForAStudentNumberChangedToAnUnknownOne()
	{
		// FS101 has no yxsh, so no faculty is shown. The test only needs its name to be filled in
		// before the number is changed.
		Site.Sql("insert into xj (xh, xm, nj) values ('FS101', N'改号生', '2093')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scholarship/FacultyScholarshipEdit.aspx");
		b.Post(new() { ["StudentIdBox"] = "FS101" }, "$StudentIdBox");
		b.Post(new() { ["StudentIdBox"] = "FS199" }, "$StudentIdBox");	// 改成没有的学号: 姓名不再是前一个学生的
		Assert.Contains("alert('请正确填写学生信息！')", b.Post(new() { ["AmountBox"] = "800", ["AwardDateBox"] = "2093-06-01" }, "$cmdAdd"));
		// Besides the alert, the table must have no row for FS199, so nothing was written.
		Grades1Tests.Check("not exists (select * from jxj_yxjxj where xh='FS199')");
	}

	[Fact]
	public void StoredScholarshipAwardIsEditedWithoutRetypingTheStudentNumber()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('AQ1', N'改额学院')");
		for (int i = 1; i <= 10; i++) Site.Sql("insert into xj (xh, xm, yxsh, nj, zydm) values (@p0, @p1, 'AQ1', '2097', '0101')", $"AQ{i:000}", "改额" + i);
		Site.Sql("if not exists (select * from dm_jxjlbdmb where lbdm='20') insert into dm_jxjlbdmb (lbdm, lbmc, lb) values ('20', N'院系奖学金', '0')");
		Site.Sql("insert into dm_yxjxjfpszb (fpszdm, fpszmc, fped, sjdm) values ('2051', N'改额一等', 3000, '20')");
		// AQ001 already holds the one place for faculty AQ1 in 2097. Editing that same record must
		// not count it as a second holder.
		Site.Sql("insert into xj_jxjxsfpjlb (xh, xm, fpnd, ssyx, jxjlb, jxjje) values ('AQ001', N'改额1', '2097', 'AQ1', '2051', 3000)");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scholarship/ScholarshipAwardListPage.aspx");
		b.Post(new() { ["drojxjfl"] = "20", ["drofpnd"] = "2097" }, "$Linkbutton6");
		b.Post(new(), Cmd(b, "AQ001", "btnEdit"));
		// The edit is saved without posting txtxh. The save then lands back on the list page, and
		// the stored amount becomes 2500.
		b.Post(new() { ["drojxjlb"] = "2051", ["txtjxjje"] = "2500" }, "$cmdAdd");	// 十人的一成为 1, 这一份就是改的这条
		Assert.EndsWith("/ScholarshipAwardListPage.aspx", b.Url.AbsolutePath);
		Grades1Tests.Check("exists (select * from xj_jxjxsfpjlb where xh='AQ001' and jxjje=2500)");
	}

	[Fact]
	public void ScholarshipAwardIsRefusedOnceTheQuotaIsFilled()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('ZQ1', N'满额学院')");
		for (int i = 1; i <= 10; i++) Site.Sql("insert into xj (xh, xm, yxsh, nj, zydm) values (@p0, @p1, 'ZQ1', '2096', '0101')", $"ZQ{i:000}", "满额" + i);
		Site.Sql("if not exists (select * from dm_jxjlbdmb where lbdm='20') insert into dm_jxjlbdmb (lbdm, lbmc, lb) values ('20', N'院系奖学金', '0')");
		Site.Sql("insert into dm_yxjxjfpszb (fpszdm, fpszmc, fped, sjdm) values ('2052', N'满额一等', 3000, '20')");
		// ZQ001 holds the only place for ZQ1 in 2096, so the new award for ZQ002 must be refused.
		// Nothing is stored for ZQ002.
		Site.Sql("insert into xj_jxjxsfpjlb (xh, xm, fpnd, ssyx, jxjlb, jxjje) values ('ZQ001', N'满额1', '2096', 'ZQ1', '2052', 3000)");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scholarship/ScholarshipAwardEditPage.aspx?fpnd=2096&&jxjfl=20");
		b.Post(new() { ["txtxh"] = "ZQ002" }, "$txtxh");
		Assert.Contains("alert('分配名额以满!')", b.Post(new() { ["drojxjlb"] = "2052", ["txtjxjje"] = "3000" }, "$cmdAdd"));	// 十人的一成为 1, 已有一人
		Grades1Tests.Check("not exists (select * from xj_jxjxsfpjlb where xh='ZQ002')");
	}

	[Fact]
	public void EditedCollegeShareKeepsItsCollege()
	{
		// The total of 5000 leaves room for the single master added and then for two.
		Site.Sql("insert into dm_zxjxjfpbzszb (fpszdm, fpszmc, yqrs, fpzed, ssbzed, bsbzed, sbbzed) values ('4802', N'改院专项', 5, 5000, 1000, 2000, 1500)");
		// CB1 and CB2 are both seeded. The share is made for the second one, CB2, and the edit
		// must still be stored under CB2.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('CB1', N'前列学院'), ('CB2', N'后列学院')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scholarship/zxjxjsblr.aspx");
		b.Post(new() { ["TypeSelector"] = "4802", ["YearInput"] = "2097" }, "$add");
		b.Post(new() { ["droyxsh"] = "CB2", ["txtssrs"] = "1" }, Cmd(b, "", "btnAdd"));
		b.Post(new(), Cmd(b, "后列学院</span></td>", "btnEdit"));
		b.Post(new() { ["txtssrs1"] = "2" }, Cmd(b, "", "btnUpdate"));	// 院系不动, 只改人数
		// The stored row must keep yxsh CB2 and its name 后列学院 and now hold ssrs 2.
		Grades1Tests.Check("exists (select * from dm_zxjxjyxfpjlb where nd='2097' and jxjlbdm='4802' and yxsh='CB2' and yxmc=N'后列学院' and ssrs='2')");
	}

	[Fact]
	public void OtherScholarshipTotalCountsTheSpecialAwardsListed()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('OT1', N'合计学院')");
		Site.Sql("insert into xj (xh, xm, yxsh, nj) values ('OT001', N'合计甲', 'OT1', '2083')");
		// Category 40 is set up with a special standard, 4803, whose code starts with 4. The award
		// for OT001 is 1200.
		Site.Sql("insert into dm_jxjlbdmb (lbdm, lbmc) values ('40', N'专项奖学金')");
		Site.Sql("insert into dm_zxjxjfpbzszb (fpszdm, fpszmc, fpzed) values ('4803', N'合计专项', 5000)");
		Site.Sql("insert into xj_jxjxsfpjlb (xh, xm, fpnd, ssyx, jxjlb, jxjje) values ('OT001', N'合计甲', '2093', 'OT1', '4803', 1200)");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("Scholarship/OtherScholarshipSearch.aspx");
		b.Post(new() { ["drojxjfl"] = "40", ["dronj"] = "2083", ["drofpnd"] = "2093" }, "$Linkbutton6");
		Assert.Contains("<td>OT001</td><td>合计甲</td>", b.Html);
		Assert.Matches("奖学金金额统计共：1200(\\.00)?元", b.Html);	// 专项奖的代码以 4 起头, 不以 40 起头: 合计与所列相同
		// Category 40 is removed at the end so that it does not stay among the shared category
		// rows for later tests.
		Site.Sql("delete from dm_jxjlbdmb where lbdm='40'");
	}
}
