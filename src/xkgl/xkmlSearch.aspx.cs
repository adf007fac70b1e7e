/*
 * Shows the category table xk_ml in a pageable, sortable grid. On first load BindData runs
 * BuildSQL and binds the grid with a row count. Refresh, paging and sorting each call BindData
 * again, which reapplies the page index and sort order kept in session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.xkgl
{
	/// <summary>
	/// xkmlSearch 的摘要说明。
	/// </summary>
	public class xkmlSearch : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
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
			DataView dvTableData1=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			// "page" is shared with other pages through session, so the index may overshoot this
			// grid. The catch then rebinds at the last page. Example: 9 with 2 pages becomes 1.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// The label shows the full row count of the query, independent of paging.
			this.lblNum.Text="(共"+dvTableData1.Table.Rows.Count.ToString()+"条)";
			// The session sort is applied to the DataView and takes precedence over the SQL order
			// by mldm.
			dvTableData1.Sort=ts.IsNull(this.Session["xkmlsort"],"").ToString();
			dgData.DataSource=dvTableData1;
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1 and are skipped.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#region 菜单

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The same column clicked twice switches to descending. Example: "mlmc", then "mlmc
			// desc", then "mlmc" again, because "mlmc desc" no longer equals the new expression.
			if(ts.IsNull(this.Session["xkmlsort"],"").ToString()==e.SortExpression)
				this.Session["xkmlsort"]=e.SortExpression+" desc";
			else
				this.Session["xkmlsort"]=e.SortExpression;
			this.BindData();
		}
		#endregion

		#region 明细
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}
		public string BuildSQL()
		{
			// No filter: every row of xk_ml is listed, ordered by code.
			string sql="select mldm,mlmc,bz from xk_ml order by mldm";
			return sql;
		}
	}
}
