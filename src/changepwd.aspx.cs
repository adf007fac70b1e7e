/*
 * Lets a logged-in user change the password stored for them. The save handler updates the sys_user
 * row whose userid is the session's Gmis_LoginUserId and reports the outcome through
 * PageCtrl.ShowMessage. The exit handler redirects to index.aspx, and Page_Load does nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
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
	/// changepwd 的摘要说明。
	/// </summary>
	public class changepwd : PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtNewPwd;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtChePwd;
		protected System.Web.UI.WebControls.ImageButton cmdSaveCon;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面


		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdSaveCon.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveCon_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Redirect("index.aspx");

		}
		private void cmdSaveCon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// With no user id in session there is no row to update, so the failure message is
			// shown and no database call is made.
			if (Session["Gmis_LoginUserId"] == null || Session["Gmis_LoginUserId"].ToString() == "")
			{
				PageCtrl.ShowMessage(this,"修改密码失败！");
				return;
			}
			try
			{
				// Both values are passed as SqlParameters, not concatenated into the SQL text. The
				// new password is trimmed first, so leading or trailing spaces are not stored. The
				// returned data set is not read, so success is reported whenever the call does not
				// throw, even if no row matched.
				SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text ,"update sys_user set passwd=@passwd where userid=@userid",
					new SqlParameter("@passwd",txtNewPwd.Text.Trim()),
					new SqlParameter("@userid",ts.IsNull(Session["Gmis_LoginUserId"],"").ToString()));
			}
			catch
			{
				// Any exception from the update ends in the same failure message as a missing
				// login.
				PageCtrl.ShowMessage(this,"修改密码失败！");
				return;
			}
			PageCtrl.ShowMessage(this,"修改密码成功！");
		}

	}
}
