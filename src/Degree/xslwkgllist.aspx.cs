/*
 * Shows a result set one record per page through an AspNetPager. The SQL text is read from
 * Session["xslwglsql"] and the page number from Session["page"]. xslwkgl.aspx writes a zero-based
 * grid index under that same "page" key. LinkButton1 returns the user to xslwkgl.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.Degree
{
	public class xslwkgllist : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DataList dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Label lblPageCount;
		protected System.Web.UI.WebControls.Label lblCurrentPage;
		protected System.Web.UI.WebControls.Label lblRecordCount;
		protected System.Web.UI.WebControls.LinkButton lbnNextPage;
		protected System.Web.UI.WebControls.LinkButton lbnPrevPage;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
				ListBind();
		}

		public void ListBind()
		{
			// If the key is missing or empty, nothing is bound and the list stays blank.
			if(ts.IsNull(Session["xslwglsql"],"").ToString()!="")
			{
				// This full fetch is used only to count the records. The fetch after it loads only
				// the current page.
				System.Data.DataTable dt =new LogicLayer.CommonData().GetDataTable(Session["xslwglsql"].ToString());//获得数据通用方法，
				pager.RecordCount=dt.Rows.Count;//重定位RecordCount
				pager.PageSize=1;//设置每页显示1条信息
				// The default is 1 because AspNetPager page numbers start at 1.
				pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"1").ToString());
				pager.CustomInfoText="文章总数共：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>篇";
				pager.CustomInfoText+=" 当前文章是第：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
				
				dt.Clear();
				// With PageSize 1 this call returns the single record at CurrentPageIndex.
				dt =new LogicLayer.CommonData().GetDataTable(Session["xslwglsql"].ToString(),pager.PageSize,pager.CurrentPageIndex);
				dgData.DataSource=dt.DefaultView;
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
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.LinkButton1.Click+=new EventHandler(LinkButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 重定位pager
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			//记住翻页后的页数
			Session["page"]=e.NewPageIndex;
			// Rebinding after the session update makes the count, the info text and the shown
			// record follow the new page.
			ListBind();
		}
		#endregion

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("xslwkgl.aspx");
		}

	
	}
}
