/*
 * Shows one student's records in two read-only grids, filled from xw_lwcg and xw_lwcghjqk by the
 * studentid query-string value. Both grids are rebound on every request, postbacks included. The
 * exit button redirects to the returnPage value only when IsLocalUrl accepts it as relative;
 * otherwise it closes the window with a script.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Degree
{
	public class StudentPaperSearchPage : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.DataGrid PaperGrid;
		protected System.Web.UI.WebControls.DataGrid PublishGrid;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			this.PublishGrid.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT a.*, b.fblb,c.slqk,a.fbqk FROM xw_lwcg a,dm_lwfblb b,dm_lwslqk c where a.fbnb=b.fblbm and a.slqk*=c.slqkm and XH='"+SqlText(ts.IsNull(Request.QueryString["studentid"],"").ToString())+"'"); 
			PublishGrid.DataBind();


			// An sfhzl of '1' shows as 是 and any other value as 否. The joins to b and c are inner,
			// so rows lacking either code are left out.
			this.PaperGrid.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select a.xh,a.hjsj,a.pm,a.cgmc,b.lwhjjb,c.lwhjdc,a.bz,case sfhzl when '1' then '是' else '否' end sfhzl from xw_lwcghjqk a,dm_lwhjjb b,dm_lwhjdc c where a.hjjb=b.lwhjjbm and a.hjdc=c.lwhjdcm and xh='"+SqlText(ts.IsNull(Request.QueryString["studentid"],"").ToString())+"'"); 
			PaperGrid.DataBind();


		}

		private static string SqlText(string value)
		{
			return value.Replace("'","''");
		}

		private static bool IsLocalUrl(string url)
		{
			if(url==null) return false;
			string value=url.Trim();
			if(value.Length==0) return false;
			foreach(char ch in value)
			{
				if(ch<0x20 || ch==0x7f) return false;
			}
			if(value.Length>1 && (value[0]=='/' || value[0]=='\\') && (value[1]=='/' || value[1]=='\\')) return false;
			Uri uri;
			return Uri.TryCreate(value,UriKind.RelativeOrAbsolute,out uri) && !uri.IsAbsoluteUri;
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
			if(Request.QueryString["returnPage"]!=null && IsLocalUrl(Request.QueryString["returnPage"].ToString()))
			{
				string strreturn;
				strreturn=Request.QueryString["returnPage"].ToString();
				Response.Redirect(strreturn,true);
			}
			else
			{
				// With no usable return address, the page writes a script that closes the browser
				// window.
				Response.Write("<script language=javascript>window.close();</script>");
			}
		}

	}
}
