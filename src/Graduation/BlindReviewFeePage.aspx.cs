/*
 * Shows a blind-review fee table for a date range, read from a stored procedure, and hands the
 * same table to a print page. GetTable passes the two date boxes as text. BindData binds the grid
 * using the page index and sort kept in session. Linkbutton1_Click places the table and both dates
 * in session and opens BlindReviewFeePrintPage, which reads those keys and then removes them.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;
using Infragistics.WebUI.UltraWebGrid;

namespace Gmis.Graduation

{
	public class BlindReviewFeePage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected SearchNj SearchNj1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.TextBox EndDateTextBox;
		protected System.Web.UI.WebControls.TextBox StartDateTextBox;
		protected SearchYx SearchYx1;

		/// <summary>
		/// Nothing is bound on load; the grid fills only when a query, refresh or paging event
		/// calls BindData.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
 

		private void BindData()
		{	DataTable dt=GetTable();
            // The count covers the full result before paging.
            lblNum.Text="(共："+dt.Rows.Count+"条)";
			// The default page index is 0 here, which is the first page because DataGrid pages
			// count from zero.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// The sort string comes from Session["bydbmsfysort"], which dgData_SortCommand sets;
			// an empty string leaves the procedure's row order.
			dt.DefaultView.Sort=ts.IsNull(Session["bydbmsfysort"],"").ToString();
			dgData.DataSource=dt.DefaultView;
			dgData.DataBind();
			}
	
		/// <summary>
		/// The date boxes are sent unparsed as nvarchar, and empty boxes go through as empty
		/// strings; the procedure decides how to read them.
		/// </summary>
		public DataTable GetTable()
		{SqlParameter[] myparams=new SqlParameter[2];

			myparams[0]=new SqlParameter("@qsrq",SqlDbType.NVarChar);
			myparams[1]=new SqlParameter("@jzrq",SqlDbType.NVarChar);
			myparams[0].Value=StartDateTextBox.Text;
			myparams[1].Value=EndDateTextBox.Text;
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xslwmsfyb_proc",myparams).Tables[0];
			return dt;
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
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{BindData();}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// 执行服务器端处理 鼠标动作。
			if((e.Item.ItemIndex) >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// Repeated clicks on one column alternate between "expr" and "expr desc" in
		/// Session["bydbmsfysort"].
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["bydbmsfysort"],"").ToString()==e.SortExpression)
				Session["bydbmsfysort"]=e.SortExpression+" desc";
			else
				Session["bydbmsfysort"]=e.SortExpression;

			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// The table is queried again instead of being taken from the grid, so the printout
		/// reflects the current date boxes. The startup script opens the print page in a new window
		/// once this response loads.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			Session["bydbmsfybPrint"]=GetTable();
			Session["bydbmsfyb_ksrq"]=StartDateTextBox.Text;
			Session["bydbmsfyb_jzrq"]=EndDateTextBox.Text;
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('BlindReviewFeePrintPage.aspx','','height=10;width=10;');</script>");
			}
	}
}
