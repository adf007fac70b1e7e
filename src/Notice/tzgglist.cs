/*
 * Lists notices from table tzgg, newest first, optionally limited by a start and end date compared
 * against rq. BindData runs the query and applies the page number and sort column kept in the
 * session keys tzgglistpage and tzgglistsort, so both survive postbacks. The grid's paging and
 * sort events, the external pager and the query button update those keys and call BindData again.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Notice
{
    public class tzgglist : PageBase 
    {
        protected TextBox kssj;
        protected TextBox jssj;
        protected Label lblNum;
        protected LinkButton lnkToExcel;
        protected LinkButton cmdRefresh;
        protected LinkButton cmdAdd;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected SearchYx SearchYx1;
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
                this.BindData();
        }
        private void BindData()
        {
            // The 1=1 lets each optional date filter be appended with and; quotes are doubled
            // inside the literals.
            string sql = "select * from tzgg where 1=1";
            if (kssj.Text != "")
                sql = sql + " and rq>='" + kssj.Text.Replace("'", "''") + "'";
            if (jssj.Text != "")
                sql = sql + " and rq<='" + jssj.Text.Replace("'", "''") + "'";
            sql = sql + " order by rq desc";
            DataSet Ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql);
            DataView dv = Ds.Tables[0].DefaultView;
            this.lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条)";
            pager.PageSize = 10;
            pager.RecordCount = dv.Count;
            // The session page is read as one-based, defaulting to 1, and the grid gets it minus
            // one.
            pager.CurrentPageIndex = int.Parse(Session["tzgglistpage"] == null ? "1" : Session["tzgglistpage"].ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize + "</b></font>条记录";
            this.dgData.CurrentPageIndex = int.Parse(Session["tzgglistpage"] == null ? "1" : Session["tzgglistpage"].ToString()) - 1;
            // Applied to the view after the query, so sorting happens in memory on top of the rq
            // order.
            dv.Sort = Session["tzgglistsort"] == null ? "" : Session["tzgglistsort"].ToString();
            dgData.DataSource = dv;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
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

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Both this handler and pager_PageChanged store their new index in the same session
            // key that BindData reads.
            this.Session["tzgglistpage"] = e.NewPageIndex;
            this.BindData();
        }
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header and footer items have index -1 and the first data row 0, so none of them gets
            // the hover colours.
            if (e.Item.ItemIndex > 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the stored column again appends desc; a third click finds "rq desc" unequal
            // to "rq" and stores "rq" again, so the order toggles.
            if ((Session["tzgglistsort"] == null ? "" : Session["tzgglistsort"].ToString()) == e.SortExpression)
            {
                Session["tzgglistsort"] = e.SortExpression + " desc";
            }
            else
            {
                Session["tzgglistsort"] = e.SortExpression;
            }

            this.BindData();
        }
        private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            this.Session["tzgglistpage"] = e.NewPageIndex;
            BindData();
        }
    }
}
