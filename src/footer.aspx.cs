/*
 * Builds the footer from a configurable template. On load it loads footer.ascx from the
 * PageTemplate folder named by the PageTemplate app setting and adds it to the page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Web.UI.HtmlControls;

namespace Gmis
{
	/// <summary>
	/// 系統自動產生的作業網頁
	/// </summary>
	public class footer : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此處放置使用者程式碼以初始化網頁
			string ctlname="PageTemplate/"+ConfigurationSettings.AppSettings["PageTemplate"].ToString()+"/footer.ascx";
			// With the setting "blue" the path is PageTemplate/blue/footer.ascx. A missing setting
			// makes ToString throw before anything loads.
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
