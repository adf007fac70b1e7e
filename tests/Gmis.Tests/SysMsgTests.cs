/*
 * Drives the system-maintenance, notice and message pages of the site end to end, the way a
 * signed-in user would. Each test seeds rows with Site.Sql, signs in through a Browser, opens a
 * page from leftmenu.aspx or by URL, posts form fields with an event target, and asserts on the
 * returned HTML. Some tests also check the database with SQL batches that call raiserror when the
 * rows are not as expected. Grid buttons are located by Cmd, which reads the postback target from
 * the current HTML, so each such post has to follow a load of the page that shows that row. Pages
 * with a file input go through the nested Multipart helper, and tests that change shared settings
 * save them first and put them back in finally blocks.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>代码维护(dmwh_main 框架页, dmwh_title 标题页, dmwh_tree 标准码树, dmwh 代码表维护), 创建学位委员会届(DegreeCommitteeCreate), 用户组管理(usergrouplist, usergroupedit, usergroupManageModule, usergroupManageUser), 院系上级设置(CollegeMappingPage), 专业代码维护(dmwh_zy, dmwh_zyedit), 用户管理(sys_userManager, sys_userEdit, sys_useEdit_norrator), 院系用户管理(sys_userManager1, sys_useEdit1), 院系代码维护(dmwh_yx), 专业学位专业维护(dmwh_sbxwzy, dmwh_sbxwzyedit), 工程领域代码维护(dmwh_gcly), 门类代码维护(dmwh_ml), 一级学科代码维护(dmwh_yjxk), 学位类型代码维护(dmwh_xwlx), 研究方向维护(dmwh_yjfx), 班级代码维护(dmwh_bj), 学号编排代码维护(dm_xhbp), 学期维护(dmwh_xq), 学生类别代码维护(dmwh_xslb), 二级学科代码维护(SecondDisciplinePage), 教室信息维护(ClassroomInfoPage), 课程库管理(dmwh_kc 即 CourseList, dmwh_kcedit, 逐条修改 dmwh_kcedit1), 子课程设置(SubCourseSetupPage), 菜单重组(sys_menusz), 数据导入对照表(dataimpdzb 即 DataImportPage), SQL执行(SqlZx), 设置当前学期(setcurrterm), 课程库导入(kckemp), 教师信息导入(jsemp), 导师信息导入(dsxxemp), 学历硕士新生导入(xlssemp), 专业学位新生导入(ImportStudentPage), 同等学力新生导入(StudentDataImportPage), 学历博士新生导入(StudentDataImportPage2), 学生成绩导入(StudentScoreImportPage), 培养方案导入(TrainingPlanImportPage), 培养计划导入(TrainingPlanImportPage2), 教室信息导入(skjsemp), 短消息权限(msgqx), 通知公告(tzgglist, tzggedit), 站内短消息(msglist, sendmsg, msgdetail), 模块管理(modulelist, moduleedit, moduleGroupManage).</summary>
[Collection("site")]
public class SysMsgTests
{
	/// <summary>
	/// Every maintenance page in this file is expected to be linked from leftmenu.aspx?ma=19 with
	/// target "main", so most tests begin by asserting that link before opening the page itself.
	/// </summary>
	[Fact]
	public void CodeMaintenanceOpensFromTheMenuWithTreeAndTitleFrames()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		// The left menu must hold the frame page's link; Get returns the HTML, so the assertion
		// runs straight on the result.
		Assert.Contains("<a href=\"SysMsg/dmwh_main.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		// The frame page itself is loaded first so its two src attributes can be checked on
		// b.Html.
		b.Get("SysMsg/dmwh_main.aspx");
		Assert.Contains("src=\"dmwh_tree.aspx\"", b.Html);
		Assert.Contains("src=\"dmwh_title.aspx\"", b.Html);
		// With no table chosen yet, the title frame only shows the prompt to pick a table on the
		// left.
		Assert.Contains("请在左边选择要维护的代码表", b.Get("SysMsg/dmwh_title.aspx"));
		// The tree link carries the table, its two fields and the title in the query string and
		// opens in the PageFrame frame, so one editor page can serve every code table.
		Assert.Contains("Title=学生类别\" target=\"PageFrame\">学生类别</a>", b.Get("SysMsg/dmwh_tree.aspx"));	// 标准码目录随菜单装入
	}

	[Fact]
	public void CodeTreeListsEnabledCodeTablesUnderTheirFolder()
	{
		// T1 is a level-1 folder whose Enable is null, T101 an enabled level-2 entry, T102 a
		// disabled entry with Enable '0', and T2 a disabled folder. The assertions below expect a
		// null Enable to still show the folder, and '0' to hide both the entry and the folder.
		Site.Sql(@"insert into c_standardCode (id, codeName, codeTable, codeField1, codeField2, levelid, sortid, Enable) values
			('T1', N'测试分类', 'T1', '', '', '1', 1, null), ('T101', N'测试类别', 'dm_xslb', 'xslbm', 'xslb', '2', 1, '1'),
			('T102', N'停用代码', 'dm_ty', 'a', 'b', '2', 2, '0'), ('T2', N'停用分类', 'T2', '', '', '1', 2, '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("SysMsg/dmwh_tree.aspx");
		// In the href the query separators come back HTML-encoded as &amp;, so the expected string
		// has to use the encoded form for the match to succeed.
		Assert.Contains("<a href=\"dmwh.aspx?Table=dm_xslb&amp;Field1=xslbm&amp;Field2=xslb&amp;Title=测试类别\" target=\"PageFrame\">测试类别</a>", b.Html);
		// Loaded with no Table parameter, the folder holding the test entry is rendered collapsed
		// with display:none.
		Assert.Contains("测试分类<ul style=\"display:none\">", b.Html);	// 折起, 除非它含当前的表
		// Both disabled rows have names starting with 停用, so this one check covers the disabled
		// entry and the disabled folder together.
		Assert.DoesNotContain("停用", b.Html);
		// Passing Table=dm_xslb marks that table as current, and its folder is then rendered open,
		// with no display:none on the list.
		Assert.Contains("测试分类<ul><li>", b.Get("SysMsg/dmwh_tree.aspx?Table=dm_xslb"));
	}

	[Fact]
	public void CodeEditorAddsEditsAndDeletesCodesOfTheTableItIsGiven()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		// The editor takes its table and both field names from the query string: here dm_xslb,
		// code field xslbm and name field xslb.
		b.Get("SysMsg/dmwh.aspx?Table=dm_xslb&Field1=xslbm&Field2=xslb&Title=学生类别");
		// Cmd(b, "", id) finds the first postback link in the page whose target ends in "$" plus
		// id, because an empty anchor matches at the start. It returns that target with a leading
		// "$", the same form used for plain buttons like "$cmdAdd". If nothing matches, it returns
		// just "$". Here it picks the add button, and posting a name without a code must bring
		// back the empty-code alert.
		Assert.Contains("alert('编码不可为空!')", b.Post(new() { ["txtmc"] = "无码" }, Cmd(b, "", "btnAdd")));
		// A valid add with code Z9; the response is the refreshed grid, which the next assertion
		// reads.
		b.Post(new() { ["txtbm"] = "Z9", ["txtmc"] = "测试类别" }, Cmd(b, "", "btnAdd"));
		// The code sits inside the lblbm label span and the name in the next cell, so the pattern
		// pins both to the same row.
		Assert.Matches("lblbm\">Z9</span></td><td>测试类别</td>", b.Html);
		// Anchoring on ">Z9<" makes Cmd take the first btnEdit after Z9's row text, so it opens Z9
		// and not an earlier row.
		b.Post(new(), Cmd(b, ">Z9<", "btnEdit"));
		// The edit row uses the suffixed boxes txtbm1 and txtmc1. Clearing the name must be
		// refused on update just as it is on add.
		Assert.Contains("alert('名称不可为空!')", b.Post(new() { ["txtmc1"] = "" }, Cmd(b, "", "btnUpdate")));
		// Update may change the code itself: Z9 becomes Z8 and the name is replaced in the same
		// post.
		b.Post(new() { ["txtbm1"] = "Z8", ["txtmc1"] = "改后类别" }, Cmd(b, "", "btnUpdate"));
		Assert.Matches("lblbm\">Z8</span></td><td>改后类别</td>", b.Html);
		// LinkButton1 is the row's delete link; after it, no cell may contain Z8.
		b.Post(new(), Cmd(b, ">Z8<", "LinkButton1"));
		Assert.DoesNotContain(">Z8<", b.Html);
		Assert.DoesNotContain("txtbm", b.Get("SysMsg/dmwh.aspx?Table=dm_xslb;drop&Field1=xslbm&Field2=xslb"));	// 表名、字段名只许字母数字
	}

	[Fact]
	public void NewCommitteeTermCopiesTheLatestTermInactive()
	{
		// Seeds term 98 as two inactive rows: 9800 for the committee itself and 9801 for a
		// subcommittee. The codes are the two-digit term followed by a two-digit member number,
		// which the check after the save relies on.
		Site.Sql("insert into xk_xwh (xwhbh, xwhmc, zxxm, qybz) values ('9800', N'第98届', N'甲', '0'), ('9801', N'理学分委员会', N'张三', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/DegreeCommitteeCreate.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/DegreeCommitteeCreate.aspx");
		// A name of one space counts as empty. The page is fetched again before the next post so
		// the following form starts from a plain page, not from the alert response.
		Assert.Contains("alert('界数或名称必须填写！')", b.Post(new() { ["txtjs"] = "99", ["txtname"] = " " }, "$cmdAdd"));
		b.Get("SysMsg/DegreeCommitteeCreate.aspx");
		// The first creation of term 99 is the one whose copy the final SQL checks.
		b.Post(new() { ["txtjs"] = "99", ["txtname"] = "第99届" }, "$cmdAdd");
		b.Get("SysMsg/DegreeCommitteeCreate.aspx");
		// The page answers a successful save with window.close(). Saving term 99 a second time
		// must not leave extra rows, which the count in the next check proves.
		Assert.Contains("window.close()", b.Post(new() { ["txtjs"] = "99", ["txtname"] = "第99届" }, "$cmdAdd"));	// 再建同一届: 先删后建, 不重复
		// Exactly two inactive 99xx rows must exist. 9900 takes the new name but keeps zxxm from
		// 9800, and 9901 keeps both the name and the zxxm of 9801, so the newest term is copied
		// row by row with only its number and first name changed.
		Site.Sql(@"if (select count(*) from xk_xwh where left(xwhbh,2)='99' and qybz='0') <> 2 or not exists (select * from xk_xwh where xwhbh='9900' and xwhmc=N'第99届' and zxxm=N'甲')
			or not exists (select * from xk_xwh where xwhbh='9901' and xwhmc=N'理学分委员会' and zxxm=N'张三') raiserror('届没有照抄', 16, 1)");
	}

	[Fact]
	public void GroupListRenamesAndDeletesGroupsButNotTheBuiltInOnes()
	{
		// Gives tg1 one member and one module right, so the delete further down can be checked for
		// removing those dependent rows as well.
		Site.Sql("insert into t_comm_usergroup (groupcode, groupdesc) values ('tg1', N'测试组') insert into t_comm_useringroup (userid, groupcode) values ('admin', 'tg1') insert into t_comm_groupmodule (groupcode, modulecode) values ('tg1', '1960')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/usergrouplist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/usergrouplist.aspx");
		Assert.Contains("<td>tg1</td><td>测试组</td>", b.Html);
		// Opening the edit row first is needed: the update button is only rendered inside a row in
		// edit mode.
		b.Post(new(), Cmd(b, ">tg1<", "btnEdit"));
		// Cmd anchors on ">tg1<" again so the update button of tg1's row is used.
		b.Post(new() { ["txtgroupdesc"] = "改名组" }, Cmd(b, ">tg1<", "btnUpdate"));
		Assert.Contains("<td>tg1</td><td>改名组</td>", b.Html);
		// "system" is a built-in group. Its delete link answers with an alert instead of deleting,
		// and the next lines confirm it is still listed after tg1 goes.
		Assert.Contains("alert('系统自带,不可以删除！')", b.Post(new(), Cmd(b, ">system<", "LinkButton1")));
		b.Post(new(), Cmd(b, ">tg1<", "LinkButton1"));
		Assert.DoesNotContain(">tg1<", b.Html);
		Assert.Contains(">system<", b.Html);
		// Deleting the group must also clear t_comm_useringroup and t_comm_groupmodule for tg1;
		// otherwise raiserror fails the test.
		Site.Sql("if exists (select * from t_comm_useringroup where groupcode='tg1') or exists (select * from t_comm_groupmodule where groupcode='tg1') raiserror('组的用户和权限还在', 16, 1)");
	}

	[Fact]
	public void NewGroupIsSavedAndListedOnceOnly()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("SysMsg/usergrouplist.aspx");
		// cmdAdd on the list page leads to the group form. Posting it empty returns the form again
		// for the check below.
		b.Post(new(), "$cmdAdd");
		// The pattern only looks at the add button's postback markup followed by both
		// required-field messages. It proves the form validates in the browser before submitting;
		// it does not test a server-side refusal.
		Assert.Matches("(?s)cmdAdd&quot;,&quot;&quot;,null,false,true.*组名称必须输入.*组代码必须输入", b.Html);	// 浏览器里先校验再提交
		// A complete form saves and returns to the list, where tg2 must now appear.
		b.Post(new() { ["txtgroupcode"] = "tg2", ["txtgroupdesc"] = "新组" }, "$cmdAdd");
		Assert.Contains("<td>tg2</td><td>新组</td>", b.Html);
		b.Get("SysMsg/usergroupedit.aspx");
		// On a fresh add form, reusing code tg2 must be refused; only the start of the alert text
		// is matched.
		Assert.Contains("alert('保存出错!", b.Post(new() { ["txtgroupcode"] = "tg2", ["txtgroupdesc"] = "重复" }, "$cmdAdd"));
		// With ?id=tg2 the same page edits instead of adding, and the returned list must show the
		// new description for tg2.
		b.Get("SysMsg/usergroupedit.aspx?id=tg2");
		Assert.Contains("<td>tg2</td><td>改名组</td>", b.Post(new() { ["txtgroupdesc"] = "改名组" }, "$cmdAdd"));
	}

	[Fact]
	public void GroupRightsAreReplacedByTheTickedModules()
	{
		// tg3 starts with module 1960 ticked and nothing else.
		Site.Sql("insert into t_comm_usergroup (groupcode, groupdesc) values ('tg3', N'权限组') insert into t_comm_groupmodule (groupcode, modulecode) values ('tg3', '1960')");
		var b = new Browser();
		b.Login("admin", "admin123");
		// Each group row links to its module rights page by group code.
		Assert.Contains("href=\"usergroupManageModule.aspx?id=tg3\"", b.Get("SysMsg/usergrouplist.aspx"));
		b.Get("SysMsg/usergroupManageModule.aspx?id=tg3");
		// The ticked state is read from the rendered checkbox: 1960 is checked and 1962 is not.
		Assert.Contains("value=\"1960\" checked />", b.Html);
		Assert.Contains("value=\"1962\" />", b.Html);
		// Singleline lets .*? run across lines, and because it is lazy the match ends at the first
		// </form> after saveForm, so only that form is left in b.Html.
		b.Html = Regex.Match(b.Html, "<form name=\"saveForm\".*?</form>", RegexOptions.Singleline).Value;	// 保存: 浏览器提交的是这张普通表单
		// moduleValueID holds the ticked codes as a comma list: here '1962' and 1963 are real
		// modules and '9999' is not. The existing right 1960 is not in the list, so it must be
		// removed.
		b.Post(new() { ["moduleValueID"] = "'1962','9999',1963" });	// 代码可带引号; 不存在的模块不存
		Assert.Contains("<td>tg3</td>", b.Html);
		b.Get("SysMsg/usergroupManageModule.aspx?id=tg3");
		// After reloading, 1960 is unticked and both 1962 and 1963 are ticked, so the post
		// replaced the rights rather than adding to them.
		Assert.Contains("value=\"1960\" />", b.Html);
		Assert.Contains("value=\"1962\" checked />", b.Html);
		Assert.Contains("value=\"1963\" checked />", b.Html);
		// Exactly two rights rows: 1962 and 1963. A count of 3 would mean 9999 was stored, and a
		// count of 3 or 4 would mean 1960 survived.
		Site.Sql("if (select count(*) from t_comm_groupmodule where groupcode='tg3') <> 2 raiserror('权限不对', 16, 1)");
	}

	[Fact]
	public void GroupMembersAreMovedBetweenTheListsAndSaved()
	{
		// tg4 starts empty; gu1 and gu2 are plain users the move buttons can act on.
		Site.Sql("insert into t_comm_usergroup (groupcode, groupdesc) values ('tg4', N'成员组') insert into sys_user (userid, username, passwd, ssyx, role, status) values ('gu1', N'组员甲', 'pw', '', '', '0'), ('gu2', N'组员乙', 'pw', '', '', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("href=\"usergroupManageUser.aspx?id=tg4\"", b.Get("SysMsg/usergrouplist.aspx"));
		b.Get("SysMsg/usergroupManageUser.aspx?id=tg4");
		// The left list (SelectFrom0) offers gu1 as "code_name", and the right list (SelectTo0)
		// starts with no options.
		Assert.Matches("(?s)msel_SelectFrom0.*value=\"gu1\">gu1_组员甲<.*msel_SelectTo0\"[^>]*>\\s*</select>", b.Html);
		// Each move posts both lists' selections; the list not being moved from is sent empty so
		// no other option is moved.
		b.Post(new() { ["msel_SelectFrom0"] = "gu1", ["msel_SelectTo0"] = "" }, "$msel_Add0");
		b.Post(new() { ["msel_SelectFrom0"] = "gu2", ["msel_SelectTo0"] = "" }, "$msel_Add0");
		// Adding gu1 and gu2 and then removing gu2 should leave gu2 on the left and only gu1 on
		// the right, as the next pattern checks in that order.
		b.Post(new() { ["msel_SelectFrom0"] = "", ["msel_SelectTo0"] = "gu2" }, "$msel_Remove0");
		Assert.Matches("(?s)msel_SelectFrom0.*value=\"gu2\">.*msel_SelectTo0.*value=\"gu1\">", b.Html);
		// cmdAdd saves what is on the right and returns to the group list.
		b.Post(new() { ["msel_SelectFrom0"] = "", ["msel_SelectTo0"] = "" }, "$cmdAdd");
		Assert.Contains("<td>tg4</td>", b.Html);
		// Exactly one membership row for tg4, and it must be gu1; gu2 was moved back, so it must
		// not be saved.
		Site.Sql("if (select count(*) from t_comm_useringroup where groupcode='tg4') <> 1 or not exists (select * from t_comm_useringroup where groupcode='tg4' and userid='gu1') raiserror('组员不对', 16, 1)");
		b.Get("SysMsg/usergroupManageUser.aspx?id=tg4");
		// RemoveAll empties the right list in one post. Saving then has no members to store.
		b.Post(new() { ["msel_SelectFrom0"] = "", ["msel_SelectTo0"] = "" }, "$msel_RemoveAll0");
		b.Post(new() { ["msel_SelectFrom0"] = "", ["msel_SelectTo0"] = "" }, "$cmdAdd");	// 右边空了: 组清空
		Site.Sql("if exists (select * from t_comm_useringroup where groupcode='tg4') raiserror('组没清空', 16, 1)");
	}

	[Fact]
	public void CollegeParentIsSetFromTheRowsList()
	{
		// Both colleges start with no parent, shown as an empty third cell.
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('CM1', N'映射一院'), ('CM2', N'映射二院')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/CollegeMappingPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/CollegeMappingPage.aspx");
		Assert.Contains("<td>CM1</td><td>映射一院</td><td>&nbsp;</td>", b.Html);
		// Each row has its own drop-down whose name ends in drpsjyx. The lazy match from ">CM1<"
		// yields the name of CM1's drop-down, which the next post needs as a field key.
		var drp = Regex.Match(b.Html, ">CM1<.*?name=\"([^\"]*drpsjyx)\"", RegexOptions.Singleline).Groups[1].Value;
		// Sets CM1's parent to CM2 and clicks the save link of that same row.
		b.Post(new() { [drp] = "CM2" }, Cmd(b, ">CM1<", "LinkButton1"));
		// After saving, the third cell shows CM2 and the row's drop-down has CM2 preselected.
		Assert.Matches("(?s)<td>CM1</td><td>映射一院</td><td>CM2</td><td><select[^>]*>.*?<option selected=\"selected\" value=\"CM2\">", b.Html);
	}

	[Fact]
	public void MajorListFiltersByCollegeAndCodeAndDeletesWithItsIntroduction()
	{
		// ZY1 belongs to college ZX1 and has an introduction row in py_zy_zyjs; ZY2 has neither,
		// so the college filter and the cascade on delete can both be seen.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('ZX1', N'专业学院') insert into py_xs_zy (xslb, xsbh, zydm) values ('0', 'ZX1', 'ZY1')
			insert into py_zy (zydm, mc, jwzydm, xz, sfbszy) values ('ZY1', N'测试专业甲', 'J1', '3', '1'), ('ZY2', N'测试专业乙', 'J2', '3', '0') insert into py_zy_zyjs (zydm, zyjs) values ('ZY1', N'介绍')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dmwh_zy.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dmwh_zy.aspx");
		// Columns are code, name, jwzydm, English name, duration, doctoral duration and the
		// doctoral flag. The seed left the English name and doctoral duration empty, and sfbszy
		// '1' is shown as 是.
		Assert.Contains("<td>ZY1</td><td>测试专业甲</td><td>J1</td><td>&nbsp;</td><td>3</td><td>&nbsp;</td><td>是</td>", b.Html);
		// btnSearch is an image button, so the click is posted as its .x coordinate field; here
		// the list is filtered by college ZX1.
		b.Post(new() { ["drpyx"] = "ZX1" }, "btnSearch.x");
		Assert.Contains(">ZY1<", b.Html);
		Assert.DoesNotContain(">ZY2<", b.Html);
		// Clearing drpyx and filtering by jwzydm J2 must show ZY2 only.
		b.Post(new() { ["drpyx"] = "", ["txtjwzydm"] = "J2" }, "btnSearch.x");
		Assert.Contains("<td>ZY2</td><td>测试专业乙</td><td>J2</td>", b.Html);
		Assert.DoesNotContain(">ZY1<", b.Html);
		// txtjwzydm is cleared in the delete post, so the list rebuilt afterwards is unfiltered
		// and ZY1 can still be seen.
		b.Post(new() { ["txtjwzydm"] = "" }, Cmd(b, ">ZY2<", "LinkButton1"));
		Assert.DoesNotContain(">ZY2<", b.Html);
		Assert.Contains(">ZY1<", b.Html);
		b.Post(new(), Cmd(b, ">ZY1<", "LinkButton1"));
		// Both test majors must be gone, and so must ZY1's introduction; the LIKE 'ZY_' pattern
		// matches ZY1 and ZY2 with one query.
		Site.Sql("if exists (select * from py_zy where zydm like 'ZY_') or exists (select * from py_zy_zyjs where zydm='ZY1') raiserror('专业没删掉', 16, 1)");
	}

	[Fact]
	public void MajorIsAddedWithItsCollegesAndIntroductionThenEdited()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('ZE', N'编辑学院')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("SysMsg/dmwh_zy.aspx");
		b.Post(new(), "$cmdAdd");
		// The college checkbox list names its boxes chkyx$N. The box for 编辑学院 is found through its
		// label text, since N depends on how many colleges exist.
		var yx = Regex.Match(b.Html, "name=\"(chkyx\\$\\d+)\" /><label[^>]*>编辑学院<").Groups[1].Value;
		// chksfybsd ticks the doctoral flag, and message carries the introduction text.
		var major = new Dictionary<string, string> { ["txtzydm"] = "ZE1", ["txtmc"] = "新专业", ["txtjwzydm"] = "JE1", ["txtywmc"] = "New", ["txtxz"] = "3", ["chksfybsd"] = "on", [yx] = "on", ["message"] = "专业介绍" };
		b.Post(major, "$cmdAdd");
		Assert.Contains("<td>ZE1</td><td>新专业</td><td>JE1</td><td>New</td><td>3</td><td>3</td><td>是</td>", b.Html);	// 博士学制空时记 3
		b.Get("SysMsg/dmwh_zyedit.aspx");
		// On a fresh add form, saving the same code again must fail with the save-error alert.
		Assert.Contains("alert('保存出错!", b.Post(major, "$cmdAdd"));
		// Action=edit loads ZE1 with its code read-only, its college ticked and its introduction
		// in the textarea.
		b.Get("SysMsg/dmwh_zyedit.aspx?id=ZE1&Action=edit");
		Assert.Contains("value=\"ZE1\" readonly=\"ReadOnly\" name=\"txtzydm\"", b.Html);
		Assert.Contains("name=\"" + yx + "\" checked=\"checked\"", b.Html);
		Assert.Contains(">专业介绍</textarea>", b.Html);
		b.Html = b.Html.Replace(" checked=\"checked\"", "");	// 去掉院系和博士专业的勾
		// Only the name is changed here; the other boxes keep the values loaded from ZE1.
		b.Post(new() { ["txtmc"] = "改名专业" }, "$cmdAdd");
		// The doctoral flag now reads 否 because its checked attribute was removed before this
		// post.
		Assert.Contains("<td>ZE1</td><td>改名专业</td><td>JE1</td><td>New</td><td>3</td><td>3</td><td>否</td>", b.Html);
		// The college row must be gone, while the introduction, still in the textarea, must be
		// kept.
		Site.Sql("if exists (select * from py_xs_zy where zydm='ZE1') or not exists (select * from py_zy_zyjs where zydm='ZE1' and zyjs like N'专业介绍') raiserror('院系或介绍不对', 16, 1)");
	}

	[Fact]
	public void UserListFiltersByCollegeAndGroupAndDeletesWithMembership()
	{
		// um1 is in college UMX with status '0'; um2 has no college and status '1'. Both are in
		// tg5, so the group filter alone would list both.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('UMX', N'用户学院') insert into t_comm_usergroup (groupcode, groupdesc) values ('tg5', N'用户组五')
			insert into sys_user (userid, username, passwd, ssyx, role, status) values ('um1', N'院系用户', 'pw', 'UMX', '', '0'), ('um2', N'组用户', 'pw', '', '', '1')
			insert into t_comm_useringroup (userid, groupcode) values ('um2', 'tg5'), ('um1', 'tg5')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/sys_userManager.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/sys_userManager.aspx");
		// The group column shows the group's description, and status '0' is shown as 有效.
		Assert.Contains("<td>um1</td><td>院系用户</td><td>UMX</td><td>用户组五</td><td>有效</td>", b.Html);
		b.Post(new() { ["dlistyx"] = "UMX" }, "btnSearch.x");
		Assert.Contains(">um1<", b.Html);
		Assert.DoesNotContain(">um2<", b.Html);
		// dlistyx is set to a code no user has. The assertions expect um2 to be found through the
		// tg5 filter, and admin, who is not in tg5, to be left out.
		b.Post(new() { ["dlistyx"] = "XXXX", ["GroupFilter"] = "tg5" }, "btnSearch.x");
		// Status '1' shows as 无效, and the empty college cell is &nbsp;.
		Assert.Contains("<td>um2</td><td>组用户</td><td>&nbsp;</td><td>用户组五</td><td>无效</td>", b.Html);
		Assert.DoesNotContain(">admin<", b.Html);
		b.Post(new(), Cmd(b, ">um2<", "LinkButton1"));
		Assert.DoesNotContain(">um2<", b.Html);
		// Deleting a user must also remove its group memberships.
		Site.Sql("if exists (select * from sys_user where userid='um2') or exists (select * from t_comm_useringroup where userid='um2') raiserror('用户没删掉', 16, 1)");
	}

	[Fact]
	public void UserIsAddedInAGroupCanLogInAndIsEdited()
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values ('UEX', N'新用户学院') insert into t_comm_usergroup (groupcode, groupdesc) values ('tg6', N'用户组六'), ('tg7', N'用户组七')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("SysMsg/sys_userManager.aspx");
		b.Post(new(), "$cmdAdd");
		// drodw is the college, drpyhz the group and drozt the status; the same dictionary is
		// reused to test the duplicate check.
		var user = new Dictionary<string, string> { ["txtyhh"] = "ue1", ["txtxm"] = "新用户", ["txtPass"] = "pw-ue1", ["drodw"] = "UEX", ["drpyhz"] = "tg6", ["drozt"] = "0" };
		b.Post(user, "$cmdAdd");
		Assert.Contains("<td>ue1</td><td>新用户</td><td>UEX</td><td>用户组六</td><td>有效</td>", b.Html);
		// Logging in as the new user from a separate Browser must not give the wrong-password
		// message, so the password was stored as typed.
		Assert.DoesNotContain("密码错误", new Browser().Login("ue1", "pw-ue1"));
		b.Get("SysMsg/sys_useEdit.aspx");
		// Reposting the same user number on a fresh form must be refused.
		Assert.Contains("alert('用户号不能重复，请重新输入!')", b.Post(user, "$cmdAdd"));
		// With ?id=ue1 the page edits the user; the college drop-down must preselect UEX.
		b.Get("SysMsg/sys_useEdit.aspx?id=ue1");
		Assert.DoesNotContain("pw-ue1", b.Html);	// 密码不送回浏览器
		Assert.Matches("<option selected=\"selected\" value=\"UEX\">", b.Html);
		// No txtPass is posted. The SQL at the end checks that an empty password box leaves the
		// stored password unchanged.
		b.Post(new() { ["txtxm"] = "改名用户", ["drpyhz"] = "tg7", ["drozt"] = "1" }, "$cmdAdd");
		Assert.Contains("<td>ue1</td><td>改名用户</td><td>UEX</td><td>用户组七</td><td>无效</td>", b.Html);
		Site.Sql("if not exists (select * from sys_user where userid='ue1' and passwd='pw-ue1') raiserror('密码框空着保存, 密码却变了', 16, 1)");
	}

	[Fact]
	public void CollegeUserListShowsOnlyCollegeGroupsAndDeletes()
	{
		// yxt1 and yxt2 are expected in the college-user filter, ot1 is not; um3 and um4 sit in
		// different college groups so the filter can be seen to split them.
		Site.Sql(@"insert into t_comm_usergroup (groupcode, groupdesc) values ('yxt1', N'院系组一'), ('yxt2', N'院系组二'), ('ot1', N'非院系组')
			insert into sys_user (userid, username, passwd, ssyx, role, status) values ('um3', N'院系秘书', 'pw', '', '', '0'), ('um4', N'院系秘书二', 'pw', '', '', '0')
			insert into t_comm_useringroup (userid, groupcode) values ('um3', 'yxt1'), ('um4', 'yxt2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/sys_userManager1.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/sys_userManager1.aspx");
		Assert.Contains(">院系组一</option>", b.Html);
		Assert.DoesNotContain(">非院系组</option>", b.Html);
		b.Post(new() { ["UserGroupList"] = "yxt1" }, "btnSearch.x");
		// In this list each row's edit link goes to sys_useEdit1.aspx, not to sys_useEdit.aspx.
		Assert.Contains("<td>um3</td><td>院系秘书</td><td>&nbsp;</td><td>院系组一</td><td>有效</td><td><a href=\"sys_useEdit1.aspx?id=um3\">", b.Html);
		Assert.DoesNotContain(">um4<", b.Html);
		// Delete on this page must also remove membership rows, as the SQL below checks.
		b.Post(new(), Cmd(b, ">um3<", "LinkButton1"));
		Assert.DoesNotContain(">um3<", b.Html);
		Site.Sql("if exists (select * from sys_user where userid='um3') or exists (select * from t_comm_useringroup where userid='um3') raiserror('用户没删掉', 16, 1)");
	}

	[Fact]
	public void CollegeUserIsAddedAndEdited()
	{
		Site.Sql("insert into t_comm_usergroup (groupcode, groupdesc) values ('yxt3', N'院系组三'), ('yxt4', N'院系组四')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("SysMsg/sys_userManager1.aspx");
		b.Post(new(), "$cmdAdd");
		// This page names its controls differently: GroupDropDown for the group and
		// StatusRadioList for the status.
		var user = new Dictionary<string, string> { ["txtyhh"] = "ue2", ["txtxm"] = "院系新用户", ["txtPass"] = "pw-ue2", ["GroupDropDown"] = "yxt3", ["StatusRadioList"] = "0" };
		b.Post(user, "$cmdAdd");
		// The new user only shows once the list is filtered by its group.
		b.Post(new() { ["UserGroupList"] = "yxt3" }, "btnSearch.x");
		Assert.Contains("<td>ue2</td><td>院系新用户</td><td>&nbsp;</td><td>院系组三</td><td>有效</td>", b.Html);
		Assert.DoesNotContain("密码错误", new Browser().Login("ue2", "pw-ue2"));
		b.Get("SysMsg/sys_useEdit1.aspx");
		Assert.Contains("alert('用户号不能重复，请重新输入!')", b.Post(user, "$cmdAdd"));
		b.Get("SysMsg/sys_useEdit1.aspx?id=ue2");
		// Editing preselects the user's current group, yxt3.
		Assert.Contains("<option selected=\"selected\" value=\"yxt3\">", b.Html);
		// Moving the user to yxt4 and setting status '1' must show in the list as 院系组四 and 无效.
		b.Post(new() { ["txtxm"] = "改名院系用户", ["GroupDropDown"] = "yxt4", ["StatusRadioList"] = "1" }, "$cmdAdd");
		b.Post(new() { ["UserGroupList"] = "yxt4" }, "btnSearch.x");
		Assert.Contains("<td>ue2</td><td>改名院系用户</td><td>&nbsp;</td><td>院系组四</td><td>无效</td>", b.Html);
	}

	[Fact]
	public void SchoolWithCode10542EditsUsersOnItsOwnPageThatAlsoResetsPasswords()
	{
		// Setting syspara.xxdm to '10542' switches user editing to its own page. The finally block
		// puts back '10000', which the SystemSetting test expects to find.
		Site.Sql(@"insert into t_comm_usergroup (groupcode, groupdesc) values ('tg8', N'用户组八'), ('tg9', N'用户组九')
			insert into sys_user (userid, username, passwd, ssyx, role, status) values ('ue3', N'特校用户', 'old', '', '', '0') insert into t_comm_useringroup (userid, groupcode) values ('ue3', 'tg8')
			update syspara set xxdm='10542'");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			b.Get("SysMsg/sys_useEdit.aspx?id=ue3");	// 转到 sys_useEdit_norrator.aspx, 用户号经 Session 带过去
			// The redirected page still shows ue3 and its group tg8, so the user number reached
			// it.
			Assert.Contains("value=\"ue3\"", b.Html);
			Assert.Contains("<option selected=\"selected\" value=\"tg8\">", b.Html);
			// Button1 resets the password, and the login that follows uses the reset value the
			// test expects.
			Assert.Contains("alert('清空密码成功!')", b.Post(new(), "Button1"));
			Assert.DoesNotContain("密码错误", new Browser().Login("ue3", "1357900"));
			// Renaming and moving the user to tg9 are saved on this page, then checked through the
			// group filter on the user list.
			b.Post(new() { ["txtxm"] = "特校改名", ["GroupDropDown"] = "tg9" }, "$cmdAdd");
			b.Post(new() { ["GroupFilter"] = "tg9" }, "btnSearch.x");
			Assert.Contains("<td>ue3</td><td>特校改名</td><td>&nbsp;</td><td>用户组九</td><td>有效</td>", b.Html);
		}
		finally { Site.Sql("update syspara set xxdm='10000'"); }
	}

	[Fact]
	public void CollegeCodesAreAddedRenamedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dmwh_yx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dmwh_yx.aspx");
		// Each refused post is followed by a fresh load so the next attempt starts from the plain
		// page.
		Assert.Contains("alert('院系代码不可为空!')", b.Post(new() { ["txtmc"] = "无码学院" }, Cmd(b, "", "btnAdd")));
		b.Get("SysMsg/dmwh_yx.aspx");
		Assert.Contains("alert('院系名称不可为空!')", b.Post(new() { ["txtdm"] = "YX9" }, Cmd(b, "", "btnAdd")));
		b.Get("SysMsg/dmwh_yx.aspx");
		b.Post(new() { ["txtdm"] = "YX9", ["txtmc"] = "代码学院" }, Cmd(b, "", "btnAdd"));
		Assert.Matches("lbldm\">YX9</span></td><td>代码学院</td>", b.Html);
		// The duplicate add is posted on the page returned by the successful add, where the add
		// row is still present.
		Assert.Contains("alert('院系编码不可重复，请确定后输入!')", b.Post(new() { ["txtdm"] = "YX9", ["txtmc"] = "重复" }, Cmd(b, "", "btnAdd")));
		b.Get("SysMsg/dmwh_yx.aspx");
		b.Post(new(), Cmd(b, ">YX9<", "btnEdit"));
		// Only the name is posted on update, so the code YX9 stays as it was.
		b.Post(new() { ["txtmc1"] = "改名学院" }, Cmd(b, "", "btnUpdate"));
		Assert.Matches("lbldm\">YX9</span></td><td>改名学院</td>", b.Html);
		b.Post(new(), Cmd(b, ">YX9<", "LinkButton1"));
		Assert.DoesNotContain(">YX9<", b.Html);
	}

	[Fact]
	public void ProfessionalMajorListFiltersByCategoryAndDeletes()
	{
		// L1 and L2 are categories, S1 and S2 professional majors, one in each category.
		Site.Sql(@"insert into xk_gclydm (dm, dmmc) values ('L1', N'工程类'), ('L2', N'管理类')
			insert into xk_sbxwzy (xwzydm, xwzymc, jc, jwzydm, lbdm, xz) values ('S1', N'机械工程', N'机械', '085201', 'L1', '2'), ('S2', N'工商管理', N'MBA', '125100', 'L2', '2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dmwh_sbxwzy.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dmwh_sbxwzy.aspx");
		// The sixth cell shows the category name looked up from xk_gclydm through lbdm, not the
		// raw code; the fourth cell was left empty by the seed.
		Assert.Contains("<td>S1</td><td>机械工程</td><td>机械</td><td>&nbsp;</td><td>085201</td><td>工程类</td><td>2</td>", b.Html);
		// cmdQuery is an image button posted as cmdQuery.x, filtering by category L2.
		b.Post(new() { ["drplylb"] = "L2" }, "cmdQuery.x");
		Assert.Contains("<td>S2</td><td>工商管理</td>", b.Html);
		Assert.DoesNotContain(">S1<", b.Html);
		// The filter is cleared in the delete post so S1 is listed again afterwards.
		b.Post(new() { ["drplylb"] = "" }, Cmd(b, ">S2<", "LinkButton1"));
		Assert.DoesNotContain(">S2<", b.Html);
		Assert.Contains(">S1<", b.Html);
		Site.Sql("if exists (select * from xk_sbxwzy where xwzydm='S2') raiserror('没删掉', 16, 1)");
	}

	[Fact]
	public void ProfessionalMajorIsAddedWithItsCollegesThenEdited()
	{
		Site.Sql("insert into xk_gclydm (dm, dmmc) values ('L3', N'医学类'), ('L4', N'法学类') insert into py_xs (xsbh, xsmc) values ('SE', N'专业学位学院')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("SysMsg/dmwh_sbxwzy.aspx");
		b.Post(new(), "$cmdAdd");
		// The college checkbox for 专业学位学院 is found by label text, as on the major page.
		var yx = Regex.Match(b.Html, "name=\"(chkyx\\$\\d+)\" /><label[^>]*>专业学位学院<").Groups[1].Value;
		// Txtjwzydm is spelled with a capital T on this page; the field name must match the
		// control exactly.
		var major = new Dictionary<string, string> { ["txtzydm"] = "SE1", ["txtmc"] = "临床医学", ["txtjc"] = "临床", ["Txtjwzydm"] = "105100", ["drplylb"] = "L3", ["txtxz"] = "3", [yx] = "on" };
		b.Post(major, "$cmdAdd");
		Assert.Contains("<td>SE1</td><td>临床医学</td><td>临床</td><td>&nbsp;</td><td>105100</td><td>医学类</td><td>3</td>", b.Html);
		b.Get("SysMsg/dmwh_sbxwzyedit.aspx");
		Assert.Contains("alert('保存出错!", b.Post(major, "$cmdAdd"));
		b.Get("SysMsg/dmwh_sbxwzyedit.aspx?id=SE1");
		// The edit page preselects the stored category L3.
		Assert.Contains("<option selected=\"selected\" value=\"L3\">", b.Html);
		Assert.Contains("name=\"" + yx + "\" checked=\"checked\"", b.Html);
		b.Html = b.Html.Replace(" checked=\"checked\"", "");	// 去掉院系的勾
		// The category change to L4 must show as 法学类 in the list.
		b.Post(new() { ["txtmc"] = "法律", ["drplylb"] = "L4" }, "$cmdAdd");
		Assert.Contains("<td>SE1</td><td>法律</td><td>临床</td><td>&nbsp;</td><td>105100</td><td>法学类</td>", b.Html);
		// With its tick removed, the college link for SE1 must be deleted from py_xs_zy.
		Site.Sql("if exists (select * from py_xs_zy where zydm='SE1') raiserror('院系没去掉', 16, 1)");
	}

	[Fact]
	public void EngineeringFieldCodesAreAddedRenamedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dmwh_gcly.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dmwh_gcly.aspx");
		// Same flow as college codes: empty code, empty name, add, duplicate, rename and delete,
		// each refusal followed by a fresh load.
		Assert.Contains("alert('工程领域编码不可为空!')", b.Post(new() { ["txtmc"] = "无码领域" }, Cmd(b, "", "btnAdd")));
		b.Get("SysMsg/dmwh_gcly.aspx");
		Assert.Contains("alert('工程领域名称不可为空!')", b.Post(new() { ["txtdm"] = "G9" }, Cmd(b, "", "btnAdd")));
		b.Get("SysMsg/dmwh_gcly.aspx");
		b.Post(new() { ["txtdm"] = "G9", ["txtmc"] = "软件工程" }, Cmd(b, "", "btnAdd"));
		Assert.Matches("lbldm\">G9</span></td><td>软件工程</td>", b.Html);
		// The duplicate message differs from the college page; the assertion matches this page's
		// text.
		Assert.Contains("alert('代码不可重复，请确定后输入!')", b.Post(new() { ["txtdm"] = "G9", ["txtmc"] = "重复" }, Cmd(b, "", "btnAdd")));
		b.Get("SysMsg/dmwh_gcly.aspx");
		b.Post(new(), Cmd(b, ">G9<", "btnEdit"));
		b.Post(new() { ["txtmc1"] = "电子信息" }, Cmd(b, "", "btnUpdate"));
		Assert.Matches("lbldm\">G9</span></td><td>电子信息</td>", b.Html);
		b.Post(new(), Cmd(b, ">G9<", "LinkButton1"));
		Assert.DoesNotContain(">G9<", b.Html);
	}

	[Fact]
	public void DisciplineCategoriesAreAddedRecodedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dmwh_ml.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dmwh_ml.aspx");
		// An empty category code is refused.
		Assert.Contains("alert('门类代码不可为空!')", b.Post(new() { ["txtmlmc"] = "无码门类" }, Cmd(b, "", "btnAdd")));
		b.Get("SysMsg/dmwh_ml.aspx");
		b.Post(new() { ["txtmldm"] = "M8", ["txtmlmc"] = "测试门类" }, Cmd(b, "", "btnAdd"));
		Assert.Matches("lblmldm\">M8</span></td><td>测试门类</td>", b.Html);
		Assert.Contains("alert('代码不可重复，请确定后输入!')", b.Post(new() { ["txtmldm"] = "M8", ["txtmlmc"] = "重复" }, Cmd(b, "", "btnAdd")));
		b.Get("SysMsg/dmwh_ml.aspx");
		// The edit row is opened on M8 so the update below can change both code and name.
		b.Post(new(), Cmd(b, ">M8<", "btnEdit"));
		b.Post(new() { ["txtmldm1"] = "M9", ["txtmlmc1"] = "改码门类" }, Cmd(b, "", "btnUpdate"));	// 编辑时代码也可改
		Assert.Matches("lblmldm\">M9</span></td><td>改码门类</td>", b.Html);
		b.Post(new(), Cmd(b, ">M9<", "LinkButton1"));
		Assert.DoesNotContain(">M9<", b.Html);
	}

	[Fact]
	public void FirstLevelDisciplinesAreFilteredByCategoryAddedEditedAndDeleted()
	{
		// Category 97 is the one the filter will use, and 9601 a discipline outside it that must
		// stay hidden.
		Site.Sql("insert into xk_ml (mldm, mlmc) values ('97', N'测门类') insert into xk_yjxk (xkdm, xkmc) values ('9601', N'别类学科')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dmwh_yjxk.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dmwh_yjxk.aspx");
		// A code without a name is refused on add.
		Assert.Contains("alert('一级学科名称不可为空!')", b.Post(new() { ["txtdm"] = "9701" }, Cmd(b, "", "btnAdd")));
		b.Get("SysMsg/dmwh_yjxk.aspx");
		// txtbz and txtxkjsxz end up in the third and fourth cells after filtering.
		b.Post(new() { ["txtdm"] = "9701", ["txtmc"] = "测试学科", ["txtbz"] = "备注", ["txtxkjsxz"] = "1" }, Cmd(b, "", "btnAdd"));
		// Adding 9701 again is refused.
		Assert.Contains("alert('一级学科代码不可重复，请确定后输入!')", b.Post(new() { ["txtdm"] = "9701", ["txtmc"] = "重复" }, Cmd(b, "", "btnAdd")));
		b.Get("SysMsg/dmwh_yjxk.aspx");
		b.Post(new() { ["droMl"] = "97" }, "Image2.x");	// 门类: 代码的前两位
		Assert.Matches("lbldm\">9701</span></td><td>测试学科</td><td>备注</td><td>1</td>", b.Html);
		Assert.DoesNotContain(">9601<", b.Html);
		// The edit row is opened on 9701, which the category filter left on the page.
		b.Post(new(), Cmd(b, ">9701<", "btnEdit"));
		// Update may change the code, from 9701 to 9702.
		b.Post(new() { ["txtdm1"] = "9702", ["txtmc1"] = "改码学科" }, Cmd(b, "", "btnUpdate"));
		Assert.Matches("lbldm\">9702</span></td><td>改码学科</td>", b.Html);
		b.Post(new(), Cmd(b, ">9702<", "LinkButton1"));
		Assert.DoesNotContain(">9702<", b.Html);
	}

	[Fact]
	public void MessageRightsAreSavedPerUserKindAndShownBack()
	{
		Site.Sql("delete from message_qx where lb in ('1', '2') insert into message_qx (lb, def_user) values ('1', '1'), ('2', '0')");	// 表里已有行: 存即改写这两行
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"brirezo/msgqx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("brirezo/msgqx.aspx");
		// The seeded rows make ckbsdxs1 start ticked.
		Assert.Contains("name=\"ckbsdxs1\" checked", b.Html);
		// All checked attributes are stripped so only the three boxes posted next are sent as
		// ticked.
		b.Html = b.Html.Replace(" checked=\"checked\"", "");
		// One save covers fields for both user kinds (suffix 1 and 2) and the unsuffixed ckbnj
		// box.
		Assert.Contains("alert('保存信息成功!')", b.Post(new() { ["ckbbyxjs1"] = "on", ["ckbqtyxxs2"] = "on", ["ckbnj"] = "on" }, "$cmdAdd"));
		b.Get("brirezo/msgqx.aspx");
		// After reloading, exactly those three boxes are checked, in page order; the regex
		// captures each checked box's name, so any other tick would break the equality.
		Assert.Equal(new[] { "ckbbyxjs1", "ckbqtyxxs2", "ckbnj" }, Regex.Matches(b.Html, "name=\"(\\w+)\" checked").Select(m => m.Groups[1].Value));
	}

	[Fact]
	public void NoticesAreListedNewestFirstAndFilteredByDate()
	{
		// Two notices with different dates, seeded directly so the order and the date filter can
		// be checked.
		Site.Sql("insert into tzgg (TM, ZT, RQ) values (N'一月通知', N'甲', '2026-01-05'), (N'三月通知', N'乙', '2026-03-05')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"Notice/tzgglist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("Notice/tzgglist.aspx");
		// (?s) lets .* cross lines; the later notice must come before the earlier one.
		Assert.Matches("(?s)>三月通知</a></td><td>乙</td><td>2026-03-05</td>.*>一月通知</a>", b.Html);
		// The date range starts after the earlier notice, so only the later one stays.
		b.Post(new() { ["kssj"] = "2026-02-01", ["jssj"] = "2026-12-31" }, "cmdQuery.x");
		Assert.Contains(">三月通知<", b.Html);
		Assert.DoesNotContain(">一月通知<", b.Html);
	}

	[Fact]
	public void MessagesToAllAreSentEditedOnlyFromTheSentListAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"brirezo/msglist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("brirezo/msglist.aspx");
		// cmdAdd on the message list opens the send page.
		b.Post(new(), "$cmdAdd");
		// No recipient type is chosen, so the message goes to all users, as the list's 全体用户 cell
		// shows.
		b.Post(new() { ["Title"] = "全体短信M1", ["Content"] = "内容" }, "$cmdAdd");
		// After sending, the browser ends on msglist.aspx.
		Assert.EndsWith("msglist.aspx", b.Url.AbsolutePath);
		// The message id is taken from its detail link, which opens in a new window.
		var id = Regex.Match(b.Html, "msgdetail.aspx\\?id=(\\d+)\" target=\"_blank\">全体短信M1<").Groups[1].Value;
		// Cells are title, sender, time, recipients, reply count and two empty cells where the
		// edit and delete links would be.
		Assert.Matches(">全体短信M1</a></td><td>系统管理员</td><td>[^<]+</td><td>全体用户</td><td>0</td><td></td><td></td>", b.Html);	// 全部消息: 不可改删
		// drpsearch '2' switches to the list where the sender's own messages carry an edit link.
		b.Post(new() { ["drpsearch"] = "2" }, "cmdQuery.x");
		Assert.Contains("href=\"sendmsg.aspx?id=" + id + "\"", b.Html);
		b.Get("brirezo/sendmsg.aspx?id=" + id);
		// Only the title is changed; the content loaded into the form is sent back as it was.
		b.Post(new() { ["Title"] = "全体短信M2" }, "$cmdAdd");
		b.Post(new() { ["drpsearch"] = "2" }, "cmdQuery.x");
		Assert.Contains(">全体短信M2<", b.Html);
		// linkDel is the row's delete link in the sent list.
		b.Post(new(), Cmd(b, ">全体短信M2<", "linkDel"));
		Assert.DoesNotContain(">全体短信M2<", b.Html);
	}

	[Fact]
	public void MessageToPickedUsersReachesOnlyThemAndTheirRepliesReachTheSender()
	{
		// mu1 will be the only recipient and mu2 the bystander.
		Site.Sql("insert into sys_user (userid, username, passwd, ssyx, role, status) values ('mu1', N'收信甲', 'pw', '', '', '0'), ('mu2', N'旁人乙', 'pw', '', '', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("brirezo/sendmsg.aspx");
		// The target "$ServiceTypeList$1" is the second radio item of ServiceTypeList, posted back
		// to switch to picked recipients.
		b.Post(new() { ["ServiceTypeList"] = "2" }, "$ServiceTypeList$1");
		b.Post(new() { ["Title"] = "私信M3", ["Content"] = "请回复", ["txtempid1"] = "mu1", ["txtname1"] = "收信甲" }, "selemp");	// 选人窗口写回的编号、名称
		// The recipient's name must now be shown in the Recipients box.
		Assert.Contains("value=\"收信甲\" name=\"Recipients\"", b.Html);
		// Sending keeps the picked recipient from the previous post.
		b.Post(new(), "$cmdAdd");
		var id = Regex.Match(b.Html, "msgdetail.aspx\\?id=(\\d+)\" target=\"_blank\">私信M3<").Groups[1].Value;
		var other = new Browser();
		other.Login("mu2", "pw");
		other.Get("brirezo/msglist.aspx");
		// drpsearch '1' gives the received list; mu2 was not picked, so the message must not show
		// there.
		Assert.DoesNotContain(">私信M3<", other.Post(new() { ["drpsearch"] = "1" }, "cmdQuery.x"));
		var to = new Browser();
		to.Login("mu1", "pw");
		to.Get("brirezo/msglist.aspx");
		Assert.Contains(">私信M3<", to.Post(new() { ["drpsearch"] = "1" }, "cmdQuery.x"));
		// The recipient can open the detail page and read the content in its textarea.
		Assert.Contains("请回复</textarea>", to.Get("brirezo/msgdetail.aspx?id=" + id));
		// Button1 sends the reply, and the page shows the reply row with the replier's name.
		to.Post(new() { ["txthfbt"] = "回复M3", ["txthfnr"] = "已收到" }, "Button1");
		Assert.Contains("<td>回复M3</td><td>已收到</td><td>收信甲</td>", to.Html);
		// The bystander's view of the same detail page must not include the reply.
		Assert.DoesNotContain(">回复M3<", other.Get("brirezo/msgdetail.aspx?id=" + id));
		// The sender sees the reply on the detail page.
		Assert.Contains("<td>回复M3</td><td>已收到</td><td>收信甲</td>", b.Get("brirezo/msgdetail.aspx?id=" + id));
		b.Get("brirezo/msglist.aspx");
		// The reply-count cell now reads 1.
		Assert.Matches(">私信M3</a></td><td>系统管理员</td><td>[^<]+</td><td>指定用户</td><td>1</td>", b.Html);	// 回复数
	}

	[Fact]
	public void NoticesArePublishedAndEdited()
	{
		// tzggedit.aspx has a file input, so it is posted as multipart. __EVENTTARGET is set as a
		// plain field because Multipart.Post takes no separate target.
		var http = Multipart.Admin();
		Assert.Contains("alert('保存成功!')", Multipart.Post(http, "Notice/tzggedit.aspx", new() { ["__EVENTTARGET"] = "cmdAdd", ["txttm"] = "公告N1", ["txtnr"] = "<p>正文</p>", ["txtjzrq"] = "2027-03-01" }));
		var b = new Browser();
		b.Login("admin", "admin123");
		// The new notice's id is read from its edit link on the list.
		var id = Regex.Match(b.Get("Notice/tzgglist.aspx"), "tzggedit.aspx\\?id=(\\d+)\">公告N1<").Groups[1].Value;
		b.Get("Notice/tzggedit.aspx?id=" + id);
		// txtjzrq comes back with the date that was saved.
		Assert.Contains("name=\"txtjzrq\" value=\"2027-03-01\"", b.Html);
		// HTML typed into the body is stored as given and shown HTML-encoded inside the textarea.
		Assert.Contains("&lt;p&gt;正文&lt;/p&gt;</textarea>", b.Html);
		// Posting to ?id= edits that notice instead of adding a new one.
		Assert.Contains("alert('保存成功!')", Multipart.Post(http, "Notice/tzggedit.aspx?id=" + id, new() { ["__EVENTTARGET"] = "cmdAdd", ["txttm"] = "公告N2", ["txtnr"] = "改" }));
		Assert.Contains("?id=" + id + "\">公告N2<", b.Get("Notice/tzgglist.aspx"));
	}

	[Fact]
	public void NoticeKeepsItsAttachmentWhenSavedWithoutANewFile()
	{
		// Yjmc holds the attachment file name and fwyjtype its content type.
		Site.Sql("insert into tzgg (TM, ZT, RQ, jzrq, Yjmc, fwyjtype) values (N'附件公告N3', N'甲', '2026-01-05', '2027-01-05', 'n3.doc', 'application/msword')");
		var b = new Browser();
		b.Login("admin", "admin123");
		var id = Regex.Match(b.Get("Notice/tzgglist.aspx"), "tzggedit.aspx\\?id=(\\d+)\">附件公告N3<").Groups[1].Value;
		// No new file is sent, only txtfwyj with the current name; the attachment link must still
		// point to n3.doc afterwards.
		Assert.Contains("alert('保存成功!')", Multipart.Post(Multipart.Admin(), "Notice/tzggedit.aspx?id=" + id, new() { ["__EVENTTARGET"] = "cmdAdd", ["txttm"] = "附件公告N3", ["txtnr"] = "改", ["txtfwyj"] = "n3.doc" }));
		Assert.Contains("href=\"../../photo/n3.doc\"", b.Get("Notice/tzggedit.aspx?id=" + id));
	}

	// 带文件框(附件未选)的表单以 multipart 提交
	static class Multipart
	{
		/// <summary>
		/// Signs in on a separate HttpClient whose CookieContainer keeps the session cookie for
		/// every later Post on the same client.
		/// </summary>
		public static HttpClient Admin()
		{
			// BaseAddress lets callers pass paths relative to the site root.
			var http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Site.Root) };
			http.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 Chrome/156.0");
			// The login page's hidden fields are read first; an ASP.NET form post has to send them
			// back for the button click to be processed.
			var form = Hidden(http.GetStringAsync("login.aspx").Result);
			// The image button is sent as its .x and .y coordinates, the way a browser submits an
			// image input.
			form["ctl00$txtusername"] = "admin"; form["ctl00$txtpassword"] = "admin123"; form["ctl00$ImageButton1.x"] = "5"; form["ctl00$ImageButton1.y"] = "5";
			// A failing status throws here, so a broken login stops the test at once.
			http.PostAsync("login.aspx", new FormUrlEncodedContent(form)).Result.EnsureSuccessStatusCode();
			return http;
		}

		/// <summary>
		/// Loads the page first to get its hidden fields, then sends them together with the
		/// caller's fields and one file part. Caller fields win: a hidden field with the same key
		/// is skipped, so __EVENTTARGET from the caller replaces the page's own. file names the
		/// file input, fileName defaults to the two-character string "" for an input with no file
		/// chosen, and data is the file body.
		/// </summary>
		public static string Post(HttpClient http, string path, Dictionary<string, string> fields, string file = "imgfile", string fileName = "\"\"", string data = "")
		{
			var content = new MultipartFormDataContent();
			// Hidden fields not overridden by the caller come first, then every caller field, each
			// as its own text part.
			foreach (var f in Hidden(http.GetStringAsync(path).Result).Where(f => !fields.ContainsKey(f.Key)).Concat(fields)) content.Add(new StringContent(f.Value), f.Key);
			// The file part is always added, even with no data, because the form's file input is
			// always present in what a browser posts.
			content.Add(new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(data)), file, fileName);
			// Returns the response body, so alerts and grids can be asserted straight from the
			// result.
			return http.PostAsync(path, content).Result.Content.ReadAsStringAsync().Result;
		}

		/// <summary>
		/// Matches only inputs written as type, name, id, value in that order; the values are
		/// HTML-decoded because they come from attribute text.
		/// </summary>
		static Dictionary<string, string> Hidden(string html) => Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
	}

	[Fact]
	public void DegreeTypesAreAddedEditedAndDeletedButTheFirstTwoStay()
	{
		// Resets types 1 and 2 to known names and removes any leftover 91. The finally block
		// deletes 1 and 2 again.
		Site.Sql("delete from dm_xwlx where xwlxm in ('1', '2', '91') insert into dm_xwlx (xwlxm, xwlx) values ('1', N'学术学位'), ('2', N'专业学位')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"SysMsg/dmwh_xwlx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
			b.Get("SysMsg/dmwh_xwlx.aspx");
			Assert.Contains("alert('学位类型编码不可为空!')", b.Post(new() { ["txtmc"] = "无码" }, Cmd(b, "", "btnAdd")));
			b.Get("SysMsg/dmwh_xwlx.aspx");
			// Code 1 already exists, so adding it again is refused.
			Assert.Contains("alert('学位类型编号不可重复，请确定后输入!')", b.Post(new() { ["txtdm"] = "1", ["txtmc"] = "重复" }, Cmd(b, "", "btnAdd")));
			b.Get("SysMsg/dmwh_xwlx.aspx");
			// txtQZ is shown in the third cell.
			b.Post(new() { ["txtdm"] = "91", ["txtmc"] = "测试学位", ["txtQZ"] = "T" }, Cmd(b, "", "btnAdd"));
			Assert.Contains("lbldm\">91</span></td><td>测试学位</td><td>T</td>", b.Html);
			// The lazy match from code 1's label to the end of its row must hold no delete link;
			// rows 1 and 2 cannot be deleted.
			Assert.DoesNotContain("LinkButton1", Regex.Match(b.Html, "lbldm\">1<.*?</tr>", RegexOptions.Singleline).Value);	// 1、2 不可删
			b.Post(new(), Cmd(b, ">91<", "btnEdit"));
			// Update changes name and txtQZ1 while keeping code 91.
			b.Post(new() { ["txtmc1"] = "改名学位", ["txtQZ1"] = "G" }, Cmd(b, "", "btnUpdate"));
			Assert.Contains("lbldm\">91</span></td><td>改名学位</td><td>G</td>", b.Html);
			b.Post(new(), Cmd(b, ">91<", "LinkButton1"));
			Assert.DoesNotContain(">91<", b.Html);
		}
		finally { Site.Sql("delete from dm_xwlx where xwlxm in ('1', '2')"); }	// 其他部分的测试学生以 xwlx '1' 为无名类型
	}

	[Fact]
	public void ResearchDirectionsOfAMajorAreAddedEditedAndDeleted()
	{
		// College YF1 offers two majors. YF02 belongs to YFZ2, so it must not show under YFZ1 but
		// must still block the code.
		Site.Sql(@"insert into py_xs (xsbh, xsmc) values ('YF1', N'研究方向院') insert into py_zy (zydm, mc) values ('YFZ1', N'方向专业甲'), ('YFZ2', N'方向专业乙')
			insert into py_xs_zy (xslb, xsbh, zydm) values ('0', 'YF1', 'YFZ1'), ('0', 'YF1', 'YFZ2') insert into py_yjfx (yjfxm, yjfx, zydm) values ('YF02', N'乙的方向', 'YFZ2')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dmwh_yjfx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dmwh_yjfx.aspx");
		// Choosing the college posts back through "$drpyx" so the major list is filled; the major
		// is chosen only after that.
		b.Post(new() { ["drpyx"] = "YF1" }, "$drpyx");
		// Image2 is the query image button; the list shows YFZ1's directions only.
		b.Post(new() { ["drpzy"] = "YFZ1" }, "Image2.x");
		Assert.DoesNotContain(">YF02<", b.Html);
		Assert.Contains("alert('研究方向码不可为空!')", b.Post(new() { ["txtyjfx"] = "无码" }, Cmd(b, "", "btnAdd")));
		// The add goes to the major currently chosen, YFZ1.
		b.Post(new() { ["txtyjfxm"] = "YF01", ["txtyjfx"] = "甲的方向" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("lblyjfxm\">YF01</span></td><td>甲的方向</td>", b.Html);
		// YF02 belongs to another major but is still refused, so direction codes must be unique
		// across majors.
		Assert.Contains("alert('研究方向码不可重复，请确定后输入!')", b.Post(new() { ["txtyjfxm"] = "YF02", ["txtyjfx"] = "重复" }, Cmd(b, "", "btnAdd")));
		b.Post(new(), Cmd(b, ">YF01<", "btnEdit"));
		// Update can change the code, from YF01 to YF03.
		b.Post(new() { ["txtyjfxm1"] = "YF03", ["txtyjfx1"] = "改后方向" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("lblyjfxm\">YF03</span></td><td>改后方向</td>", b.Html);
		b.Post(new(), Cmd(b, ">YF03<", "LinkButton1"));
		Assert.DoesNotContain(">YF03<", b.Html);
	}

	[Fact]
	public void ClassesOfAYearAreAddedEditedAndDeleted()
	{
		// A student of year 2091 and a class of year 2080 are seeded; listing 2091 must hide BJ80.
		Site.Sql("insert into xj (xh, xm, nj) values ('BJT91', N'班级学生', '2091') insert into xj_zyxwbjxx (bjbh, bjmc, nj) values ('BJ80', N'别年级班', '2080')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dmwh_bj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dmwh_bj.aspx");
		// With drpnj empty, adding a class is refused before any other check.
		Assert.Contains("alert('请选择年级!')", b.Post(new() { ["drpnj"] = "", ["txtbjbh"] = "BJ91", ["txtbjmc"] = "测试班" }, Cmd(b, "", "btnAdd")));
		// Selecting year 2091 and querying fixes the year for the adds below.
		b.Post(new() { ["drpnj"] = "2091" }, "Image2.x");
		Assert.DoesNotContain(">BJ80<", b.Html);
		Assert.Contains("alert('班级名称不可为空!')", b.Post(new() { ["txtbjbh"] = "BJ91" }, Cmd(b, "", "btnAdd")));
		b.Post(new() { ["txtbjbh"] = "BJ91", ["txtbjmc"] = "测试班", ["txtbz"] = "备注" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("lblbjbh\">BJ91</span></td><td>测试班</td><td>备注</td>", b.Html);
		// BJ80 is in another year but still refused, so class numbers must be unique across years.
		Assert.Contains("alert('班级编号己经存在,请重新输入!')", b.Post(new() { ["txtbjbh"] = "BJ80", ["txtbjmc"] = "重复" }, Cmd(b, "", "btnAdd")));
		b.Post(new(), Cmd(b, ">BJ91<", "btnEdit"));
		// Update changes both number and name.
		b.Post(new() { ["txtbjbh1"] = "BJ92", ["txtbjmc1"] = "改名班" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("lblbjbh\">BJ92</span></td><td>改名班</td>", b.Html);
		b.Post(new(), Cmd(b, ">BJ92<", "LinkButton1"));
		Assert.DoesNotContain(">BJ92<", b.Html);
	}

	[Fact]
	public void StudentNumberCodesPerCategoryAreAddedEditedAndDeleted()
	{
		// Two student categories the number codes are attached to.
		Site.Sql("insert into dm_xslb (xslbm, xslb) values ('XB1', N'编排类别甲'), ('XB2', N'编排类别乙')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dm_xhbp.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dm_xhbp.aspx");
		// One number code per category: XB1 gets B91.
		b.Post(new() { ["drpxslb"] = "XB1", ["txtxhbm"] = "B91" }, Cmd(b, "", "btnAdd"));
		// The row shows the category code in a span followed by its name, then the number code.
		Assert.Contains(">XB1</span>编排类别甲</td><td>B91</td>", b.Html);
		Assert.Contains("alert(", b.Post(new() { ["drpxslb"] = "XB1", ["txtxhbm"] = "B99" }, Cmd(b, "", "btnAdd")));	// 一个类别一个编码
		// The refused second code must not appear in the grid.
		Assert.DoesNotContain("<td>B99</td>", b.Html);
		// Rows are found by category name here, since the code sits inside a span with the name
		// right after it.
		b.Post(new(), Cmd(b, "编排类别甲", "btnEdit"));
		Assert.Matches("<option selected=\"selected\" value=\"XB1\">", b.Html);
		// The edit row can move the entry to category XB2 with a new code B92.
		b.Post(new() { ["drpxslb1"] = "XB2", ["txtxhbm1"] = "B92" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains(">XB2</span>编排类别乙</td><td>B92</td>", b.Html);
		b.Post(new(), Cmd(b, "编排类别乙", "LinkButton1"));
		// Matching "</span>编排类别乙" checks the grid row only and not the drop-down option with the
		// same text.
		Assert.DoesNotContain("</span>编排类别乙", b.Html);
	}

	[Fact]
	public void TermsAreAddedEditedAndDeleted()
	{
		CoreTests.Codes();	// 其学期先取得学期代码 2
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dmwh_xq.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dmwh_xq.aspx");
		// A year without a name is refused.
		Assert.Contains("alert('学期名称不可为空!')", b.Post(new() { ["txtyear"] = "2091" }, Cmd(b, "", "btnAdd")));
		b.Get("SysMsg/dmwh_xq.aspx");
		// droXQ '2' is shown as 下半学期 and drpxxxq '0' as 春学期; txtweeks and both dates fill their
		// own cells.
		b.Post(new() { ["txtmc"] = "学期X91", ["txtyear"] = "2091", ["droXQ"] = "2", ["drpxxxq"] = "0", ["txtweeks"] = "18", ["txtBeginDate"] = "2092-02-20", ["txtendDate"] = "2092-07-10" }, Cmd(b, "", "btnAdd"));
		// The four empty cells lie between the weeks and the dates; they are fields this post did
		// not fill.
		Assert.Contains("</span></td><td>学期X91</td><td>2091</td><td>下半学期</td><td>春学期</td><td>18</td><td></td><td></td><td></td><td></td><td>2092-02-20</td><td>2092-07-10</td>", b.Html);
		b.Post(new(), Cmd(b, "学期X91", "btnEdit"));
		// The edit row preselects droXQ '2'.
		Assert.Contains("<option selected=\"selected\" value=\"2\">下半学期</option>", b.Html);
		// drpxxxq1 '1' changes the season to 秋学期 while the other values stay.
		b.Post(new() { ["txtmc1"] = "学期X92", ["drpxxxq1"] = "1" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("<td>学期X92</td><td>2091</td><td>下半学期</td><td>秋学期</td>", b.Html);
		b.Post(new(), Cmd(b, "学期X92", "LinkButton1"));
		Assert.DoesNotContain("学期X92", b.Html);
	}

	[Fact]
	public void StudentCategoriesAreAddedEditedAndDeleted()
	{
		// Two degree types the new category can point to.
		Site.Sql("insert into dm_xwlx (xwlxm, xwlx) values ('LB1', N'类别学位甲'), ('LB2', N'类别学位乙')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dmwh_xslb.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dmwh_xslb.aspx");
		Assert.Contains("alert('学生类别编码不可为空!')", b.Post(new() { ["txtmc"] = "无码" }, Cmd(b, "", "btnAdd")));
		b.Get("SysMsg/dmwh_xslb.aspx");
		// droxwlx points to degree type LB1, rdoby '1' is shown as 是, droxslx '20' as 专业学位生, and
		// txtbyzh fills the last cell.
		b.Post(new() { ["txtdm"] = "LX1", ["txtmc"] = "类别X", ["droxwlx"] = "LB1", ["rdoby"] = "1", ["droxslx"] = "20", ["txtbyzh"] = "BZ" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("lbldm\">LX1</span></td><td>类别X</td><td>类别学位甲</td><td>是</td><td>专业学位生</td><td>BZ</td>", b.Html);
		Assert.Contains("alert('学生类别编码不可重复，请确定后输入!')", b.Post(new() { ["txtdm"] = "LX1", ["txtmc"] = "重复" }, Cmd(b, "", "btnAdd")));
		b.Post(new(), Cmd(b, ">LX1<", "btnEdit"));
		Assert.Contains("<option selected=\"selected\" value=\"LB1\">", b.Html);
		// rdoby1 '0' gives 否 and droxslx1 '30' gives 同等学力硕士.
		b.Post(new() { ["txtmc1"] = "类别Y", ["droxwlx1"] = "LB2", ["rdoby1"] = "0", ["droxslx1"] = "30" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("lbldm\">LX1</span></td><td>类别Y</td><td>类别学位乙</td><td>否</td><td>同等学力硕士</td>", b.Html);
		b.Post(new(), Cmd(b, ">LX1<", "LinkButton1"));
		Assert.DoesNotContain(">LX1<", b.Html);
	}

	[Fact]
	public void SecondLevelDisciplinesNeedTheirCategoryAndFirstLevelAndAreFilteredByIt()
	{
		// Category 93 has two first-level disciplines, 9301 and 9302; 930201 already sits under
		// 9302.
		Site.Sql("insert into xk_ml (mldm, mlmc) values ('93', N'二级门类') insert into xk_yjxk (xkdm, xkmc) values ('9301', N'二级上级甲'), ('9302', N'二级上级乙') insert into xk_xwzydm (jwzydm, jwzymc, yjxkdm, mldm) values ('930201', N'乙下学科', '9302', '93')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/SecondDisciplinePage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/SecondDisciplinePage.aspx");
		// Filtering by 9301 must hide 930201.
		b.Post(new() { ["DisciplineList"] = "9301" }, "Image2.x");
		Assert.DoesNotContain(">930201<", b.Html);
		// The assertions expect the first two digits of a code to name the category; 920101 has no
		// category 92.
		Assert.Contains("alert('找不到相对应的门类代码,请确定后输入!')", b.Post(new() { ["txtdm"] = "920101", ["txtmc"] = "无门类" }, Cmd(b, "", "btnAdd")));
		// The first four digits name the first-level discipline; 930901 has none, since 9309 was
		// not seeded.
		Assert.Contains("alert('找不到相对应的一类学科代码,请确定后输入!')", b.Post(new() { ["txtdm"] = "930901", ["txtmc"] = "无一级" }, Cmd(b, "", "btnAdd")));
		// A code that passes both checks but already exists is refused last.
		Assert.Contains("alert('代码不可重复，请确定后输入!')", b.Post(new() { ["txtdm"] = "930201", ["txtmc"] = "重复" }, Cmd(b, "", "btnAdd")));
		// 930101 falls under 9301, the current filter, so it shows right away.
		b.Post(new() { ["txtdm"] = "930101", ["txtmc"] = "甲下学科", ["txtbz"] = "注" }, Cmd(b, "", "btnAdd"));
		Assert.Contains("lbldm\">930101</span></td><td>甲下学科</td><td>注</td>", b.Html);
		b.Post(new(), Cmd(b, ">930101<", "btnEdit"));
		b.Post(new() { ["txtdm1"] = "930202", ["txtmc1"] = "改到乙下" }, Cmd(b, "", "btnUpdate"));	// 改码即改属一级学科
		// After changing the code to 930202 it belongs to 9302 and leaves the 9301 view.
		Assert.DoesNotContain(">930202<", b.Html);
		b.Post(new() { ["DisciplineList"] = "9302" }, "Image2.x");
		Assert.Contains("lbldm\">930202</span></td><td>改到乙下</td>", b.Html);
		b.Post(new(), Cmd(b, ">930202<", "LinkButton1"));
		Assert.DoesNotContain(">930202<", b.Html);
	}

	[Fact]
	public void ClassroomsAreAddedQueriedEditedExportedAndDeleted()
	{
		// Campus, building, room type and college for the dropdowns, plus an existing room RQ01
		// for the duplicate check.
		Site.Sql(@"insert into dm_xq (dm, dmmc) values ('JQ9', N'教室校区') insert into dm_jxl (dm, xqdm, dmmc) values ('JL9', 'JQ9', N'教室楼') insert into dm_jslx (jslxbm, jslxmc) values ('JX9', N'多媒体')
			insert into py_xs (xsbh, xsmc) values ('JY9', N'教室院') insert into py_jsjbxx (jslbh, dz, xqdm) values ('RQ01', N'别处', 'B1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/ClassroomInfoPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/ClassroomInfoPage.aspx");
		// A room without a code is refused.
		Assert.Contains("alert('教室编码不可为空!')", b.Post(new() { ["txtDZ"] = "无码" }, Cmd(b, "", "btnAdd")));
		b.Get("SysMsg/ClassroomInfoPage.aspx");
		// The drop-down values are codes, and the list shows the matching names.
		b.Post(new() { ["txtdm"] = "RQ02", ["droJSLX"] = "JX9", ["droSSYX"] = "JY9", ["drpxq"] = "JQ9", ["drpjxl"] = "JL9", ["txtDZ"] = "三教301", ["txtSKRL"] = "60", ["txtKSRL"] = "30", ["txtMJ"] = "投影" }, Cmd(b, "", "btnAdd"));
		// Posting just code RQ01 is enough to reach the duplicate check.
		Assert.Contains("alert('教室编号不能重复，请重新输入!')", b.Post(new() { ["txtdm"] = "RQ01" }, Cmd(b, "", "btnAdd")));
		// Search by campus and address text; RQ01 has another address and campus, so it is left
		// out.
		b.Post(new() { ["drpksxq"] = "JQ9", ["txtjscx"] = "三教" }, "btnSearch.x");
		Assert.Contains("lbldm\">RQ02</span></td><td>多媒体</td><td>教室院</td><td>教室校区</td><td>教室楼</td><td>三教301</td><td>60</td><td>30</td><td>投影</td>", b.Html);
		Assert.DoesNotContain(">RQ01<", b.Html);
		b.Post(new(), Cmd(b, ">RQ02<", "btnEdit"));
		// The edit row preselects building JL9.
		Assert.Contains("<option selected=\"selected\" value=\"JL9\">", b.Html);
		// Only address and capacity change; the other cells keep their values.
		b.Post(new() { ["txtDZ1"] = "三教402", ["txtSKRL1"] = "80" }, Cmd(b, "", "btnUpdate"));
		Assert.Contains("<td>三教402</td><td>80</td>", b.Html);
		// The export answer mentions the CSV file name; its contents are checked in a separate
		// test.
		Assert.Contains("教室信息表.csv", b.Post(new(), "$lnkToExcel"));
		b.Post(new(), Cmd(b, ">RQ02<", "LinkButton1"));
		Assert.DoesNotContain(">RQ02<", b.Html);
	}

	[Fact]
	public void CoursesAreAddedWithTheirStudentCategoriesFoundEditedAndDeleted()
	{
		// A student category, college and course type for the course form.
		Site.Sql("insert into dm_xslb (xslbm, xslb) values ('KLB', N'课程库类别') insert into py_xs (xsbh, xsmc) values ('KY9', N'课程库学院') insert into dm_kclb (kclbm, kclb) values ('KB9', N'课程库学位课')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dmwh_kc.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dmwh_kc.aspx");
		b.Post(new(), "$cmdAdd");
		// The checkbox for 课程库类别 is found by label in the chkxslb list.
		var lb = Regex.Match(b.Html, "name=\"(chkxslb\\$\\d+)\"[^>]*><label[^>]*>课程库类别<").Groups[1].Value;
		// txtKKJJ '1' is shown as 秋季, and txtxwkcj 75 comes back as 75.0 on the edit page.
		var course = new Dictionary<string, string> { ["txtKCBH"] = "KK901", ["txtKCMC"] = "课程库课", ["txtYXSH"] = "KY9", ["txtKCLBM"] = "KB9", ["txtKCXF"] = "2", ["txtKCZXS"] = "36", ["txtKKJJ"] = "1", ["txtxwkcj"] = "75", ["txtfxwkcj"] = "60", [lb] = "on" };
		// On this page a successful save answers with an alert and stays on the form.
		Assert.Contains("alert('保存成功！')", b.Post(course, "$cmdAdd"));
		b.Get("SysMsg/dmwh_kcedit.aspx");
		Assert.Contains("alert('保存出错!", b.Post(course, "$cmdAdd"));	// 课程编号重复
		b.Get("SysMsg/dmwh_kc.aspx");
		b.Post(new() { ["drpyx"] = "KY9", ["txtkcmc"] = "课程库" }, "btnSearch.x");
		// The credit 2 is shown as 2.0 and the course as 开课.
		Assert.Contains("<td>KK901</td><td><a href=\"dmwh_kcedit.aspx?id=KK901\">课程库课</a></td><td>课程库学位课</td><td>2.0</td><td>36</td><td>秋季</td><td>开课</td>", b.Html);
		b.Get("SysMsg/dmwh_kcedit.aspx?id=KK901");
		// The edit page shows the student category ticked.
		Assert.Matches("checked=\"checked\" /><label[^>]*>课程库类别<", b.Html);
		Assert.Contains("value=\"75.0\" name=\"txtxwkcj\"", b.Html);
		// txtSFKK '0' marks the course 不开课.
		Assert.Contains("alert('保存成功！')", b.Post(new() { ["txtKCMC"] = "改名课", ["txtSFKK"] = "0" }, "$cmdAdd"));
		b.Get("SysMsg/dmwh_kc.aspx");
		// txtkcmc is sent empty so only the code filter applies.
		b.Post(new() { ["txtkcbh"] = "KK901", ["txtkcmc"] = "" }, "btnSearch.x");
		Assert.Contains(">改名课</a></td><td>课程库学位课</td><td>2.0</td><td>36</td><td>秋季</td><td>不开课</td>", b.Html);
		// Rows are found by the course code's own cell, followed by that row's delete link.
		b.Post(new(), Cmd(b, "KK901", "LinkButton1"));
		Assert.DoesNotContain("<td>KK901</td>", b.Html);
	}

	[Fact]
	public void CoursesOfTheQueryAreEditedOneAPage()
	{
		// Two courses that share the name prefix used by the query.
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf, kczxs, pybj) values ('KE91', N'逐条课甲', 2, 36, '1'), ('KE92', N'逐条课乙', 3, 54, '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("SysMsg/dmwh_kc.aspx");
		b.Post(new() { ["txtkcbh"] = "", ["txtkcmc"] = "逐条课" }, "btnSearch.x");
		// lnkEdit in KE92's row opens dmwh_kcedit1.aspx, which edits the query's results one at a
		// time.
		b.Post(new(), Cmd(b, ">KE92<", "lnkEdit"));
		Assert.EndsWith("dmwh_kcedit1.aspx", b.Url.AbsolutePath);
		Assert.Contains("value=\"KE92\" readonly", b.Html);
		// The pager text reads total 2, current 2: KE92 is the second of the two results.
		Assert.Contains("课程总数共：<font color='blue'><b>2</b></font>条 当前是第：<font color='red'><b>2</b>", b.Html);
		Assert.Contains("alert('保存成功！')", b.Post(new() { ["txtKCMC"] = "逐条课乙改", ["txtKCXF"] = "4" }, "$cmdAdd"));
		// The pager posts with __EVENTARGUMENT '1' to jump to the first result, KE91.
		b.Post(new() { ["__EVENTARGUMENT"] = "1" }, "$pager");
		Assert.Contains("value=\"KE91\" readonly", b.Html);
		// LinkButton1 goes back to the list.
		b.Post(new(), "$LinkButton1");
		b.Post(new() { ["txtkcbh"] = "KE92", ["txtkcmc"] = "" }, "btnSearch.x");
		// The list shows the saved name and credit 4.0 for KE92.
		Assert.Matches(">逐条课乙改</a></td><td>[^<]*</td><td>4.0</td><td>54</td>", b.Html);
	}

	[Fact]
	public void SubCoursesAreSetWithWeightsUpToTheWholeAndDeleted()
	{
		// ZK90 is the main course; ZK91 and ZK92 will become its sub-courses.
		Site.Sql("insert into py_kc (kcbh, kcmc) values ('ZK90', N'合成主课'), ('ZK91', N'子课甲'), ('ZK92', N'子课乙')");
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/SubCourseSetupPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/SubCourseSetupPage.aspx");
		// A main course that does not exist is refused before anything else.
		Assert.Contains("alert('您填写的主课程不存在,无法添加其子课程,请核实！')", b.Post(new() { ["txtzkcbh"] = "ZK99", ["txtkcbh"] = "ZK91", ["txtcjqz"] = "60" }, "btnadd"));
		// A course cannot be its own sub-course.
		Assert.Contains("alert('子课程编号不能与主课程编号相同！')", b.Post(new() { ["txtzkcbh"] = "ZK90", ["txtkcbh"] = "ZK90" }, "btnadd"));
		// Weights add up per main course: 60 is accepted.
		Assert.Contains("alert('设置成功！')", b.Post(new() { ["txtkcbh"] = "ZK91", ["txtcjqz"] = "60" }, "btnadd"));
		// 60 + 50 = 110 is over the limit and refused.
		Assert.Contains("alert('权重已经超过允许值！')", b.Post(new() { ["txtkcbh"] = "ZK92", ["txtcjqz"] = "50" }, "btnadd"));
		// 60 + 40 = 100 is accepted, so the limit is the whole, 100.
		Assert.Contains("alert('设置成功！')", b.Post(new() { ["txtkcbh"] = "ZK92", ["txtcjqz"] = "40" }, "btnadd"));
		Assert.Contains("<td>ZK90</td><td>合成主课</td><td>ZK91</td><td>子课甲</td>", b.Html);
		Assert.Contains("<td>ZK90</td><td>合成主课</td><td>ZK92</td><td>子课乙</td>", b.Html);
		// Anchoring on "<td>ZK91</td>" picks ZK91's delete link.
		b.Post(new(), Cmd(b, "<td>ZK91</td>", "LinkButton1"));
		Assert.DoesNotContain("<td>ZK91</td>", b.Html);
	}

	[Fact]
	public void MenuItemsAreMovedBetweenTopMenus()
	{
		// 一级菜单的 toplevelid 为其自身代码: 移入的功能项取所选一级菜单的 toplevelid
		Site.Sql(@"insert into t_comm_module (modulecode, moduledesc, levelid, toplevelid, visible) values ('T8', N'重组甲', '1', 'T8', '1'), ('T9', N'重组乙', '1', 'T9', '1'),
			('T801', N'甲下功能', '2', 'T8', '1'), ('T901', N'乙下功能', '2', 'T9', '1')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"SysMsg/sys_menusz.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
			b.Get("SysMsg/sys_menusz.aspx");
			// Each top-menu drop-down posts back when changed, filling its list with that menu's
			// items.
			b.Post(new() { ["drpleftmenu"] = "T8" }, "$drpleftmenu");
			b.Post(new() { ["drprightmenu"] = "T9" }, "$drprightmenu");
			Assert.Contains("<option value=\"T801\">甲下功能</option>", b.Html);
			Assert.Contains("<option value=\"T901\">乙下功能</option>", b.Html);
			// BtnLeft moves the item selected in ListBoxLeft, T801, to the right menu; the next
			// check finds it under ListboxRight.
			Assert.Contains("alert('重组成功！')", b.Post(new() { ["ListBoxLeft"] = "T801" }, "BtnLeft"));
			// [^/]* keeps the match inside the opening of the right list, before any closing tag.
			Assert.Matches("id=\"ListboxRight\"[^>]*>[^/]*<option value=\"T801\">", b.Html);
			// BtnRight moves T901 the other way; the left list must then hold T901 and nothing
			// else.
			Assert.Contains("alert('重组成功！')", b.Post(new() { ["ListboxRight"] = "T901" }, "BtnRight"));
			Assert.Matches("id=\"ListBoxLeft\"[^>]*>\\s*<option value=\"T901\">乙下功能</option>\\s*</select>", b.Html);
		}
		finally { Site.Sql("delete from t_comm_module where modulecode in ('T8', 'T9', 'T801', 'T901')"); }
	}

	[Fact]
	public void ImportMappingsOfAnImportAreAddedEditedAndDeleted()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dataimpdzb.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dataimpdzb.aspx");
		// dropKeyword chooses the import whose mappings are listed; it posts back.
		b.Post(new() { ["dropKeyword"] = "imppyfa_tmp" }, "$dropKeyword");
		// The add row's fields carry the suffix 1; linkAdd saves a new mapping for imppyfa_tmp.
		b.Post(new() { ["drpstablename1"] = "导入时选择", ["txtsfield1"] = "学号", ["drpsfieldtype1"] = "字符型", ["txtttablename1"] = "py_pyfa_tmp", ["txttfield1"] = "xh", ["drptfieldtype1"] = "字符型", ["txtdesc1"] = "对照D1" }, Cmd(b, "", "linkAdd"));
		Assert.Contains("<td>导入时选择</td><td>学号</td><td>字符型</td><td>py_pyfa_tmp</td><td>xh</td><td>字符型</td><td>对照D1</td>", b.Html);
		// Another import's list must not show this mapping.
		b.Post(new() { ["dropKeyword"] = "impxscj_tmp" }, "$dropKeyword");
		Assert.DoesNotContain("对照D1", b.Html);
		b.Post(new() { ["dropKeyword"] = "imppyfa_tmp" }, "$dropKeyword");
		b.Post(new(), Cmd(b, "对照D1", "linkEdit"));
		// The edit row preselects the source table.
		Assert.Contains("<option selected=\"selected\" value=\"导入时选择\">", b.Html);
		// The edit row's fields have no suffix. The source type is not posted and stays 字符型, as
		// the next check shows.
		b.Post(new() { ["drpstablename"] = "常量", ["txtsfield"] = "2026", ["drptfieldtype"] = "数值型", ["txttfield"] = "nd" }, Cmd(b, "", "linkSave"));
		Assert.Contains("<td>常量</td><td>2026</td><td>字符型</td><td>py_pyfa_tmp</td><td>nd</td><td>数值型</td><td>对照D1</td>", b.Html);
		// linkDel removes the mapping.
		b.Post(new(), Cmd(b, "对照D1", "linkDel"));
		Assert.DoesNotContain("对照D1", b.Html);
	}

	[Fact]
	public void SqlConsoleOpensWithItsUnlockCodeRunsStatementsAndQueriesAndLocks()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/SqlZx.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/SqlZx.aspx");
		// Locked, the console does not render the statement box txtsqlyj.
		Assert.DoesNotContain("txtsqlyj", b.Html);
		// A wrong code is refused, and the box stays hidden.
		Assert.Contains("alert('解锁码错误！')", b.Post(new() { ["txtyzm"] = "wrong" }, "btn"));
		Assert.DoesNotContain("txtsqlyj", b.Html);
		// The right code in txtyzm unlocks the page.
		b.Post(new() { ["txtyzm"] = "UNLOCK_CODE_PLACEHOLDER" }, "btn");
		// txtsqlyj runs a statement; btnqdfs is an image button.
		Assert.Contains("alert('执行成功!')", b.Post(new() { ["txtsqlyj"] = "insert into zs_dwxx (dwdm, dwmc) values ('SQ9', N'控制台单位')" }, "btnqdfs.x"));
		// txtSqlCxyj runs a query, and the result comes back as a grid.
		b.Post(new() { ["txtSqlCxyj"] = "select dwdm, dwmc from zs_dwxx where dwdm='SQ9'" }, "Image1.x");
		Assert.Contains("<td>SQ9</td><td>控制台单位</td>", b.Html);
		Assert.Contains("window.open('../dbf/SQ9sjb.dbf')", b.Post(new(), "$lnkToExcel"));	// 文件名取招生单位代码
		// btnsd locks the console again and hides the box.
		Assert.Contains("alert('已加锁！')", b.Post(new(), "btnsd"));
		Assert.DoesNotContain("txtsqlyj", b.Html);
		// Removes the row the console inserted.
		Site.Sql("delete from zs_dwxx where dwdm='SQ9'");
	}

	[Fact]
	public void SettingTheCurrentTermReopensCoursesOfItsSeason()
	{
		CoreTests.Codes();	// 其学期先取得学期代码 2
		// 设置当前学期改动全部课程的开课标记与学生的注册状态: 先存下, 测完复原
		Site.Sql(@"select kcbh, pybj into zz_setterm_kc from py_kc select xh into zz_setterm_xj from xj where zczt='1'
			insert into py_kc (kcbh, kcmc, kkjj, pybj) values ('ST1', N'设学期春课', '0', '0'), ('ST2', N'设学期秋课', '1', '1'), ('ST3', N'设学期停课', '0', '2')
			insert into py_tabterm (termName, year, term, currentxq) values (N'设学期春', '2090', '2', '0')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"SysMsg/setcurrterm.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
			b.Get("SysMsg/setcurrterm.aspx");
			// The label shows the current term before the change.
			Assert.Contains("<span id=\"lbldqxq\">2026-2027学年第一学期</span>", b.Html);
			// The new term's option value is read from the drop-down.
			var term = Regex.Match(b.Html, "value=\"(\\d+)\">设学期春<").Groups[1].Value;
			// btnSearch here sets the chosen term as current.
			Assert.Contains("alert('设置成功')", b.Post(new() { ["drpterm"] = term }, "btnSearch.x"));
			Assert.Contains("<span id=\"lbldqxq\">设学期春</span>", b.Get("SysMsg/setcurrterm.aspx"));
			b.Get("SysMsg/dmwh_kc.aspx");
			b.Post(new() { ["txtkcbh"] = "", ["txtkcmc"] = "设学期" }, "btnSearch.x");
			// (<td>[^<]*</td>){4} skips the four cells between the name and the status. The new
			// term has term '2'. ST1, with kkjj '0' and pybj '0', must become 开课; ST2, with kkjj
			// '1' and pybj '1', must become 不开课.
			Assert.Matches(">设学期春课</a></td>(<td>[^<]*</td>){4}<td>开课</td>", b.Html);
			Assert.Matches(">设学期秋课</a></td>(<td>[^<]*</td>){4}<td>不开课</td>", b.Html);
			// ST3 has pybj '2' and stays 永不开课, whatever its season.
			Assert.Matches(">设学期停课</a></td>(<td>[^<]*</td>){4}<td>永不开课</td>", b.Html);
		}
		finally
		{
			// Restores the current term, deletes the test term and courses, copies pybj back from
			// the snapshot, restores zczt and drops both snapshot tables. The ST courses are
			// deleted before the copy-back since they have no snapshot row.
			Site.Sql(@"update py_tabterm set currentxq=case when termCode=1 then '1' else '0' end delete from py_tabterm where termName=N'设学期春' delete from py_kc where kcbh in ('ST1', 'ST2', 'ST3')
				update py_kc set pybj=(select pybj from zz_setterm_kc b where b.kcbh=py_kc.kcbh) update xj set zczt='1' where xh in (select xh from zz_setterm_xj) drop table zz_setterm_kc drop table zz_setterm_xj");
		}
	}

	[Fact]
	public void CoursesAreImportedFromAFileVerifiedAndTransferred()
	{
		// KI00 already exists. Three mappings take course code, name and credit from file columns,
		// and one sets pybj to the constant '1'.
		Site.Sql(@"insert into py_kc (kcbh, kcmc) values ('KI00', N'库中已有')
			insert into dataimpetable (actionid, stablename, sfield, ttablename, tfield, tfieldtype, [desc]) values ('impkck_tmp', N'导入时选择', N'课程编号', 'py_kc_dataimp', 'kcbh', N'字符型', N'课程编号'),
			('impkck_tmp', N'导入时选择', N'课程名称', 'py_kc_dataimp', 'kcmc', N'字符型', N'课程名称'), ('impkck_tmp', N'导入时选择', N'学分', 'py_kc_dataimp', 'kcxf', N'数值型', N'学分'), ('impkck_tmp', N'常量', '1', 'py_kc_dataimp', 'pybj', N'字符型', N'开课')");
		// Builds an XML data set with one kc element per code; the element names match the sfield
		// values of the mappings.
		static string Xml(params string[] codes) => "<NewDataSet>" + string.Concat(codes.Select(c => $"<kc><课程编号>{c}</课程编号><课程名称>导入课{c}</课程名称><学分>2</学分></kc>")) + "</NewDataSet>";
		var http = Multipart.Admin();
		// btnInsert is an image button, so the upload is triggered by its coordinates.
		var import = new Dictionary<string, string> { ["btnInsert.x"] = "5", ["btnInsert.y"] = "5" };
		// No file name and no data: the page asks for a file.
		Assert.Contains("alert('请选择上传的数据文件!')", Multipart.Post(http, "SysMsg/kckemp.aspx", import, "upFile"));
		// A .txt name is refused whatever its content.
		Assert.Contains("alert('请选择正确的ACCESS/EXCEL/DBF/XML文件!')", Multipart.Post(http, "SysMsg/kckemp.aspx", import, "upFile", "kc.txt", "x"));
		// 学分 "两" cannot go into a numeric column; the page must answer with an alert, not an error
		// page.
		Assert.Contains("alert('导入失败：", Multipart.Post(http, "SysMsg/kckemp.aspx", import, "upFile", "kc.xml", "<NewDataSet><kc><课程编号>KI01</课程编号><课程名称>导入课KI01</课程名称><学分>两</学分></kc></NewDataSet>"));	// 插不进的行: 提示, 不是错误页
		// KI01 is new and KI00 is a duplicate; the upload still succeeds, and the page shows the
		// uploaded rows.
		var html = Multipart.Post(http, "SysMsg/kckemp.aspx", import, "upFile", "kc.xml", Xml("KI01", "KI00"));
		Assert.Contains("alert('导入成功')", html);
		Assert.Contains("课程编号", html);
		Assert.Contains("导入课KI01", html);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/kckemp.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/kckemp.aspx");
		b.Post(new(), "BtnVerifyData");
		// Verification flags KI00, and the transfer button is disabled while any row is flagged.
		Assert.Contains("<td>KI00</td><td>导入课KI00</td><td>课程库中已有此课程</td>", b.Html);
		Assert.Matches("name=\"BtnTransferToCourse\"[^>]*disabled", b.Html);
		// A new upload replaces the staged batch, so KI00 is gone.
		Assert.Contains("alert('导入成功')", Multipart.Post(http, "SysMsg/kckemp.aspx", import, "upFile", "kc.xml", Xml("KI01", "KI02")));
		b.Get("SysMsg/kckemp.aspx");
		b.Post(new(), "BtnVerifyData");
		// The search starts from the dgData grid, which only lists flagged rows; KI01 must not be
		// there.
		Assert.DoesNotContain("KI01", b.Html.Substring(b.Html.IndexOf("dgData\"")));
		// With nothing flagged, transfer is enabled; clearing then empties the staging table.
		Assert.Contains("alert('转入课程库成功！')", b.Post(new(), "BtnTransferToCourse"));
		Assert.Contains("alert('临时数据清除成功！')", b.Post(new(), "btnClear.x"));
		b.Get("SysMsg/dmwh_kc.aspx");
		b.Post(new() { ["txtkcbh"] = "", ["txtkcmc"] = "导入课KI" }, "btnSearch.x");
		// The imported credit 2 is shown as 2.0.
		Assert.Matches("<td>KI01</td><td><a[^>]*>导入课KI01</a></td><td>[^<]*</td><td>2.0</td>", b.Html);
		Assert.Contains("<td>KI02</td>", b.Html);
	}

	[Fact]
	public void TeachersAreImportedFromAFileVerifiedAndTransferred()
	{
		// JI00 already exists. The mappings take code and name from the file and set the college
		// to the constant 'JIY'.
		Site.Sql(@"insert into py_rkjs (jsbh, jsxm) values ('JI00', N'库中教师')
			insert into dataimpetable (actionid, stablename, sfield, ttablename, tfield, tfieldtype, [desc]) values ('impjsxx_tmp', N'导入时选择', N'工号', 'py_rkjs_dataimp', 'jsbh', N'字符型', N'教师编号'),
			('impjsxx_tmp', N'导入时选择', N'姓名', 'py_rkjs_dataimp', 'jsxm', N'字符型', N'姓名'), ('impjsxx_tmp', N'常量', 'JIY', 'py_rkjs_dataimp', 'yxsh', N'字符型', N'院系')");
		static string Xml(params string[] codes) => "<NewDataSet>" + string.Concat(codes.Select(c => $"<js><工号>{c}</工号><姓名>导入教师{c}</姓名></js>")) + "</NewDataSet>";
		var http = Multipart.Admin();
		var import = new Dictionary<string, string> { ["btnInsert.x"] = "5", ["btnInsert.y"] = "5" };
		Assert.Contains("alert('请选择上传的数据文件!')", Multipart.Post(http, "SysMsg/jsemp.aspx", import, "upFile"));
		// An XML without the name column cannot be imported.
		Assert.Contains("alert('导入失败：", Multipart.Post(http, "SysMsg/jsemp.aspx", import, "upFile", "js.xml", "<NewDataSet><js><工号>JI01</工号></js></NewDataSet>"));	// 缺姓名列
		// JI01 twice in one file is accepted at upload and flagged only on verification.
		Assert.Contains("导入教师JI01", Multipart.Post(http, "SysMsg/jsemp.aspx", import, "upFile", "js.xml", Xml("JI01", "JI01")));
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/jsemp.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/jsemp.aspx");
		// btnyzsjwzx verifies; the duplicate inside the batch is reported.
		Assert.Contains("<td>JI01</td><td>导入教师JI01</td><td>导入数据中教师编号重复</td>", b.Post(new(), "btnyzsjwzx"));
		// The transfer button btnzzsb is disabled while rows are flagged.
		Assert.Matches("name=\"btnzzsb\"[^>]*disabled", b.Html);
		Assert.Contains("alert('导入成功')", Multipart.Post(http, "SysMsg/jsemp.aspx", import, "upFile", "js.xml", Xml("JI01", "JI02")));
		b.Get("SysMsg/jsemp.aspx");
		b.Post(new(), "btnyzsjwzx");
		// A clean batch transfers.
		Assert.Contains("alert('转入教师库成功！')", b.Post(new(), "btnzzsb"));
		Assert.Contains("alert('临时数据清除成功！')", b.Post(new(), "btnClear.x"));
		Multipart.Post(http, "SysMsg/jsemp.aspx", import, "upFile", "js.xml", Xml("JI01"));	// 转入后再导入即为已有
		b.Get("SysMsg/jsemp.aspx");
		Assert.Contains("<td>JI01</td><td>导入教师JI01</td><td>教师库中已有此教师</td>", b.Post(new(), "btnyzsjwzx"));
		// Clears staging by posting btnClear's coordinates; the empty file part still goes to the
		// default imgfile field.
		Multipart.Post(http, "SysMsg/jsemp.aspx", new() { ["btnClear.x"] = "5", ["btnClear.y"] = "5" });
	}

	[Fact]
	public void SupervisorsAreImportedFromAFileVerifiedAndTransferred()
	{
		// The mappings take code and name from the file and set the college to the constant 'DIY'.
		Site.Sql(@"insert into dataimpetable (actionid, stablename, sfield, ttablename, tfield, tfieldtype, [desc]) values ('impdsxx_tmp', N'导入时选择', N'编号', 'xk_dsxx_dataimp', 'dsbh', N'字符型', N'导师编号'),
			('impdsxx_tmp', N'导入时选择', N'姓名', 'xk_dsxx_dataimp', 'dsxm', N'字符型', N'姓名'), ('impdsxx_tmp', N'常量', 'DIY', 'xk_dsxx_dataimp', 'yxsh', N'字符型', N'院系')");
		static string Xml(params string[] codes) => "<NewDataSet>" + string.Concat(codes.Select(c => $"<ds><编号>{c}</编号><姓名>导入导师{c}</姓名></ds>")) + "</NewDataSet>";
		var http = Multipart.Admin();
		var import = new Dictionary<string, string> { ["btnInsert.x"] = "5", ["btnInsert.y"] = "5" };
		// A .doc name is refused.
		Assert.Contains("alert('请选择正确的ACCESS/EXCEL/DBF/XML文件!')", Multipart.Post(http, "SysMsg/dsxxemp.aspx", import, "upFile", "ds.doc", "x"));
		Assert.Contains("alert('导入失败：", Multipart.Post(http, "SysMsg/dsxxemp.aspx", import, "upFile", "ds.xml", "<NewDataSet><ds><编号>DI01</编号></ds></NewDataSet>"));	// 缺姓名列
		// The second row has an empty code, so its name is just 导入导师.
		Assert.Contains("导入导师DI01", Multipart.Post(http, "SysMsg/dsxxemp.aspx", import, "upFile", "ds.xml", Xml("DI01", "")));
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dsxxemp.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dsxxemp.aspx");
		// The row with the empty code is flagged 导师编号为空 with that bare name.
		Assert.Contains("<td>导入导师</td><td>导师编号为空</td>", b.Post(new(), "btnyzsjwzx"));
		Assert.Matches("name=\"btnzzsb\"[^>]*disabled", b.Html);
		// A batch with only DI01 replaces the flagged one.
		Multipart.Post(http, "SysMsg/dsxxemp.aspx", import, "upFile", "ds.xml", Xml("DI01"));
		b.Get("SysMsg/dsxxemp.aspx");
		b.Post(new(), "btnyzsjwzx");
		Assert.Contains("alert('转入导师库成功！')", b.Post(new(), "btnzzsb"));
		Assert.Contains("alert('临时数据清除成功！')", b.Post(new(), "btnClear.x"));
		Multipart.Post(http, "SysMsg/dsxxemp.aspx", import, "upFile", "ds.xml", Xml("DI01"));
		b.Get("SysMsg/dsxxemp.aspx");
		// After transfer, importing DI01 again is flagged as already in the supervisor table.
		Assert.Contains("<td>DI01</td><td>导入导师DI01</td><td>导师库中已有此导师</td>", b.Post(new(), "btnyzsjwzx"));
		Multipart.Post(http, "SysMsg/dsxxemp.aspx", new() { ["btnClear.x"] = "5", ["btnClear.y"] = "5" });
	}

	[Fact]
	public void MastersFreshmenAreImportedForAYearVerifiedAndTransferred()
	{
		// XI00 already exists in xj. Year, enrollment date, category and degree type are mapped
		// from constants whose source values start with @.
		Site.Sql(@"insert into xj (xh, xm) values ('XI00', N'学籍已有')
			insert into dataimpetable (actionid, stablename, sfield, ttablename, tfield, tfieldtype, [desc]) values ('impxlss_tmp', N'导入时选择', N'学号', 'xj_dataimp', 'xh', N'字符型', N'学号'),
			('impxlss_tmp', N'导入时选择', N'姓名', 'xj_dataimp', 'xm', N'字符型', N'姓名'), ('impxlss_tmp', N'常量', '@nj', 'xj_dataimp', 'nj', N'字符型', N'年级'), ('impxlss_tmp', N'常量', '@rxrq', 'xj_dataimp', 'rxrq', N'日期型', N'入学日期'),
			('impxlss_tmp', N'常量', '@xsfl', 'xj_dataimp', 'xsfl', N'字符型', N'学生分类'), ('impxlss_tmp', N'常量', '@xslb', 'xj_dataimp', 'xslb', N'字符型', N'学生类别'), ('impxlss_tmp', N'常量', '@xwlx', 'xj_dataimp', 'xwlx', N'字符型', N'学位类型')");
		static string Xml(params string[] codes) => "<NewDataSet>" + string.Concat(codes.Select(c => $"<xs><学号>{c}</学号><姓名>新生{c}</姓名></xs>")) + "</NewDataSet>";
		var http = Multipart.Admin();
		// YearBox and EnrollDateBox go with every upload and every transfer on this page.
		var import = new Dictionary<string, string> { ["YearBox"] = "2090", ["EnrollDateBox"] = "2090-09-01", ["btnInsert.x"] = "5", ["btnInsert.y"] = "5" };
		Assert.Contains("alert('导入失败：", Multipart.Post(http, "SysMsg/xlssemp.aspx", import, "upFile", "xs.xml", "<NewDataSet><xs><学号>XI01</学号></xs></NewDataSet>"));	// 缺姓名列
		// XI01 is new and XI00 already exists.
		var html = Multipart.Post(http, "SysMsg/xlssemp.aspx", import, "upFile", "xs.xml", Xml("XI01", "XI00"));
		Assert.Contains("alert('导入成功')", html);
		Assert.Contains("新生XI01", html);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/xlssemp.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/xlssemp.aspx");
		// VerifyDataButton flags XI00, and transfer stays disabled.
		Assert.Contains("<td>XI00</td><td>新生XI00</td><td>学籍中已有此学号</td>", b.Post(new(), "VerifyDataButton"));
		Assert.Matches("name=\"TransferRecordsButton\"[^>]*disabled", b.Html);
		Multipart.Post(http, "SysMsg/xlssemp.aspx", import, "upFile", "xs.xml", Xml("XI01", "XI02"));	// 再导入即替换这一批
		Site.Sql("insert into xj_dataimp (xh, xm, nj, rxrq, xsfl, xslb, xwlx) values ('XO01', N'博士XO01', '2090', '2090-09-01', '11', '9', '2')");	// 别的导入页暂存的行
		b.Get("SysMsg/xlssemp.aspx");
		b.Post(new(), "VerifyDataButton");
		// The transfer posts year and date again.
		Assert.Contains("alert('转入学籍库成功！')", b.Post(new() { ["YearBox"] = "2090", ["EnrollDateBox"] = "2090-09-01" }, "TransferRecordsButton"));
		Assert.DoesNotContain("学籍中已有此学号", b.Post(new(), "VerifyDataButton"));	// 只转入本页这一批, 转入的行不再留在临时表
		// Clearing also posts year and date.
		Assert.Contains("alert('临时数据清除成功！')", b.Post(new() { ["YearBox"] = "2090", ["EnrollDateBox"] = "2090-09-01" }, "btnClear.x"));
		Multipart.Post(http, "SysMsg/xlssemp.aspx", import, "upFile", "xs.xml", Xml("XI02"));
		b.Get("SysMsg/xlssemp.aspx");
		// After transfer, XI02 is flagged as already in xj.
		Assert.Contains("<td>XI02</td><td>新生XI02</td><td>学籍中已有此学号</td>", b.Post(new(), "VerifyDataButton"));
		Multipart.Post(http, "SysMsg/xlssemp.aspx", new() { ["YearBox"] = "2090", ["EnrollDateBox"] = "2090-09-01", ["btnClear.x"] = "5", ["btnClear.y"] = "5" });
		// Removes every student this test could have put into xj, plus the other page's staged
		// row.
		Site.Sql("delete from xj where xh in ('XI00', 'XI01', 'XI02', 'XO01') delete from xj_dataimp where xh='XO01'");
	}

	[Fact]
	public void ProfessionalDegreeFreshmenAreImportedForACategoryVerifiedAndTransferred()
	{
		// Category ZXL with xsfl '20' is the one chosen through SchoolTypeList.
		Site.Sql(@"insert into dm_xslb (xslbm, xslb, xsfl) values ('ZXL', N'导入专业学位类', '20')
			insert into dataimpetable (actionid, stablename, sfield, ttablename, tfield, tfieldtype, [desc]) values ('impzyxws_tmp', N'导入时选择', N'学号', 'xj_dataimp', 'xh', N'字符型', N'学号'),
			('impzyxws_tmp', N'导入时选择', N'姓名', 'xj_dataimp', 'xm', N'字符型', N'姓名'), ('impzyxws_tmp', N'常量', '@nj', 'xj_dataimp', 'nj', N'字符型', N'年级'), ('impzyxws_tmp', N'常量', '@rxrq', 'xj_dataimp', 'rxrq', N'日期型', N'入学日期'),
			('impzyxws_tmp', N'常量', '@xsfl', 'xj_dataimp', 'xsfl', N'字符型', N'学生分类'), ('impzyxws_tmp', N'常量', '@xslb', 'xj_dataimp', 'xslb', N'字符型', N'学生类别'), ('impzyxws_tmp', N'常量', '@xwlx', 'xj_dataimp', 'xwlx', N'字符型', N'学位类型')");
		static string Xml(params string[] codes) => "<NewDataSet>" + string.Concat(codes.Select(c => $"<xs><学号>{c}</学号><姓名>专硕{c}</姓名></xs>")) + "</NewDataSet>";
		var http = Multipart.Admin();
		// SchoolTypeList chooses the category for the batch.
		var import = new Dictionary<string, string> { ["YearBox"] = "2091", ["EnrollDateBox"] = "2091-09-01", ["SchoolTypeList"] = "ZXL", ["btnInsert.x"] = "5", ["btnInsert.y"] = "5" };
		Assert.Contains("alert('导入失败：", Multipart.Post(http, "SysMsg/ImportStudentPage.aspx", import, "upFile", "xs.xml", "<NewDataSet><xs><学号>ZI01</学号></xs></NewDataSet>"));	// 缺姓名列
		// ZI01 appears twice in one file.
		var html = Multipart.Post(http, "SysMsg/ImportStudentPage.aspx", import, "upFile", "xs.xml", Xml("ZI01", "ZI01"));
		Assert.Contains("alert('导入成功')", html);
		Assert.Contains("专硕ZI01", html);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/ImportStudentPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/ImportStudentPage.aspx");
		// ValidateDataButton reports the duplicate within the batch.
		Assert.Contains("<td>ZI01</td><td>专硕ZI01</td><td>导入数据中学号重复</td>", b.Post(new(), "ValidateDataButton"));
		Multipart.Post(http, "SysMsg/ImportStudentPage.aspx", import, "upFile", "xs.xml", Xml("ZI01"));
		Site.Sql("insert into xj_dataimp (xh, xm, nj, rxrq, xsfl, xslb, xwlx) values ('ZO01', N'硕士ZO01', '2091', '2091-09-01', '10', '2', '1')");	// 别的导入页暂存的行
		b.Get("SysMsg/ImportStudentPage.aspx");
		b.Post(new(), "ValidateDataButton");
		// Transfer posts year, date and category.
		Assert.Contains("alert('转入学籍库成功！')", b.Post(new() { ["YearBox"] = "2091", ["EnrollDateBox"] = "2091-09-01", ["SchoolTypeList"] = "ZXL" }, "TransferButton"));
		Assert.DoesNotContain("学籍中已有此学号", b.Post(new(), "ValidateDataButton"));	// 只转入本页这一批, 转入的行不再留在临时表
		Multipart.Post(http, "SysMsg/ImportStudentPage.aspx", import, "upFile", "xs.xml", Xml("ZI01"));
		b.Get("SysMsg/ImportStudentPage.aspx");
		// Exactly one row is flagged: ZI01. ZO01, staged by another page, must not be flagged,
		// since it was never transferred.
		Assert.Equal(new[] { "ZI01" }, Regex.Matches(b.Post(new(), "ValidateDataButton"), "<td>(\\w+)</td><td>[^<]*</td><td>学籍中已有此学号</td>").Select(m => m.Groups[1].Value));	// 这一批已转入, 别的导入页的行未转入
		Assert.Contains("alert('临时数据清除成功！')", b.Post(new() { ["YearBox"] = "2091", ["EnrollDateBox"] = "2091-09-01" }, "btnClear.x"));
		// Removes the transferred and staged students.
		Site.Sql("delete from xj where xh in ('ZI01', 'ZO01') delete from xj_dataimp where xh='ZO01'");
	}

	[Fact]
	public void EquivalentDegreeFreshmenAreImportedVerifiedAndTransferred()
	{
		// TI00 already exists in xj.
		Site.Sql(@"insert into xj (xh, xm) values ('TI00', N'同等已有')
			insert into dataimpetable (actionid, stablename, sfield, ttablename, tfield, tfieldtype, [desc]) values ('imptdxls_tmp', N'导入时选择', N'学号', 'xj_dataimp', 'xh', N'字符型', N'学号'),
			('imptdxls_tmp', N'导入时选择', N'姓名', 'xj_dataimp', 'xm', N'字符型', N'姓名'), ('imptdxls_tmp', N'常量', '@nj', 'xj_dataimp', 'nj', N'字符型', N'年级'), ('imptdxls_tmp', N'常量', '@rxrq', 'xj_dataimp', 'rxrq', N'日期型', N'入学日期'),
			('imptdxls_tmp', N'常量', '@xsfl', 'xj_dataimp', 'xsfl', N'字符型', N'学生分类'), ('imptdxls_tmp', N'常量', '@xslb', 'xj_dataimp', 'xslb', N'字符型', N'学生类别'), ('imptdxls_tmp', N'常量', '@xwlx', 'xj_dataimp', 'xwlx', N'字符型', N'学位类型')");
		static string Xml(params string[] codes) => "<NewDataSet>" + string.Concat(codes.Select(c => $"<xs><学号>{c}</学号><姓名>同等{c}</姓名></xs>")) + "</NewDataSet>";
		var http = Multipart.Admin();
		var import = new Dictionary<string, string> { ["YearBox"] = "2092", ["EnrollDateBox"] = "2092-03-01", ["btnInsert.x"] = "5", ["btnInsert.y"] = "5" };
		// Without a file the page asks for one.
		Assert.Contains("alert('请选择上传的数据文件!')", Multipart.Post(http, "SysMsg/StudentDataImportPage.aspx", import, "upFile"));
		Assert.Contains("alert('导入失败：", Multipart.Post(http, "SysMsg/StudentDataImportPage.aspx", import, "upFile", "xs.xml", "<NewDataSet><xs><学号>TI01</学号></xs></NewDataSet>"));	// 缺姓名列
		// TI00 exists and TI01 is new.
		var html = Multipart.Post(http, "SysMsg/StudentDataImportPage.aspx", import, "upFile", "xs.xml", Xml("TI00", "TI01"));
		Assert.Contains("alert('导入成功')", html);
		Assert.Contains("同等TI01", html);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/StudentDataImportPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/StudentDataImportPage.aspx");
		// TI00 is flagged as already in xj.
		Assert.Contains("<td>TI00</td><td>同等TI00</td><td>学籍中已有此学号</td>", b.Post(new(), "VerifyDataButton"));
		Multipart.Post(http, "SysMsg/StudentDataImportPage.aspx", import, "upFile", "xs.xml", Xml("TI01"));
		Site.Sql("insert into xj_dataimp (xh, xm, nj, rxrq, xsfl, xslb, xwlx) values ('TO01', N'博士TO01', '2092', '2092-03-01', '11', '9', '2')");	// 别的导入页暂存的行
		b.Get("SysMsg/StudentDataImportPage.aspx");
		b.Post(new(), "VerifyDataButton");
		Assert.Contains("alert('转入学籍库成功！')", b.Post(new() { ["YearBox"] = "2092", ["EnrollDateBox"] = "2092-03-01" }, "TransferButton"));
		Assert.DoesNotContain("学籍中已有此学号", b.Post(new(), "VerifyDataButton"));	// 只转入本页这一批, 转入的行不再留在临时表
		Multipart.Post(http, "SysMsg/StudentDataImportPage.aspx", import, "upFile", "xs.xml", Xml("TI01"));
		b.Get("SysMsg/StudentDataImportPage.aspx");
		// Only TI01 is flagged; the other page's TO01 was not transferred.
		Assert.Equal(new[] { "TI01" }, Regex.Matches(b.Post(new(), "VerifyDataButton"), "<td>(\\w+)</td><td>[^<]*</td><td>学籍中已有此学号</td>").Select(m => m.Groups[1].Value));	// 这一批已转入, 别的导入页的行未转入
		Assert.Contains("alert('临时数据清除成功！')", b.Post(new() { ["YearBox"] = "2092", ["EnrollDateBox"] = "2092-03-01" }, "btnClear.x"));
		Site.Sql("delete from xj where xh in ('TI00', 'TI01', 'TO01') delete from xj_dataimp where xh='TO01'");
	}

	[Fact]
	public void DoctoralFreshmenAreImportedVerifiedAndTransferred()
	{
		// The same mapping layout, under impxlbs_tmp.
		Site.Sql(@"insert into dataimpetable (actionid, stablename, sfield, ttablename, tfield, tfieldtype, [desc]) values ('impxlbs_tmp', N'导入时选择', N'学号', 'xj_dataimp', 'xh', N'字符型', N'学号'),
			('impxlbs_tmp', N'导入时选择', N'姓名', 'xj_dataimp', 'xm', N'字符型', N'姓名'), ('impxlbs_tmp', N'常量', '@nj', 'xj_dataimp', 'nj', N'字符型', N'年级'), ('impxlbs_tmp', N'常量', '@rxrq', 'xj_dataimp', 'rxrq', N'日期型', N'入学日期'),
			('impxlbs_tmp', N'常量', '@xsfl', 'xj_dataimp', 'xsfl', N'字符型', N'学生分类'), ('impxlbs_tmp', N'常量', '@xslb', 'xj_dataimp', 'xslb', N'字符型', N'学生类别'), ('impxlbs_tmp', N'常量', '@xwlx', 'xj_dataimp', 'xwlx', N'字符型', N'学位类型')");
		static string Xml(params string[] codes) => "<NewDataSet>" + string.Concat(codes.Select(c => $"<xs><学号>{c}</学号><姓名>博士{c}</姓名></xs>")) + "</NewDataSet>";
		var http = Multipart.Admin();
		// This page names its boxes YearTextBox and EnrollDateTextBox.
		var import = new Dictionary<string, string> { ["YearTextBox"] = "2093", ["EnrollDateTextBox"] = "2093-09-01", ["btnInsert.x"] = "5", ["btnInsert.y"] = "5" };
		Assert.Contains("alert('导入失败：", Multipart.Post(http, "SysMsg/StudentDataImportPage2.aspx", import, "upFile", "xs.xml", "<NewDataSet><xs><学号>BI01</学号></xs></NewDataSet>"));	// 缺姓名列
		var html = Multipart.Post(http, "SysMsg/StudentDataImportPage2.aspx", import, "upFile", "xs.xml", Xml("BI01", "BI01"));
		Assert.Contains("alert('导入成功')", html);
		Assert.Contains("博士BI01", html);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/StudentDataImportPage2.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/StudentDataImportPage2.aspx");
		// ShowStagingButton is this page's verify step.
		Assert.Contains("<td>BI01</td><td>博士BI01</td><td>导入数据中学号重复</td>", b.Post(new(), "ShowStagingButton"));
		Multipart.Post(http, "SysMsg/StudentDataImportPage2.aspx", import, "upFile", "xs.xml", Xml("BI01"));
		Site.Sql("insert into xj_dataimp (xh, xm, nj, rxrq, xsfl, xslb, xwlx) values ('BO01', N'同等BO01', '2093', '2093-09-01', '30', '5', '3')");	// 别的导入页暂存的行
		b.Get("SysMsg/StudentDataImportPage2.aspx");
		b.Post(new(), "ShowStagingButton");
		Assert.Contains("alert('转入学籍库成功！')", b.Post(new() { ["YearTextBox"] = "2093", ["EnrollDateTextBox"] = "2093-09-01" }, "TransferButton"));
		Assert.DoesNotContain("学籍中已有此学号", b.Post(new(), "ShowStagingButton"));	// 只转入本页这一批, 转入的行不再留在临时表
		Multipart.Post(http, "SysMsg/StudentDataImportPage2.aspx", import, "upFile", "xs.xml", Xml("BI01"));
		b.Get("SysMsg/StudentDataImportPage2.aspx");
		// Only BI01 is flagged; BO01 from another page stays untransferred.
		Assert.Equal(new[] { "BI01" }, Regex.Matches(b.Post(new(), "ShowStagingButton"), "<td>(\\w+)</td><td>[^<]*</td><td>学籍中已有此学号</td>").Select(m => m.Groups[1].Value));	// 这一批已转入, 别的导入页的行未转入
		Assert.Contains("alert('临时数据清除成功！')", b.Post(new() { ["YearTextBox"] = "2093", ["EnrollDateTextBox"] = "2093-09-01" }, "btnClear.x"));
		Site.Sql("delete from xj where xh in ('BI01', 'BO01') delete from xj_dataimp where xh='BO01'");
	}

	[Fact]
	public void StudentScoresAreImportedVerifiedAndTransferred()
	{
		// SC01 and SCK1 exist. The old mappings for impxscj_tmp are deleted first, so only these
		// four columns are mapped.
		Site.Sql(@"insert into xj (xh, xm, rxrq) values ('SC01', N'成绩生', '2090-09-01') insert into py_kc (kcbh, kcmc) values ('SCK1', N'导入成绩课')
			delete from dataimpetable where actionid='impxscj_tmp'
			insert into dataimpetable (actionid, stablename, sfield, ttablename, tfield, tfieldtype, [desc]) values ('impxscj_tmp', N'导入时选择', N'学号', 'py_cj_dataimp', 'xh', N'字符型', N'学号'),
			('impxscj_tmp', N'导入时选择', N'课程', 'py_cj_dataimp', 'kcbh', N'字符型', N'课程编号'), ('impxscj_tmp', N'导入时选择', N'学期', 'py_cj_dataimp', 'termcode', N'字符型', N'学期'), ('impxscj_tmp', N'导入时选择', N'成绩', 'py_cj_dataimp', 'cj', N'数值型', N'成绩')");
		// Every row is student SC01 in term T91 with score 88.5; only the course varies.
		static string Xml(params string[] courses) => "<NewDataSet>" + string.Concat(courses.Select(c => $"<cj><学号>SC01</学号><课程>{c}</课程><学期>T91</学期><成绩>88.5</成绩></cj>")) + "</NewDataSet>";
		var http = Multipart.Admin();
		var import = new Dictionary<string, string> { ["btnInsert.x"] = "5", ["btnInsert.y"] = "5" };
		// Replacing 88.5 with a non-number makes the row fail to insert.
		Assert.Contains("alert('导入失败：", Multipart.Post(http, "SysMsg/StudentScoreImportPage.aspx", import, "upFile", "cj.xml", Xml("SCK1").Replace("88.5", "优")));	// 插不进的行
		// SCK1 exists and SCK9 does not.
		var html = Multipart.Post(http, "SysMsg/StudentScoreImportPage.aspx", import, "upFile", "cj.xml", Xml("SCK1", "SCK9"));
		Assert.Contains("alert('导入成功')", html);
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/StudentScoreImportPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/StudentScoreImportPage.aspx");
		// SCK9 is flagged as missing from the course table.
		Assert.Contains("<td>SC01</td><td>SCK9</td><td>T91</td><td>88.5</td><td>课程库中无此课程</td>", b.Post(new(), "ButtonVerifyData"));
		Multipart.Post(http, "SysMsg/StudentScoreImportPage.aspx", import, "upFile", "cj.xml", Xml("SCK1"));
		b.Get("SysMsg/StudentScoreImportPage.aspx");
		b.Post(new(), "ButtonVerifyData");
		// With only SCK1 staged, transfer succeeds.
		Assert.Contains("alert('转入成绩库成功！')", b.Post(new(), "ButtonTransferScores"));
		// Verifying again flags the same row as already in the score table.
		Assert.Contains("<td>SC01</td><td>SCK1</td><td>T91</td><td>88.5</td><td>成绩库中已有此成绩</td>", b.Post(new(), "ButtonVerifyData"));
		Assert.Contains("alert('临时数据清除成功！')", b.Post(new(), "btnClear.x"));
		// Removes the score, the student and the course.
		Site.Sql("delete from py_cj where xh='SC01' delete from xj where xh='SC01' delete from py_kc where kcbh='SCK1'");
	}

	[Fact]
	public void TrainingPlanCoursesAreImportedVerifiedAndTransferred()
	{
		// Year '2091' and xsfl '10' are constants, shown in the grid's second and third cells.
		Site.Sql(@"insert into py_kc (kcbh, kcmc) values ('FAK1', N'导入方案课')
			delete from dataimpetable where actionid='imppyfa_tmp'
			insert into dataimpetable (actionid, stablename, sfield, ttablename, tfield, tfieldtype, [desc]) values ('imppyfa_tmp', N'导入时选择', N'专业', 'py_pyfa_dataimp', 'zydm', N'字符型', N'专业'),
			('imppyfa_tmp', N'导入时选择', N'课程', 'py_pyfa_dataimp', 'kcbh', N'字符型', N'课程编号'), ('imppyfa_tmp', N'导入时选择', N'学分', 'py_pyfa_dataimp', 'kcxf', N'数值型', N'学分'),
			('imppyfa_tmp', N'常量', '2091', 'py_pyfa_dataimp', 'nd', N'字符型', N'年度'), ('imppyfa_tmp', N'常量', '10', 'py_pyfa_dataimp', 'xsfl', N'字符型', N'学生分类')");
		static string Xml(params string[] courses) => "<NewDataSet>" + string.Concat(courses.Select(c => $"<fa><专业>FAZ1</专业><课程>{c}</课程><学分>3</学分></fa>")) + "</NewDataSet>";
		var http = Multipart.Admin();
		var import = new Dictionary<string, string> { ["btnInsert.x"] = "5", ["btnInsert.y"] = "5" };
		// A non-numeric credit makes the row fail to insert.
		Assert.Contains("alert('导入失败：", Multipart.Post(http, "SysMsg/TrainingPlanImportPage.aspx", import, "upFile", "fa.xml", Xml("FAK1").Replace(">3<", ">三<")));	// 插不进的行
		Assert.Contains("alert('导入成功')", Multipart.Post(http, "SysMsg/TrainingPlanImportPage.aspx", import, "upFile", "fa.xml", Xml("FAK1", "FAK9")));
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/TrainingPlanImportPage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/TrainingPlanImportPage.aspx");
		// Cells are major, xsfl, year, course, then the message; FAK9 is not a course.
		Assert.Contains("<td>FAZ1</td><td>10</td><td>2091</td><td>FAK9</td><td>课程库中无此课程</td>", b.Post(new(), "ShowRecordsButton"));
		Multipart.Post(http, "SysMsg/TrainingPlanImportPage.aspx", import, "upFile", "fa.xml", Xml("FAK1"));
		b.Get("SysMsg/TrainingPlanImportPage.aspx");
		b.Post(new(), "ShowRecordsButton");
		Assert.Contains("alert('转入培养方案库成功！')", b.Post(new(), "TransferButton"));
		// After transfer, the same row is flagged as already in the plan.
		Assert.Contains("<td>FAZ1</td><td>10</td><td>2091</td><td>FAK1</td><td>培养方案中已有此课程</td>", b.Post(new(), "ShowRecordsButton"));
		Assert.Contains("alert('临时数据清除成功！')", b.Post(new(), "btnClear.x"));
		// Removes the plan rows and the course.
		Site.Sql("delete from py_pyfa where zydm='FAZ1' delete from py_kc where kcbh='FAK1'");
	}

	[Fact]
	public void StudentPlanCoursesAreImportedVerifiedAndTransferred()
	{
		// JH01 and JHK1 exist; the mappings take student, course and credit from the file.
		Site.Sql(@"insert into xj (xh, xm) values ('JH01', N'计划生') insert into py_kc (kcbh, kcmc) values ('JHK1', N'导入计划课')
			delete from dataimpetable where actionid='imppyjh_tmp'
			insert into dataimpetable (actionid, stablename, sfield, ttablename, tfield, tfieldtype, [desc]) values ('imppyjh_tmp', N'导入时选择', N'学号', 'py_pyjh_dataimp', 'xh', N'字符型', N'学号'),
			('imppyjh_tmp', N'导入时选择', N'课程', 'py_pyjh_dataimp', 'kcbh', N'字符型', N'课程编号'), ('imppyjh_tmp', N'导入时选择', N'学分', 'py_pyjh_dataimp', 'kcxf', N'数值型', N'学分')");
		static string Xml(params string[] courses) => "<NewDataSet>" + string.Concat(courses.Select(c => $"<jh><学号>JH01</学号><课程>{c}</课程><学分>2</学分></jh>")) + "</NewDataSet>";
		var http = Multipart.Admin();
		var import = new Dictionary<string, string> { ["btnInsert.x"] = "5", ["btnInsert.y"] = "5" };
		// A non-numeric credit makes the row fail to insert.
		Assert.Contains("alert('导入失败：", Multipart.Post(http, "SysMsg/TrainingPlanImportPage2.aspx", import, "upFile", "jh.xml", Xml("JHK1").Replace(">2<", ">二<")));	// 插不进的行
		Assert.Contains("alert('导入成功')", Multipart.Post(http, "SysMsg/TrainingPlanImportPage2.aspx", import, "upFile", "jh.xml", Xml("JHK1", "JHK9")));
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/TrainingPlanImportPage2.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/TrainingPlanImportPage2.aspx");
		// BtnViewImported verifies; JHK9 is not a course.
		Assert.Contains("<td>JH01</td><td>JHK9</td><td>课程库中无此课程</td>", b.Post(new(), "BtnViewImported"));
		Multipart.Post(http, "SysMsg/TrainingPlanImportPage2.aspx", import, "upFile", "jh.xml", Xml("JHK1"));
		b.Get("SysMsg/TrainingPlanImportPage2.aspx");
		b.Post(new(), "BtnViewImported");
		Assert.Contains("alert('转入培养计划库成功！')", b.Post(new(), "BtnTransferToPlan"));
		// After transfer, JHK1 is flagged as already in the student's plan.
		Assert.Contains("<td>JH01</td><td>JHK1</td><td>培养计划中已有此课程</td>", b.Post(new(), "BtnViewImported"));
		Assert.Contains("alert('临时数据清除成功！')", b.Post(new(), "btnClear.x"));
		Site.Sql("delete from py_pyjh where xh='JH01' delete from xj where xh='JH01' delete from py_kc where kcbh='JHK1'");
	}

	[Fact]
	public void ClassroomsAreImportedVerifiedAndTransferred()
	{
		// The old mappings are cleared so only code, address and capacity are mapped.
		Site.Sql(@"delete from dataimpetable where actionid='impskjs_tmp'
			insert into dataimpetable (actionid, stablename, sfield, ttablename, tfield, tfieldtype, [desc]) values ('impskjs_tmp', N'导入时选择', N'编号', 'py_jsjbxx_dataimp', 'jslbh', N'字符型', N'教室编号'),
			('impskjs_tmp', N'导入时选择', N'地址', 'py_jsjbxx_dataimp', 'dz', N'字符型', N'地址'), ('impskjs_tmp', N'导入时选择', N'容量', 'py_jsjbxx_dataimp', 'skrl', N'数值型', N'上课容量')");
		static string Xml(params string[] codes) => "<NewDataSet>" + string.Concat(codes.Select(c => $"<js><编号>{c}</编号><地址>导入楼{c}</地址><容量>60</容量></js>")) + "</NewDataSet>";
		var http = Multipart.Admin();
		var import = new Dictionary<string, string> { ["btnInsert.x"] = "5", ["btnInsert.y"] = "5" };
		// A non-numeric capacity makes the row fail to insert.
		Assert.Contains("alert('导入失败：", Multipart.Post(http, "SysMsg/skjsemp.aspx", import, "upFile", "js.xml", Xml("JR01").Replace(">60<", ">六十<")));	// 插不进的行
		// JR01 appears twice in one file.
		Assert.Contains("alert('导入成功')", Multipart.Post(http, "SysMsg/skjsemp.aspx", import, "upFile", "js.xml", Xml("JR01", "JR01")));
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/skjsemp.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/skjsemp.aspx");
		// The duplicate inside the batch is reported.
		Assert.Contains("<td>JR01</td><td>导入楼JR01</td><td>导入数据中教室编号重复</td>", b.Post(new(), "btnyzsjwzx"));
		Multipart.Post(http, "SysMsg/skjsemp.aspx", import, "upFile", "js.xml", Xml("JR01"));
		b.Get("SysMsg/skjsemp.aspx");
		b.Post(new(), "btnyzsjwzx");
		Assert.Contains("alert('转入教室库成功！')", b.Post(new(), "btnzzsb"));
		// After transfer, JR01 is flagged as already in the classroom table.
		Assert.Contains("<td>JR01</td><td>导入楼JR01</td><td>教室库中已有此教室</td>", b.Post(new(), "btnyzsjwzx"));
		Assert.Contains("alert('临时数据清除成功！')", b.Post(new(), "btnClear.x"));
		// Removes the transferred room.
		Site.Sql("delete from py_jsjbxx where jslbh='JR01'");
	}

	// 表格里 after 之后第一个 id 为 id 的 LinkButton 的 __EVENTTARGET
	static string Cmd(Browser b, string after, string id) => "$" + Regex.Match(b.Html, Regex.Escape(after) + ".*?__doPostBack\\(&#39;([^&]*\\$" + id + ")&#39;", RegexOptions.Singleline).Groups[1].Value;

	[Fact]
	public void ModulePagesOpenFromTheMenu()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		// Checks only that the module pages open from the menu and show their headings.
		Assert.Contains("<a href=\"SysMsg/modulelist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		// The module list links to the empty edit form.
		Assert.Contains("<a href=\"moduleedit.aspx\">", b.Get("SysMsg/modulelist.aspx"));
		Assert.Contains("<h3>编辑模块</h3>", b.Get("SysMsg/moduleedit.aspx"));
		// The module group page is linked from the same menu.
		Assert.Contains("<a href=\"SysMsg/moduleGroupManage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		Assert.Contains("<h3>模块组管理</h3>", b.Get("SysMsg/moduleGroupManage.aspx"));
	}

	/// <summary>SystemSetting (系统参数设置) saves syspara; p_gmis_init then makes the committee term active and shows or hides the supervisors' review pages.</summary>
	[Fact]
	public void SystemSettingSavesAndCarriesTheCommitteeTermAndTheSupervisorReviews()
	{
		// The pages whose menu entries the setting shows or hides. The finally block sets them all
		// visible again.
		const string reviews = "'Scheduling/shsjshlist_dssh.aspx','Scheduling/jxsjshlist_dssh.aspx','Scheduling/PracticeGradingAudit.aspx','Scheduling/xsbglist_dssh.aspx','Scheduling/ProposalSupervisorList.aspx','Scheduling/pyjh_dssh.aspx','Grades/zqsxsh_dssh.aspx'";
		// Saves syspara and the active committee rows into snapshot tables, then seeds active term
		// Q8 and inactive term Q9.
		Site.Sql("select * into sm_syspara from syspara select xwhbh into sm_qybz from xk_xwh where qybz='1' insert into xk_xwh (xwhbh, xwhmc, qybz) values ('Q800', N'Q八届', '1'), ('Q801', N'Q八分会', '1'), ('Q900', N'Q九届', '0'), ('Q901', N'Q九分会', '0')");
		try
		{
			var b = new Browser();
			b.Login("admin", "admin123");
			Assert.Contains("<a href=\"SysMsg/SystemSetting.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
			// The school code field shows '10000', the value other tests leave in place.
			Assert.Contains("value=\"10000\"", b.Get("SysMsg/SystemSetting.aspx"));
			// With score entry set to rdocjlr, an empty regular-score percentage is refused.
			Assert.Contains("alert('平时成绩所占百分比不能为空！')", b.Post(new() { ["cjlr"] = "rdocjlr", ["txtpscj"] = "" }, "$cmdAdd"));
			// Sets committee term Q9 with its name, a 40/60 score split, and one radio choice for
			// each approval page.
			Assert.Contains("alert('保存成功!')", b.Post(new() { ["txtxwhjs"] = "Q9", ["txtxwhmc"] = "Q九届学位评定委员会", ["cjlr"] = "rdocjlr", ["txtpscj"] = "40", ["txtqmcj"] = "60",
				["rdoshsj"] = "rdoshsj1", ["rdojxsj"] = "rdojxsj", ["rdoxsbg"] = "rdoxsbg1", ["rdoxshd"] = "rdoxshd", ["rdowxbg"] = "rdowxbg1", ["rdopyjh"] = "rdopyjh", ["rdozskh"] = "rdozskh" }, "$cmdAdd"));
			// The saved row must hold cjlr '1', pscj '40' and qmcj '60'; rdoshsj1 gives shsjdssh
			// '0', rdojxsj gives jxsjdssh '1' and rdoxshd gives cjxshddssh '1'.
			Grades1Tests.Check("exists (select * from syspara where xxdm='10000' and xwhjs='Q9' and pscj='40' and qmcj='60' and cjlr='1' and shsjdssh='0' and jxsjdssh='1' and cjxshddssh='1')");
			// Menu 12 must list the four pages that are switched on.
			var menu = b.Get("leftmenu.aspx?ma=12");
			foreach (var on in new[] { "jxsjshlist_dssh", "PracticeGradingAudit", "xsbglist_dssh", "pyjh_dssh" })
				Assert.Contains($"Scheduling/{on}.aspx", menu);
			// shsjshlist_dssh and ProposalSupervisorList must be hidden by the choices just saved.
			Assert.DoesNotContain("Scheduling/shsjshlist_dssh.aspx", menu);
			Assert.DoesNotContain("Scheduling/ProposalSupervisorList.aspx", menu);
			// The grading page sits in menu 13 and must be listed there.
			Assert.Contains("Grades/zqsxsh_dssh.aspx", b.Get("leftmenu.aspx?ma=13"));
			b.Get("DeclarationPages/BsdssqbFwhsh.aspx");	// lists the active term's subcommittees
			// Only the subcommittee of the newly active term Q9 is offered.
			Assert.Contains(">Q九分会</option>", b.Html);
			Assert.DoesNotContain("Q八分会", b.Html);
			// Q900 takes the full committee name and becomes active, and Q800 becomes inactive.
			Grades1Tests.Check("exists (select * from xk_xwh where xwhbh='Q900' and xwhmc=N'Q九届学位评定委员会' and qybz='1') and exists (select * from xk_xwh where xwhbh='Q800' and qybz='0')");
			b.Get("SysMsg/SystemSetting.aspx");
			// The edit page shows rdoshsj1 still checked.
			Assert.Contains("name=\"rdoshsj\" value=\"rdoshsj1\" checked=\"checked\"", b.Html);
			// Switching back to rdoshsj must show shsjshlist_dssh in menu 12 again.
			Assert.Contains("alert('保存成功!')", b.Post(new() { ["rdoshsj"] = "rdoshsj" }, "$cmdAdd"));
			Assert.Contains("Scheduling/shsjshlist_dssh.aspx", b.Get("leftmenu.aspx?ma=12"));
			b.Get("SysMsg/SystemSetting.aspx");
			// SectionDropDown posts back to load notice section 003 into the message box.
			b.Post(new() { ["SectionDropDown"] = "003" }, "$SectionDropDown");
			// savesm stores the message text for that section.
			Assert.Contains("alert('保存成功!')", b.Post(new() { ["message"] = "初试成绩Q说明" }, "$savesm"));
			// Section 003's text is stored in syspara.rxkscscjsm.
			Grades1Tests.Check("exists (select * from syspara where rxkscscjsm like N'初试成绩Q说明')");
			b.Get("SysMsg/SystemSetting.aspx");
			Site.Sql("delete from syspara");	// the first save, on an empty table, inserts the row
			Assert.Contains("selected=\"selected\" value=\"002\"", b.Post(new() { ["SectionDropDown"] = "002" }, "$SectionDropDown"));	// with no row yet a notice is still picked
			// The form was loaded before the delete, so this save still carries pscj 40 and
			// shsjdssh '1' from the earlier saves.
			Assert.Contains("alert('保存成功!')", b.Post(new() { ["txtxxmc"] = "Q首存大学" }, "$cmdAdd"));
			// Exactly one row must exist after the first save, holding the new school name and the
			// values carried over from the form.
			Grades1Tests.Check("(select count(*) from syspara where xxdm='10000' and xxmc=N'Q首存大学' and pscj='40' and shsjdssh='1') = 1");
		}
		finally
		{
			// Restores syspara and the active committee rows from the snapshots, removes the Q8
			// and Q9 rows, drops the snapshots and sets every listed page visible again.
			Site.Sql("delete from syspara insert into syspara select * from sm_syspara drop table sm_syspara delete from xk_xwh where left(xwhbh,2) in ('Q8','Q9') update xk_xwh set qybz='0' update xk_xwh set qybz='1' where xwhbh in (select xwhbh from sm_qybz) drop table sm_qybz update t_comm_module set visible='1' where target in (" + reviews + ")");
		}
	}

	[Fact]
	public void ClassroomExportHoldsOnlyTheRoomsOfTheTextQuery()
	{
		// RX01's address matches the query text and RX02's does not.
		Site.Sql("insert into py_jsjbxx (jslbh, dz, xqdm) values ('RX01', N'导出楼101', 'B1'), ('RX02', N'别楼202', 'B1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("SysMsg/ClassroomInfoPage.aspx");
		b.Post(new() { ["txtjscx"] = "导出楼" }, "btnSearch.x");
		// The export answer holds a url= parameter naming the CSV file; it is cut out of the
		// returned script.
		var url = Regex.Match(b.Post(new(), "$lnkToExcel"), @"url=([^&']*教室信息表.csv)").Groups[1].Value;
		// exportfile.aspx serves the file under the name given.
		var csv = b.Get("exportfile.aspx?url=" + url + "&filename=a.csv");
		Assert.Contains("导出楼101", csv);
		// The file must hold only the rooms of the text query.
		Assert.DoesNotContain("RX02", csv);
	}

	[Fact]
	public void CourseListShowsItsQueryAgainOnReturnFromTheEditPage()
	{
		Site.Sql("insert into py_kc (kcbh, kcmc, kcxf, kczxs, pybj) values ('KR91', N'返回课甲', 2, 36, '1')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("SysMsg/dmwh_kc.aspx");
		b.Post(new() { ["txtkcbh"] = "", ["txtkcmc"] = "返回课" }, "btnSearch.x");
		// The course is opened through lnkEdit in its row.
		b.Post(new(), Cmd(b, ">KR91<", "lnkEdit"));
		// LinkButton1 on the edit page returns to the list, which must show the same query's
		// results again.
		b.Post(new(), "$LinkButton1");
		Assert.EndsWith("dmwh_kc.aspx", b.Url.AbsolutePath);
		Assert.Contains(">返回课甲</a>", b.Html);
	}

	[Fact]
	public void CollegeUserEditPageHidesThePasswordAndKeepsItWhenLeftEmpty()
	{
		// ue5 belongs to a college group and has a known password.
		Site.Sql("insert into t_comm_usergroup (groupcode, groupdesc) values ('yxt5', N'院系组五') insert into sys_user (userid, username, passwd, ssyx, role, status) values ('ue5', N'院系密码', 'pw-ue5', '', '', '0') insert into t_comm_useringroup (userid, groupcode) values ('ue5', 'yxt5')");
		var b = new Browser();
		b.Login("admin", "admin123");
		// The edit page must not put the password into the HTML.
		Assert.DoesNotContain("pw-ue5", b.Get("SysMsg/sys_useEdit1.aspx?id=ue5"));
		// Saving with the password box empty must keep the old password, as the login below
		// checks.
		b.Post(new() { ["txtxm"] = "院系改名" }, "$cmdAdd");
		Assert.DoesNotContain("密码错误", new Browser().Login("ue5", "pw-ue5"));
	}

	[Fact]
	public void MessageDetailOfAMessageToPickedUsersIsHiddenFromOthers()
	{
		// mu5 is the picked recipient and mu6 a user who was not picked.
		Site.Sql("insert into sys_user (userid, username, passwd, ssyx, role, status) values ('mu5', N'收信戊', 'pw', '', '', '0'), ('mu6', N'旁人己', 'pw', '', '', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("brirezo/sendmsg.aspx");
		b.Post(new() { ["ServiceTypeList"] = "2" }, "$ServiceTypeList$1");
		// txtempid1 and txtname1 are the values the recipient picker writes back.
		b.Post(new() { ["Title"] = "私信M5", ["Content"] = "私信内容M5", ["txtempid1"] = "mu5", ["txtname1"] = "收信戊" }, "selemp");
		b.Post(new(), "$cmdAdd");
		var id = Regex.Match(b.Html, "msgdetail.aspx\\?id=(\\d+)\" target=\"_blank\">私信M5<").Groups[1].Value;
		var other = new Browser();
		other.Login("mu6", "pw");
		// The detail page must not show the content to a user who was not picked.
		Assert.DoesNotContain("私信内容M5", other.Get("brirezo/msgdetail.aspx?id=" + id));
	}

	[Fact]
	public void MessageDetailOfAMessageToAllOpensForEveryone()
	{
		// mu7 is an ordinary user with no link to the message.
		Site.Sql("insert into sys_user (userid, username, passwd, ssyx, role, status) values ('mu7', N'读者庚', 'pw', '', '', '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("brirezo/sendmsg.aspx");
		// No recipient type is chosen, so the message goes to all users.
		b.Post(new() { ["Title"] = "全体短信M7", ["Content"] = "全体内容M7" }, "$cmdAdd");
		var id = Regex.Match(b.Html, "msgdetail.aspx\\?id=(\\d+)\" target=\"_blank\">全体短信M7<").Groups[1].Value;
		var reader = new Browser();
		reader.Login("mu7", "pw");
		// Any signed-in user can read a message sent to all.
		Assert.Contains("全体内容M7</textarea>", reader.Get("brirezo/msgdetail.aspx?id=" + id));
	}
}
