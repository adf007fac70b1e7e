/*
 * Builds a printable timetable for one zydm and term, both taken from the query string. BindData
 * runs p_kbcx_proc and pivots its rows with GetNewDsSum into one row per id and one column per
 * distinct type value. It then builds DataGrid1's columns from that table and merges vertically
 * repeated cells with RowSpan. It also lists, in Datagrid2, the py_kkbj rows with no py_kkbj_sj
 * entry for the term and yx, and hides Datagrid2 and Label1 when there are none. Page_Load fills
 * the title and start date and then calls BindData and BindList; an exception anywhere in that
 * sequence is swallowed.
 */
namespace Gmis.Scheduling
{
    using GmisData;
    using LogicLayer;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// 专业课程表打印
    /// </summary>
    public class kbcx_zyPrint : PageBase
    {
        protected Label lbltitle;
        protected DataGrid DataGrid1;
        protected Label Label1;
        protected DataGrid Datagrid2;
        protected DataList dgListSw;
        protected DataList dgListXw;
        protected DataList dgListWs;
        protected Label StartDateLabel;

        /// <summary>
        /// 返回相应的星期
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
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
            }
            return "";
        }

        private SqlParameter[] GetUnscheduledParameters()
        {
            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@termcode", SqlDbType.NVarChar);
            parameters[0].Value = ts.IsNull(base.Request.QueryString["xq"], "").ToString();
            parameters[1] = new SqlParameter("@yx", SqlDbType.NVarChar);
            parameters[1].Value = ts.IsNull(base.Request.QueryString["yxsh"], "").ToString();
            return parameters;
        }

        private void BindData()
        {
            SqlParameter[] parameters = new SqlParameter[3];
            parameters[0] = new SqlParameter("@xq", SqlDbType.NVarChar);
            parameters[0].Value = ts.IsNull(base.Request.QueryString["xq"], "").ToString();
            parameters[1] = new SqlParameter("@kblx", SqlDbType.NVarChar);
            parameters[1].Value = ts.IsNull(base.Request.QueryString["zydm"], "").ToString();
            parameters[2] = new SqlParameter("@lx", SqlDbType.NVarChar);
            parameters[2].Value = "zy";
            DataTable dataSource_Old = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_kbcx_proc", parameters).Tables[0];
            // GetNewDsSum relies on positions in the procedure's result: column 0 is the id,
            // columns 1 and 3 hold the two period labels, column 6 is the type and column 7 the
            // cell text.
            dataSource_Old = this.GetNewDsSum(dataSource_Old);
            // Sorting by the Int32 id column sets the row order numerically, so 10 comes after 9.
            dataSource_Old.DefaultView.Sort = "id";
            this.DataGrid1.Columns.Clear();
            for (int i = 0; i < dataSource_Old.Columns.Count; i++)
            {
                if (i >= 3)
                {
                    try
                    {
                        // Columns from index 3 on are the pivoted type values. Names that parse as
                        // integers are renamed by PageCtrl.GetWeekName; any other name stays as it
                        // is through the empty catch.
                        dataSource_Old.Columns[i].ColumnName = PageCtrl.GetWeekName(int.Parse(dataSource_Old.Columns[i].ColumnName));
                    }
                    catch
                    {
                    }
                }
                BoundColumn column = new BoundColumn
                {
                    DataField = dataSource_Old.Columns[i].ColumnName,
                    HeaderText = dataSource_Old.Columns[i].ColumnName
                };
                // Column 0 (id) is hidden. Columns 1 and 2 are narrow, centred label columns, and
                // column 1 also gets an empty header.
                if (i == 2)
                {
                    column.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                    column.ItemStyle.Width = Unit.Pixel(20);
                }
                if (i == 1)
                {
                    column.HeaderText = "";
                    column.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                    column.ItemStyle.Width = Unit.Pixel(20);
                }
                if (i == 0)
                {
                    column.Visible = false;
                }
                this.DataGrid1.Columns.Add(column);
            }
            this.DataGrid1.DataSource = dataSource_Old.DefaultView;
            this.DataGrid1.DataBind();
            string cmdText = "select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
            cmdText = cmdText + ",sksj from py_kkbj where id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))" + " and termcode=@termcode and yx=@yx";
            // Datagrid2 and Label1 are shown only when the unscheduled query returns at least one
            // row.
            if (SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, cmdText, this.GetUnscheduledParameters()).Tables[0].Rows.Count > 0)
            {
                this.Datagrid2.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, cmdText, this.GetUnscheduledParameters());
                this.Datagrid2.DataBind();
                this.Label1.Visible = true;
                this.Datagrid2.Visible = true;
            }
            else
            {
                this.Label1.Visible = false;
                this.Datagrid2.Visible = false;
            }
            // Merging skips column 0, which is hidden, and column 2. For every other column j,
            // item k is merged with the items right after it that show the same text in column j
            // and in column 1.
            for (int j = 1; j < this.DataGrid1.Columns.Count; j++)
            {
                if (j != 2)
                {
                    for (int k = 0; k < this.DataGrid1.Items.Count; k++)
                    {
                        try
                        {
                            // The Select counts rows anywhere in the table that have the same
                            // non-empty value in column j and the same column-1 value. Fewer than
                            // two means nothing can merge. For example, cells A, A, B in items 0–2
                            // with equal column 1 give span 2 at item 0, hide item 1's cell, and
                            // move k to 2.
                            string filterExpression = string.Concat(new object[] { dataSource_Old.Columns[j].ColumnName, "='", this.DataGrid1.Items[k].Cells[j].Text, "' and ", dataSource_Old.Columns[j].ColumnName, "<>'' and ", dataSource_Old.Columns[1].ColumnName, "='", this.DataGrid1.Items[k].Cells[1].Text, "'" });
                            DataRow[] rowArray = dataSource_Old.Select(filterExpression);
                            if (rowArray.Length <= 1)
                            {
                                continue;
                            }
                            // Spans the first cell over the matching rows that directly follow it
                            // in the grid and hides the cells below it.
                            int span = 1;
                            while ((span < rowArray.Length) && ((k + span) < this.DataGrid1.Items.Count) && (this.DataGrid1.Items[k + span].Cells[j].Text == this.DataGrid1.Items[k].Cells[j].Text) && (this.DataGrid1.Items[k + span].Cells[1].Text == this.DataGrid1.Items[k].Cells[1].Text))
                            {
                                span++;
                            }
                            if (span <= 1)
                            {
                                continue;
                            }
                            this.DataGrid1.Items[k].Cells[j].RowSpan = span;
                            for (int m = k + 1; m < (k + span); m++)
                            {
                                this.DataGrid1.Items[m].Cells[j].Visible = false;
                            }
                            // Jumps past the hidden items so they never start a merge of their
                            // own.
                            k += span - 1;
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 处理数据集datatable
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public DataTable GetNewDsSum(DataTable dt)
        {
            DataTable table;
            table = new DataTable();
            table.Columns.Add(new DataColumn("id", Type.GetType("System.Int32")));
            table.Columns.Add(new DataColumn("节次1", Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("节次", Type.GetType("System.String")));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string str = dt.Rows[i][6].ToString();
                bool flag = false;
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    // A value equal to id, 节次1 or 节次 matches an existing column, so no column is
                    // added for it.
                    if ((table.Columns[j].ColumnName == str) || (str == ""))
                    {
                        flag = true;
                    }
                }
                if (!flag)
                {
                    table.Columns.Add(new DataColumn(str, Type.GetType("System.String")));
                }
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string str2 = dt.Rows[i][0].ToString();
                string str3 = dt.Rows[i][3].ToString();
                string str4 = dt.Rows[i][1].ToString();
                bool flag2 = false;
                for (int j = 0; j < table.Rows.Count; j++)
                {
                    if (table.Rows[j][0].ToString() == str2)
                    {
                        flag2 = true;
                    }
                }
                if (!flag2)
                {
                    DataRow row = table.NewRow();
                    // The column-0 value is stored in the Int32 id column, so it has to convert to
                    // an integer here.
                    row[0] = str2;
                    row[1] = str3;
                    row[2] = str4;
                    table.Rows.Add(row);
                }
            }
            for (int i = 0; i < table.Rows.Count; i++)
            {
                for (int j = 3; j < table.Columns.Count; j++)
                {
                    // The filter uses dt's first column name for the id and a column literally
                    // named type, so dt must contain a type column.
                    DataRow[] rowArray = dt.Select(dt.Columns[0].ColumnName + "='" + table.Rows[i][0] + "' and  type='" + table.Columns[j].ColumnName + "'");
                    for (int k = 0; k < rowArray.Length; k++)
                    {
                        // Appends column 7 of each matching row with no separator. For example,
                        // two rows for id 1 and type 2 holding X and Y give the cell XY.
                        table.Rows[i][j] = table.Rows[i][j].ToString() + rowArray[k][7].ToString();
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                try
                {
                    // xqmc and zymc come straight from the query string, so they are HTML-encoded
                    // before going into the label.
                    this.lbltitle.Text = ApplicationTitle.ToString() + base.Server.HtmlEncode(ts.IsNull(base.Request.QueryString["xqmc"], "").ToString()) + base.Server.HtmlEncode(ts.IsNull(base.Request.QueryString["zymc"], "").ToString()) + "专业课表";
                    SqlParameter[] parameters = new SqlParameter[1];
                    parameters[0] = new SqlParameter("@termcode", SqlDbType.NVarChar);
                    parameters[0].Value = ts.IsNull(base.Request.QueryString["xq"], "").ToString();
                    // If this lookup or anything after it throws, the catch leaves the remaining
                    // labels and grids unbound.
                    this.StartDateLabel.Text = "开学日期：" + SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select convert(varchar(10),begindate,120) begindate from py_tabterm where termcode=@termcode ", parameters).ToString();
                    this.BindData();
                    this.BindList();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 绑定节次
        /// </summary>
        private void BindList()
        {
            // Fills three lists, one each for sjbz '1', '2' and '3'. Each maps mc '1'–'5' to a
            // period name and shows btime-etime. An mc outside 1–5 gives a null name, because the
            // CASE has no ELSE.
            this.dgListSw.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='1'");
            this.dgListSw.DataBind();
            this.dgListXw.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='2'");
            this.dgListXw.DataBind();
            this.dgListWs.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='3'");
            this.dgListWs.DataBind();
        }

        protected override void OnInit(EventArgs e)
        {
            // Attaches Page_Load before base.OnInit, so the handler is in place when Load fires.
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}
