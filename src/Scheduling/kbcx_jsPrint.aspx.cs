/*
 * Builds a printable weekly timetable for the logged-in teacher in the term named by the xq query
 * string. On the first request Page_Load fills the title and the term start date, then calls
 * BindData and BindList. BindData joins every period with the teacher's scheduled classes and
 * pivots the rows through GetNewDsSum into one row per period and one column per weekday. It then
 * rebuilds DataGrid1's columns from that table and merges repeated cells with RowSpan. It also
 * lists the teacher's classes that have no time slot in Datagrid2, and BindList fills three
 * DataLists with period names and times.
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
	public class kbcx_jsPrint : PageBase     
	{
        protected System.Web.UI.WebControls.Label lbltitle;
        protected System.Web.UI.WebControls.Label lblskrq;
        protected System.Web.UI.WebControls.Label Label1;
        /// <summary>
        /// Datagrid2 and Label1 are shown or hidden together by BindData, depending on whether any
        /// class lacks a time slot.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid Datagrid2;
        /// <summary>
        /// The three lists hold the periods whose sjbz is 1, 2 and 3, which BindData's query labels
        /// as morning, afternoon and evening.
        /// </summary>
        protected System.Web.UI.WebControls.DataList dgListSw;
        protected System.Web.UI.WebControls.DataList dgListXw;
        protected System.Web.UI.WebControls.DataList dgListWs;
        /// <summary>
        /// Its columns are cleared and rebuilt from the pivoted table on every BindData call.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        /// <summary>
        /// Lookups and bindings run only on the first request; a postback re-runs none of them
        /// here.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
				if (!this.Page.IsPostBack)
				{
                    // The teacher name comes from the session's login id; a missing session value
                    // becomes an empty string before the query.
                    string jsxm = Convert.ToString(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select jsxm from py_rkjs where jsbh=@jsbh", new SqlParameter("@jsbh", ts.IsNull(Session["Gmis_LoginUserId"], "").ToString())));
                    // The title is the application title, the HTML-encoded term name, a space, the
                    // teacher name and a fixed suffix.
                    lbltitle.Text = ApplicationTitle + HttpUtility.HtmlEncode(ts.IsNull(Request.QueryString["xqmc"], "").ToString()) + " " + jsxm + " 老师课表";
                    // Converting with style 120 into varchar(10) keeps only the yyyy-mm-dd part of
                    // the term's begin date.
                    lblskrq.Text = "开学日期：" + Convert.ToString(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select convert(varchar(10),begindate,120) begindate from py_tabterm where termcode=@xq ", new SqlParameter("@xq", ts.IsNull(Request.QueryString["xq"], "").ToString())));
                    BindData();
                    BindList();
				}
		}

        /// <summary>
        /// Each query turns period numbers 1 to 5 into their Chinese names and joins btime, a dash
        /// and etime into sj. The CASE has no ELSE, so any other mc yields NULL.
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

		/// <summary>
		/// Attaches Page_Load to the Load event before the base initialization runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);

        }

        /// <summary>
        /// Re-runs only BindData; the title labels and the period lists are not refreshed.
        /// </summary>
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            BindData();
		}
        /// <summary>
        /// Maps 1 to Sunday and 2 to 7 to Monday through Saturday, the numbering DATEPART(weekday)
        /// gives under DATEFIRST 7; any other value returns an empty string.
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

        private SqlParameter[] GetTeacherTermParams()
        {
            SqlParameter[] SqlParams = new SqlParameter[2];
            SqlParams[0] = new SqlParameter("@zjjsbh", ts.IsNull(Session["Gmis_LoginUserId"], "").ToString());
            SqlParams[1] = new SqlParameter("@xq", ts.IsNull(Request.QueryString["xq"], "").ToString());
            return SqlParams;
        }

        /// <summary>
        /// Filters come from the session and the query string. The grid shape follows whatever
        /// weekdays appear in the data.
        /// </summary>
        private void BindData()
        {
            // Every period row of py_kcjc is kept. By position, the columns are id, mc, sortid,
            // the section label, sjbzcount, id1, type and kc, and GetNewDsSum depends on that
            // order.
            string sql = " select a.id,a.mc,a.sortid,case when sjbz ='1' then '上午' when sjbz='2' then '下午' else '晚上' end sjbz, ";
            sql += " sjbzcount=(select count(*) from py_kcjc where sjbz=a.sjbz), ";
            // A period with no class gets type 2 and empty kc, so it still produces a row and sits
            // in the Monday column with no text.
            sql += "  isnull(b.id1,id) id1,isnull(b.type,'2') type,isnull(kc,'') kc   ";
            sql += " from py_kcjc a ";
            sql += " left join ( ";
            sql += " select distinct  c.id id1, ";
            // kc is an HTML fragment holding the course, class, room and the first nine characters
            // of sksj, with 星 and 期 stripped out. distinct merges rows that share period, weekday
            // and text.
            sql += " DATEPART(weekday,b.rq) type,'课程:'+isnull(a.kcmc,'')+'<br>'+'班级:'+a.bjmc+'<br>(教室:'+isnull(d.dz,'')+')'+'<br>'+replace(replace(substring(sksj,1,9),'星',''),'期','')+'<br>' kc ";
            sql += " from py_kcjc c  ";
            sql += "  left join py_kkbj_sj b on c.id=b.jcid ";
            sql += "  left join py_kkbj a on a.id=b.bjid ";
            sql += "  left join py_jsjbxx d on a.jsbh=d.jslbh ";
            sql += "  left join py_rkjs e on a.zjjsbh=e.jsbh ";
            // The teacher and term filters sit inside the derived table, so the outer left join
            // still returns periods without classes.
            sql += "  where  a.zjjsbh=@zjjsbh  and a.termcode=@xq ) b on a.id=b.id1 ";
            // Ordering by type first makes GetNewDsSum create the weekday columns in ascending
            // number order.
            sql += " order by type,a.sortid";
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, GetTeacherTermParams()).Tables[0];

            //列转行
            dt = GetNewDsSum(dt);
            // Rows are displayed in period id order, whatever order the pivot produced them in.
            dt.DefaultView.Sort = "id";

            DataGrid1.Columns.Clear();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Positions 0 to 2 hold id, section label and period name; each later column name
                // is a weekday number from the pivot.
                if (i >= 3)
                {
                    // A name that is not an integer makes int.Parse throw, and the catch leaves
                    // that name unchanged.
                    try
                    {
                        dt.Columns[i].ColumnName = PageCtrl.GetWeekName1(int.Parse(dt.Columns[i].ColumnName));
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
                // The section column keeps its data but has a blank header.
                if (i == 1)
                {
                    TempCol.HeaderText = "";
                    TempCol.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                    TempCol.ItemStyle.Width = 20;
                }
                // The id column is bound but not displayed.
                if (i == 0)
                    TempCol.Visible = false;

                DataGrid1.Columns.Add(TempCol);
            }
            DataGrid1.DataSource = dt.DefaultView;
            DataGrid1.DataBind();


            // Selects this teacher's classes in the term whose id appears in no py_kkbj_sj row,
            // meaning classes without a time slot. Teacher name and room come from correlated
            // subqueries.
            string strsql1 = "select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
            strsql1 += ",sksj from py_kkbj where id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))";
            strsql1 = strsql1 + " and termcode=@xq and zjjsbh=@zjjsbh";
            // The same query runs once to test for rows and again to bind Datagrid2.
            if (GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strsql1, GetTeacherTermParams()).Tables[0].Rows.Count > 0)
            {
                Datagrid2.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strsql1, GetTeacherTermParams());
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
                // Column 2, the period name, is never merged. Column 1 merges the section label
                // into one cell per section.
                if (j != 2)
                {
                    for (int i = 0; i < DataGrid1.Items.Count; i++)
                    {
                        try
                        {
                            // The filter matches rows holding this cell's non-empty value within
                            // the same section. Any exception while matching leaves the cell
                            // unmerged and moves on to the next row.
                            string sql2 = dt.Columns[j].ColumnName + "='" + DataGrid1.Items[i].Cells[j].Text + "' and " + dt.Columns[j].ColumnName + "<>'' and " + dt.Columns[1].ColumnName + "='" + DataGrid1.Items[i].Cells[1].Text + "'";
                            DataRow[] drs = dt.Select(sql2);
                            int n = 1;
                            // n counts this row plus the consecutive rows below with the same text
                            // in this column and in the section column, capped at drs.Length.
                            // Example: Monday periods 1 and 2 in the morning with equal kc give
                            // two matches and n of 2, so the first cell spans two rows.
                            while (n < drs.Length && i + n < DataGrid1.Items.Count && DataGrid1.Items[i + n].Cells[j].Text == DataGrid1.Items[i].Cells[j].Text && DataGrid1.Items[i + n].Cells[1].Text == DataGrid1.Items[i].Cells[1].Text)
                                n++;
                            if (n > 1)
                            {
                                DataGrid1.Items[i].Cells[j].RowSpan = n;
                                for (int k = i + 1; k < i + n; k++)
                                    DataGrid1.Items[k].Cells[j].Visible = false;
                                // Skips the rows just hidden; n minus one, because the
                                // loop's own increment adds the last step.
                                i= i + n - 1;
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
            // The output keeps id, the section label under 节次1 and the period name under 节次,
            // followed by one string column per distinct weekday number.
            DataTable ds = new DataTable();
            ds.Columns.Add(new DataColumn("id", System.Type.GetType("System.Int32")));
            ds.Columns.Add(new DataColumn("节次1", System.Type.GetType("System.String")));
            ds.Columns.Add(new DataColumn("节次", System.Type.GetType("System.String")));

            DataRow dr;

            ////创建令新表结构
            bool b = false;
            // Column 6 supplies the weekday numbers. An empty value adds no column, and a repeated
            // value is added only once.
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
                // One output row is made per distinct id, taking the section and period name from
                // the first source row seen for it.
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
            // Each weekday cell concatenates column 7 of every source row with that id and
            // weekday. Two classes in one period on one day therefore appear as both fragments in
            // one cell.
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
