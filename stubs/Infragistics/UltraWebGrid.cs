// Stand-in for the Infragistics UltraWebGrid (a third-party product that can't be had here):
// written from the pages' calls; binds its rows, keeps them in ViewState and renders them as an
// HTML table, a page at a time, with page links that post back and raise PageIndexChanged.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebGrid
{
	public delegate void PageIndexChangedEventHandler(object sender, PageEventArgs e);

	public class PageEventArgs : EventArgs
	{
		int newPageIndex;
		public PageEventArgs(int newPageIndex) { this.newPageIndex = newPageIndex; }
		public int NewPageIndex { get { return newPageIndex; } }
	}

	/// <summary>Paging settings (in the view: DisplayLayout-Pager-AllowPaging, -PageSize); CurrentPageIndex is 1-based.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class GridPager
	{
		StateBag state;
		internal GridPager(StateBag state) { this.state = state; }
		public bool AllowPaging { get { return state["ap"] != null; } set { state["ap"] = value ? (object)true : null; } }
		public int PageSize { get { object o = state["ps"]; return o == null ? 20 : (int)o; } set { state["ps"] = value; } }
		public int CurrentPageIndex { get { object o = state["pi"]; return o == null ? 1 : (int)o; } set { state["pi"] = value; } }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class GridLayout
	{
		GridPager pager;
		internal GridLayout(StateBag state) { pager = new GridPager(state); }
		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridPager Pager { get { return pager; } }
	}

	[ParseChildren(true), PersistChildren(false)]
	public class UltraWebGrid : WebControl, IPostBackEventHandler
	{
		GridLayout layout;
		object dataSource;

		public event PageIndexChangedEventHandler PageIndexChanged;

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridLayout DisplayLayout { get { if (layout == null) layout = new GridLayout(ViewState); return layout; } }

		public object DataSource { get { return dataSource; } set { dataSource = value; } }

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Table; } }

		public override void DataBind()
		{
			base.DataBind();
			object src = dataSource is DataSet ? ((DataSet)dataSource).Tables[0].DefaultView : dataSource;
			IEnumerable data = src is IListSource ? ((IListSource)src).GetList() : src as IEnumerable;
			PropertyDescriptorCollection props = data is ITypedList ? ((ITypedList)data).GetItemProperties(null) : null;
			ArrayList cells = new ArrayList();
			if (data != null)
				foreach (object item in data)
				{
					if (props == null) props = TypeDescriptor.GetProperties(item);
					foreach (PropertyDescriptor p in props) cells.Add(Convert.ToString(p.GetValue(item)));
				}
			string[] head = new string[props == null ? 0 : props.Count];
			for (int i = 0; i < head.Length; i++) head[i] = props[i].Name;
			ViewState["h"] = head;
			ViewState["c"] = cells.ToArray(typeof(string));
		}

		public void RaisePostBackEvent(string eventArgument)
		{
			int n;
			if (!int.TryParse(eventArgument, out n)) return;
			DisplayLayout.Pager.CurrentPageIndex = n;
			if (PageIndexChanged != null) PageIndexChanged(this, new PageEventArgs(n));
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
			writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
			base.AddAttributesToRender(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			string[] head = (string[])ViewState["h"], cells = (string[])ViewState["c"];
			if (head == null || head.Length == 0) return;
			GridPager pager = DisplayLayout.Pager;
			int cols = head.Length, rows = cells.Length / cols;
			int size = pager.AllowPaging && pager.PageSize > 0 ? pager.PageSize : Math.Max(rows, 1);
			int pages = Math.Max((rows + size - 1) / size, 1), cur = Math.Max(Math.Min(pager.CurrentPageIndex, pages), 1);
			StringBuilder sb = new StringBuilder("<tr>");
			foreach (string h in head) sb.Append("<th>").Append(HttpUtility.HtmlEncode(h)).Append("</th>");
			sb.Append("</tr>");
			for (int r = (cur - 1) * size; r < Math.Min(rows, cur * size); r++)
			{
				sb.Append("<tr>");
				for (int c = 0; c < cols; c++) sb.Append("<td>").Append(HttpUtility.HtmlEncode(cells[r * cols + c])).Append("</td>");
				sb.Append("</tr>");
			}
			if (pages > 1)
			{
				sb.Append("<tr><td colspan=\"").Append(cols).Append("\">");
				for (int p = 1; p <= pages; p++)
					sb.Append(p == cur ? "<b>" + p + "</b> " : "<a href=\"" + HttpUtility.HtmlAttributeEncode(
						Page.ClientScript.GetPostBackClientHyperlink(this, p.ToString())) + "\">" + p + "</a> ");
				sb.Append("</td></tr>");
			}
			writer.Write(sb.ToString());
		}
	}
}
