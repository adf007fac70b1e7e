/*
 * Lists two grids of rows for the student given by the studentid query value on the fifth tab,
 * reloaded on every request. On exit it returns to a checked returnPage or closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Belbedor.Common;

namespace Gmis.Student
{
	public class student_info5 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.DataGrid dgJL;
		protected System.Web.UI.WebControls.DataGrid dgCF;
		protected student_infotab student_infotab1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			student_infotab1.SetHotTab(5);
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			// The studentid value goes into a quoted SQL literal with single quotes doubled. Rows
			// appear only where cfm matches a dm_cf row.
			dgCF.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select a.*,b.cf from xj_cfxx a,dm_cf b where a.cfm=b.cfm and xh='" + ts.IsNull(Request.QueryString["studentid"],"").ToString().Replace("'","''") + "'").Tables[0].DefaultView;
			dgCF.DataBind();
			// Left joins keep every xj_jxjxsfpjlb row even when ssyx or the category has no match.
			// The category is found from the first two characters of jxjlb.
			dgJL.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select a.xh,a.xm,a.fpnd,b.xsmc,c.lbmc,a.jxjje,a.bz from xj_jxjxsfpjlb a left join py_xs b on a.ssyx=b.xsbh left join dm_jxjlbdmb c on left(a.jxjlb,2)=c.lbdm where xh='" + ts.IsNull(Request.QueryString["studentid"],"").ToString().Replace("'","''") + "'");
			dgJL.DataBind();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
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
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Request.QueryString["returnPage"] != null && IsLocalUrl(Request.QueryString["returnPage"].ToString()))
			{
				String stu = Request.QueryString["returnPage"].ToString();
				Response.Redirect(stu,true);
			}
			else
				Response.Write("<script language=javascript>window.close();</script>");
		}

		/// <summary>
		/// After trimming, refuses leading "//", "\" or "/\". It then accepts the text only if it
		/// parses and is not an absolute URI, so any URL with a scheme takes the window-close path.
		/// </summary>
		private static bool IsLocalUrl(string url)
		{
			string u = url.Trim();
			if(u.StartsWith("//") || u.StartsWith("\\") || u.StartsWith("/\\"))
				return false;
			Uri parsed;
			return Uri.TryCreate(u, UriKind.RelativeOrAbsolute, out parsed) && !parsed.IsAbsoluteUri;
		}



	}
}
