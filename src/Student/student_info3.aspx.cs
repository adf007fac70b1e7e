/*
 * Shows two grids for the student named by the studentid query value, rebuilt on every request
 * because Page_Load has no postback check. The exit button returns to a checked returnPage or
 * closes the window.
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
	public class student_info3 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.DataGrid dgCG;
		protected System.Web.UI.WebControls.DataGrid dgFBWZ;
		protected student_infotab student_infotab1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			student_infotab1.SetHotTab(3);
			// The studentid value goes inside a quoted SQL literal with each single quote doubled.
			// The *= operator is SQL Server's older left outer join, so xw_lwcg rows with no
			// matching dm_lwslqk row still appear with an empty slqk, while fbnb must match
			// dm_lwfblb.
			dgFBWZ.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"SELECT a.*, b.fblb,c.slqk FROM xw_lwcg a,dm_lwfblb b,dm_lwslqk c where a.fbnb=b.fblbm and a.slqk*=c.slqkm and XH='" + ts.IsNull(Request.QueryString["studentid"],"").ToString().Replace("'","''") + "'");
			dgFBWZ.DataBind();
			// The case expression gives sfhzl one label for '1' and another for any other value,
			// including null.
			dgCG.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select a.xh,a.hjsj,a.pm,a.cgmc,b.lwhjjb,c.lwhjdc,a.bz,case sfhzl when '1' then '是' else '否' end sfhzl from xw_lwcghjqk a,dm_lwhjjb b,dm_lwhjdc c where a.hjjb=b.lwhjjbm and a.hjdc=c.lwhjdcm and xh='" + ts.IsNull(Request.QueryString["studentid"],"").ToString().Replace("'","''") + "'");
			dgCG.DataBind();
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
			if(Request.QueryString["returnPage"] != null)
			{
				String stu = Request.QueryString["returnPage"].ToString();
				Uri target;
				// Redirects only when returnPage resolves against the current URL to an http or
				// https address on the same host, compared without regard to case. When that fails
				// or the text does not parse, the window is closed.
				if(Uri.TryCreate(Request.Url, stu, out target)
					&& (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps)
					&& String.Compare(target.Host, Request.Url.Host, true) == 0)
					Response.Redirect(stu,true);
				else
					Response.Write("<script language=javascript>window.close();</script>");
			}
			else
				Response.Write("<script language=javascript>window.close();</script>");
		}
	}
}
