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
	/// 系统首页
	/// </summary>
	public class index : PageBase
	{
		/// <summary>
		/// Page_Load is empty, so the page renders its markup unchanged. Unlike default.aspx, this
		/// class does no login check.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此處放置使用者程式碼以初始化網頁
			
		}

		#region Web Form 設計工具產生的程式碼
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 該呼叫是 ASP.NET Web 窗體設計工具所需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 設計工具支援所需的方法 - 不要使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
