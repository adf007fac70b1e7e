using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>scheduling-4: Scheduling pages (本院系学生选外院课程统计 wyxktj/wyxktj_mx, 外院系学生选本院课程统计 wyxbyxktj/wyxbyxktj_mx, 培养业务费标准维护 py_ywfbzwh, 导师培养业务费统计 py_ywfbztj/py_ywfbztjdy, 学位点培养业务费统计 py_xwdywfbztj/py_xwdbztjdy, ...).</summary>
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

	[Fact]
	public void FeeStandardsAreSavedForTheCategoriesOfMajors()
	{
		Site.Sql("insert into xk_ml (mldm, mlmc) values ('Y9', N'业九门类') insert into py_zy (zydm, mc) values ('Y901', N'业九专业')");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/py_ywfbzwh.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/py_ywfbzwh.aspx");
		var row = Regex.Match(b.Html, @"<td>Y9</td><td>业九门类</td>.*?name=""(dgData\$ctl\d+)\$txtywf""").Groups[1].Value;
		Assert.Contains("保存成功", b.Post(new() { [row + "$txtywf"] = "1200", [row + "$txtxwd"] = "800" }, "$Linkbutton2"));
		b.Get("Scheduling/py_ywfbzwh.aspx");
		Assert.Contains("value=\"1200.00\" name=\"" + row + "$txtywf\"", b.Html);
		Assert.Contains("value=\"800.00\" name=\"" + row + "$txtxwd\"", b.Html);
	}

	// a category's fee standards, a major of it and a college with a supervisor; students of the major and supervisor in 2026, 2025, 2024 (联合培养), 2020
	static void FeeStudents(string p)
	{
		Site.Sql("insert into py_pyywf (mldm, ywfbz, xwdbz) values (@p0, 1000, 2000) insert into py_zy (zydm, mc, fzr) values (@p1, N'费专业', N'赵主任')", p, p + "01");
		Site.Sql("insert into py_xs (xsbh, xsmc) values (@p0, N'费学院') insert into py_xs_zy (xslb, xsbh, zydm) values ('0', @p0, @p1) insert into xk_dsxx (dsbh, dsxm, yxsh) values (@p2, N'孙导', @p0)", p + "Y", p + "01", p + "D");
		Site.Sql("insert into xj (xh, xm, yxsh, nj, zydm, dsbh, status, pylbm) values (@p0 + '1', N'甲', @p1, '2026', @p2, @p3, '1', null), (@p0 + '2', N'乙', @p1, '2025', @p2, @p3, '1', null), (@p0 + '3', N'丙', @p1, '2024', @p2, @p3, '1', '2'), (@p0 + '4', N'丁', @p1, '2020', @p2, @p3, '1', null)", p + "X", p + "Y", p + "01", p + "D");
	}

	[Fact]
	public void SupervisorFeeCountsTheSupervisorsStudentsByGradeAndPrintsTheChosenOnes()
	{
		FeeStudents("F1");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/py_ywfbztj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/py_ywfbztj.aspx");
		Assert.Contains("请输入正确的年度格式", b.Post(new() { ["txtnd"] = "20x6", ["drpyx"] = "F1Y" }, "cmdQuery.x"));
		b.Post(new() { ["txtnd"] = "2026" }, "cmdQuery.x");
		Assert.Contains("<td>F1D</td><td>孙导</td><td>费学院</td><td>1000.00</td><td>1000.00</td><td>0.00</td><td>1000.00</td><td>3000.00</td>", b.Html);
		Assert.Contains("请选择要打印的导师", b.Post(new(), "$linkPrint"));
		var chk = Regex.Match(b.Html, @"name=""(dgData\$ctl\d+\$chkSel)""").Groups[1].Value;
		Assert.Contains("window.open('py_ywfbztjdy.aspx')", b.Post(new() { [chk] = "on" }, "$linkPrint"));
		b.Get("Scheduling/py_ywfbztjdy.aspx");
		foreach (var c in new[] { "(5,2,0,'F1D')", "(3,4,0,'孙导')", "(3,5,0,'1000.00')", "(5,6,0,'1000.00')", "(3,7,0,'3000.00')" })
			Assert.Contains("cWeb.SetCellString" + c, b.Html);
	}

	[Fact]
	public void DegreePointFeeCountsTheMajorsStudentsByGradeAndPrintsTheChosenOnes()
	{
		FeeStudents("F2");
		var b = Admin();
		Assert.Contains("<a href=\"Scheduling/py_xwdywfbztj.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=12"));
		b.Get("Scheduling/py_xwdywfbztj.aspx");
		b.Post(new() { ["txtnd"] = "2026" }, "cmdQuery.x");
		Assert.Contains("<td>F201</td><td>费专业</td><td>赵主任</td><td>费学院</td><td>2000.00</td><td>2000.00</td><td>0.00</td><td>2000.00</td><td>6000.00</td>", b.Html);
		var chk = Regex.Match(b.Html, @"F201</td>.*?name=""(dgData\$ctl\d+\$chkSel)""", RegexOptions.Singleline).Groups[1].Value;
		Assert.Contains("window.open('py_xwdbztjdy.aspx')", b.Post(new() { [chk] = "on" }, "$linkPrint"));
		b.Get("Scheduling/py_xwdbztjdy.aspx");
		foreach (var c in new[] { "(5,2,0,'F201')", "(3,4,0,'赵主任')", "(5,4,0,'费学院')", "(3,7,0,'6000.00')" })
			Assert.Contains("cWeb.SetCellString" + c, b.Html);
	}
}
