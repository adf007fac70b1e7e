// Stand-in for the Microsoft IE Web Controls TreeView (a product that can't be had here):
// written from the pages' calls; renders its nodes as nested lists of links (a node with children
// opens and closes on a click) and keeps them in ViewState across postbacks.
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
	public class TreeNode
	{
		TreeNodeCollection nodes = new TreeNodeCollection();
		public string ID { get; set; }
		public string Text { get; set; }
		public string ImageUrl { get; set; }
		public string NavigateUrl { get; set; }
		public string Target { get; set; }
		public bool Expanded { get; set; }
		public TreeNodeCollection Nodes { get { return nodes; } }
	}

	public class TreeNodeCollection : List<TreeNode>
	{
		internal object Save()
		{
			object[] a = new object[Count];
			for (int i = 0; i < Count; i++)
			{
				TreeNode n = this[i];
				a[i] = new object[] { n.ID, n.Text, n.ImageUrl, n.NavigateUrl, n.Target, n.Expanded, n.Nodes.Save() };
			}
			return a;
		}

		internal void Load(object state)
		{
			Clear();
			foreach (object[] a in (object[])state)
			{
				TreeNode n = new TreeNode();
				n.ID = (string)a[0]; n.Text = (string)a[1]; n.ImageUrl = (string)a[2];
				n.NavigateUrl = (string)a[3]; n.Target = (string)a[4]; n.Expanded = (bool)a[5];
				n.Nodes.Load(a[6]);
				Add(n);
			}
		}
	}

	public class TreeView : WebControl
	{
		TreeNodeCollection nodes = new TreeNodeCollection();
		public TreeNodeCollection Nodes { get { return nodes; } }

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		protected override object SaveViewState() { return new Pair(base.SaveViewState(), nodes.Save()); }

		protected override void LoadViewState(object savedState)
		{
			Pair p = (Pair)savedState;
			base.LoadViewState(p.First);
			nodes.Load(p.Second);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			StringBuilder sb = new StringBuilder();
			Write(sb, nodes, true);
			writer.Write(sb.ToString());
		}

		static void Write(StringBuilder sb, TreeNodeCollection nodes, bool open)
		{
			if (nodes.Count == 0) return;
			sb.Append(open ? "<ul>" : "<ul style=\"display:none\">");
			foreach (TreeNode n in nodes)
			{
				sb.Append("<li>");
				if (n.Nodes.Count > 0)
					sb.Append("<a href=\"#\" onclick=\"var s=this.parentNode.getElementsByTagName('ul')[0].style;s.display=s.display=='none'?'':'none';return false;\">&plusmn;</a> ");
				if (!string.IsNullOrEmpty(n.ImageUrl)) sb.Append("<img src=\"").Append(HttpUtility.HtmlAttributeEncode(n.ImageUrl)).Append("\" alt=\"\" /> ");
				string text = HttpUtility.HtmlEncode(n.Text);
				if (string.IsNullOrEmpty(n.NavigateUrl)) sb.Append(text);
				else sb.Append("<a href=\"").Append(HttpUtility.HtmlAttributeEncode(n.NavigateUrl)).Append('"')
					.Append(string.IsNullOrEmpty(n.Target) ? "" : " target=\"" + HttpUtility.HtmlAttributeEncode(n.Target) + "\"")
					.Append('>').Append(text).Append("</a>");
				Write(sb, n.Nodes, n.Expanded);
				sb.Append("</li>");
			}
			sb.Append("</ul>");
		}
	}
}
