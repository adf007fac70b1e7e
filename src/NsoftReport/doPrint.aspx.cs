/*
 * Renders the report stored in Session under the reportID query-string value as one HTML page. The
 * page holds the title, header line, begin text, a bordered table of visible columns and data
 * rows, the end text and the footer line. Every text taken from the bean is HTML-encoded before
 * output.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Nsoft.Common;

namespace NsoftReport
{
	/// <summary>
	/// 打印报表:输出 Session[reportID] 中 QueryDefBean 定义的报表
	/// </summary>
	public class doPrint : PageBase
	{
		protected Literal litReport;

		override protected void OnInit(EventArgs e)
		{
			this.Load += new System.EventHandler(this.Page_Load);
			base.OnInit(e);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing reportID becomes the key "", and anything stored at the key that is not a
			// QueryDefBean is treated as absent.
			QueryDefBean bean = Session[ts.IsNull(Request.QueryString["reportID"], "").ToString()] as QueryDefBean;
			if (bean == null)
			{
				litReport.Text = "没有要打印的报表";
				return;
			}
			StringBuilder sb = new StringBuilder();
			sb.Append("<h3 align=center>" + Enc(bean.getTitle()) + "</h3>");
			sb.Append("<table width=100%><tr><td>" + Enc(bean.getHeaderLeftText()) + "</td><td align=center>" + Enc(bean.getHeaderCenterText()) + "</td><td align=right>" + Enc(bean.getHeaderRightText()) + "</td></tr></table>");
			sb.Append(Enc(bean.getBeginText()));
			sb.Append("<table border=1 cellspacing=0 width=100%><tr>");
			foreach (QueryDataItemBean item in bean.getDataItems())
				if (item.getVisible()) sb.Append("<th>" + Enc(item.getLabel()) + "</th>");
			sb.Append("</tr>");
			foreach (string[] row in bean.getData())
			{
				sb.Append("<tr>");
				foreach (string cell in row) sb.Append("<td>" + Enc(cell) + "</td>");
				sb.Append("</tr>");
			}
			sb.Append("</table>");
			sb.Append(Enc(bean.getEndText()));
			//页脚:&S 总页数, &P 页号, &D 打印日期(网页输出为一页)
			string center = bean.getFooterCenterText().Replace("&S", "1").Replace("&P", "1").Replace("&D", DateTime.Now.ToString("yyyy-MM-dd"));
			// center has its placeholders replaced before Enc runs; encoding first would turn "&S"
			// into "&amp;S" and leave it unmatched. So "Page &P of &S" prints as "Page 1 of 1".
			// The left and right footers are not substituted.
			sb.Append("<table width=100%><tr><td>" + Enc(bean.getFooterLeftText()) + "</td><td align=center>" + Enc(center) + "</td><td align=right>" + Enc(bean.getFooterRightText()) + "</td></tr></table>");
			litReport.Text = sb.ToString();
		}

		private static string Enc(string s)
		{
			return HttpUtility.HtmlEncode(s);
		}
	}
}
