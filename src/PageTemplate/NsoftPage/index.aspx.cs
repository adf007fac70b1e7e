/*
 * Code-behind for an index control derived from PageBaseWebControl with no logic of its own; it
 * attaches an empty Load handler in OnInit.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Nsoft.Common;

namespace Gmis.PageTemplate.NsoftPage
{
	public class index : PageBaseWebControl
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
