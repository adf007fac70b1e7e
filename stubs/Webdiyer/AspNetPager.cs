// Stand-in for the Wuqi.Webdiyer AspNetPager control (a third-party product that can't be had here):
// written from the pages' calls; renders page links that post back and raises PageChanged.
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
	public delegate void PageChangedEventHandler(object src, PageChangedEventArgs e);

	public class PageChangedEventArgs : EventArgs
	{
		int newPageIndex;
		public PageChangedEventArgs(int newPageIndex) { this.newPageIndex = newPageIndex; }
		public int NewPageIndex { get { return newPageIndex; } }
	}

	public class AspNetPager : WebControl, IPostBackEventHandler
	{
		public event PageChangedEventHandler PageChanged;

		int Get(string key, int def) { object o = ViewState[key]; return o == null ? def : (int)o; }

		public int RecordCount { get { return Get("rc", 0); } set { ViewState["rc"] = value; } }
		public int PageSize { get { return Get("ps", 10); } set { ViewState["ps"] = value < 1 ? 10 : value; } }
		public int PageCount { get { return (RecordCount + PageSize - 1) / PageSize; } }
		/// <summary>1-based, kept within 1..PageCount.</summary>
		public int CurrentPageIndex
		{
			get { int i = Math.Min(Get("cp", 1), PageCount); return i < 1 ? 1 : i; }
			set { ViewState["cp"] = value; }
		}
		public string CustomInfoText { get { return (string)ViewState["ci"]; } set { ViewState["ci"] = value; } }

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		public void RaisePostBackEvent(string eventArgument)
		{
			int n;
			if (!int.TryParse(eventArgument, out n)) return;
			CurrentPageIndex = n;
			if (PageChanged != null) PageChanged(this, new PageChangedEventArgs(n));
		}

		string Link(int page, string text, bool enabled)
		{
			if (!enabled) return "<span disabled=\"disabled\">" + text + "</span> ";
			return "<a href=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString()))
				+ "\">" + text + "</a> ";
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			if (!string.IsNullOrEmpty(CustomInfoText)) writer.Write("<span class=\"pagerinfo\">" + CustomInfoText + "</span> ");
			// Ten numbered links are fixed here, whereas AspNetPager sets that count with its
			// NumericButtonCount property.
			int count = PageCount, cur = CurrentPageIndex, n = 10;
			int first = Math.Max(1, cur - n / 2), last = Math.Min(count, first + n - 1);
			first = Math.Max(1, last - n + 1);
			StringBuilder sb = new StringBuilder();
			sb.Append(Link(1, "首页", cur > 1)).Append(Link(cur - 1, "上一页", cur > 1));
			if (first > 1) sb.Append(Link(first - 1, "...", true));
			for (int i = first; i <= last; i++)
				sb.Append(i == cur ? "<b>" + i + "</b> " : Link(i, i.ToString(), true));
			if (last < count) sb.Append(Link(last + 1, "...", true));
			sb.Append(Link(cur + 1, "下一页", cur < count)).Append(Link(count, "尾页", cur < count));
			writer.Write(sb.ToString());
		}
	}
}
