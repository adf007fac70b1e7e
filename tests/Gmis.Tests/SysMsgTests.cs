using Xunit;

namespace Gmis.Tests;

/// <summary>sysmsg: 代码维护的标题页.</summary>
[Collection("site")]
public class SysMsgTests
{
	[Fact]
	public void CodeTitlePageOpens()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		Assert.Contains("请在左边选择要维护的代码表", b.Get("SysMsg/dmwh_title.aspx"));
	}
}
