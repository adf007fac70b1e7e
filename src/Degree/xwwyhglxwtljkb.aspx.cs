/*
 * Lists discussion records from xw_fwhxx with shjg=1, filtered by committee, year, batch and
 * degree type, in a pageable, sortable grid. The page index and sort order are kept in the session
 * keys "page" and "fwhlrxxsort", and BindData reapplies them on every rebind. The print link
 * stores the same query result and a built title in session, then opens xwwyhglxwtljkbprint.aspx,
 * which reads both.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;


using Nsoft.Common;
using GmisData;

namespace Gmis.Degree
{
    public class xwwyhglxwtljkb : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.DropDownList drpxwhdm;
        protected System.Web.UI.WebControls.DropDownList drpnf;
        protected System.Web.UI.WebControls.DropDownList drppc;
        protected System.Web.UI.WebControls.DropDownList drpxwlx;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;

        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

        #region 代码
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Dropdowns are bound only on the first request, so the user's selections survive
            // postbacks.
            if (this.Page.IsPostBack == false) BindDrop();
        }
        /// <summary>
        /// Committees are limited to qybz='1'. Years are sorted ascending here, so the lowest synd
        /// value is selected first. Degree types show xwlx and submit xwlxm.
        /// </summary>
        private void BindDrop()
        {
            drpxwhdm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xk_xwh where qybz='1' ");
            drpxwhdm.DataValueField = "xwhbh";
            drpxwhdm.DataTextField = "xwhmc";
            drpxwhdm.DataBind();

            drpnf.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct synd from xw_fwhxx where synd<>'' order by synd");
            drpnf.DataValueField = "synd";
            drpnf.DataTextField = "synd";
            drpnf.DataBind();
            drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwhxx where pc <>'' order by pc");
            drppc.DataValueField = "pc";
            drppc.DataTextField = "pc";
            drppc.DataBind();

            drpxwlx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xwlx order by xwlxm ").Tables[0].DefaultView;
            drpxwlx.DataTextField = "xwlx";
            drpxwlx.DataValueField = "xwlxm";
            drpxwlx.DataBind();



        }
        private void BindData()
        {
            DataTable dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0];
            // The query runs again on every bind. The page index comes from session and defaults
            // to 0, and lblNum counts every matching row, not only the rows on the current page.
            dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(this.Session["page"], "0").ToString());
            lblNum.Text = "讨论信息清单(共" + dv.Rows.Count.ToString() + "人)";
            dv.DefaultView.Sort = PageBase.ts.IsNull(this.Session["fwhlrxxsort"], "").ToString();
            dgData.DataSource = dv.DefaultView;
            // When the stored page index no longer fits the row count, for example after a
            // narrower filter, DataBind throws, and the grid is bound again on its last page. The
            // session value is not updated.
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

        public string BuildSQL()
        {
            string sqlwhere = "";
            // The four empty columns are added to every row. The committee filter depends on
            // characters 2 and 3 of the selected code, so the code needs at least four characters.
            // For example, 0100 matches every xwhdm starting with 01, while 0103 matches only
            // 0103. An empty year, batch or type adds no filter.
            sqlwhere = "select *,'' bxkcj,'' lwcgkm,'' lwcgnf,'' lwcgqs  from xw_fwhxx where 1=1 and shjg=1";
            //单位
            if (drpxwhdm.SelectedValue.Substring(2, 2) == "00") sqlwhere = sqlwhere + " and left(xwhdm,2) = '" + drpxwhdm.SelectedValue.Substring(0, 2).ToString().Replace("'", "''") + "'";
            else
                sqlwhere = sqlwhere + " and xwhdm='" + drpxwhdm.SelectedValue.Replace("'", "''") + "'";

            //年度
            if (drpnf.SelectedValue != "") sqlwhere = sqlwhere + " and synd = '" + drpnf.SelectedValue.Replace("'", "''") + "'";
            //批次
            if (drppc.SelectedValue != "") sqlwhere = sqlwhere + " and pc = '" + drppc.SelectedValue.Replace("'", "''") + "'";

            //学位类别
            if (drpxwlx.SelectedValue != "") sqlwhere = sqlwhere + " and xwlxm = '" + drpxwlx.SelectedValue.Replace("'", "''") + "'";



            return sqlwhere;

        }
        #region web 窗体设计器生成的代码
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
            this.drpnf.SelectedIndexChanged += new System.EventHandler(this.drpnf_SelectedIndexChanged);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            this.BindData();
        }
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            this.Session["page"] = e.NewPageIndex;
            this.BindData();
        }
        /// <summary>
        /// ItemIndex is negative for header, footer and pager rows, so only data rows get the hover
        /// colour.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

        }
        /// <summary>
        /// Clicking the column that is already sorted ascending switches it to descending. For
        /// example, xh becomes "xh desc", and a third click compares "xh desc" with "xh", finds
        /// them different and goes back to "xh".
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if (PageBase.ts.IsNull(this.Session["fwhlrxxsort"], "").ToString() == e.SortExpression) this.Session["fwhlrxxsort"] = e.SortExpression + " desc";
            else this.Session["fwhlrxxsort"] = e.SortExpression;
            this.BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            BindData();
        }

        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {
            // The print page reads the listed rows and its title from session.
            this.Session["fwhlwjkb"] = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0];
            // An empty degree type leaves its name out of the title, so the title then reads as
            // year, batch and the fixed words.
            this.Session["fwhlwjkbTitle"] = drpnf.SelectedValue + "年度" + drppc.SelectedValue + "校学位评定委员会讨论" + (drpxwlx.SelectedValue != "" ? drpxwlx.SelectedItem.Text : "") + "学位简况表";
            Response.Write("<script language=javascript>window.open('xwwyhglxwtljkbprint.aspx');</script>");

        }

        /// <summary>
        /// Refills the batch list with only the batches of the newly selected year.
        /// </summary>
        private void drpnf_SelectedIndexChanged(object sender, EventArgs e)
        {
            drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwhxx where pc <>'' and synd='" + drpnf.SelectedValue.Replace("'", "''") + "' order by pc");
            drppc.DataValueField = "pc";
            drppc.DataTextField = "pc";
            drppc.DataBind();
        }
        #endregion
    }
}
