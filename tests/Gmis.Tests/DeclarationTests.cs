using Xunit;

namespace Gmis.Tests;

/// <summary>declaration: bdsqwsmd_dw (博导申请外审单位结算: the year's units with their fees) with bdsqwsmd_dw1 (结算单打印), bdsqwsmd_dw2 (分单位名单打印).</summary>
[Collection("site")]
public class DeclarationTests
{
	static Browser Admin()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		return b;
	}

	[Fact]
	public void ReviewUnitsListTheYearsFeesAndPrintTheTicked()
	{
		Site.Sql(@"insert into xk_wsdwjbxx (dwdm, dwmc, psfbz, glfbz, dwbz) values ('DW1', N'D外审大学', 200, 50, '1')
			insert into xk_bsdssqb_jbxx (userid, xm, sqxkzymc) values ('dw1a', N'D甲', N'D专业'), ('dw1b', N'D乙', N'D专业')
			insert into xw_bsdswsjlb (sqnd, sqid, wsdwdm) values ('1991', 'dw1a', 'DW1'), ('1991', 'dw1b', 'DW1')");
		var b = Admin();
		Assert.Contains("<a href=\"DeclarationPages/bdsqwsmd_dw.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=18"));
		b.Get("DeclarationPages/bdsqwsmd_dw.aspx");
		b.Post(new() { ["drpnd"] = "1991" }, "cmdQuery.x");
		Assert.Contains("<td>1</td><td>DW1</td><td>D外审大学</td><td>500</td><td>50</td>", b.Html);
		b.Post(new(), "$cmdRefresh");
		Assert.Contains("请选择要打印的单位信息!", b.Html);
		b.Post(new() { ["chkSel"] = "on" }, "$cmdRefresh");
		Assert.Contains("window.open('bdsqwsmd_dw1.aspx'", b.Html);
		Assert.Contains("cWeb.SetCellString(2,2,0,'D外审大学'); ", b.Get("DeclarationPages/bdsqwsmd_dw1.aspx"));
		Assert.Contains("cWeb.SetCellDouble(4,36,0,'500'); ", b.Html);
		b.Get("DeclarationPages/bdsqwsmd_dw.aspx");
		b.Post(new() { ["drpnd"] = "1991" }, "cmdQuery.x");
		b.Post(new() { ["chkSel"] = "on", ["dy"] = "rdofdw" }, "$cmdRefresh");
		Assert.Contains("window.open('bdsqwsmd_dw2.aspx'", b.Html);
		b.Get("DeclarationPages/bdsqwsmd_dw2.aspx");
		Assert.Contains("cWeb.SetCellString(3,7,0,'D乙'); ", b.Html);
	}
}
