using Xunit;

namespace Gmis.Tests;

/// <summary>sysmsg: 代码维护(dmwh_main 框架页, dmwh_title 标题页), 模块管理(modulelist, moduleedit, moduleGroupManage).</summary>
[Collection("site")]
public class SysMsgTests
{
	[Fact]
	public void CodeMaintenanceOpensFromTheMenuWithTreeAndTitleFrames()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/dmwh_main.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		b.Get("SysMsg/dmwh_main.aspx");
		Assert.Contains("src=\"dmwh_tree.aspx\"", b.Html);
		Assert.Contains("src=\"dmwh_title.aspx\"", b.Html);
		Assert.Contains("请在左边选择要维护的代码表", b.Get("SysMsg/dmwh_title.aspx"));
	}

	[Fact]
	public void ModulePagesOpenFromTheMenu()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("<a href=\"SysMsg/modulelist.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		Assert.Contains("<a href=\"moduleedit.aspx\">", b.Get("SysMsg/modulelist.aspx"));
		Assert.Contains("<h3>编辑模块</h3>", b.Get("SysMsg/moduleedit.aspx"));
		Assert.Contains("<a href=\"SysMsg/moduleGroupManage.aspx\" target=\"main\">", b.Get("leftmenu.aspx?ma=19"));
		Assert.Contains("<h3>模块组管理</h3>", b.Get("SysMsg/moduleGroupManage.aspx"));
	}
}
