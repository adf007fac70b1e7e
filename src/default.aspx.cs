using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;

namespace Gmis
{
	/// <summary>
	/// 系統登入的主畫面, 用 frameset 方式將選單開啟
	/// </summary>
	public class _default : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl MenuFrame;		
    
		/// <summary>
		/// The second argument, true, ends the response, so an empty or missing login ID sends the
		/// user to login.aspx and nothing after the check runs.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

			// 檢查是否已登入, 若否則到登入畫面
			if (ts.IsNull(Session["Gmis_LoginUserId"],"").ToString()=="") 
				Response.Redirect("login.aspx",true);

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
