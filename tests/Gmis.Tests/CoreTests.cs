/*
 * Xunit tests that drive the core pages through Browser against the shared site and check what
 * they render. The nested class P inserts the test rows once per process, logs in as admin, and
 * reads option texts and input values out of the returned HTML with regexes. Upload posts the
 * picture form with its own HttpClient, which carries no login cookie. Each test opens a page,
 * posts form values with a postback target, and asserts on the options, field values or alert text
 * that come back. Tests that need the rows call Seed, either directly or through Admin.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>Core pages: the pickers, change password, export and picture upload.</summary>
[Collection("site")]
public partial class CoreTests
{
	// the page tests' data, entered once, and their helpers, nested so that the other half of the partial class can't clash
	static class P
	{
		/// <summary>
		/// This flag is static, so every test in the process shares it. It is set only after the
		/// last insert, so if an insert throws, the next call runs all of the inserts again from
		/// the start.
		/// </summary>
		static bool seeded;

		public static void Seed()
		{
			if (seeded) return;
			Site.Sql("insert into py_xs (xsbh, xsmc) values ('PG1', N'核心学院')");
			Site.Sql("insert into xk_dsxx (dsbh, dsxm, yxsh) values ('PGD1', N'导师甲', 'PG1'), ('PGD2', N'导师乙', 'PG1')");
			Site.Sql("insert into dm_zyjszw (zyjszwm, zyjszw) values ('PG', N'教授')");
			// PGJ2 has a null title code, which is why the teacher picker renders its option as
			// "PGJ2 教师乙 " with a trailing space.
			Site.Sql("insert into py_rkjs (jsbh, jsxm, yxsh, zcbm) values ('PGJ1', N'教师甲', 'PG1', 'PG'), ('PGJ2', N'教师乙', 'PG1', null)");
			Site.Sql("insert into py_kc (kcbh, kcmc, yxsh, pybj, kkjj) values ('PGK1', N'课程甲', 'PG1', '1', '0'), ('PGK2', N'课程乙', 'PG1', '1', '1'), ('PGK3', N'课程丙', 'PG1', '2', '0')");
			// Only PGK1 and PGK2 get rows, one for each term flagged currentxq='1'. If no term is
			// flagged, nothing is inserted.
			Site.Sql("insert into py_kkbj (termcode, kcbh) select termCode, 'PGK1' from py_tabterm where currentxq='1' union all select termCode, 'PGK2' from py_tabterm where currentxq='1'");
			Site.Sql("insert into py_kc_xslb (kcbh, xslb) values ('PGK2', 'PGX')");
			Site.Sql("insert into xj (xh, xm, yxsh, nj) values ('PG001', N'学生甲', 'PG1', '2026')");
			// pgu1 is put in group 'system' on the next line and can reach changepwd.aspx. pgu2
			// has no group and is sent to noright.htm.
			Site.Sql("insert into sys_user (userid, username, passwd, ssyx, status) values ('pgu1', N'职工甲', 'old-pass', 'PG1', '0'), ('pgu2', N'职工乙', 'x', 'PG1', '0')");
			Site.Sql("insert into t_comm_useringroup (userid, groupcode) values ('pgu1', 'system')");
			// Only lb PG9 gets message rights. The recipient picker refuses PG8 because it has no
			// row here.
			Site.Sql("insert into message_qx (lb, byxxs, byxjs, qtyxxs, qtyxjs) values ('PG9', '1', '1', '0', '0')");
			seeded = true;
		}

		/// <summary>
		/// Seed runs before the login, so the data exists before the first page loads. Each call
		/// returns a new Browser with its own session.
		/// </summary>
		public static Browser Admin() { Seed(); var b = new Browser(); b.Login("admin", "admin123"); return b; }

		// option texts of a select, joined by |
		public static string Options(string html, string name) =>
			string.Join("|", Regex.Matches(Regex.Match(html, "<select[^>]*name=\"" + name + "\".*?</select>", RegexOptions.Singleline).Value, @"<option[^>]*>([^<]*)<").Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)));

		/// <summary>
		/// The name is matched together with its closing quote, so "txtname" does not match
		/// "txtname2". If no such input exists, the failed match yields an empty Groups[1] and the
		/// method returns "".
		/// </summary>
		public static string Value(string html, string name) =>
			WebUtility.HtmlDecode(Regex.Match(Regex.Match(html, "<input[^>]*name=\"" + name + "\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value);

		public static string Upload(string name, string type, byte[] data)
		{
			// A new client means the upload is anonymous and has a fresh view state.
			using var http = new HttpClient();
			var html = http.GetStringAsync(Site.Root + "picfile.aspx").Result;
			var form = new MultipartFormDataContent();
			// The regex needs the attributes in the order type, name, id, value. Hidden fields
			// written in any other order are not copied into the post.
			foreach (Match m in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
				form.Add(new StringContent(WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
			// The leading space is kept, and the page echoes it as "align= left". Border width 2
			// comes back as "border = 2".
			form.Add(new StringContent(" left"), "drpAlign");
			form.Add(new StringContent("2"), "txtBorderWidth");
			// Sending the button's name and caption is what makes the page treat the post as an
			// upload click.
			form.Add(new StringContent("上传并插入"), "cmdUpFile");
			var file = new ByteArrayContent(data);
			file.Headers.ContentType = new(type);
			form.Add(file, "File1", name);
			return http.PostAsync(Site.Root + "picfile.aspx", form).Result.Content.ReadAsStringAsync().Result;
		}
	}

	[Fact]
	public void TutorPickerTakesOneTutorOfTheDepartment()
	{
		var b = P.Admin();
		b.Get("WebControl/selDs.aspx?type=dsbh");
		// Choosing department PG1 fills lstEmp with entries in the form "code name".
		b.Post(new() { ["drpPosition"] = "PG1" }, "$drpPosition");
		Assert.Equal("PGD1 导师甲|PGD2 导师乙", P.Options(b.Html, "lstEmp"));
		b.Post(new() { ["lstEmp"] = "PGD2" }, "cmdAdd");
		Assert.Equal("PGD2", P.Value(b.Html, "txtempid"));
		// In single mode, a second add is refused and the first choice stays in txtempid.
		Assert.Contains("只能选取单个导师", b.Post(new() { ["lstEmp"] = "PGD1" }, "cmdAdd"));
		b.Post(new() { ["txtSeach"] = "甲" }, "$cmdSeachEmp");
		Assert.Equal("PGD1 导师甲", P.Options(b.Html, "lstEmp"));
	}

	[Fact]
	public void TeacherPickerShowsTitlesAndTakesOneTeacher()
	{
		var b = P.Admin();
		b.Get("WebControl/selJs.aspx?type=jsbh");
		b.Post(new() { ["drpPosition"] = "PG1" }, "$drpPosition");
		Assert.Equal("PGJ1 教师甲 教授|PGJ2 教师乙 ", P.Options(b.Html, "EmployeeList"));
		b.Post(new() { ["EmployeeList"] = "PGJ1" }, "cmdAdd");
		Assert.Equal("PGJ1 教师甲 教授", P.Value(b.Html, "txtname"));
		Assert.Contains("只能选取单个教师", b.Post(new() { ["EmployeeList"] = "PGJ2" }, "cmdAdd"));
	}

	[Fact]
	public void CoursePickerListsCoursesInUseAndKeepsSingleMode()
	{
		var b = P.Admin();
		// With cs=11 and xslb=PGX, only PGK2 is listed, because it is the only course linked to
		// PGX in py_kc_xslb.
		b.Get("WebControl/selKc.aspx?cs=11&xslb=PGX");
		b.Post(new() { ["drpPosition"] = "PG1" }, "$drpPosition");
		Assert.Equal("PGK2 课程乙", P.Options(b.Html, "EmployeeList"));
		b.Get("WebControl/selKc.aspx");
		b.Post(new() { ["drpPosition"] = "PG1" }, "$drpPosition");
		Assert.Equal("PGK1 课程甲|PGK2 课程乙", P.Options(b.Html, "EmployeeList"));
		b.Post(new() { ["EmployeeList"] = "PGK1" }, "cmdAdd");
		b.Post(new() { ["EmployeeList"] = "PGK2" }, "cmdAdd");
		// Without cs the picker takes several courses, and each id is followed by a comma.
		Assert.Equal("PGK1,PGK2,", P.Value(b.Html, "txtempid"));
		b.Get("WebControl/selKc.aspx?cs=11");
		b.Post(new() { ["drpPosition"] = "PG1" }, "$drpPosition");
		b.Post(new() { ["EmployeeList"] = "PGK1" }, "cmdAdd");
		Assert.Contains("只能选取单个课程", b.Post(new() { ["EmployeeList"] = "PGK2" }, "cmdAdd"));
	}

	[Fact]
	public void CourseSelectPageMovesCurrentTermCoursesAndTeachers()
	{
		var b = P.Admin();
		// selempid preselects PGK2 and also writes it into txtempid, as the last test checks.
		b.Get("WebControl/CourseSelectPage.aspx?type=kc&selempid=PGK2");
		Assert.Equal("PGK2 课程乙", P.Options(b.Html, "lstSelEmp"));
		b.Post(new() { ["drpyx"] = "PG1" }, "$drpyx");
		Assert.Equal("PGK1 课程甲|PGK2 课程乙", P.Options(b.Html, "lstEmp"));
		// Choosing option 0 leaves only PGK1, the current-term course seeded with kkjj '0'.
		b.Post(new() { ["Radiobuttonlist1"] = "0" }, "$Radiobuttonlist1");
		Assert.Equal("PGK1 课程甲", P.Options(b.Html, "lstEmp"));
		// Add all appends the listed courses after the preselected one, with no trailing comma.
		b.Post(new(), "cmdAddAll");
		Assert.Equal("PGK2,PGK1", P.Value(b.Html, "txtempid"));
		// rdoly 1 switches the list to teachers, which are shown by name only.
		b.Post(new() { ["rdoly"] = "1" }, "$rdoly");
		b.Post(new() { ["drpyx"] = "PG1" }, "$drpyx");
		Assert.Equal("教师甲|教师乙", P.Options(b.Html, "lstEmp"));
	}

	[Fact]
	public void RecipientPickerListsStaffAndStudentsWithinTheMessageRights()
	{
		var b = P.Admin();
		b.Get("WebControl/selmultemp.aspx?type=jsr&selempid=pgu2");
		Assert.Equal("职工乙", P.Value(b.Html, "txtname"));
		b.Post(new() { ["drpyx"] = "PG1" }, "$drpyx");
		Assert.Equal("职工甲|职工乙", P.Options(b.Html, "lstEmp"));
		b.Post(new() { ["rdoly"] = "1" }, "$rdoly");
		b.Post(new() { ["drpnj"] = "2026" }, "$drpnj");
		Assert.Equal("学生甲", P.Options(b.Html, "lstEmp"));
		b.Post(new() { ["lstEmp"] = "PG001" }, "cmdAdd");
		Assert.Equal("pgu2,PG001", P.Value(b.Html, "txtempid"));
		var c = new Browser();
		c.Login("pgu2", "x");
		// PG8 has no message_qx row, so pgu2 is refused.
		Assert.Contains("尚未开通站内短消息", c.Get("WebControl/selmultemp.aspx?lb=PG8"));
		c.Get("WebControl/selmultemp.aspx?lb=PG9");
		// Under PG9's rights, pgu2 sees only his own department plus the show-all entry.
		Assert.Equal("核心学院|--全部显示--", P.Options(c.Html, "drpyx"));
		Assert.Equal("职工甲|职工乙", P.Options(c.Html, "lstEmp"));
	}

	[Fact]
	public void ChangePasswordSavesItWhenBothEntriesAgree()
	{
		P.Seed();
		var b = new Browser();
		b.Login("pgu1", "old-pass");
		Assert.Contains("<a href=\"changepwd.aspx\" target=\"main\">修改密码</a>", b.Get("leftmenu.aspx?ma=19"));
		b.Get("changepwd.aspx");
		Assert.Contains("<h3>修改密码</h3>", b.Html);
		// the validators check the entries in the browser before the save button posts
		Assert.Matches("(?s)id=\"cmdSaveCon\" [^>]*onclick=\"if \\(!Page_ClientValidate.*两次输入的密码不一致", b.Html);
		// The ".x" suffix posts the save button as an image click.
		Assert.Contains("修改密码成功", b.Post(new() { ["txtNewPwd"] = "secret-1", ["txtChePwd"] = "secret-1" }, "cmdSaveCon.x"));
		// From here on pgu1's password is secret-1, so a later login with old-pass fails.
		Assert.Contains("密码错误!", new Browser().Login("pgu1", "old-pass"));
		Assert.DoesNotContain("密码错误!", new Browser().Login("pgu1", "secret-1"));
	}

	[Fact]
	public void PageOfAModuleOutsideTheUsersGroupsIsRefused()
	{
		P.Seed();
		var b = new Browser();
		b.Login("pgu2", "x");
		b.Get("changepwd.aspx");
		Assert.EndsWith("/noright.htm", b.Url.AbsolutePath);
	}

	[Fact]
	public void ExportFileSendsTheFileOrSaysItIsMissing()
	{
		// This browser never logs in.
		var b = new Browser();
		Assert.Contains("没有访问该页面的权限", b.Get("exportfile.aspx?url=/noright.htm&filename=a.htm"));
		Assert.Contains("未找到相关的文件", b.Get("exportfile.aspx?url=/no/such.csv&filename=a.csv"));
	}

	[Fact]
	public void PictureUploadInsertsTheImageAndRefusesOtherFiles()
	{
		// The name has 14 digits before .png. The second upload sends text under the same name and
		// type and is refused, so the page judges the file by its content.
		Assert.Matches(@"opener\.insertimage\('/ycxkz/Uploadphoto/\d{14}\.png align= left border = 2'\)", P.Upload("a.png", "image/png", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==")));
		Assert.Contains("所要上传的文件不是图片", P.Upload("a.png", "image/png", "not an image"u8.ToArray()));
	}

	[Fact]
	public void DonglePageReportsThatNoDongleIsAttached()
	{
		var b = P.Admin();
		b.Get("WebForm2.aspx");
		// With no device attached, the read reports both the missing device and the failed read.
		Assert.Contains("没有检测到加密设备", b.Post(new(), "btnRead"));
		Assert.Contains("读取数据失败", b.Html);
	}

	[Fact]
	public void CourseSelectPageHandsBackThePreselectedCoursesUnchanged()
	{
		var b = P.Admin();
		b.Get("WebControl/CourseSelectPage.aspx?type=kc&selempid=PGK2");
		Assert.Equal("PGK2", P.Value(b.Html, "txtempid"));	// 确定 writes txtempid back to the opener
	}
}
