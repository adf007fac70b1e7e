/*
 * Shows the rows returned by stored procedure p_xwtlhzb_proc in a paged, sortable grid, filtered
 * by the nd and pc chosen in two drop-downs. On first load BindDrop fills both lists, and the pc
 * list always depends on the selected nd. Every refresh, query, filter change, page change and
 * sort goes through BindData, which calls dt() and restores the grid's page and sort from Session.
 * The update command opens a popup for the clicked row.
 */
namespace Gmis.Degree
{
    using System;
    using System.Data.SqlClient;
    using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Belbedor.Common;

	public class ReviewSummaryPage : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList BatchDropDown;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
			}
		}

		private void BindDrop()
		{
		    // The nd values are sorted descending, so the newest nd is selected after DataBind;
		    // the pc query below reads that selection, so it must run after this bind.
		    this.YearDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct nd from xw_fwh_tlmdscb where nd<>''   order by nd desc");
			this.YearDropDown.DataValueField = "nd";
			this.YearDropDown.DataTextField = "nd";
			this.YearDropDown.DataBind();
			this.BatchDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwh_tlmdscb where pc <>''  and nd=@nd order by pc", new SqlParameter[] { new SqlParameter("@nd", this.YearDropDown.SelectedValue) });
			this.BatchDropDown.DataValueField = "pc";
			this.BatchDropDown.DataTextField = "pc";
			this.BatchDropDown.DataBind();
		}

		private void BindData()
		{
			DataTable table = dt();
			// The page index lives in Session["page"] and defaults to 0 when nothing is stored
			// yet.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
			lblNum.Text = "(共" + (table.Rows.Count).ToString() + "条)";
			// The sort is a column expression, optionally followed by " desc", kept by
			// dgData_SortCommand; an empty string leaves the rows in procedure order.
			table.DefaultView.Sort = ts.IsNull(Session["fwhtlxwhzbsort"], "").ToString();  
			this.dgData.DataSource = table.DefaultView;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex = this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}

		private DataTable dt()
		{	
			SqlParameter[] parameter= new SqlParameter[2];
			parameter[0]= new SqlParameter("@nd",SqlDbType.NVarChar);
			parameter[1]= new SqlParameter("@pc",SqlDbType.NVarChar);
			//----参数赋值
			parameter[0].Value =this.YearDropDown.SelectedValue;
			parameter[1].Value =this.BatchDropDown.SelectedValue;
			// Only the first result set of the procedure is used.
			DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwtlhzb_proc", parameter).Tables[0];
			return dt;
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that the Load handler is attached in
			// time.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnf_SelectedIndexChanged);
            this.BatchDropDown.SelectedIndexChanged += new System.EventHandler(this.drppc_SelectedIndexChanged);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A repeated click on the same column flips "col" to "col desc"; a third click sees
			// "col desc" differ from "col" and goes back to ascending.
			if (ts.IsNull(Session["fwhtlxwhzbsort"], "").ToString() == e.SortExpression)
				Session["fwhtlxwhzbsort"] = e.SortExpression + " desc";
			else
				Session["fwhtlxwhzbsort"] = e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpnf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinding the pc list puts the first pc of the new nd in front of BindData.
			this.BatchDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwh_tlmdscb where pc <>''   and nd=@nd order by pc", new SqlParameter[] { new SqlParameter("@nd", this.YearDropDown.SelectedValue) });
			this.BatchDropDown.DataValueField = "pc";
			this.BatchDropDown.DataTextField = "pc";
			this.BatchDropDown.DataBind();
			BindData();
		}

		private void drppc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string nd=this.YearDropDown.SelectedValue;
			string pc=this.BatchDropDown.SelectedValue;
			// The link carries cell 0 and cell 1 of the clicked row with the current nd and pc,
			// each URL-encoded, and the whole link is then JavaScript-encoded.
			string url="ReviewSummaryDetailPage.aspx?fwhbh="+HttpUtility.UrlEncode(e.Item.Cells[0].Text)+"&fwhmc="+HttpUtility.UrlEncode(e.Item.Cells[1].Text)+"&nd="+HttpUtility.UrlEncode(nd)+"&pc="+HttpUtility.UrlEncode(pc);
			Response.Write("<script language=javascript>window.open('"+HttpUtility.JavaScriptStringEncode(url)+"','','toolbar=no,status=no,resizable=no,scrollbars= no,width=480,height=500');</script>");
		}
	}
}
