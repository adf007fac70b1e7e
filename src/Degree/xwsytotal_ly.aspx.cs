/*
 * Counts xj records per dmmc name and xwlx value for the synd, pc and xk_gclydm code chosen in
 * three drop-downs, shows the counts in a grid whose columns are built at run time, and draws one
 * chart series from that grid. On the first request BindDept fills the drop-downs from the
 * database and ViewSet prepares the chart image folder for the day. The query button and the
 * chart-type radio list both call BindGrid. BindGrid runs BuildSQL, reshapes the rows with
 * PageCtrl.GetNewDsSum and then calls ChartSet, so the chart always reads the grid that was just
 * bound. The print link runs the same query and passes a report description through the session to
 * a print page.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.Degree
{
    public class xwsytotal_ly : Nsoft.Common.PageBase
    {
   
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgdData;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.RadioButtonList radGraph;
        protected System.Web.UI.WebControls.DropDownList drppc;
        protected System.Web.UI.WebControls.DropDownList drpnf;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected Dundas.Charting.WebControl.Chart Chart1;
        protected System.Web.UI.HtmlControls.HtmlTable tblSum;
        private Dundas.Charting.WebControl.Series series;
        protected System.Web.UI.WebControls.DropDownList drplylb;

        private void Page_Load(object sender, System.EventArgs e)
        {
            tblSum.Visible = true;
            dgdData.Visible = true;

            if (!Page.IsPostBack)
            {
                BindDept();
                ViewSet();
            }
        }
        private void BindDept()
        {
            // Years are listed newest first, and empty synd and pc values are left out. At first
            // the pc list holds every pc across all years; drpnf_SelectedIndexChanged later
            // narrows it to the chosen year.
            drpnf.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct synd from xw_fwhxx where synd<>'' order by synd desc");
            drpnf.DataValueField = "synd";
            drpnf.DataTextField = "synd";
            drpnf.DataBind();

            drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwhxx where pc <>'' order by pc");
            drppc.DataValueField = "pc";
            drppc.DataTextField = "pc";
            drppc.DataBind();

            // Each xk_gclydm row becomes an option that shows dmmc and uses dm as its value.
            // BuildSQL matches that value against b.jwzydm.
            drplylb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xk_gclydm").Tables[0].DefaultView;
            drplylb.DataTextField = "dmmc";
            drplylb.DataValueField = "dm";
            drplylb.DataBind();
            
        }
        
        /// <summary>
        /// Columns are added in code on every call, so they are cleared first; without that, each
        /// query or chart-type change would add another copy. There is one bound column per column
        /// of the reshaped table, because those columns are only known once GetNewDsSum returns. An
        /// empty result binds an empty table and still calls ChartSet, which removes the old
        /// series.
        /// </summary>
        private void BindGrid()
        {
            dgdData.Visible = true;
            dgdData.Columns.Clear();
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
            if (dt.Rows.Count == 0) { dgdData.DataSource = dt; dgdData.DataBind(); ChartSet(); return; }
            dt = PageCtrl.GetNewDsSum("zymc", dt);          
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                BoundColumn bc1 = new BoundColumn();
                bc1.DataField = dt.Columns[i].ColumnName;
                bc1.HeaderText = dt.Columns[i].ColumnName;

                dgdData.Columns.Add(bc1);
            }
            dgdData.DataSource = dt;
            dgdData.DataBind();
            ChartSet();
           
        }

        private static string SqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
   
        /// <summary>
        /// Counts xj rows grouped by d.dmmc, returned as zymc, and c.xwlx, returned as type, giving
        /// one dscount per pair. A row must have an xsfl starting with 2, a non-empty xwzh, an xh
        /// listed in xw_fwhxx for the selected synd and pc, and a b.jwzydm equal to the drplylb
        /// value. All three values pass through SqlValue before they go inside quotes. BindGrid and
        /// LinkButton1_Click both call this method, so the grid and the report use one query.
        /// </summary>
        public string BuildSQL()//分年度授予学位的统计情况条件
        {
            StringBuilder sb = new StringBuilder();

            //20110321：分年度统计
            sb.Append("select d.dmmc zymc,type=c.xwlx,dscount=count(*) from xj a ");
            // These are inner joins, so an xj row whose zydm, jwzydm, xslb or xwlx finds no match
            // in its code table is not counted.
            sb.Append("join XK_SBXWZY b on a.zydm=b.xwzydm join xk_gclydm d on b.jwzydm=d.dm ");
            sb.Append(" join dm_xslb on a.xslb=dm_xslb.xslbm ");
            sb.Append(" join dm_xwlx c on dm_xslb.xwlx=c.xwlxm ");
            sb.Append(" where left(a.xsfl,1)='2' ");
            sb.Append("  and a.xwzh<>''  ");
           
            sb.Append(" and xh in(select xh from xw_fwhxx where synd='" + SqlValue(drpnf.SelectedValue) + "' and pc='" + SqlValue(drppc.SelectedValue) + "')");
            sb.Append(" and b.jwzydm='" + SqlValue(drplylb.SelectedValue) + "'");
            sb.Append(" group by d.dmmc,c.xwlx ");

            return sb.ToString();
        }
    
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the click, radio, year-change and Load handlers before
        /// base.OnInit runs.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
        /// <summary>
        /// Builds a single series from the grid rather than from the data table, so it must run
        /// after dgdData.DataBind. The legend is shown only when the first radio option is
        /// selected. The series ChartType is the radio's selected value, so each option value must
        /// be a chart type name that the chart control accepts.
        /// </summary>
        private void ChartSet()
        {
            #region 创建曲线图
            #region 变量定义
            int i;
            int icols = 1;

            #endregion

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
            // With no grid rows the chart is left with no series at all.
            if (dgdData.Items.Count == 0) return;
            series = this.Chart1.Series.Add("Default");
            series.ChartType = radGraph.SelectedValue;
            series.MarkerImage = "../images/mans.gif";
            series.ToolTip = "#VALX:#VAL 人 百分比:#PERCENT";
            series.LegendToolTip = "#VALX:#VAL 人 百分比:#PERCENT";


            // Starts at column 1, since icols skips the zymc label column. Each other column
            // header becomes an X label, and the matching cell in the second-to-last grid row
            // supplies its Y value. That cell text must parse as an int. The grid needs at least
            // two rows, because with one row Items.Count - 2 is -1 and the indexing throws.
            for (i = icols; i < dgdData.Columns.Count; i++)
            {
                series.Points.AddXY(dgdData.Columns[i].HeaderText, (int.Parse(((TableRow)dgdData.Items[dgdData.Items.Count - 2]).Cells[i].Text)));//最终合计行
            }

            #endregion
        }
        /// <summary>
        /// Uses a folder named after today's date under ../uploadfiles/temp for the chart image
        /// files. If the folder exists it is deleted with all its contents, and a failed delete is
        /// ignored; CreateDirectory then makes sure the folder is there. The path depends only on
        /// the date, so every first load of this page on a given day empties that day's folder.
        /// Chart1.ImageUrl then points the generated images into it.
        /// </summary>
        private void ViewSet()
        {
            //清空临时文件夹下面的所有文件
            string filePath;

            filePath = "../uploadfiles/temp/" + DateTime.Now.ToString("yyyyMMdd") + "/";
            //定义文件路径
            if (System.IO.Directory.Exists(Server.MapPath(filePath)))
            {

                try
                {
                    //删除这个文件夹
                    System.IO.Directory.Delete(Server.MapPath(filePath), true);
                }
                catch { }
            }
            System.IO.Directory.CreateDirectory(Server.MapPath(filePath));
            Chart1.ImageUrl = filePath + "/ChartPic_#SEQ(300,38)";




        }

        /// <summary>
        /// The chart type comes from the radio list, but ChartSet reads the grid, so the whole grid
        /// is rebuilt from the database before drawing.
        /// </summary>
        private void radGraph_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindGrid();
        }


        /// <summary>
        /// Builds the print report from the same BuildSQL query. An empty result returns with no
        /// report and no message. The grid is rebuilt first because the report's data items are
        /// then read from its bound columns, with one QueryDataItemBean per column named and
        /// labelled after it.
        /// </summary>
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            NsoftReport.QueryDefBean myQdb = new NsoftReport.QueryDefBean();
            ArrayList resultSetArray = new ArrayList();
            ArrayList dataItemsArray = new ArrayList();

            //获得查询语句
            DataTable mydt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
            if (mydt.Rows.Count == 0) { return; }


            mydt = PageCtrl.GetNewDsSum("zymc", mydt);

            resultSetArray.Add(mydt);

            //组织数据项
            dgdData.Visible = true;
            dgdData.Columns.Clear();
            for (int i = 0; i < mydt.Columns.Count; i++)
            {
                BoundColumn bc1 = new BoundColumn();
                bc1.DataField = mydt.Columns[i].ColumnName;
                bc1.HeaderText = mydt.Columns[i].ColumnName;

                dgdData.Columns.Add(bc1);
            }
            dgdData.DataSource = mydt;
            dgdData.DataBind();

            for (int i = 0; i < dgdData.Columns.Count; i++)
            {
                NsoftReport.QueryDataItemBean myQuerydata = new NsoftReport.QueryDataItemBean();
                BoundColumn bc = (BoundColumn)dgdData.Columns[i];
                myQuerydata.setItemID(0);
                myQuerydata.setItemName(bc.DataField);
                myQuerydata.setLabel(bc.HeaderText);
                // Numeric CLR column types (Int16, Int32, Int64, Double and Decimal) get data type
                // 2, and all other types get 12.
                Type dataType = mydt.Columns[bc.DataField.ToString()].DataType;

                switch (dataType.ToString())
                {
                    case "System.Int16":
                        myQuerydata.setDataType(2);
                        break;
                    case "System.Int32":
                        myQuerydata.setDataType(2);
                        break;
                    case "System.Int64":
                        myQuerydata.setDataType(2);
                        break;
                    case "System.Double":
                        myQuerydata.setDataType(2);
                        break;
                    case "System.Decimal":
                        myQuerydata.setDataType(2);
                        break;
                    default:
                        myQuerydata.setDataType(12);
                        break;
                }
                myQuerydata.setDisplayWidth(15);
                myQuerydata.setDisplayMask("");


                // A column named GPICKLIST would be sent hidden, and every other column is
                // visible.
                if (bc.DataField.Equals("GPICKLIST"))
                    myQuerydata.setVisible(false);
                else
                    myQuerydata.setVisible(true);

                dataItemsArray.Add(myQuerydata);

            }

            myQdb.setDataItems(dataItemsArray);
            myQdb.setResultSets(resultSetArray);
            NsoftReport.QueryModule myRq = new NsoftReport.QueryModule();
            // The bean returned by dataToArray is the one configured and stored from here on.
            myQdb = myRq.dataToArray(myQdb);
            myQdb.setQueryName("学位授予情况统计");
            myQdb.setQueryType(1);
            myQdb.setPrintPara("1,45,true");
            myQdb.setHeaderCenterText("");
            // drpnf.SelectedItem must exist; when the year list is empty, this line throws.
            myQdb.setFooterLeftText("授学位年份" + drpnf.SelectedItem.Text);
            myQdb.setFooterCenterText("共&S页 第&P页 打印日期:&D");
            myQdb.setFooterRightText("");
            myQdb.setColNumber(0);
            myQdb.setPageSize(0);
            myQdb.setBeginText("");
            myQdb.setEndText("");
            myQdb.setReportType(0);
            myQdb.setGroupItems("");
            myQdb.setRowItems("");
            myQdb.setColItems("");
            myQdb.setTempUrl("");
            myQdb.setTitle("学位授予情况统计");
            // The bean is kept under the session key wjxstjReport, and the script opens
            // doPrint.aspx with reportID set to that same key. xwsytotal_ml stores its report
            // under the same key, so within one session a later print replaces the earlier bean.
            this.Session["wjxstjReport"] = myQdb;
            this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + UrlBase + "/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");
        }

        /// <summary>
        /// Runs when the year changes and reloads drppc with only the pc values recorded for that
        /// synd. Binding replaces the list, so the earlier pc choice is lost and the first pc
        /// becomes selected.
        /// </summary>
        private void drpnf_SelectedIndexChanged(object sender, EventArgs e)
        {
            drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwhxx where pc <>'' and synd='"+SqlValue(drpnf.SelectedValue)+"' order by pc");
            drppc.DataValueField = "pc";
            drppc.DataTextField = "pc";
            drppc.DataBind();
        }
    }
}
