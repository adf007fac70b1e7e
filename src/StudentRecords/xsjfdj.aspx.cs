/*
 * Lists rows of xj_xsjfjlb joined to xj rows with status 1, filtered by the search controls and
 * shown fifteen per page. On the first request BindDrop fills the filter lists and BindData runs
 * the query that BuildSQL assembles. Later handlers (refresh, query, paging, sorting, delete,
 * export and the radio buttons) change session state or the database and then call BindData again.
 * Two session keys carry state between postbacks: xsjfdjpage holds the page number and yun holds
 * the sort expression. Adding a record hands off to xsjfdjedit.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.StudentRecords
{
	public class xsjfdj : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.DropDownList drpfylb;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.RadioButton rdosh;
		protected System.Web.UI.WebControls.RadioButton rdosh1;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.RadioButton rdoxls;
		protected System.Web.UI.WebControls.RadioButton rdozyxws;
		protected System.Web.UI.WebControls.TextBox txtdjh;
		protected System.Web.UI.WebControls.TextBox txtxh;
		/// <summary>
		/// Third-party pager whose current page, like the grid's, is taken from the xsjfdjpage
		/// session value in BindData.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYx SearchYx1;


		/// <summary>
		/// Binding happens only on the first request, and postbacks rebind from their own handlers.
		/// BindDrop must run first because BuildSQL reads the dropdowns' selected values. On the
		/// first request those are the empty placeholder items, so no filter is applied.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
                BindDrop();
				BindData();
			}

		}
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s. Null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Each list gets a first item with an empty value, which BuildSQL treats as no filter on
        /// that column.
        /// </summary>
        private void BindDrop()
        {
            this.SearchYx1.BindDrop(true);

            drpfylb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xffylb");
            drpfylb.DataTextField = "dmmc";
            drpfylb.DataValueField = "dm";
            drpfylb.DataBind();
            this.drpfylb.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--", ""));

            // Grade and year choices come from the distinct values already stored in xj and
            // xj_xsjfjlb, so only existing values can be picked.
            this.drpnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj");
            this.drpnj.DataTextField = "nj";
            this.drpnj.DataValueField = "nj";
            this.drpnj.DataBind();
            this.drpnj.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--", ""));

            this.drpnd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nd from xj_xsjfjlb");
            this.drpnd.DataTextField = "nd";
            this.drpnd.DataValueField = "nd";
            this.drpnd.DataBind();
            this.drpnd.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--", ""));
        }
        private void BindData()
        {
            // The full result is loaded every time, and the grid pages through the DataView rather
            // than SQL limiting the rows.
            DataView dataview1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
            this.lblNum.Text = "(共:" + dataview1.Table.Rows.Count.ToString() + "条)";
            this.pager.PageSize = 15;
            this.pager.RecordCount = dataview1.Count;
            // The stored page is used one-based for the pager and converted to zero-based for the
            // grid below: a stored 3 shows pager page 3 and grid index 2.
            this.pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["xsjfdjpage"], "1").ToString());
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            Wuqi.Webdiyer.AspNetPager local1 = this.pager;
            local1.CustomInfoText += " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            Wuqi.Webdiyer.AspNetPager local2 = this.pager;
            local2.CustomInfoText += " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
            Wuqi.Webdiyer.AspNetPager local3 = this.pager;
            local3.CustomInfoText += " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";

            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["xsjfdjpage"], "1").ToString()) - 1;
            // Sorting the view before binding applies the order across all pages, not just the
            // visible one.
            dataview1.Sort = (ts.IsNull(this.Session["yun"], "") as string);
            this.dgData.DataSource = dataview1;
            // If the bind throws, as when the stored page no longer exists after rows were deleted
            // or filters narrowed, it rebinds at the last page. For example, with 15 per page and
            // 30 rows left, index 2 falls back to PageCount - 1 = 1.
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }
        }
        /// <summary>
        /// Builds the list query as one string. Correlated subqueries turn codes into display text,
        /// and each filter adds an and clause only when its control holds a non-empty value, passed
        /// through SqlText.
        /// </summary>
        public string BuildSQL()
        {

            // The zymc lookup key is the first character of xsfl followed by zydm: xsfl starting
            // with 1 and zydm 0801 give 10801.
            string sql = "select a.id,a.xh, xm=(select xm from xj where xh=a.xh),"+
                "zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),"+
                "pylb=(select lqlb from dm_lqlb where lqlbm=(select pylbm from xj where xh=a.xh)),"+
                "dsxm=(select dsxm from xk_dsxx where dsbh=(select dsbh from xj where xh=a.xh ))," +
                "jfje,nd,fylb=(select dmmc from dm_xffylb where dm=a.fylb),"+
                "bx=case when a.sfjbx='1' then '是' else '否' end,"+
                "jfrq,a.bz," +
                "fkfs=(select dmmc from dm_fkfs where dm=a.fkfs)  "+
                "from xj_xsjfjlb a,xj b where 1=1 and a.xh=b.xh and b.status='1'"+
                "and a.jfje>'0' ";
           
                // An empty SearchYx1 value leaves all yxsh values in the list.
                if (this.SearchYx1.yxValue != "")
                 sql += " and b.yxsh='" + SqlText(this.SearchYx1.yxValue) + "'";
            
            if (this.drpnj.SelectedValue.ToString() != "")
                sql += "and b.nj='" + SqlText(this.drpnj.SelectedValue.ToString()) + "'";

            if (this.drpnd.SelectedValue.ToString() != "")
                sql += "and a.nd='" + SqlText(this.drpnd.SelectedValue.ToString()) + "'";
            
            // djh and xh match anywhere in the stored value through like '%...%'.
            if (this.txtdjh.Text != "")
                sql += "and a.djh like '%" + SqlText(this.txtdjh.Text) + "%'";

            if (this.txtxh.Text != "")
                sql += "and a.xh like '%" + SqlText(this.txtxh.Text) + "%'";

            if (this.drpfylb.SelectedValue.ToString() != "")
                sql += "and a.fylb='" + SqlText(this.drpfylb.SelectedValue.ToString()) + "'";

            // The two radio buttons restrict the first character of xsfl to 1 for rdoxls or 2 for
            // rdozyxws. With neither checked, nothing is added.
            if (this.rdoxls.Checked == true)
                sql += "and left(b.xsfl,1)='1'";
            if (this.rdozyxws.Checked == true)
                sql += "and left(b.xsfl,1)='2'";
            return sql;
        }
		/// <summary>
		/// InitializeComponent attaches the handlers before base.OnInit, so they are in place
		/// before Load and the postback events fire.
		/// </summary>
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
            this.rdosh.CheckedChanged += new System.EventHandler(this.rdosh_CheckedChanged);
            this.rdosh1.CheckedChanged += new System.EventHandler(this.rdosh1_CheckedChanged);
            this.rdoxls.CheckedChanged += new System.EventHandler(this.rdoxls_CheckedChanged);
            this.rdozyxws.CheckedChanged += new System.EventHandler(this.rdozyxws_CheckedChanged);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

		}

		/// <summary>
		/// Rebinds with the current filters, sort order and stored page.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
            this.Response.Redirect("xsjfdjedit.aspx");
		}



		/// <summary>
		/// Stores the grid's new index under the same session key the pager uses, then rebinds.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["xsjfdjpage"] = e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Items with ItemIndex -1 are header, footer and pager rows, so only data rows get the
		/// hover colour.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// The confirm returns false when the user cancels, which stops the delete postback.
			LinkButton linkdel; //在 Datagrid 中选择按钮实例化!
			linkdel = (LinkButton)e.Item.FindControl("LinkButton1") ; //Datagrid 中"删除"按钮的 ID
			if(linkdel != null)
				linkdel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");	//弹出删除提示信息 

		}

		/// <summary>
		/// Deletes the xj_xsjfjlb row whose key sits at the clicked row's index in DataKeys, then
		/// rebinds. BindData's catch handles a last page emptied by the delete.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            string strid = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
            string strSql = "Delete from xj_xsjfjlb where id='" + SqlText(strid) + "'";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql);
            
            BindData();
		}

		/// <summary>
		/// Clicking the same column toggles direction: xh then xh desc, and a third click compares
		/// xh desc with xh, finds them different and stores xh again.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(this.Session["yun"],"") as string == e.SortExpression)
				this.Session["yun"] = e.SortExpression + " desc";
			else 
				this.Session["yun"] = e.SortExpression;
			
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Rebinds first so the grid holds the current filtered, sorted rows, then writes out what
		/// PageCtrl.ExportDvToCsvFile returns for the grid, 0, Columns.Count - 3 and a title
		/// string.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			BindData();
			Response.Write(PageCtrl.ExportDvToCsvFile(this, dgData,0,dgData.Columns.Count-3, "学生交费表"));
		}
	

		private void rdosh_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// BuildSQL reads rdoxls and rdozyxws, so changing either one re-runs the query.
		/// </summary>
		private void rdoxls_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdozyxws_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Handled like dgData_PageIndexChanged: the new index is kept in xsjfdjpage for BindData
		/// to read.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			this.Session["xsjfdjpage"] = e.NewPageIndex;
			BindData();
		}
    }
}
