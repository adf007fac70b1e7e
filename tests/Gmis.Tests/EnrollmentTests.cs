using Xunit;

namespace Gmis.Tests;

/// <summary>enrollment: 导师科研信息 (dskyInfo/dsInfo: the supervisor's own info; dskyInfoMain with dskyTop, dskyTree, dskyBody for 硕导, dskyInfoBsMain with main for 博导),
/// dskyInfo1 and dskyInfoBs1 (基本情况), dskyInfo11 (导师简历).</summary>
[Collection("site")]
public class EnrollmentTests
{
	static Browser Admin()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		return b;
	}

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
		Assert.Contains("dskyInfoMain.aspx?dsbh=E1DS", b.Url.PathAndQuery);
		Assert.Contains("src=\"dskyTree.aspx?dsbh=E1DS\"", b.Html);
		Assert.Contains("href=\"dskyInfo4.aspx?id=E1DS\" target=\"dskyBody\"", b.Get("Enrollment/dskyInfo/dskyTree.aspx?dsbh=E1DS"));
		Assert.Contains("返回", b.Get("Enrollment/dskyInfo/dskyTop.aspx"));
		b.Get("Enrollment/dskyInfo/dsInfo.aspx?dsbh=E1BS");	// 博导: 博士生导师的页
		Assert.Contains("src=\"main.aspx?dsbh=E1BS\"", b.Html);
		Assert.Contains("href=\"dskyInfoBs1.aspx?id=E1BS\"", b.Get("Enrollment/dskyInfo/main.aspx?dsbh=E1BS"));
		var n = new Browser();
		n.Login("e1nx", "pw");
		Assert.Contains("批准通过后可以修改", n.Get("Enrollment/dskyInfo/dsInfo.aspx"));	// 不是导师
	}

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
			b.Post(new() { ["txtDSXM"] = "E二改", ["txtYXSH"] = "C1", ["txtCSRQ"] = "1970-05-06", ["txtDSLBM"] = "E1", ["txtCSZYM"] = "E101", ["txtCSZYM2"] = "E101", ["txtyjfx"] = "E方向", ["drpzzxx"] = "2", ["txtSFCY"] = "on" }, "Imagebutton1.x");
			Assert.Contains("保存成功", b.Html);
			b.Get("Enrollment/dskyInfo/dskyInfo1.aspx?id=E1D2");
			Assert.Contains("value=\"E二改\"", b.Html);
			Assert.Contains("value=\"1970-05-06\"", b.Html);
			Assert.Contains("<option selected=\"selected\" value=\"E1\">E类导师</option>", b.Html);
			Assert.Contains("<option selected=\"selected\" value=\"E101\">E专业</option>", b.Html);	// 存的是教委专业代码, 显示回本校专业
			Assert.Contains("<option selected=\"selected\" value=\"2\">退休</option>", b.Html);
			b.Get("Enrollment/dskyInfo/dskyInfo1.aspx");
			b.Post(new(), "$LinkButton1");
			Assert.Contains("必须先输入导师编号!", b.Html);
			b.Post(new() { ["txtDSBH"] = "E1D3", ["txtDSXM"] = "E三导师", ["txtYXSH"] = "C1" }, "cmdSaveExi.x");
			Assert.Contains("保存成功", b.Html);
			Assert.Contains("value=\"E三导师\"", b.Get("Enrollment/dskyInfo/dskyInfo1.aspx?id=E1D3"));
		}
		finally { Site.Sql("delete from xk_dsxx where dsbh in ('E1D2', 'E1D3') delete from py_zy where zydm = 'E101' delete from dm_dslb where dslbm = 'E1'"); }
	}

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
}
