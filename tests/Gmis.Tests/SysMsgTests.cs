using Xunit;

namespace Gmis.Tests;

/// <summary>sysmsg: 代码维护(dmwh_main 框架页, dmwh_title 标题页, dmwh_tree 标准码树), 模块管理(modulelist, moduleedit, moduleGroupManage).</summary>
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
	public void CodeTreeListsEnabledCodeTablesUnderTheirFolder()
	{
		Site.Sql(@"insert into c_standardCode (id, codeName, codeTable, codeField1, codeField2, levelid, sortid, Enable) values
			('T1', N'学籍代码', 'T1', '', '', '1', 1, null), ('T101', N'学生类别', 'dm_xslb', 'xslbm', 'xslb', '2', 1, '1'),
			('T102', N'停用代码', 'dm_ty', 'a', 'b', '2', 2, '0'), ('T2', N'停用分类', 'T2', '', '', '1', 2, '0')");
		var b = new Browser();
		b.Login("admin", "admin123");
		b.Get("SysMsg/dmwh_tree.aspx");
		Assert.Contains("<a href=\"dmwh.aspx?Table=dm_xslb&amp;Field1=xslbm&amp;Field2=xslb&amp;Title=学生类别\" target=\"PageFrame\">学生类别</a>", b.Html);
		Assert.Contains("学籍代码<ul style=\"display:none\">", b.Html);	// 折起, 除非它含当前的表
		Assert.DoesNotContain("停用", b.Html);
		Assert.Contains("学籍代码<ul><li>", b.Get("SysMsg/dmwh_tree.aspx?Table=dm_xslb"));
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
