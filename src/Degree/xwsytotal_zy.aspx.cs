/*
 * Shows how many degrees were granted per major and degree type for the chosen award year (drpnf)
 * and batch (drppc), as a grid, a chart and a printable report. On the first request the dropdowns
 * are filled and a dated image folder is prepared for the chart. The query button and the
 * chart-type radio list both call BindGrid, which runs BuildSQL, passes the table through
 * PageCtrl.GetNewDsSum, builds one grid column per result column and then has ChartSet draw from
 * the bound grid. The print link reruns the same query and hands a report definition to the report
 * page through session state.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.IO;
using System.Web.UI.WebControls;
using Nsoft.Common;
using GmisData;
using Dundas.Charting.WebControl;



using NsoftReport;

namespace Gmis.Degree
{
    public class xwsytotal_zy : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.Label Label1;

        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgdData;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.RadioButtonList radGraph;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.HtmlControls.HtmlTable tblSum;
        /// <summary>
        /// Set by ChartSet each time it adds the series, and only used inside that method.
        /// </summary>
        Series series;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.DropDownList drpGroup;
        protected System.Web.UI.WebControls.DropDownList drpnf;
        protected System.Web.UI.WebControls.DropDownList drppc;
        protected Dundas.Charting.WebControl.Chart Chart1;

        #region 代码
        /// <summary>
        /// The table and grid are made visible on every request, but the dropdowns and chart folder
        /// are set up only on the first request, so a postback keeps the user's chosen year and
        /// batch.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            tblSum.Visible = true;
            dgdData.Visible = true;
            if (!this.Page.IsPostBack)
            {
                BindDept();
                ViewSet();
            }

        }
        /// <summary>
        /// Both lists come from the distinct non-empty values in xw_fwhxx. The years are sorted
        /// descending, so the highest synd value is the first item and is selected by default,
        /// while drppc starts with every batch until a year change narrows it.
        /// </summary>
        private void BindDept()
        {
            drpnf.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct synd from xw_fwhxx where synd<>'' order by synd desc");
            drpnf.DataValueField = "synd";
            drpnf.DataTextField = "synd";
            drpnf.DataBind();
            drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwhxx where pc <>'' order by pc");
            drppc.DataValueField = "pc";
            drppc.DataTextField = "pc";
            drppc.DataBind();
        }
        /// <summary>
        /// Columns are cleared and rebuilt on each call because the shape of the table returned by
        /// GetNewDsSum decides the grid columns. ChartSet must run after DataBind because it reads
        /// its values from the grid items, not from the table.
        /// </summary>
        private void BindGrid()
        {
            dgdData.Visible = true;
            dgdData.Columns.Clear();

            BoundColumn bc;
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
            // With no rows the grid is bound empty and the chart is cleared.
            if (dt.Rows.Count == 0)
            {
                dgdData.DataSource = dt;
                dgdData.DataBind();
                ChartSet();
                return;
            }
            // The raw result has the three columns zymc, type and dscount; from here on, whatever
            // columns GetNewDsSum returns become the grid columns and chart categories.
            dt = PageCtrl.GetNewDsSum("zymc", dt);

            // Each column gets a BoundColumn whose header is the column name, which ChartSet later
            // uses as the point label.
            for (int i = 0; i < dt.Columns.Count; i++)
            {

                bc = new BoundColumn();
                bc.DataField = dt.Columns[i].ColumnName;
                bc.HeaderText = dt.Columns[i].ColumnName;
                dgdData.Columns.Add(bc);


            }

            dgdData.DataSource = dt;
            dgdData.DataBind();
            ChartSet();

        }
        /// <summary>
        /// Counts xj rows per major name (zymc) and degree type (type) as dscount, keeping only
        /// rows whose xsfl starts with 1 or 3 and whose xh appears in xw_fwhxx for the selected
        /// year and batch. Also used by LinkButton1_Click, so both paths query the same data.
        /// </summary>
        public string BuildSQL()
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("select b.mc zymc,type=c.xwlx,dscount=count(*) from xj a ");
            sb.Append(" join py_zy b on a.zydm=b.zydm ");
            sb.Append(" join dm_xslb on a.xslb=dm_xslb.xslbm ");
            sb.Append(" join dm_xwlx c on dm_xslb.xwlx=c.xwlxm ");
            sb.Append(" where (left(a.xsfl,1)='1' or left(a.xsfl,1)='3' ) ");
            // Single quotes in the selected values are doubled so each value stays inside its SQL
            // string literal.
            sb.Append(" and xh in(select xh from xw_fwhxx where synd='" + drpnf.SelectedValue.Replace("'", "''") + "' and pc='" + drppc.SelectedValue.Replace("'", "''") + "')");
            sb.Append(" group by b.mc,c.xwlx ");

            return sb.ToString();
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
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.radGraph.SelectedIndexChanged += new System.EventHandler(this.radGraph_SelectedIndexChanged);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.drpnf.SelectedIndexChanged += new System.EventHandler(this.drpnf_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion


        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindGrid();
        }
        #region 图形设置

        /// <summary>
        /// Rebuilds the chart from the grid on every call, so a change of chart type only needs a
        /// rebind. Index 0 of radGraph turns the legend on, and the selected value is used as the
        /// series chart type.
        /// </summary>
        private void ChartSet()
        {
            int startindex = 1;
            //饼状图与图列的显示与隐藏
            if (radGraph.SelectedIndex == 0)
            {
                Chart1.Legend.Enabled = true;
            }
            else
            {
                Chart1.Legend.Enabled = false;
            }
            Chart1.Title = "学位授予情况统计 日期:" + DateTime.Now.ToString("yyyy-MM-dd");
            Chart1.Series.Clear();
            // With an empty grid the series list is left cleared, so the chart shows only its
            // title.
            if (dgdData.Items.Count == 0) return;
            series = Chart1.Series.Add("Default");
            series.ChartType = radGraph.SelectedValue;
            series.MarkerImage = "../images/mans.gif";
            series.ToolTip = "#VALX:#VAL 人 百分比:#PERCENT";
            series.LegendToolTip = "#VALX:#VAL 人 百分比:#PERCENT";

            // Starts at column 1, skipping the first grid column, and takes each value from the
            // second-to-last grid row, labelled with the column header. int.Parse requires those
            // cells to hold whole numbers. For example, headers zymc, A, B give two points, A and
            // B.
            for (int i = startindex; i < dgdData.Columns.Count; i++)
            {
                series.Points.AddXY(dgdData.Columns[i].HeaderText, int.Parse(dgdData.Items[dgdData.Items.Count - 2].Cells[i].Text));

            }
        }

        #endregion
        //页面图片保存设置
        private void ViewSet()
        {
            //创建图片保存目录
            string dirbase = "../uploadfiles/temp/" + DateTime.Now.ToString("yyyyMMdd") + "/";
            // Any folder already made for today is deleted with its contents, and a failed delete
            // is ignored. CreateDirectory then makes sure the folder exists either way.
            if (Directory.Exists(Server.MapPath(dirbase)))
            {
                try
                {
                    Directory.Delete(Server.MapPath(dirbase), true);

                }
                catch { }
            }
            Directory.CreateDirectory(Server.MapPath(dirbase));


            // The chart writes its images into today's folder, using the sequence pattern in this
            // name.
            Chart1.ImageUrl = dirbase + "/" + "ChartPic_#SEQ(300,38)";

        }

        private void radGraph_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// Repeats BindGrid's query and grid build without the chart, then describes every grid
        /// column as a report item. When there are no rows it returns without changing the page or
        /// opening a report.
        /// </summary>
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {

            QueryDefBean querydefbean = new QueryDefBean();
            ArrayList array = new ArrayList();
            //被选择的字段
            ArrayList itemarray = new ArrayList();

            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
            if (dt.Rows.Count == 0) return;
            dt = PageCtrl.GetNewDsSum("zymc", dt);
            array.Add(dt);
            dgdData.Visible = true;
            dgdData.Columns.Clear();

            BoundColumn bc;

            for (int i = 0; i < dt.Columns.Count; i++)
            {

                bc = new BoundColumn();
                bc.DataField = dt.Columns[i].ColumnName;
                bc.HeaderText = dt.Columns[i].ColumnName;
                dgdData.Columns.Add(bc);


            }

            dgdData.DataSource = dt;
            dgdData.DataBind();

            for (int i = 0; i < dgdData.Columns.Count; i++)
            {
                QueryDataItemBean bean = new QueryDataItemBean();
                BoundColumn boundcol = (BoundColumn)dgdData.Columns[i];

                bean.setItemID(0);
                bean.setItemName(boundcol.DataField);
                bean.setLabel(boundcol.HeaderText);
                System.Type colType = dt.Columns[boundcol.DataField.ToString()].DataType;

                // Int16, Int32, Int64, Double and Decimal columns are given data type 2, and every
                // other type, such as string, is given 12.
                switch (colType.ToString())
                {
                    case "System.Int16":
                        bean.setDataType(2);
                        break;
                    case "System.Int32":
                        bean.setDataType(2);
                        break;
                    case "System.Int64":
                        bean.setDataType(2);
                        break;
                    case "System.Double":
                        bean.setDataType(2);
                        break;
                    case "System.Decimal":
                        bean.setDataType(2);
                        break;
                    default:
                        bean.setDataType(12);
                        break;
                }

                bean.setDisplayWidth(15);
                bean.setDisplayMask("");

                // A column named GPICKLIST is hidden in the report, and all other columns are
                // visible.
                if (boundcol.DataField.Equals("GPICKLIST")) bean.setVisible(false);
                else
                    bean.setVisible(true);
                itemarray.Add(bean);
            }

            // The items and the result table must be set before dataToArray is called, and its
            // returned bean is the one that is configured and stored.
            querydefbean.setDataItems(itemarray);
            querydefbean.setResultSets(array);
            //打印
            QueryModule querymodule = new QueryModule();
            querydefbean = querymodule.dataToArray(querydefbean);
            querydefbean.setQueryName("学位授予情况统计");
            querydefbean.setQueryType(1);
            querydefbean.setPrintPara("1,45,true");
            querydefbean.setHeaderCenterText("");
            querydefbean.setFooterLeftText("授学位年份" + drpnf.SelectedItem.Text);
            querydefbean.setFooterCenterText("共&S页 第&P页 打印日期:&D");
            querydefbean.setFooterRightText("");

            querydefbean.setColNumber(0);
            querydefbean.setPageSize(0);
            querydefbean.setBeginText("");
            querydefbean.setEndText("");
            querydefbean.setReportType(0);
            querydefbean.setGroupItems("");
            querydefbean.setRowItems("");
            querydefbean.setColItems("");
            querydefbean.setTempUrl("");
            querydefbean.setTitle("学位授予情况统计");

            // The session key is the same string passed as reportID in the opened URL, so the
            // print page can look up this definition.
            Session["wjxszytjReport"] = querydefbean;//把报表定义传入报表打印页
            this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + PageBase.UrlBase + "/NsoftReport/doPrint.aspx?reportID=wjxszytjReport')</script>");

        }

        /// <summary>
        /// Narrows the batch list to the batches recorded for the newly selected year.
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
