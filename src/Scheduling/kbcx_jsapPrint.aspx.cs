/*
 * Builds a printable weekly usage table for the classroom named by the jsbh query string in the
 * term xq. On the first request Page_Load sets the title from the room's address and the term
 * start date, then calls BindData and BindList. BindData gets its rows from stored procedure
 * p_kbcx_proc and pivots them through GetNewDsSum into one row per period and one column per
 * weekday. It then rebuilds DataGrid1's columns and merges repeated cells with RowSpan. Datagrid2
 * lists the room's classes that have no time slot, and BindList fills three DataLists with period
 * names and times.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;


namespace Gmis.Scheduling
{
    public class kbcx_jsapPrint : PageBase     
    {
        protected System.Web.UI.WebControls.Label lbltitle;
        protected System.Web.UI.WebControls.Label lblskrq;
        protected System.Web.UI.WebControls.Label Label1;
        /// <summary>
        /// Shown together with Label1 only when the room has classes without a time slot.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid Datagrid2;
        protected System.Web.UI.WebControls.DataList dgListSw;
        protected System.Web.UI.WebControls.DataList dgListXw;
        protected System.Web.UI.WebControls.DataList dgListWs;
        /// <summary>
        /// Its columns are rebuilt from the pivoted table on every BindData call.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!this.Page.IsPostBack)
            {
                // ExecuteScalar returns null when the room is not found, and the name is then
                // empty; the same holds for the term start date below.
                string xq = Convert.ToString(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select dz from PY_JSJBXX where jslbh=@jsbh", new SqlParameter("@jsbh", ts.IsNull(Request.QueryString["jsbh"], "").ToString())));
                // The title is the application title, the HTML-encoded term name, a space, the
                // room address and a fixed suffix.
                lbltitle.Text = ApplicationTitle + HttpUtility.HtmlEncode(ts.IsNull(Request.QueryString["xqmc"], "").ToString()) + " " + xq + " 教室使用情况表";
                // Style 120 cut to varchar(10) keeps the yyyy-mm-dd part of the term's begin date.
                lblskrq.Text = "开学日期：" + Convert.ToString(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select convert(varchar(10),begindate,120) begindate from py_tabterm where termcode=@xq ", new SqlParameter("@xq", ts.IsNull(Request.QueryString["xq"], "").ToString())));
                BindData();
                BindList();
            }
        }
        #region 
        /// <summary>
        /// Each query turns period numbers 1 to 5 into Chinese names and joins btime and etime with
        /// a dash. Any other mc yields NULL, since the CASE has no ELSE.
        /// </summary>
        private void BindList()
        {
            dgListSw.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='1'");
            dgListSw.DataBind();
            dgListXw.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='2'");
            dgListXw.DataBind();
            dgListWs.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='3'");
            dgListWs.DataBind();
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Hooks Page_Load to Load before the base initialization runs.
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Rebinds only the grids; the title and period lists stay as they were.
        /// </summary>
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Maps 1 to Sunday and 2 to 7 to Monday through Saturday, matching DATEPART(weekday) under
        /// DATEFIRST 7; other values return an empty string.
        /// </summary>
        public static string GetWeekName1(int i)
        {
            switch (i)
            {
                case 2:
                    return "星期一";
                case 3:
                    return "星期二";
                case 4:
                    return "星期三";
                case 5:
                    return "星期四";
                case 6:
                    return "星期五";
                case 7:
                    return "星期六";
                case 1:
                    return "星期日";
                default:
                    return "";
            }
        }

        private SqlParameter[] GetUnscheduledParams()
        {
            SqlParameter[] SqlParams = new SqlParameter[2];
            SqlParams[0] = new SqlParameter("@xq", ts.IsNull(Request.QueryString["xq"], "").ToString());
            SqlParams[1] = new SqlParameter("@jsbh", ts.IsNull(Request.QueryString["jsbh"], "").ToString());
            return SqlParams;
        }

        private void BindData()
        {
            // The procedure gets the term as @xq, the room code from jsbh as @kblx and the fixed
            // value js as @lx.
            SqlParameter[] SqlParams = new SqlParameter[3];
            SqlParams[0] = new SqlParameter("@xq", SqlDbType.VarChar);
            SqlParams[0].Value = ts.IsNull(Request.QueryString["xq"], "").ToString();

            SqlParams[1] = new SqlParameter("@kblx", SqlDbType.VarChar);
            SqlParams[1].Value = ts.IsNull(Request.QueryString["jsbh"], "").ToString();

            SqlParams[2] = new SqlParameter("@lx", SqlDbType.VarChar);
            SqlParams[2].Value = "js";

            // GetNewDsSum reads this table by positions 0, 1, 3, 6 and 7 and filters on a column
            // named type, so the procedure's first result must follow that layout.
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_kbcx_proc", SqlParams).Tables[0];

            //列转行
            dt = GetNewDsSum(dt);
            // Rows are displayed in period id order.
            dt.DefaultView.Sort = "id";

            // The grid is rebuilt because its weekday columns depend on which days the data hold.
            DataGrid1.Columns.Clear();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Positions 0 to 2 are id, section label and period name; later names are weekday
                // numbers.
                if (i >= 3)
                {
                    try
                    {
                        // The parsed weekday number goes to PageCtrl.GetWeekName. A name that is
                        // not numeric makes int.Parse throw, and the catch keeps the name.
                        dt.Columns[i].ColumnName = PageCtrl.GetWeekName(int.Parse(dt.Columns[i].ColumnName));
                    }
                    catch
                    {
                    }
                }
                BoundColumn TempCol = new BoundColumn();
                TempCol.DataField = dt.Columns[i].ColumnName;
                TempCol.HeaderText = dt.Columns[i].ColumnName;
                if (i == 2)
                {
                    TempCol.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                    TempCol.ItemStyle.Width = 20;
                }
                if (i == 1)
                {
                    // The section column shows no header text.
                    TempCol.HeaderText = "";
                    TempCol.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                    TempCol.ItemStyle.Width = 20;
                }
                // The id column is bound but hidden.
                if (i == 0)
                    TempCol.Visible = false;

                DataGrid1.Columns.Add(TempCol);
            }
            DataGrid1.DataSource = dt.DefaultView;
            DataGrid1.DataBind();

            // Selects classes held in this room in this term that have no row in py_kkbj_sj. The
            // teacher name and place come from correlated subqueries.
            string strsql1 = "select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
            strsql1 += ",sksj from py_kkbj where id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))";
            strsql1 = strsql1 + " and termcode=@xq and jsbh=@jsbh";
            // The query runs twice, once to test for rows and once to bind; both calls get fresh
            // parameters.
            if (GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strsql1, GetUnscheduledParams()).Tables[0].Rows.Count > 0)
            {
                Datagrid2.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strsql1, GetUnscheduledParams());
                Datagrid2.DataBind();
                Label1.Visible = true;
                Datagrid2.Visible = true;
            }
            else
            {
                Label1.Visible = false;
                Datagrid2.Visible = false;
            }

            //合并单元格

            for (int j = 1; j < DataGrid1.Columns.Count; j++)
            {
                // The period-name column is never merged. The section column collapses into one
                // cell per section.
                if (j != 2)
                {
                    for (int i = 0; i < DataGrid1.Items.Count; i++)
                    {
                        try
                        {
                            // The filter matches rows with this cell's non-empty value in the same
                            // section. Any exception leaves the cell unmerged.
                            string sql = dt.Columns[j].ColumnName + "='" + DataGrid1.Items[i].Cells[j].Text + "' and " + dt.Columns[j].ColumnName + "<>'' and " + dt.Columns[1].ColumnName + "='" + DataGrid1.Items[i].Cells[1].Text + "'";
                            DataRow[] drs = dt.Select(sql);
                            // The span covers only the consecutive rows below that hold the same
                            // value in the same section.
                            int n = 1;
                            // Here the run is bounded only by the grid rows, not by the number of
                            // table matches.
                            while (i + n < DataGrid1.Items.Count && DataGrid1.Items[i + n].Cells[j].Text == DataGrid1.Items[i].Cells[j].Text && DataGrid1.Items[i + n].Cells[1].Text == DataGrid1.Items[i].Cells[1].Text)
                                n++;
                            // drs counts matches anywhere in the table, so a merge also needs at
                            // least two table rows with this value. Example: two consecutive
                            // afternoon cells with equal text and two matches give RowSpan 2 and
                            // hide the lower cell.
                            if (drs.Length > 1 && n > 1)
                            {
                                //合并指定数目的单元格
                                DataGrid1.Items[i].Cells[j].RowSpan = n;

                                //已合并的单元格不显示
                                for (int k = i + 1; k < i + n; k++)
                                    DataGrid1.Items[k].Cells[j].Visible = false;

                                //处理但前层已合并剩余行数 "-1"减去当前已有的一行才是剩余显示行数
                                i = i + n - 1;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        //列转行
        public DataTable GetNewDsSum(DataTable dt)
        {
            // The output has id, the section label under 節次1 and the period name under 节次, then
            // one string column per distinct weekday number.
            DataTable ds = new DataTable();
            //创建新DataTable的列
            ds.Columns.Add(new DataColumn("id", System.Type.GetType("System.Int32")));
            ds.Columns.Add(new DataColumn("节次1", System.Type.GetType("System.String")));
            ds.Columns.Add(new DataColumn("节次", System.Type.GetType("System.String")));
            DataRow dr;

            ////创建令新表结构
            bool b = false;
            // Column 6 gives the weekday numbers. Empty values add no column, and duplicates are
            // added once.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string type = dt.Rows[i][6].ToString();
                b = false;
                for (int k = 0; k < ds.Columns.Count; k++)
                    if (ds.Columns[k].ColumnName == type || type == "")
                        b = true;
                if (b == false)
                    ds.Columns.Add(new DataColumn(type, System.Type.GetType("System.String")));
            }
            //行数据
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // One output row is made per distinct id, taking the section and period from the
                // first source row with that id.
                string id = dt.Rows[i][0].ToString();
                string sjbz = dt.Rows[i][3].ToString();
                string jc = dt.Rows[i][1].ToString();
                b = false;
                for (int k = 0; k < ds.Rows.Count; k++)
                    if (ds.Rows[k][0].ToString() == id)
                        b = true;
                if (b == false)
                {
                    dr = ds.NewRow();
                    dr[0] = id;
                    dr[1] = sjbz;
                    dr[2] = jc;
                    ds.Rows.Add(dr);
                }

            }
            // Each weekday cell concatenates column 7 of all source rows sharing the row's id and
            // that weekday, so two bookings of one period and day share one cell.
            for (int i = 0; i < ds.Rows.Count; i++)
                for (int j = 3; j < ds.Columns.Count; j++)
                {
                    DataRow[] drs = dt.Select(dt.Columns[0].ColumnName + "='" + ds.Rows[i][0] + "' and  type='" + ds.Columns[j].ColumnName + "'");
                    for (int k = 0; k < drs.Length; k++)
                    {
                        ds.Rows[i][j] = ds.Rows[i][j].ToString() + drs[k][7].ToString();
                    }
                }
            return ds;
        }
    }
}
