using System.Text.RegularExpressions;
using Xunit;

namespace Gmis.Tests;

/// <summary>publication-faculty, Publication: 发布信息维护 (PublishListPage, PublishAddPage, fbrcxxedit), 发布信息查询 (fbrcxxSearch, fbrcxxView).</summary>
[Collection("site")]
public class PublicationFacultyTests
{
	static Browser Admin()
	{
		var b = new Browser();
		b.Login("admin", "admin123");
		return b;
	}

	static string Cmd(Browser b, string after, string id) => "$" + Regex.Match(b.Html, Regex.Escape(after) + ".*?__doPostBack\\(&#39;([^&]*\\$" + id + ")&#39;", RegexOptions.Singleline).Groups[1].Value;

	/// <summary>PublishAddPage adds a notice of type 6 with its attachment, PublishListPage lists it by title, fbrcxxedit changes it, fbrcxxSearch and fbrcxxView show it, PublishListPage deletes it.</summary>
	[Fact]
	public void NoticesArePublishedChangedSearchedAndDeleted()
	{
		Site.Sql("if not exists (select * from ZS_InfoClass where lxm='6') insert into ZS_InfoClass (lxm, lx) values ('6', N'进修信息')");
		var b = Admin();
		var menu = b.Get("leftmenu.aspx?ma=19");
		Assert.Contains("<a href=\"Publication/PublishListPage.aspx\" target=\"main\">", menu);
		Assert.Contains("<a href=\"Publication/fbrcxxSearch.aspx\" target=\"main\">", menu);
		b.Get("Publication/PublishListPage.aspx");
		b.Post(new(), "$cmdAdd");
		Assert.EndsWith("Publication/PublishAddPage.aspx", b.Url.AbsolutePath);
		Grades1Tests.Upload(b, new() { ["__EVENTTARGET"] = "cmdAdd", ["TitleBox"] = "PF进修通知", ["PublisherBox"] = "研究生院", ["DeadlineBox"] = "2099-05-31", ["message"] = "报名进修" }, "filefj", "pf1.txt", "AB"u8.ToArray(), "x");
		Grades1Tests.Check("exists (select * from fbxx where bt=N'PF进修通知' and lxm='6' and fj='pf1.txt' and jzrq='2099-05-31')");
		b.Get("Publication/PublishListPage.aspx");
		b.Post(new() { ["txtKeyword"] = "PF进修" }, "cmdQuery.x");
		var id = Regex.Match(b.Html, "fbrcxxedit.aspx\\?id=(\\d+)\">PF进修通知</a>").Groups[1].Value;
		Assert.NotEqual("", id);
		b.Get("Publication/fbrcxxedit.aspx?id=" + id);
		Assert.Contains(">报名进修</textarea>", b.Html);
		Assert.Contains("href=\"UploadFiles/pf1.txt\">点击查看附件:pf1.txt</a>", b.Html);
		Grades1Tests.Upload(b, new() { ["__EVENTTARGET"] = "cmdAdd", ["TitleBox"] = "PF进修通知改", ["message"] = "改后内容" }, "filefj", "none.txt", new byte[0], "x");
		Grades1Tests.Check("exists (select * from fbxx where bt=N'PF进修通知改' and xxnr=N'改后内容' and fj='pf1.txt')");
		b.Get("Publication/fbrcxxSearch.aspx");
		b.Post(new() { ["txtKeyword"] = "PF进修" }, "cmdQuery.x");
		Assert.Contains("/Publication/fbrcxxView.aspx?id=" + id + "&Action=view", b.Html);
		Assert.Contains(">PF进修通知改</a></td><td>进修信息</td><td>研究生院</td>", b.Html);
		Assert.Contains("改后内容", b.Get("Publication/fbrcxxView.aspx?id=" + id));
		b.Get("Publication/PublishListPage.aspx");
		b.Post(new(), Cmd(b, "PF进修通知改", "LinkButton1"));
		Grades1Tests.Check("not exists (select * from fbxx where bt like N'PF进修%')");
	}
}
