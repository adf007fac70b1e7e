/*
 * Page with no load logic: OnInit wires an empty Page_Load handler and then runs base
 * initialization.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
namespace Gmis.PageTemplate.NsoftPage
{
	/// <summary>
	/// topbanner 的摘要说明。
	/// </summary>
	public class topbanner : PageBaseWebControl
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
