/*
 * Lists the xj rows that have a py_pyjh row and a matching xk_dsxx row, with whether an entry
 * exists in py_pyjh_dssh, filtered by drpyx, drpnj, drpxslb and the two radio buttons. BindDrop
 * fills drpyx according to Session["Gmis_LoginUserYx"] and also fills drpnj. BindData runs
 * BindSQL, sets up the AspNetPager and binds the grid. The session key pyjhshcxpage holds a
 * one-based page number shared by the pager and the grid, and pyjhshcxsort holds the sort toggled
 * by column clicks.
 */
namespace Gmis.Scheduling
{
    using GmisData;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Wuqi.Webdiyer;

    public class pyjhshcx : PageBase
    {
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected AspNetPager pager;
        protected DropDownList drpxslb;
        protected DropDownList drpyx;
        protected HtmlInputImage cmdQuery;
        protected RadioButton rdoysh;
        protected RadioButton rdowsh;
        protected DropDownList drpnj;

        private void BindDrop()
        {
            // The session value has to be present here, since ToString on a missing entry throws.
            string strXwhbh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwhbh from py_xs where xsbh='" + base.Session["Gmis_LoginUserYx"].ToString() + "'"), "").ToString();
            // There are three cases. An empty session value lists every py_xs row. A value that
            // differs from its own xwhbh lists the rows whose xsbh matches it with LIKE. A value
            // equal to its xwhbh lists every py_xs row whose xwhbh is that value.
            if (base.Session["Gmis_LoginUserYx"].ToString() != "")
            {
                if (base.Session["Gmis_LoginUserYx"].ToString() != strXwhbh)
                {
                    this.drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh like '" + base.Session["Gmis_LoginUserYx"].ToString() + "' order by xsbh").Tables[0].DefaultView;
                    this.drpyx.DataTextField = "xsmc";
                    this.drpyx.DataValueField = "xsbh";
                    this.drpyx.DataBind();
                }
                else
                {
                    this.drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='" + base.Session["Gmis_LoginUserYx"].ToString() + "')").Tables[0].DefaultView;
                    this.drpyx.DataTextField = "xsmc";
                    this.drpyx.DataValueField = "xsbh";
                    this.drpyx.DataBind();
                }
            }
            else
            {
                this.drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                this.drpyx.DataTextField = "xsmc";
                this.drpyx.DataValueField = "xsbh";
                this.drpyx.DataBind();
            }
            // Only the unrestricted case gets the leading empty choice, so a restricted user
            // starts with the first listed xsbh selected and BindSQL filters by it.
            if (base.Session["Gmis_LoginUserYx"].ToString() == "")
            {
                this.drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
            }
            this.drpnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj where isnull(nj,'')<>'' order by nj desc");
            this.drpnj.DataTextField = "nj";
            this.drpnj.DataValueField = "nj";
            this.drpnj.DataBind();
            // The empty value of this first item makes BindSQL skip the nj filter.
            this.drpnj.Items.Insert(0, new ListItem("全部", ""));
        }

        private void BindData()
        {
            DataView dvOrder = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BindSQL()).Tables[0].DefaultView;
            // The count is taken from the whole table, which equals the view's count because no
            // RowFilter is set.
            this.lblNum.Text = "(共:" + dvOrder.Table.Rows.Count.ToString() + "人)";
            this.pager.PageSize = 14;
            this.pager.RecordCount = dvOrder.Count;
            // The session holds a one-based page, defaulting to 1, which the pager uses directly.
            this.pager.CurrentPageIndex = int.Parse(ts.IsNull(base.Session["pyjhshcxpage"], "1").ToString());
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            // pager, pager2 and pager3 are all the same control, and each step appends one part of
            // the info text. PageCount follows from RecordCount and PageSize: 30 records at 14 per
            // page give 3 pages.
            AspNetPager pager = this.pager;
            pager.CustomInfoText = pager.CustomInfoText + " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            AspNetPager pager2 = this.pager;
            pager2.CustomInfoText = pager2.CustomInfoText + " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
            AspNetPager pager3 = this.pager;
            pager3.CustomInfoText = pager3.CustomInfoText + " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";
            // The grid index is zero-based, so stored page 3 becomes index 2. If that index is out
            // of range after a new filter, the catch binds the last page.
            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(base.Session["pyjhshcxpage"], "1").ToString()) - 1;
            dvOrder.Sort = ts.IsNull(base.Session["pyjhshcxsort"], "").ToString();
            this.dgData.DataSource = dvOrder;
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

        public string BindSQL()
        {
            string strSQL = " select distinct a.xh,b.xm,isnull(b.dsbh,'') dsbh  ,c.dsxm,";
            strSQL = strSQL + "xsmc=(select xsmc from py_xs where xsbh=b.yxsh),";
            // zt reads 已审 only when exactly one py_pyjh_dssh row exists for the xh; two or more
            // rows give 未审, and the scalar subquery for shrq then raises an error in SQL Server.
            strSQL = strSQL + "case (select count(xh) from py_pyjh_dssh where xh=a.xh) when '1' then '已审' else '未审' end zt,";
            strSQL = strSQL + "shrq=(select convert(varchar(10),shrq,120) from py_pyjh_dssh where xh=a.xh)";
            // The inner joins keep only xj rows with status '1' and a non-empty dsbh found in
            // xk_dsxx, plus at least one py_pyjh row. distinct collapses the several py_pyjh rows
            // of one xh into one.
            strSQL = strSQL + "From py_pyjh a ,xj b,xk_dsxx c  where  a.xh=b.xh and b.dsbh=c.dsbh and b.status='1'and b.dsbh !=''";
            if (this.drpyx.SelectedValue != "")
            {
                strSQL = strSQL + " and b.yxsh='" + this.drpyx.SelectedValue.Replace("'", "''") + "'";
            }
            if (this.drpnj.SelectedValue != "")
            {
                strSQL = strSQL + " and b.nj='" + this.drpnj.SelectedValue.Replace("'", "''") + "'";
            }
            if (this.drpxslb.SelectedValue != "")
            {
                // Compares the first character of xsfl followed by '0' with the selection, so xsfl
                // '21' and '29' both match a selected '20'.
                strSQL = strSQL + " and left(b.xsfl,1)+'0' ='" + this.drpxslb.SelectedValue.Replace("'", "''") + "'";
            }
            // When rdoysh is not checked the else branch applies, so with neither radio checked
            // only entries without a py_pyjh_dssh row are shown.
            if (this.rdoysh.Checked)
            {
                strSQL = strSQL + "and a.xh  in(select xh from py_pyjh_dssh) ";
            }
            else
            {
                strSQL = strSQL + "and a.xh not  in(select xh from py_pyjh_dssh) ";
            }
            strSQL = strSQL + " order by dsbh";
            return strSQL;
        }

        private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
        {
            this.BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // Converts the grid's zero-based index into the one-based value kept in the session.
            base.Session["pyjhshcxpage"] = e.NewPageIndex + 1;
            this.BindData();
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if (ts.IsNull(base.Session["pyjhshcxsort"], "").ToString() == e.SortExpression)
            {
                base.Session["pyjhshcxsort"] = e.SortExpression + " desc";
            }
            else
            {
                base.Session["pyjhshcxsort"] = e.SortExpression;
            }
            this.BindData();
        }

        private void Page_Load(object sender, EventArgs e)
        {
            if (!base.Page.IsPostBack)
            {
                this.BindDrop();
                this.BindData();
            }
        }

        private void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // The AspNetPager already reports a one-based index, so it is stored unchanged.
            base.Session["pyjhshcxpage"] = e.NewPageIndex;
            this.BindData();
        }

        private void rdoysh_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio handlers just rerun the query, and BindSQL reads rdoysh.Checked to pick
            // the branch.
            this.BindData();
        }

        private void rdowsh_CheckedChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        #region 自动生成的代码
        protected override void OnInit(EventArgs e)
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
            this.rdoysh.CheckedChanged+=new EventHandler(rdoysh_CheckedChanged);
            this.rdowsh.CheckedChanged += new EventHandler(rdowsh_CheckedChanged);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new PageChangedEventHandler(this.pager_PageChanged);
            this.cmdQuery.ServerClick += new ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new EventHandler(this.Page_Load);
        }
        #endregion
    }
}
