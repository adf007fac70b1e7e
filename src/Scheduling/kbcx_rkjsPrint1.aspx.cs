/*
 * Renders a printable timetable of one teacher's graduate courses for a term, chosen by the jsbh
 * and xq query-string values, with xqmc used only in the title. On first load Page_Load fills the
 * title and term start date, then BindData runs a stored procedure and pivots its rows with
 * GetNewDsSum into one row per id and one column per type value. BindData then builds the
 * DataGrid1 columns at runtime and binds them. It also fills two class lists for the same term and
 * teacher, each hidden with its label when empty. Last, it merges vertically adjacent equal cells
 * in DataGrid1, which has to follow DataBind because it works on the rendered Items.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using System.Data.SqlClient;
using Nsoft.Common;

namespace Gmis.Scheduling
{
    public class kbcx_rkjsPrint1 : Nsoft.Common.PageBase
    {
        /// <summary>
        /// Controls from the page markup: DataGrid1 holds the pivoted timetable, Datagrid2 and
        /// Datagrid3 with Label1 and Label2 hold the two class lists, and Label3 holds the print
        /// date.
        /// </summary>
        protected System.Web.UI.WebControls.Label lbltitle;
        protected System.Web.UI.WebControls.Label StartDateLabel;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DataGrid Datagrid2;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.DataGrid Datagrid3;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if(!Page.IsPostBack)
            {
                // The name is empty if no teacher matches jsbh, since ExecuteScalar then returns
                // null.
                string jsxm=Convert.ToString(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select jsxm from py_rkjs where jsbh=@jsbh",new SqlParameter("@jsbh",ts.IsNull(Request.QueryString["jsbh"],"").ToString())));

                // ApplicationTitle comes first, and both the xqmc value and the looked-up teacher
                // name are HTML-encoded before they go into the label.
                lbltitle.Text=ApplicationTitle+HttpUtility.HtmlEncode(ts.IsNull(Request.QueryString["xqmc"],"").ToString())+" "+HttpUtility.HtmlEncode(jsxm)+" 老师研究生课程表";
                // Style 120 cut to varchar(10) keeps only the yyyy-mm-dd part of begindate; with
                // no matching term Convert.ToString yields an empty string, so the label ends
                // after the colon.
                StartDateLabel.Text="开学日期："+Convert.ToString(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select convert(varchar(10),begindate,120) begindate from py_tabterm where termcode=@xq ",new SqlParameter("@xq",ts.IsNull(Request.QueryString["xq"],"").ToString())));
                BindData();
                // Stamped with the server's current date.
                this.Label3.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Rebuilds the three grids and the cell merging from the current query string, without
        /// touching the title or date labels.
        /// </summary>
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }
        /// <summary>
        /// Maps a day number to its Chinese weekday name, where 1 is Sunday and 2 to 7 are Monday
        /// to Saturday; any other number gives an empty string.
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
        /// <summary>
        /// Builds a new parameter pair on each call, so every query below gets its own SqlParameter
        /// objects instead of reusing ones already attached to an earlier command.
        /// </summary>
        private SqlParameter[] CreateTermTeacherParams()
        {
            SqlParameter[] prams = new SqlParameter[2];
            prams[0] = new SqlParameter("@xq", SqlDbType.NVarChar);
            prams[0].Value = ts.IsNull(Request.QueryString["xq"], "").ToString();
            prams[1] = new SqlParameter("@jsbh", SqlDbType.NVarChar);
            prams[1].Value = ts.IsNull(Request.QueryString["jsbh"], "").ToString();
            return prams;
        }
        private void BindData()
        {
            // The procedure gets the teacher code under the name @kblx and the fixed kind 'ls';
            // only its first result table is used.
            SqlParameter[] prams = new SqlParameter[3]; 
            prams[0]= new SqlParameter("@xq", SqlDbType.NVarChar); 
            prams[0].Value = ts.IsNull(Request.QueryString["xq"],"").ToString();
            prams[1]= new SqlParameter("@kblx", SqlDbType.NVarChar); 
            prams[1].Value = ts.IsNull(Request.QueryString["jsbh"],"").ToString();
            prams[2]= new SqlParameter("@lx", SqlDbType.NVarChar); 
            prams[2].Value = "ls";
            DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_kbcx_proc",prams).Tables[0];
            // The id column of the pivoted table is Int32, so sorting the view by id orders rows
            // numerically.
            dt = GetNewDsSum(dt);
            dt.DefaultView.Sort = "id";
            this.DataGrid1.Columns.Clear();
            int i, j;
            BoundColumn mydatacol;
            for (j = 0; j < dt.Columns.Count; j++) {
                // Only columns from index 3 on are pivoted type values; each name is parsed as an
                // integer and replaced by PageCtrl.GetWeekName's result, and a name that fails to
                // parse keeps its text. Renaming before DataField is set keeps the bound field
                // matching the column.
                if (j >= 3)
                {
                    try
                    {
                        dt.Columns[j].ColumnName = Gmis.PageCtrl.GetWeekName(int.Parse(dt.Columns[j].ColumnName));
                    }
                    catch { }
                }
                mydatacol = new BoundColumn();
                mydatacol.DataField = dt.Columns[j].ColumnName;
                mydatacol.HeaderText = dt.Columns[j].ColumnName;
                // Column 2 (节次) and column 1 (节次1, with its header blanked below) are narrow and
                // centered; column 0 (id) is bound but hidden.
                if (j == 2)
                {
                    mydatacol.ItemStyle.HorizontalAlign  = HorizontalAlign.Center;
                    mydatacol.ItemStyle.Width = Unit.Pixel(20);
                }
                if (j == 1)
                {
                    mydatacol.HeaderText = "";
                    mydatacol.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                    mydatacol.ItemStyle.Width = Unit.Pixel(20);
                }
                if (j == 0) mydatacol.Visible=false;
                this.DataGrid1.Columns.Add(mydatacol);
            }
            
            this.DataGrid1.DataSource=dt.DefaultView;
            this.DataGrid1.DataBind();
            
			// Lists the teacher's classes for the term that have no row in py_kkbj_sj and whose
			// sfjzpk is not '1'; zjjs and skdd come from correlated lookups of the teacher name
			// and the room address.
			string sql="select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
            sql+= ",sksj from py_kkbj where isnull(sfjzpk,'')<>'1' and  id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))";
            sql = sql + " and termcode=@xq and zjjsbh=@jsbh";
            // The query runs once to count rows and again to bind; the grid and its label are
            // shown only when the count is above zero.
            if (SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, CreateTermTeacherParams()).Tables[0].Rows.Count>0)
            {
                this.Datagrid2.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, CreateTermTeacherParams());
                this.Datagrid2.DataBind();
                Label1.Visible = true; Datagrid2.Visible = true;
            }
            else
            {
                Label1.Visible = false; Datagrid2.Visible = false;
            }

            // Same columns as above, but for classes with sfjzpk = '1' that do have rows in
            // py_kkbj_sj.
            string sql2 = "select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
            sql2 += ",sksj from py_kkbj where sfjzpk='1' and  id in(select distinct id from py_kkbj where id  in(select distinct bjid from py_kkbj_sj))";
            sql2 = sql2 + " and termcode=@xq and zjjsbh=@jsbh";

            if (SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql2, CreateTermTeacherParams()).Tables[0].Rows.Count > 0)
            {
                this.Datagrid3.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql2, CreateTermTeacherParams());
                this.Datagrid3.DataBind();
                Label2.Visible = true; Datagrid3.Visible = true;
            }
            else
            {
                Label2.Visible = false; Datagrid3.Visible = false;
            }
           
            // Starting at 1 leaves the hidden id column out, and column 2 is never merged.
            for (j=1; j<this.DataGrid1.Columns.Count;j++)
                if (j != 2)
                {
                        for (i=0; i<this.DataGrid1.Items.Count;i++)
                        {
                            // A quote in the cell text breaks the filter expression; the catch
                            // leaves that cell unmerged.
                            try
                            {
                                // Cell text is matched against the same column's value, non-empty,
                                // and against column 1, so only cells with equal text that share
                                // the same column-1 value count as one run. The grid is bound to
                                // the view sorted by id, while dt.Select searches the unsorted
                                // table, so the run is cut at the first row below that differs.
                                string str = dt.Columns[j].ColumnName + "='" + this.DataGrid1.Items[i].Cells[j].Text + "' and " + dt.Columns[j].ColumnName + "<>'' and " + dt.Columns[1].ColumnName + "='" + this.DataGrid1.Items[i].Cells[1].Text + "'";

                                DataRow[] myd = dt.Select(str); 
                                // span counts the run starting at row i: it is capped by the
                                // number of rows the filter matched and by the end of the grid,
                                // and stops at the first row whose text in this column or in
                                // column 1 differs. If the filter matches nothing, span stays 1
                                // and the cell is left alone.
                                int span=1;
                                while (span<myd.Length && i+span<this.DataGrid1.Items.Count && this.DataGrid1.Items[i+span].Cells[j].Text==this.DataGrid1.Items[i].Cells[j].Text && this.DataGrid1.Items[i+span].Cells[1].Text==this.DataGrid1.Items[i].Cells[1].Text)
                                    span++;
                                if (span>1)
                                {
                                    // Example: three adjacent rows share the text, so RowSpan is
                                    // 3, rows i+1 and i+2 hide this cell, and i jumps by 2 so the
                                    // hidden rows are not merged again.
                                    this.DataGrid1.Items[i].Cells[j].RowSpan=span;
                                    for (int k=i+1; k<i+span;k++)
                                        this.DataGrid1.Items[k].Cells[j].Visible=false;
                                    i=i+(span-1);
                                }
                            }
                            catch
                            {

                            }
                        } 
               }        
        }
        /// <summary>
        /// Pivots the procedure's rows, reading column 0 as the id, columns 3 and 1 as the two slot
        /// labels, column 6 as the type that becomes an output column, and column 7 as the cell
        /// text.
        /// </summary>
        public DataTable GetNewDsSum(DataTable dt)
        { 
                // The output always begins with id (Int32), 节次1 and 节次; each distinct non-empty
                // column-6 value that does not already equal a column name is appended as a string
                // column, in order of first appearance.
                DataTable myds = new DataTable();
                DataRow dr;
                myds.Columns.Add(new DataColumn("id", System.Type.GetType("System.Int32")));
                myds.Columns.Add(new DataColumn("节次1", System.Type.GetType("System.String")));
                myds.Columns.Add(new DataColumn("节次", System.Type.GetType("System.String")));
                int i, j;
                string str;
                bool tru = false;
                for (j = 0; j < dt.Rows.Count; j++)
                {
                    str = dt.Rows[j][6].ToString();
                    tru = false;
                    for (i = 0; i < myds.Columns.Count; i++)
                        if (myds.Columns[i].ColumnName == str || str == "") tru = true;
                    if (!tru)
                        myds.Columns.Add(new DataColumn(str, System.Type.GetType("System.String")));
                }
                // One output row per distinct id; the first source row with that id supplies 节次1
                // from column 3 and 节次 from column 1, and later rows with the same id add nothing
                // here. The id text is converted to Int32 when stored.
                for (j = 0; j < dt.Rows.Count; j++)
                {
                    string id = dt.Rows[j][0].ToString();
                    string start = dt.Rows[j][3].ToString();
                    string end = dt.Rows[j][1].ToString();
                    tru = false;
                    for (i = 0; i < myds.Rows.Count; i++)
                        if (myds.Rows[i][0].ToString() == id)
                            tru = true;
                    if (!tru)
                    {
                        dr = myds.NewRow();
                        dr[0] = id;
                        dr[1] = start;
                        dr[2] = end;
                        myds.Rows.Add(dr);
                    }
                }

                // Each type cell gets the column-7 texts of every source row with that id whose
                // type equals the column name, joined with no separator; cells with no match stay
                // null. Example: rows (1, type 2, 'A'), (1, type 2, 'B'), (2, type 3, 'C') give
                // columns 2 and 3, with 'AB' for id 1 under 2 and 'C' for id 2 under 3.
                for (j = 0; j < myds.Rows.Count; j++)
                {
                    for (i = 3; i < myds.Columns.Count; i++)
                    {
                       DataRow[] drsrow = dt.Select(dt.Columns[0].ColumnName + "='" + myds.Rows[j][0] + "' and  type='" + myds.Columns[i].ColumnName + "'");
                       for (int k = 0; k < drsrow.Length; k++)
                           myds.Rows[j][i] = myds.Rows[j][i].ToString() + drsrow[k][7].ToString();
                    }
                }
                return myds;
        }

        private void dgListWs_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }
    }
}
