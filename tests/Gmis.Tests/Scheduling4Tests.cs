using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>scheduling-4: Scheduling pages (本院系学生选外院课程统计 wyxktj/wyxktj_mx, 外院系学生选本院课程统计 wyxbyxktj/wyxbyxktj_mx, ...).</summary>
[Collection("site")]
public class Scheduling4Tests
{
	static Browser Admin()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		return b;
	}

	// two colleges, a class of the second college chosen by a student of each
	static void OtherCollegeClass(string p)
	{
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, N'本院" + p + "'), (@p1, N'外院" + p + "')", p + "1", p + "2");
		Site.Sql("insert into xj (xh, xm, yxsh, nj) values (@p0, N'甲生', @p1, '2026'), (@p2, N'乙生', @p3, '2026')", p + "X1", p + "1", p + "X2", p + "2");
		Site.Sql("insert into py_kkbj (termcode, bjmc, kcbh, kcmc, yx) values (1, N'1班', @p0, N'外课', @p1)", p + "K", p + "2");
		Site.Sql("insert into py_kkbj_xkjg (xh, bjid, lb) select @p0, id, '0' from py_kkbj where kcbh=@p2 union all select @p1, id, '0' from py_kkbj where kcbh=@p2", p + "X1", p + "X2", p + "K");
	}

	[Fact]
	public void OtherCollegeCourseCountCountsTheCollegesStudentsInOtherCollegesClassesAndListsThem()
	{
		OtherCollegeClass("WA");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/wyxktj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/wyxktj.aspx");
		b.Post(new() { ["ddlCultivationCollege"] = "WA1" }, "$ddlCultivationCollege");
		b.Post(new() { ["ddlSemester"] = "1" }, "btnSearch.x");
		Assert.Contains("<td>WAK</td><td>外课</td><td>1班</td><td>外院WA</td><td>1</td>", b.Html);
		b.Post(new(), "$" + Regex.Match(b.Html, @"dgData\$ctl\d+\$lnkMx").Value);
		Assert.Contains("wyxktj_mx.aspx", b.Url.ToString());
		Assert.Contains("<td>WAX1</td><td>甲生</td><td>2026</td>", b.Html);
		Assert.DoesNotContain("WAX2", b.Html);
		b.Post(new(), "$lnkToExcel");
		Assert.Contains("window.open('/out/wyxkmx.dbf')", b.Html);
	}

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
		Assert.DoesNotContain("WBX2", b.Html);
	}
}
