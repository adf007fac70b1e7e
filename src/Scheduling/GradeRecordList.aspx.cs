/*
 * Lists one student's activity records, chosen by the xh query value, in a paged grid with a
 * row-count label. On the first request Page_Load calls BindData, which runs the query from
 * BindSql and restores the page index and sort order from session state. The refresh button leaves
 * for one of two review pages, keeping xh.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;

using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using ICSharpCode.SharpZipLib.Zip;
using GmisData;

namespace Gmis.Scheduling
{
	/// <summary>
	/// GradeRecordList 的摘要说明。
	/// </summary>
	public class GradeRecordList : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid dgData;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack) 
			{	
				BindData();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so the Load handler is attached before base.OnInit
			// and the Load event follow.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void BindData()
		{
			DataView dataSource; 
			dataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BindSql()).Tables[0].DefaultView;
			// The count covers every row returned, not just the rows on the current page.
			lblNum.Text = "(共:" +	dataSource.Table.Rows.Count + "人)";
			// An unset Session["page"] gives index 0; an unset sort key gives an empty Sort, which
			// leaves rows in query order.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());

			dataSource.Sort = ts.IsNull(Session["zqsxdsshsort"],"").ToString() ;
			dgData.PageSize = int.Parse(sPageSize);

			dgData.DataSource=dataSource;
			
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If binding throws at the restored index, the grid falls back to its last page
				// and binds again: with 30 rows and a page size of 10, PageCount is 3, so a stored
				// index of 5 becomes 2.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		private string BindSql()
		{
		    string sql="";
			// Single quotes in xh are doubled so they stay inside the SQL literal, and a missing
			// xh gives xh=''. Style 120 cut to 10 characters leaves only yyyy-mm-dd.
			sql="select convert(varchar(10),sj,120) sj,xshdnr,cjry,xshdlx,zjr,bz from py_xscjxshddjb where xh='" + ts.IsNull(Request.QueryString["xh"],"").ToString().Replace("'","''") + "'"; 

			return sql;		
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// A missing or empty n picks ReportReviewPage2, and any other value picks
			// ReportReviewDsPage.
			if (ts.IsNull(Request.QueryString["n"],"").ToString()=="")
				Response.Redirect("ReportReviewPage2.aspx?xh="+ts.IsNull(Request.QueryString["xh"],"").ToString());
			else
				Response.Redirect("ReportReviewDsPage.aspx?xh="+ts.IsNull(Request.QueryString["xh"],"").ToString());
		}

	}
}
