/*
 * Shows tab 9 of a student's record: loan records and fee payment records, each read with the
 * studentid query value as the @xh parameter. The loan grid is bound and then hidden, so only the
 * payment grid inside pan is displayed. The exit button returns to a vetted returnPage or closes
 * the window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

using System.Data.SqlClient;
namespace Gmis.Student
{
	/// <summary>
	/// student_info9 的摘要说明。
	/// </summary>
	/// 
	public class student_info9 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DataGrid dgjfxx;
		protected System.Web.UI.WebControls.Panel pan;
        protected student_infotab student_infotab1;

		private void Page_Load(object sender, System.EventArgs e)
		{
            student_infotab1.SetHotTab(9);
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
            // DKLX values '0' and '1' get text labels; any other value leaves the CASE result
            // NULL.
            dgData.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"SELECT XH,DKJE,DKKSRQ,DKJZRQ,CASE DKLX WHEN '0'THEN '当地贷款' WHEN '1' THEN '到校贷款'END DKLX,DKYY,BZ FROM XJ_DKXXB WHERE XH=@xh", new SqlParameter[]{ new SqlParameter("@xh", ts.IsNull(Request.QueryString["studentid"], "").ToString()) });
			dgData.DataBind();
			dgData.Visible = false;

			string xsfl=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsfl from xj where xh=@xh", new SqlParameter[]{ new SqlParameter("@xh", ts.IsNull(Request.QueryString["studentid"], "").ToString()) }),"").ToString();  
			// The name subquery must find at most one xj row for the student, or SQL Server raises
			// an error. jfrq is formatted with style 120 as yyyy-mm-dd.
			dgjfxx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xh,xm=(select xm from xj where xh=@xh),convert(varchar(10),jfrq,120) jfrq,jfje,bz from xj_xsjfjlb where xh=@xh", new SqlParameter[]{ new SqlParameter("@xh", ts.IsNull(Request.QueryString["studentid"], "").ToString()) });
			dgjfxx.DataBind();
			pan.Visible=true;
		}


		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

			#endregion

			private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
			{
				// A returnPage value is used only if IsLocalUrl accepts it; otherwise a script
				// closes the window.
				if(Request.QueryString["returnPage"]!=null && IsLocalUrl(Request.QueryString["returnPage"].ToString()))
				{
					string returnPage=Request.QueryString["returnPage"].ToString();
					Response.Redirect(returnPage,true);	
				}
				else
				{
					Response.Write("<script language=javascript>window.close();</script>");
				}
			}

			/// <summary>
			/// Accepts a non-empty string that contains no control characters, does not start with
			/// "//", "/\" or "\" after trimming, and that Uri.TryCreate reads as a relative URI.
			/// </summary>
			private static bool IsLocalUrl(string url)
			{
				if (string.IsNullOrEmpty(url))
					return false;
				foreach (char c in url)
					if (c < ' ')
						return false;
				string u = url.Trim();
				if (u.StartsWith("//") || u.StartsWith("/\\") || u.StartsWith("\\"))
					return false;
				Uri parsed;
				return Uri.TryCreate(u, UriKind.Relative, out parsed);
			}

	}
}
