/*
 * Login page that takes its whole user interface from login.ascx in the template folder named by
 * the PageTemplate app setting. Unlike the other template-loading pages, it derives from PageBase.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis
{
	/// <summary>
	/// 加入一個首頁, 使用者首先會連到此網頁
	/// </summary>
	/// 
	public class login : Nsoft.Common.PageBase
	{
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			string ctlname="PageTemplate/"+ConfigurationSettings.AppSettings["PageTemplate"].ToString()+"/login.ascx";
			// LoadControl resolves the relative path against this page's location; for example,
			// the setting "blue" gives PageTemplate/blue/login.ascx. The loaded control is added
			// last to the page.
			UserControl templateLeftMenu=(UserControl)this.Page.LoadControl(ctlname);
			this.Page.Controls.Add(templateLeftMenu);
		}

		#region Web Form 設計工具產生的程式碼
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 該呼叫是 ASP.NET Web Form 設計工具所需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///  設計工具支援所需的方法 - 不要使用程式碼編輯器修改
		///  這個方法的內容。
		//
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
