/*
 * Takes dsbh from the query string, or else from jsbh_dsbh for the logged-in user id in Session.
 * It then redirects by that dsbh's dslbm in xk_dsxx: '2' or '4' go to dskyInfoMain.aspx, and any
 * other value, including no xk_dsxx row, goes to dskyInfoBsMain.aspx. Without a dsbh it shows a
 * message and sends the browser back. It runs on every request, postbacks included.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;

namespace Gmis.Enrollment.dskyInfo
{
	public class dsInfo : PageBase
	{ 
		private void Page_Load(object sender, System.EventArgs e)
		{  
			string dsbh="";
			if(ts.IsNull(Request.QueryString["dsbh"],"").ToString() =="")
			{
				dsbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsbh from jsbh_dsbh where jsbh='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString()+"'"),"").ToString();
			}
			else
			{
				dsbh=Request.QueryString["dsbh"].ToString();
			}
			if(dsbh!="")
			{
				// The same scalar query runs twice, once for each compared value.
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dslbm from xk_dsxx where dsbh='"+dsbh.Replace("'","''")+"'"),"").ToString()=="2" || ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dslbm from xk_dsxx where dsbh='"+dsbh.Replace("'","''")+"'"),"").ToString()=="4")
				{
					Response.Redirect("dskyInfoMain.aspx"+"?dsbh="+dsbh);
				}
				else
				{
					Response.Redirect("dskyInfoBsMain.aspx"+"?dsbh="+dsbh);
				}
			}
			else
			{
				PageCtrl.ShowMessage(this,"批准通过后可以修改！");
				Response.Write("<script language=javascript>history.back();</script>");
				return ;
			}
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
