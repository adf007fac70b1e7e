/*
 * Lists xk_dsxx rows with sfyz '1', the flag set by dsyz's update, in a paged, sortable DataGrid,
 * optionally limited to a yzrq range. The page number lives in Session["dsyzSearchpage"]. The sort
 * comes from Session["dsyzsort"], which is shared with dsyz, so a sort chosen on either page
 * carries over to the other.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.Enrollment
{
	/// <summary>
	/// dsyzSearch 的摘要说明。
	/// </summary>
	public class dsyzSearch : Nsoft.Common.PageBase
	{
	
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtbsj;
		protected System.Web.UI.WebControls.TextBox txtesj;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
					
			// Only the first request binds here; the query, sort and paging handlers rebind
			// themselves.
			if( !this.Page.IsPostBack )
			{
				BindData();
			}
		}
		private void BindData()
		{	
			DataTable mydataset;
			ArrayList parms=new ArrayList();
  			mydataset=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BindSql(parms),(SqlParameter[])parms.ToArray(typeof(SqlParameter))).Tables[0];
			
			pager.PageSize=15;
			pager.RecordCount=mydataset.Rows.Count;	
			// The Session page is 1-based and defaults to 1; the grid gets it minus one.
			pager.CurrentPageIndex=Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["dsyzSearchpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>" ;
			pager.CustomInfoText+= " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>" ;			
			pager.CustomInfoText+= " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>" ;
			pager.CustomInfoText+= " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录" ;			
			this.dgData.CurrentPageIndex=Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["dsyzSearchpage"],"1").ToString())-1;						    			
			mydataset.DefaultView.Sort=Nsoft.Common.PageBase.ts.IsNull(Session["dsyzsort"],"").ToString();
			this.dgData.DataSource=mydataset;
			// When a narrower date range leaves fewer pages than the stored one, DataBind throws
			// and the grid falls back to its last page.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;	
				this.dgData.DataBind();
			}
		}

		private string BindSql(ArrayList parms)
		{
			string strsql="select dsbh,dsxm,case xbm when '1' then '男' when '2' then '女' end xb,convert(varchar(10),csrq,120) csrq,sxzy,"; 
			strsql+="yzcs,convert(varchar(10),yzrq,120) yzrq from xk_dsxx where sfyz='1'";
			// The range applies only when both boxes are filled; with one end blank, no date
			// filter is used. between includes both ends, and the texts are passed as text
			// parameters.
			if(this.txtbsj.Text.Trim()!="" && this.txtesj.Text.Trim()!="")
			{
				strsql=strsql+" and yzrq between @bsj and @esj";
				parms.Add(new SqlParameter("@bsj",txtbsj.Text));
				parms.Add(new SqlParameter("@esj",txtesj.Text));
			}
			return strsql;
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{				
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");				
			}
		}

		/// <summary>
		/// Sorting the same column again appends " desc", and a third click restores ascending.
		/// This writes dsyzsort, which changes dsyz's sort as well.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(Nsoft.Common.PageBase.ts.IsNull(Session["dsyzsort"],"").ToString()==e.SortExpression)
				Session["dsyzsort"]=e.SortExpression+" desc";
			else
				Session["dsyzsort"]=e.SortExpression;
			BindData();
		}

		/// <summary>
		/// Stores the grid's 0-based index plus one.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["dsyzSearchpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// The pager's number is already 1-based.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["dsyzSearchpage"]=e.NewPageIndex;
			BindData();
		}


	}
}
