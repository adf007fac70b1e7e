/*
 * Lists the rows of xg_xscyglb in a paged, sortable DataGrid, filtered by two name text boxes and
 * a year dropdown. BindData runs the query from BuildSQL and applies the page index and sort
 * expression stored in Session under "page" and "xscygltsort", so they survive across requests.
 * The page, sort, query, refresh and delete handlers update those keys or the data and then
 * rebind.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.xggl
{
    public class xscygl : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.DropDownList drpcjnf;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.TextBox txttdgsmc;
        protected System.Web.UI.WebControls.TextBox txtgkyxmb;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }

        ///<summary>
        ///加载绑定下拉列表
        ///</summary>
        private void BindDrop()
        {
            // The years come from the cjsj dates. The "all" item is inserted at index 0, so it is
            // the default and adds no year filter.
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct year(cjsj) cynf from xg_xscyglb order by cynf desc");
            drpcjnf.DataSource = ds.Tables[0];
            drpcjnf.DataTextField = "cynf";
            drpcjnf.DataValueField = "cynf";
            drpcjnf.DataBind();
            drpcjnf.Items.Insert(0, new ListItem("--全部--", ""));
        }

        private void BindData()
        {
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL());
            DataView dv = ds.Tables[0].DefaultView;

            // The count covers every matching row, not just the rows on the current page.
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";
            dgData.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["page"], "0").ToString());
            // An empty sort expression leaves the rows in query order.
            dv.Sort = ts.IsNull(Session["xscygltsort"], "").ToString();
            dgData.PageSize = 10;
            dgData.DataSource = dv;

            // If the stored page index is past the end, for example index 5 when 25 rows make 3
            // pages, DataBind throws and the grid is bound again on the last page (index 2).
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }

        }

        /// <summary>
        /// Builds the list query. Both text filters are "contains" matches with single quotes
        /// doubled, and the year is compared with year(cjsj).
        /// </summary>
        public string BuildSQL()
        {
            string strSql = "";
            strSql += "select [id],tdgsmc,fzrxm,gkyxbm,convert(varchar(10),cjsj,120) cjsj,rs,zcd from xg_xscyglb where 1=1 ";

            if (txttdgsmc.Text.Trim().ToString() != "")
                strSql = strSql + " and tdgsmc like '%" + txttdgsmc.Text.Trim().ToString().Replace("'", "''") + "%' ";

            if (txtgkyxmb.Text.Trim().ToString() != "")
                strSql = strSql + " and gkyxbm like '%" + txtgkyxmb.Text.Trim().ToString().Replace("'", "''")  + "%'";

            if (drpcjnf.SelectedValue != "")
                strSql = strSql + " and year(cjsj)='" + drpcjnf.SelectedValue.Replace("'", "''") + "'";

            return strSql;
        }


        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string strID = dgData.DataKeys[e.Item.ItemIndex].ToString();
            // Both delete statements run as one command with the same @id, so the row and its
            // xg_xscyglb_mx member rows are removed together.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete xg_xscyglb where [id]=@id delete xg_xscyglb_mx where tdid=@id", new SqlParameter("@id", strID.ToString()));
            BindData();
        }

        ///<summary>
        ///点击刷新
        ///</summary>
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        ///<summary>
        ///点击添加
        ///</summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("xscyglInfo.aspx");
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The page index is stored in Session, so later refresh, query and sort rebinds stay
            // on that page.
            Session["page"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header and footer items have an ItemIndex of -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C6D7E7';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#F0F0E8';");
            }
            
            LinkButton lnkDel = (LinkButton)e.Item.FindControl("LinkButton1");
            if (lnkDel != null) lnkDel.Attributes.Add("onclick", "return confirm('删除该记录的同时，将删除其成员！确定删除吗？')");
        }

        ///<summary>
        ///点击排列
        ///</summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column twice toggles the direction: "tdgsmc" becomes "tdgsmc
            // desc". A third click does not match "tdgsmc desc", so it returns to ascending.
            if (ts.IsNull(Session["xscygltsort"], "").ToString() == e.SortExpression)
                Session["xscygltsort"] = e.SortExpression + " desc";
            else
                Session["xscygltsort"] = e.SortExpression;

            BindData();
        }

        ///<summary>
        ///点击查询
        ///</summary>
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // A new query clears the sort but keeps the stored page. If fewer pages remain,
            // BindData's fallback moves to the last page.
            Session["xscygltsort"] = null;
            BindData();
        }
    }
}
