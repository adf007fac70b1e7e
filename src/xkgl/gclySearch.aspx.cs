/*
 * Shows the whole xk_gclydm code list in a paged, sortable grid with a row count. There are no
 * filters. Refresh, paging and sorting all rerun the same fixed query through BindData, with the
 * page index and sort expression held in Session.
 */
namespace Gmis.xkgl
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Infragistics.WebUI.UltraWebGrid;
	using GmisData;
	using Belbedor.Common;
	using LogicLayer;

	/// <summary>
	///		gclySearch 的摘要说明。
	/// </summary>
	public class gclySearch : PageBase
	{

		#region Web Form Designer
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		#endregion


		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindData();
			}
		}
		/// <summary>
		/// 绑定表格数据
		/// </summary>	
		private void BindData()
		{            
			// 取得数据
			DataTable dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
			// The page index comes from the Session["page"] key shared with the other list pages.
			// An out-of-range value is handled by the catch below.
			this.dgData.CurrentPageIndex =int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			this.lblNum.Text="(共" + dv.Rows.Count.ToString() +"条)";  
			// An empty sort keeps the query's own "order by dm". A stored sort replaces that order
			// in the view only.
			dv.DefaultView.Sort=ts.IsNull(this.Session["gclysort"],"").ToString();
			this.dgData.DataSource =dv.DefaultView;
			
			try
			{  
				this.dgData.DataBind();
			}
			catch 
			{
				// If the saved index is past the last page, for example index 3 when PageCount is
				// 2, the grid is rebound at index 1.
				this.dgData.CurrentPageIndex =this.dgData.PageCount-1; 
				this.dgData.DataBind();							 
			}
		}
		public string BuildSQL()
		{	
			string SQL;
			SQL="select dm,dmmc from xk_gclydm order by dm";
			return SQL;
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
			this.dgData.PageIndexChanged +=new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();	
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;			
			BindData();
		}

		/// <summary>
		/// dgData_ItemCreated HandleEvent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header and footer items, so only data rows get the hover
			// attributes.
			if (e.Item.ItemIndex > -1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking "dm" twice stores "dm" and then "dm desc". A third click sees "dm desc"
			// differ from "dm" and stores "dm" again.
			if (ts.IsNull(this.Session["gclysort"],"").ToString() == e.SortExpression)
				this.Session["gclysort"]=e.SortExpression + " desc";
			else
				this.Session["gclysort"]=e.SortExpression;

			BindData();
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

	}
}
