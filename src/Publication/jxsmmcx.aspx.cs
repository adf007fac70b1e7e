/*
 * Shows the xh, xm, passwd and xsmc of the rows that join xj_jxsjbxx to py_xs on yxsh = xsbh and
 * whose xh equals the text in txtxh. BindData runs BuildSQL's query into dgData on first load and
 * again on each btnSearch click.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.Publication
{
	/// <summary>
	/// jxsmmcx 的摘要说明。
	/// </summary>
	public class jxsmmcx : PageBase
	{
	
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				
				this.BindData();
			}
		}
		
		
		private void BindData()
		{
			
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			// The page index comes from the "page" session entry through ts.IsNull, with "0" as
			// its second argument, and the result must parse as an integer.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			this.dgData.PageSize=int.Parse(PageBase.sPageSize);
			this.dgData.DataSource=dv;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// DataBind throws if the stored index is past the last page of this result, so
				// binding is retried on the last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				this.dgData.DataBind();
			}
			
		}
		public string BuildSQL()
		{	
			string sql="select a.xh,a.xm,a.passwd,b.xsmc from xj_jxsjbxx a,py_xs b where a.yxsh=b.xsbh";
		
			// Single quotes are doubled so the typed text stays one string literal, e.g. O'Neil
			// becomes 'O''Neil'.
			sql=sql+" and a.xh='"+this.txtxh.Text.Replace("'","''")+"'";
			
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			this.BindData();
		}

	
	}
}
