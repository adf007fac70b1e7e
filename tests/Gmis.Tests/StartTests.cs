/*
 * Tests the login page and the frame pages against the one site shared by the collection, each
 * through a fresh Browser; some insert rows into the shared database first, and these rows stay
 * for later tests.
 */
using Xunit;

namespace Gmis.Tests;

/// <summary>Start: log in, the frames, the menus.</summary>
[Collection("site")]
public class StartTests
{
	[Fact]
	public void AdministratorLogsInAndTheMenusListTheModules()
	{
		// Module 1999 sits under top level 19, so the menu for ma=19 should list its link.
		Site.Sql("insert into t_comm_module (modulecode, moduledesc, target, levelid, toplevelid, visible, state) values (@p0, @p1, @p2, '2', '19', '1', '0')", "1999", "测试菜单", "index.aspx");
		Site.Sql("insert into t_comm_groupmodule (groupcode, modulecode) values ('system', @p0)", "1999");
		var b = new Browser();
		b.Login("admin", "admin123");
		// Browser follows redirects, so a successful login is seen by the final URL.
		Assert.EndsWith("/default.htm", b.Url.AbsolutePath);
		Assert.Contains("src=\"leftmenu.aspx\"", b.Html);
		Assert.Contains("系统管理员", b.Get("topbanner.aspx"));
		Assert.Contains("leftmenu.aspx?ma=19", b.Get("topmenu.aspx"));
		Assert.Contains("2026-2027学年第一学期", b.Get("leftmenu.aspx"));
		b.Get("leftmenu.aspx?ma=19");
		Assert.Contains("系统管理", b.Html);
		Assert.Contains("<a href=\"index.aspx\" target=\"main\">测试菜单</a>", b.Html);
	}

	[Fact]
	public void WrongPasswordIsRefused() => Assert.Contains("密码错误!", new Browser().Login("admin", "wrong"));

	[Fact]
	public void UnknownUserIsRefused() => Assert.Contains("该用户不存在!", new Browser().Login("nobody", "x"));

	[Fact]
	public void DisabledUserIsRefused()
	{
		// The refusal message expected below shows that status '1' marks this user disabled.
		Site.Sql("insert into sys_user (userid, username, passwd, ssyx, role, status) values (@p0, @p1, @p2, '', '', '1')", "olduser", "停用用户", "pw");
		Assert.Contains("该用户已被禁用!", new Browser().Login("olduser", "pw"));
	}
}
