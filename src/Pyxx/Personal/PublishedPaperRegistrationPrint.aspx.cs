/*
 * Shows a read-only list of the published papers of the student given by the xh query string, with
 * the student's xm above it. BindData uses the same Session["page"] and Session["xsfblwdj"] keys
 * as the registration page. The printed list therefore follows the page and sort order last chosen
 * there.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using GmisData;

namespace Pyxx.Personal
{
	public class PublishedPaperRegistrationPrint : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblxh;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.IsPostBack)
			{   
				lblxh.Text= HttpUtility.HtmlEncode(ts.IsNull(Request.QueryString["xh"],"").ToString());
				lblxm.Text= HttpUtility.HtmlEncode(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),   CommandType.Text, "select xm from xj where xh='"+ SqlEscape(ts.IsNull(Request.QueryString["xh"],"").ToString())+"'").ToString());
				BindData();
				Session.Remove("xslwkgl_xh");
			}
		}    

		private static string SqlEscape(string value)
		{
			return value==null?"":value.Replace("'","''");
		}
		
		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),   CommandType.Text,BuildSQL()).Tables[0].DefaultView;		

			// If the shared index is past the last page, DataBind throws and the catch binds the
			// last page instead.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());		
			dv.Sort=ts.IsNull(this.Session["xsfblwdj"],"").ToString();
            dgData.PageSize = int.Parse(sPageSmallSize);
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}


		public string BuildSQL()
		{
			// This is the same query as the registration list, so the FBNB and SLQK codes appear
			// as their names.
			string sql= "select id,LWMC,KWM,KWJH,FBNH,FBQH,ZZPM,KSYS,JSYS,FBNB=(select fblb from DM_LWFBLB where xw_lwcg.FBNB=DM_LWFBLB.fblbm),SLQK=(select slqk from DM_LWSLQK where xw_lwcg.SLQK=DM_LWSLQK.slqkm),fbqk,BZ from xw_lwcg where xh='"+ SqlEscape(Request.QueryString["xh"]) +"'";
             
			return sql;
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
