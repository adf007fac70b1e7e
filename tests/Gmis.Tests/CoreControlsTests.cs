using Xunit;

namespace Gmis.Tests;

/// <summary>Core user controls (SearchYx, SearchYxZy, SearchYxZy1, SearchNj, searchterm, SeachSel ...), shown through the pages that embed them.</summary>
public partial class CoreTests
{
	static bool coded;

	/// <summary>Departments C1/C2, their majors, student categories, grades and a second term; students C0001.. (once a run).</summary>
	public static void Codes()
	{
		lock (typeof(CoreTests))
		{
			if (coded) return;
			Site.Sql(@"insert into py_xs (xsbh, xsmc, xwhbh) values ('C1', N'测试一院', 'F1'), ('C2', N'测试二院', 'F1')
				insert into py_zy (zydm, mc) values ('C101', N'一院专业'), ('C201', N'二院专业')
				insert into xk_sbxwzy (xwzydm, xwzymc) values ('C185', N'一院工程硕士')
				insert into py_xs_zy (xslb, xsbh, zydm) values ('0', 'C1', 'C101'), ('0', 'C2', 'C201'), ('1', 'C1', 'C185')
				insert into dm_xslb (xslbm, xslb, xsfl) values ('C', N'测试硕士', '11'), ('D', N'不列出', '12'), ('E', N'测试工程硕士', '21')
				insert into xk_dsxx (dsbh, dsxm, yxsh) values ('CD1', N'王导师', 'C1')
				insert into py_tabterm (termName, year, term, currentxq) values (N'2025-2026学年第二学期', '2025', '2', '0')
				insert into xj (xh, xm, xb, yxsh, zydm, nj, xslb, xsfl, status, dsbh, csrq, rxrq) values
				('C0001', N'张一', N'男', 'C1', 'C101', '2024', 'C', '11', '1', 'CD1', '1999-01-01', '2024-09-01'),
				('C0002', N'李二', N'女', 'C2', 'C201', '2025', 'C', '11', '1', null, '2001-01-01', '2025-09-01'),
				('C0003', N'赵三', N'女', 'C1', 'C185', '2024', 'E', '20', '1', 'CD1', '1990-05-01', '2024-09-01'),
				('C0004', N'钱四', N'女', 'C1', 'C185', '2025', 'E', '20', '1', null, '2000-03-01', '2025-09-01')");
			coded = true;
		}
	}

	[Fact]
	public void DepartmentListNarrowsTheMajorListOnPostback()
	{
		Codes();
		var b = Admin("Grades/xls_zycjdprint.aspx");
		Assert.Contains("--请选择--", b.Html);
		Assert.Contains("测试二院", b.Html);
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C1" }, "$SearchYxZy1$drpyx");
		var zy = Select(b.Html, "drpzy");
		Assert.Contains("一院专业", zy);
		Assert.DoesNotContain("二院专业", zy);
		// SearchYxZy1: the professional majors (xk_sbxwzy) of the department
		b.Get("StudentRecords/zyxwscdsearch.aspx");
		b.Post(new() { ["SearchYxZy1$drpyx"] = "C1" }, "$SearchYxZy1$drpyx");
		Assert.Contains("一院工程硕士", Select(b.Html, "drpzy"));
		Assert.DoesNotContain("一院专业", Select(b.Html, "drpzy"));
	}

	[Fact]
	public void CategoryGradeAndTermListsComeFromTheirTables()
	{
		Codes();
		var b = Admin("Grades/xls_zycjdprint.aspx");
		var xslb = Select(b.Html, "drpxslb");
		Assert.Contains("测试硕士", xslb);
		Assert.DoesNotContain("不列出", xslb);	// xslbm 'D' is left out
		Assert.DoesNotContain("测试工程硕士", xslb);	// xsfl 2x belongs to SearchZyxwsXslb
		Assert.Contains("测试工程硕士", Select(b.Get("Grades/MajorDegreePrint.aspx"), "drpxslb"));
		Assert.Matches("<option[^>]*value=\"2025\"", Select(b.Get("Grades/xls_zycjdprint.aspx"), "drpnj"));
		// the current term is selected, the other one listed
		Assert.Matches("selected=\"selected\" value=\"1\">2026-2027学年第一学期", Select(b.Html, "drpxq"));
		Assert.Contains("2025-2026学年第二学期", Select(b.Html, "drpxq"));
	}

	[Fact]
	public void DepartmentUserSeesOnlyHisDepartmentAndTheChoiceIsRemembered()
	{
		Codes();
		Site.Sql("insert into sys_user (userid, username, passwd, ssyx, role, status) values ('cyx2', N'二院秘书', 'pw', 'C2', '', '0') insert into t_comm_useringroup (userid, groupcode) values ('cyx2', 'system')");
		var b = new Browser();
		b.Login("cyx2", "pw");
		var yx = Select(b.Get("StudentRecords/StudentLoanPage.aspx"), "drpyx");
		Assert.Contains("测试二院", yx);
		Assert.DoesNotContain("测试一院", yx);
		Assert.DoesNotContain("--请选择--", yx);
		// admin: SearchYx/SearchNj bound with auto memory keep the last query's choice in cookies
		b = Admin("StudentRecords/StudentLoanPage.aspx");
		b.Post(new() { ["drpyx"] = "C2", ["drpnj"] = "2025" }, "cmdQuery.x");
		b.Get("StudentRecords/StudentLoanPage.aspx");
		Assert.Matches("selected=\"selected\" value=\"C2\"", Select(b.Html, "drpyx"));
		Assert.Matches("selected=\"selected\" value=\"2025\"", Select(b.Html, "drpnj"));
	}

	[Fact]
	public void ConditionControlOffersFieldsAndBuildsTheirCondition()
	{
		Codes();
		var b = Admin("StudentRecords/zyxwscdsearch.aspx");
		Assert.Contains("性别", Select(b.Html, "SeachSel1$drpField"));
		// a code field gets a list of its values, a date field a from/to pair
		b.Post(new() { ["SeachSel1$drpField"] = "xb" }, "$SeachSel1$drpField");
		Assert.Contains(">女</option>", Select(b.Html, "SeachSel1$drpValue"));
		b.Post(new() { ["SeachSel2$drpField"] = "csrq" }, "$SeachSel2$drpField");
		Assert.Contains("SeachSel2$txtTDate", b.Html);
		b.Post(new() { ["SeachSel1$drpValue"] = "女", ["SeachSel2$txtFDate"] = "1995-01-01" }, "cmdQuery.x");
		Assert.Contains("C0004", b.Html);
		Assert.DoesNotContain("C0003", b.Html);	// 女 but born before 1995
	}

	static Browser Admin(string page)
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get(page);
		return b;
	}

	/// <summary>The form name of the CheckedListBox item labelled text.</summary>
	public static string Box(string html, string text) =>
		System.Text.RegularExpressions.Regex.Match(html, "name=\"([^\"]*)\"[^>]*/><label for=\"[^\"]*\">" + text + "<").Groups[1].Value;

	/// <summary>The options of the select whose name ends with id.</summary>
	public static string Select(string html, string id) =>
		System.Text.RegularExpressions.Regex.Match(html, "<select[^>]*name=\"[^\"]*" + System.Text.RegularExpressions.Regex.Escape(id) + "\"[^>]*>(.*?)</select>", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;
}
