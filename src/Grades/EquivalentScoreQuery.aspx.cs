/*
 * Filters people by category, unit, specialty, year and a range of "xh" values through the stored
 * procedure p_xszcjcxdy_proc. It lists them in a DataGrid paged by an AspNetPager, and it can
 * print the list or open EquivalentScoreDetail for one row. BindData and Linkbutton1_Click fill
 * the same six procedure parameters from the filter controls. The 1-based page in
 * Session["tdxls_cjcxpage"] is written by both the grid and pager paging handlers and read by
 * BindData. The sort in Session["tdxls_cjcxsort"] toggles between ascending and descending. The
 * grid stays empty until cmdQuery is clicked.
 */
using System;
using System.Collections;

using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Nsoft.Common;
using GmisData;
using NsoftReport;

namespace Gmis.Grades
{
    public class EquivalentScoreQuery : Nsoft.Common.PageBase
    {
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected LinkButton Linkbutton1;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected TextBox StudentNoBox;
        protected HtmlInputImage cmdQuery;
        protected TextBox StudentNameBox;
        protected DropDownList StudentCategoryList;
        protected TextBox StartNoBox;
        protected TextBox txtexh;
        protected SearchNj SearchNj1;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected SearchYxZy SearchYxZy1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The first load only fills the search controls; rows appear after cmdQuery or a
            // paging or sort event calls BindData.
            if (!Page.IsPostBack)
                BindDrop();

        }

        #region 方法
        ///绑定下拉列表

        private void BindDrop()
        {

            SearchYxZy1.BindDrop(true);
            SearchNj1.BindDrop(true);

        }
        private void BindData()
        {
            // The six parameters are positional slots for the procedure: category, unit,
            // specialty, year, start "xh" and end "xh".
            SqlParameter[] parms = new SqlParameter[6];

            parms[0] = new SqlParameter("@fl", SqlDbType.NVarChar);
            parms[1] = new SqlParameter("@yx", SqlDbType.NVarChar);
            parms[2] = new SqlParameter("@zy", SqlDbType.NVarChar);
            parms[3] = new SqlParameter("@nj", SqlDbType.NVarChar);
            parms[4] = new SqlParameter("@qsxh", SqlDbType.NVarChar);
            parms[5] = new SqlParameter("@jzxh", SqlDbType.NVarChar);


            parms[0].Value = StudentCategoryList.SelectedValue;
            // An empty unit or specialty selection is sent as "%" rather than as an empty string.
            if (SearchYxZy1.yxValue != "")
                parms[1].Value = SearchYxZy1.yxValue;
            else
                parms[1].Value = "%";

            if (SearchYxZy1.zyValue != "")
                parms[2].Value = SearchYxZy1.zyValue;
            else
                parms[2].Value = "%";

            parms[3].Value = SearchNj1.njValue;

            // A blank start or end box leaves that parameter's Value unset instead of sending an
            // empty string.
            if (StartNoBox.Text.Trim() != "")
                parms[4].Value = StartNoBox.Text;

            if (txtexh.Text.Trim() != "")
                parms[5].Value = txtexh.Text;

            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xszcjcxdy_proc", parms).Tables[0];

            DataView myView = dt.DefaultView;
            // The count is taken from the whole result table, not from the current page.
            lblNum.Text = "(共:" + myView.Table.Rows.Count.ToString() + "人)";

            // The pager has a fixed size of 10 rows. Its CurrentPageIndex is 1-based and is read
            // from Session, which both paging handlers write.
            pager.PageSize = 10;
            // 总记录数
            pager.RecordCount = myView.Count;

            // 要显示的当前页
            pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["tdxls_cjcxpage"], "1").ToString());

            // 自定义导航文字
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            // The info text is built after RecordCount, PageSize and CurrentPageIndex are set, so
            // the total, page count and current page it shows match this bind.
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

            // The grid index is 0-based, so the stored 1-based page is reduced by one. A stored 3
            // shows pager page 3 and grid index 2.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["tdxls_cjcxpage"], "1").ToString()) - 1;

            myView.Sort = ts.IsNull(this.Session["tdxls_cjcxsort"], "").ToString();
            dgData.DataSource = myView;
            // If the stored page is past the last page, for example after a narrower search,
            // DataBind throws and the catch rebinds on the last page.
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
        #endregion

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
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);

            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        /// <summary>
        /// Each click queries again with the current filter values and keeps the stored page and
        /// sort.
        /// </summary>
        private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
        {
            BindData();
        }


        #endregion

        /// <summary>
        /// 刷新当前页面
        /// </summary>
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The grid reports a 0-based index; adding one keeps Session in the same 1-based form
            // that pager_PageChanged writes.
            Session["tdxls_cjcxpage"] = e.NewPageIndex + 1;
            BindData();


        }
        #region 报表处理

        private void Linkbutton1_Click(object sender, System.EventArgs e)
        {
            QueryDefBean queryDef = new QueryDefBean();
            ArrayList tempAray = new ArrayList();
            ArrayList tempItemAray = new ArrayList();

            // The parameters are filled exactly as in BindData, so the printed report uses the
            // same filters as the grid.
            SqlParameter[] parms = new SqlParameter[6];

            parms[0] = new SqlParameter("@fl", SqlDbType.NVarChar);
            parms[1] = new SqlParameter("@yx", SqlDbType.NVarChar);
            parms[2] = new SqlParameter("@zy", SqlDbType.NVarChar);
            parms[3] = new SqlParameter("@nj", SqlDbType.NVarChar);
            parms[4] = new SqlParameter("@qsxh", SqlDbType.NVarChar);
            parms[5] = new SqlParameter("@jzxh", SqlDbType.NVarChar);


            parms[0].Value = StudentCategoryList.SelectedValue;
            if (SearchYxZy1.yxValue != "")
                parms[1].Value = SearchYxZy1.yxValue;
            else
                parms[1].Value = "%";

            if (SearchYxZy1.zyValue != "")
                parms[2].Value = SearchYxZy1.zyValue;
            else
                parms[2].Value = "%";

            parms[3].Value = SearchNj1.njValue;

            if (StartNoBox.Text.Trim() != "")
                parms[4].Value = StartNoBox.Text;

            if (txtexh.Text.Trim() != "")
                parms[5].Value = txtexh.Text;

            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xszcjcxdy_proc", parms).Tables[0];
            tempAray.Add(dt);

            // Ten widths, assigned by column position to the printed columns.
            int[] width = new int[] { 10, 10, 5, 15, 25, 20, 10, 12, 14, 5 };
            // The last grid column is left out of the loop, so only the earlier columns are cast
            // to BoundColumn and printed.
            for (int col = 0; col < dgData.Columns.Count - 1; col++)
            {
                QueryDataItemBean item = new QueryDataItemBean();
                BoundColumn column = (BoundColumn)dgData.Columns[col];
                item.setItemID(0);
                item.setItemName(column.DataField);
                item.setLabel(column.HeaderText);
                Type type = dt.Columns[column.DataField.ToString()].DataType;
                // Numeric CLR types get data type 2; all other types get 12.
                switch (type.ToString())
                {
                    case "System.Int16":
                        item.setDataType(2L);
                        break;
                    case "System.Int32":
                        item.setDataType(2L);
                        break;
                    case "System.Int64":
                        item.setDataType(2L);
                        break;
                    case "System.Double":
                        item.setDataType(2L);
                        break;
                    case "System.Decimal":
                        item.setDataType(2L);
                        break;
                    default:
                        item.setDataType(12L);
                        break;
                }
                item.setDisplayWidth(width[col]);
                item.setDisplayMask("");
                if (column.DataField.Equals("GPICKLIST"))
                    item.setVisible(false);
                else
                    item.setVisible(true);
                tempItemAray.Add(item);
            }

            queryDef.setDataItems(tempItemAray);
            queryDef.setResultSets(tempAray);

            QueryModule module = new QueryModule();
            // The returned bean replaces queryDef, so the name, header, footer and title set below
            // go onto it.
            queryDef = module.dataToArray(queryDef);

            queryDef.setQueryName("同等学力生成绩查询");
            //定义报表类型，1为列表，2为单据
            queryDef.setQueryType(1L);

            queryDef.setPrintPara("1,45,true");
            queryDef.setHeaderCenterText("");
            queryDef.setFooterLeftText("");
            queryDef.setFooterCenterText("共&S页 第&P页 打印日期:&D");
            queryDef.setFooterRightText("");

            queryDef.setColNumber(0);
            queryDef.setPageSize(0);

            queryDef.setBeginText("");
            queryDef.setEndText("");
            queryDef.setReportType(0);
            queryDef.setGroupItems("");
            queryDef.setRowItems("");
            queryDef.setColItems("");
            queryDef.setTempUrl("");
            queryDef.setTitle("同等学力生成绩查询");

            // The same Session key as the detail page's report is used, and doPrint.aspx receives
            // it as reportID.
            Session["wjxstjReport"] = queryDef;
            Page.RegisterStartupScript("1","<script language=javascript>window.open('" + UrlBase + "/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");
        }
        #endregion
        #region 生成列表自动添加光标事件处理
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }
        #endregion
        #region 排序
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {

            // A second click on the stored column appends " desc". For example, "xh" becomes "xh
            // desc", and the next click on "xh" stores "xh" again.
            if (ts.IsNull(this.Session["tdxls_cjcxsort"], "").ToString() == e.SortExpression)
            {
                this.Session["tdxls_cjcxsort"] = e.SortExpression + " desc";

            }
            else
            {

                this.Session["tdxls_cjcxsort"] = e.SortExpression;
            }

            BindData();
        }

        #endregion

        /// <summary>
        /// The text of the row's first cell is the "xh" key for three separate scalar lookups. A
        /// lookup that finds nothing is passed as "" to the detail URL.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            //院系
            string sXsmc = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsmc from py_xs where xsbh=(select yxsh from xj where xh=@xh)", new SqlParameter[] { new SqlParameter("@xh", e.Item.Cells[0].Text) }), "").ToString();
            //专业
            string sZymc = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select zymc from v_zy where id=(select left(xsfl,1)+zydm from xj where xh=@xh)", new SqlParameter[] { new SqlParameter("@xh", e.Item.Cells[0].Text) }), "").ToString();
            //姓名
            string sXm=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xm from xj where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", e.Item.Cells[0].Text) }), "").ToString();

            // The detail page's Page_Load copies these four query values into Session.
            string url = "EquivalentScoreDetail.aspx?xh=" + EncodeUrlValue(e.Item.Cells[0].Text) + "&xsmc=" + EncodeUrlValue(sXsmc) + "&zymc=" + EncodeUrlValue(sZymc) + "&xm=" + EncodeUrlValue(sXm);
            Response.Write("<script language=javascript>window.open('" + url + "')</script>");
        }

        private string EncodeUrlValue(string value)
        {
            // HttpUtility.UrlEncode leaves apostrophes as they are, so they are replaced with %27;
            // otherwise an apostrophe would end the single-quoted string inside the window.open
            // script.
            return HttpUtility.UrlEncode(value, Response.ContentEncoding).Replace("'", "%27");
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // AspNetPager's NewPageIndex is stored as it is, in the same 1-based form that
            // dgData_PageIndexChanged produces.
            Session["tdxls_cjcxpage"] = e.NewPageIndex;
            BindData();

        }
    }
}
