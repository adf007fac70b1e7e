/*
 * Shows for printing the result of the query text PublishedArticleList stored in
 * Session["Scwzqd_Sql"], titled from Session["Scwzqd_title"]; it has no filters of its own and
 * binds once on the first request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.Degree
{
	/// <summary>
	/// PublishedArticleListPrint 的摘要说明。
	/// </summary>
	public class PublishedArticleListPrint : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.DataGrid dgData;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				lbltitle.Text=PageBase.ts.IsNull(Session["Scwzqd_title"],"").ToString()+"发表文章清单";
				BindData();
			}
		}

		/// <summary>
		/// Reads the shared Session["page"], so the grid opens at the index the list page last
		/// stored, or at the last page if that index is past the end. The sort key here is
		/// scwzqpdsort, not the list page's scwzqdsort.
		/// </summary>
		private void BindData()
		{
			DataTable sDV=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, PageBase.ts.IsNull(Session["Scwzqd_Sql"],"").ToString()).Tables[0];
			
			dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["page"], "0").ToString());

			lblNum.Text="(共"+sDV.Rows.Count.ToString()+"篇文章)";

			sDV.DefaultView.Sort=PageBase.ts.IsNull(Session["scwzqpdsort"], "").ToString();

			dgData.DataSource=sDV.DefaultView;

			try 
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex =dgData.PageCount-1;
				dgData.DataBind();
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
