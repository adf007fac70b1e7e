/*
 * Lists rows of xw_fwhxx filtered by the selected synd, pc and degree type in a paged grid sorted
 * by Session["hzgjpsort"], and passes the same query to hzgjpPrint1 for printing. BindDrop fills
 * DropYear in descending order with no blank item, so the first synd starts selected and DropPc
 * holds only that synd's pc values. Changing DropYear refills DropPc. The grid shares
 * Session["page"] with DegreeRosterPrint.
 */
namespace Gmis.Degree
{
	using System;
	using GmisData;
	using System.Data;
	using Nsoft.Common;
    using System.Web.UI.WebControls;
	/// <summary>
	/// hzgjpPrint 的摘要说明。
	/// </summary>
	public class hzgjpPrint : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList cboXWLX;
		protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList DropDocNo;
		protected System.Web.UI.WebControls.DropDownList DropPc;
		protected System.Web.UI.WebControls.DropDownList DropYear;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!this.Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }		
		}
		/// <summary>
		/// DropPc must be bound after DropYear because its query reads DropYear.SelectedValue; with
		/// no synd values that value is empty and DropPc ends up empty too.
		/// </summary>
		private void BindDrop()
		{
            DropYear.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct synd from xw_fwhxx where synd<>'' order by synd desc");
            DropYear.DataValueField = "synd";
            DropYear.DataTextField = "synd";
            this.DropYear.DataBind();
            //批次
            DropPc.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwhxx where pc <>'' and synd='" + EscapeSql(this.DropYear.SelectedValue) + "' order by pc");
            DropPc.DataValueField = "pc";
            DropPc.DataTextField = "pc";
            DropPc.DataBind();
            string sSql4 = "select * from DM_XWLX";
            DataSet ds4 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sSql4);
            DataView dv = ds4.Tables[0].DefaultView;
            this.cboXWLX.DataSource = dv;
            this.cboXWLX.DataTextField = "XWLX";
            this.cboXWLX.DataValueField = "XWLXM";
            this.cboXWLX.DataBind();
            ListItem lt = new ListItem("--请选择--", "");
            this.cboXWLX.Items.Insert(0, lt);
		}
		/// <summary>
		/// When DataBind throws, for example for a stored page index past the last page, the catch
		/// moves the grid to its last page and binds again.
		/// </summary>
		private void BindData()
		{
			DataTable dataTable = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,this.BuildSQL()).Tables[0];
			this.lblNum.Text = "(共:" + dataTable.Rows.Count.ToString() + "人)";
			dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["page"], "0").ToString());
			dataTable.DefaultView.Sort = PageBase.ts.IsNull(Session["hzgjpsort"], "").ToString();
			this.dgData.DataSource = dataTable.DefaultView;
			try
			{
				this.dgData.DataBind();
			} 
			catch 
			{
				this.dgData.CurrentPageIndex = this.dgData.PageCount -1;
				this.dgData.DataBind();

			}

		}
		/// <summary>
		/// Each condition is added only for a non-empty selection, so the blank degree type
		/// placeholder means no type filter. "1=1" lets every condition start with " and".
		/// </summary>
		private string BuildSQL()
		{
            string sSql = "select * from xw_fwhxx where 1=1";
			if (this.DropYear.SelectedValue != "")   sSql = sSql + " and synd='"+EscapeSql(this.DropYear.SelectedValue)+"'";
			if (this.DropPc.SelectedValue != "")   sSql = sSql + " and pc='"+EscapeSql(this.DropPc.SelectedValue)+"'";
            if (this.cboXWLX.SelectedValue != "") sSql = sSql + " and xh in (select xh from xj where xslb in(select xslbm from dm_xslb where xwlx='" + EscapeSql(this.cboXWLX.SelectedValue) + "'))";

			return sSql.ToString();
		}

		private static string EscapeSql(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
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
			this.DropYear.SelectedIndexChanged += new System.EventHandler(this.DropYear_SelectedIndexChanged);
			this.cboXWLX.SelectedIndexChanged += new System.EventHandler(this.cboXWLX_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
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
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		
		}
		/// <summary>
		/// A repeat click on a column appends " desc", and the next click restores ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
            if (PageBase.ts.IsNull(Session["hzgjpsort"], "").ToString() == e.SortExpression)
                Session["hzgjpsort"] = e.SortExpression + " desc";
			else
                Session["hzgjpsort"] = e.SortExpression;
			BindData();
		}
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

        /// <summary>
        /// Stores the query and a title in session under the keys hzgjpPrint1 reads, then opens
        /// that page in a new window. DropPc and cboXWLX need a selected item, or building the
        /// title throws.
        /// </summary>
        private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			this.Session["hzbjpPrint"]=this.BuildSQL();
			this.Session["hzbjpPrit_Title"]=this.DropYear.SelectedValue+"年度"+this.DropPc.SelectedItem.Text+this.cboXWLX.SelectedItem.Text;
			Response.Write("<script language=javascript>window.open('hzgjpPrint1.aspx');</script>");
		}

		private void cboXWLX_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Keeps DropPc in step with DropYear; the grid is not requeried here.
		/// </summary>
		private void DropYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.DropPc.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwhxx where pc <>'' and synd='" + EscapeSql(this.DropYear.SelectedValue) + "' order by pc");
			DropPc.DataValueField = "pc";
			DropPc.DataTextField = "pc";
			DropPc.DataBind();
		}

     
	}
}
