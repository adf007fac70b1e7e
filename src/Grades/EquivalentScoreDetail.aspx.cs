/*
 * Shows one person's course result rows for the key passed in the "xh" query string, in a
 * pageable, sortable DataGrid, and can send the same rows to the NsoftReport print page. Page_Load
 * copies the query-string values into Session, where the report header reads them later. BindData
 * runs BuildSQL with "xh" as a parameter and applies the page index and sort expression kept in
 * Session. The paging and sort handlers update those Session entries and then rebind.
 * Linkbutton1_Click runs the query again and hands a report definition to doPrint.aspx through
 * Session["wjxstjReport"].
 */
using System;
using System.Collections;

using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Nsoft.Common;
using GmisData;
using NsoftReport;


namespace Gmis.Grades
{
    public class EquivalentScoreDetail : Nsoft.Common.PageBase
    {
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected LinkButton Linkbutton1;
        protected Label StudentNameLabel;
        protected LinkButton LinkButton2;
        protected DataGrid dgData;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The four values are copied only when "xh" is present, so a request without a query
            // string keeps whatever an earlier request stored; Linkbutton1_Click reads these
            // Session values for its header text.
            if (Request.QueryString["xh"] != null)
            {
                Session["xh"] = Request.QueryString["xh"];
                Session["xm"] = Request.QueryString["xm"];
                Session["xsmc"] = Request.QueryString["xsmc"];
                Session["zymc"] = Request.QueryString["zymc"];
            }
            // On postbacks the grid is rebound only by the paging and sort handlers, after they
            // have updated Session.
            if (!Page.IsPostBack)
                BindData();

        }

        #region 方法

        private void BindData()
        {
            DataSet ds = new DataSet();
            // Every call runs the query again; nothing is cached between requests, so paging and
            // sorting always show current rows.
            ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL(), new SqlParameter[] { new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString()) });
            DataView myView = ds.Tables[0].DefaultView;

            // The name is HTML-encoded before it goes into the label, and a fixed suffix is
            // appended.
            StudentNameLabel.Text = HttpUtility.HtmlEncode(Convert.ToString(Session["xm"])) + "的";

            // The page index lives in Session["page"], so it survives postbacks and is rewritten
            // by dgData_PageIndexChanged.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"], "0").ToString());

            // An empty stored sort leaves the view in the ORDER BY order from BuildSQL.
            myView.Sort = ts.IsNull(this.Session["tdxlscjcxmxsort"], "").ToString();

            dgData.PageSize = int.Parse(sPageSize);
            dgData.DataSource = myView;

            // DataGrid.DataBind throws when CurrentPageIndex is outside the pages the data yields.
            // For example, a stored index of 5 with only 2 pages of rows fails here, and the catch
            // retries on the last page (index 1).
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
            // Rows with kslx '3' show a fixed text. Rows with kslx '1' on course '1000' map the
            // exact scores 50, 60, 70, 80 and 90 to text grades. Any other score, such as 65 on
            // that course, falls through to the numeric else branch below.
            string sql = "select py_cj.kcbh as kcbh,py_kc.kcmc as kcmc,case when py_cj.kslx='3' then '免修' when kslx='1' and py_cj.kcbh='1000' and cj=50 then '未通过' when kslx='1' and py_cj.kcbh='1000' and cj=60 then '合格' when kslx='1' and py_cj.kcbh='1000' and cj=70 then '中等' when kslx='1' and py_cj.kcbh='1000' and cj=80 then '良好' when kslx='1' and py_cj.kcbh='1000' and cj=90 then '优秀' ";
            // The score is cast to int and then to varchar, so it is shown without a fractional
            // part. kcxf is reported as 0 when cj is below 60; a NULL cj fails that test and keeps
            // its kcxf.
            sql += "	else convert(varchar,convert(int,py_cj.cj)) end as cj,py_cj.gghcj as gghcj,case when py_cj.cj<60 then  0 else py_cj.kcxf end as kcxf,";

            sql += " case when xwk='0' then '否' else '是' end xwk,";

            // A correlated subquery looks up cjsx by the row's kslx.
            sql += " cjsx=(select cjsx from dm_cjsx where cjsxm=py_cj.kslx)";
            sql += " from py_cj left join py_kc on py_cj.kcbh=py_kc.kcbh where py_cj.xh=@xh ";

            // Rows sort by xwk descending, then by course number; a Session sort expression set in
            // BindData replaces this order on the view.
            sql += "order by xwk desc,py_cj.kcbh";

            return sql;
        }


        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent wires the handlers, including Load, before base.OnInit, so they
            // are attached before the events they handle are raised.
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
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }


        #endregion

        /// <summary>
        /// 刷新当前页面
        /// </summary>
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // CurrentExecutionFilePath carries no query string, so the reloaded page gets no "xh"
            // and Page_Load does not overwrite the Session values.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            BindData();


        }

        #region 排序
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {

            // Clicking the column that is already stored makes the sort descending; any other
            // click stores the plain expression. For example, "kcbh" becomes "kcbh desc", and a
            // third click stores "kcbh" again because "kcbh desc" no longer matches.
            if (ts.IsNull(this.Session["tdxlscjcxmxsort"], "").ToString() == e.SortExpression)
            {
                this.Session["tdxlscjcxmxsort"] = e.SortExpression + " desc";

            }
            else
            {

                this.Session["tdxlscjcxmxsort"] = e.SortExpression;
            }

            BindData();
        }

        #endregion
        #region 生成列表自动添加光标事件处理
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colour.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }
        #endregion
        #region 报表处理

        private void Linkbutton1_Click(object sender, System.EventArgs e)
        {
            QueryDefBean queryDef = new QueryDefBean();
            ArrayList tempAray = new ArrayList();
            ArrayList tempItemAray = new ArrayList();

            // The report reads a fresh result rather than the grid's page, so it holds every row
            // for the key, unsorted by the Session expression.
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL(), new SqlParameter[] { new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString()) }).Tables[0];
            tempAray.Add(dt);

            // Widths are picked by grid column position, so column k of dgData gets width[k].
            int[] width = new int[] { 10, 15, 10, 20, 10, 10, 10 };
            for (int col = 0; col < dgData.Columns.Count; col++)
            {
                QueryDataItemBean item = new QueryDataItemBean();
                BoundColumn column = (BoundColumn)dgData.Columns[col];
                item.setItemID(0);
                item.setItemName(column.DataField);
                item.setLabel(column.HeaderText);
                Type type = dt.Columns[column.DataField.ToString()].DataType;
                // The five numeric CLR types get data type 2, and every other type gets 12. The
                // type comes from the result column named by the grid column's DataField.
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
                // A column whose DataField is "GPICKLIST" is added to the report but hidden.
                if (column.DataField.Equals("GPICKLIST"))
                    item.setVisible(false);
                else
                    item.setVisible(true);
                tempItemAray.Add(item);
            }

            queryDef.setDataItems(tempItemAray);
            queryDef.setResultSets(tempAray);

            QueryModule module = new QueryModule();
            // dataToArray is passed the bean after its items and result set are attached, and its
            // return value replaces queryDef, so the setters below apply to the returned bean.
            queryDef = module.dataToArray(queryDef);

            queryDef.setQueryName("同等学力生成绩列表");
            //定义报表类型，1为列表，2为单据
            queryDef.setQueryType(1L);

            queryDef.setPrintPara("1,45,true");
            // The header text comes from the Session values that Page_Load copied from the query
            // string.
            queryDef.setHeaderLeftText("学号:" + Session["xh"] + "姓名:" + Session["xm"]);
            queryDef.setHeaderCenterText("院系:" + Session["xsmc"] + "专业:" + Session["zymc"]);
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
            queryDef.setTitle("同等学力生成绩列表");

            // The Session key set here must match the reportID in the script below; doPrint.aspx
            // is opened in a new window with that ID.
            Session["wjxstjReport"] = queryDef;
            Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + UrlBase + "/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");
        }
        #endregion

        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            // Closes the browser window by emitting script; no server state is cleared.
            Response.Write("<script>window.close();</script>");
        }
    }
}
