/*
 * Shows one teacher's timetable for a chosen term as a grid of py_kcjc rows against weekday
 * columns. On first load the term list is filled. A search needs a teacher code and then calls
 * BindData. BindData queries py_kcjc rows joined to that teacher's scheduled rows and pivots them
 * through GetNewDsSum into one row per id and one column per type. It then builds DataGrid1's
 * columns from the pivot and merges runs of equal cells vertically. A second grid lists the
 * teacher's py_kkbj rows that have no py_kkbj_sj entry, and the link button opens a print page
 * with the term and teacher in its query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Nsoft.Common;
using GmisData;
using System.Text;
using System.Data.SqlClient;

namespace Gmis.Scheduling
{
	/// <summary>
	/// TeacherTimetableAnalysis 的摘要说明。
	/// </summary>
	public class TeacherTimetableAnalysis : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.TextBox TeacherNameBox;
		protected System.Web.UI.WebControls.TextBox TeacherCodeBox;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DataGrid Datagrid2;
		protected System.Web.UI.WebControls.Label Label1;
		/// <summary>
		/// Its columns are cleared and rebuilt from the pivoted table on every search.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// Binding only on the first request keeps the user's chosen term across postbacks,
				// since rebinding would reset the selection.
				BindDrop();
			}
		}
		private void BindDrop()
		{
			DataView dv;

			// Terms come newest year first, so the first item, selected when nothing else is,
			// belongs to the latest year.
			dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by year desc ").Tables[0].DefaultView;
			TermDropDown.DataSource = dv;
			TermDropDown.DataTextField = "termname";
			TermDropDown.DataValueField = "termcode";
			TermDropDown.DataBind();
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The check uses the trimmed text, so a code of only spaces is refused the same as an
			// empty one.
			if(TeacherCodeBox.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"请选择教师!");
				return;
			}
			BindData();
		}
        private SqlParameter[] GetTeacherParms(string teacherCode)
        {
            // A new array is built on every call, so each query gets its own parameter objects,
            // and the term always comes from the current drop-down selection.
            SqlParameter[] parms = new SqlParameter[2];
            parms[0] = new SqlParameter("@termcode", SqlDbType.VarChar);
            parms[0].Value = TermDropDown.SelectedValue;
            parms[1] = new SqlParameter("@zjjsbh", SqlDbType.VarChar);
            parms[1].Value = teacherCode;
            return parms;
        }
		private void BindData()
		{
           StringBuilder strb = new StringBuilder();
            // sjbz '1' and '2' map to their own labels and any other value, null included, to the
            // third label; GetNewDsSum copies this label into its 节次1 column.
            strb.Append(" select a.id,a.mc,a.sortid,case when sjbz ='1' then '上午' when sjbz='2' then '下午' else '晚上' end sjbz, ");
            strb.Append(" sjbzcount=(select count(*) from py_kcjc where sjbz=a.sjbz), ");
            // A py_kcjc row with no matching row for this teacher still comes back, with id1 = id,
            // type '2' and kc '', so it still gets a row in the pivot.
            strb.Append("  isnull(b.id1,id) id1,isnull(b.type,'2') type,isnull(kc,'') kc   ");
            strb.Append(" from py_kcjc a ");
            strb.Append(" left join ( ");
            strb.Append(" select distinct  c.id id1, ");
            // kc joins bjmc, the dz value in brackets and the first nine characters of sksj with 星
            // removed, separated by <br>. type is the weekday number of rq. distinct collapses
            // repeated dates that yield the same id, weekday and text.
            strb.Append(" DATEPART(weekday,b.rq) type,a.bjmc+'<br>('+isnull(d.dz,'')+')'+'<br>'+replace(substring(isnull(sksj,''),1,9),'星','')+'<br>' kc ");
            strb.Append(" from py_kcjc c  ");
            strb.Append("  left join py_kkbj_sj b on c.id=b.jcid ");
            strb.Append("  left join py_kkbj a on a.id=b.bjid ");
            strb.Append("  left join py_jsjbxx d on a.jsbh=d.jslbh ");
            strb.Append("  left join py_rkjs e on a.zjjsbh=e.jsbh ");
            // Only rows whose kcbh starts with Z, for the given teacher and term, join in; both
            // values are bound parameters.
            strb.Append("  where  a.zjjsbh=@zjjsbh and left(a.kcbh,1)='Z'  and a.termcode=@termcode ) b on a.id=b.id1 ");
            // Ordering by type makes GetNewDsSum add its weekday columns in ascending order,
            // because it adds them in order of first appearance.
            strb.Append(" order by type,a.sortid");
            DataTable dtb =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strb.ToString(), GetTeacherParms(TeacherCodeBox.Text)).Tables[0];
            dtb = GetNewDsSum(dtb);
            // Grid rows follow py_kcjc id order, not sortid; the merge step compares them in this
            // order.
            dtb.DefaultView.Sort = "id";

            DataGrid1.Columns.Clear();
            for (int i = 0; i < dtb.Columns.Count; i++)
            {
                // Columns from index 3 are the type columns. A name that does not parse as an int
                // keeps its name because the exception is swallowed. The rename must come before
                // the BoundColumn is made, since DataField takes the current name.
                if (i >= 3)
                {
                    try
                    {
                        dtb.Columns[i].ColumnName = PageCtrl.GetWeekName1(int.Parse(dtb.Columns[i].ColumnName));
                    }
                    catch { }
                }
                BoundColumn newTemplate = new BoundColumn();
                newTemplate.DataField = dtb.Columns[i].ColumnName;
                newTemplate.HeaderText = dtb.Columns[i].ColumnName;
                if (i == 2)
                {
                    newTemplate.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                    newTemplate.ItemStyle.Width = 20;
                }
                // Column 1 holds the sjbz label; its header is blanked.
                if (i == 1)
                {

                    newTemplate.HeaderText = "";
                    newTemplate.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                    newTemplate.ItemStyle.Width = 20;
                }
                // Column 0 holds the id, which is needed for the sort but not shown.
                if (i == 0)
                    newTemplate.Visible = false;
                DataGrid1.Columns.Add(newTemplate);
            }
            this.DataGrid1.DataSource = dtb.DefaultView;
            this.DataGrid1.DataBind();
            string strsql = "select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
            // Selects this teacher's py_kkbj rows for the term whose id has no py_kkbj_sj row,
            // which therefore cannot appear in the timetable grid.
            strsql += ",sksj from py_kkbj where id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))";
            strsql = strsql + " and termcode=@termcode and zjjsbh=@zjjsbh";
            // The second grid and its label are shown only when the query returns rows; otherwise
            // both are hidden, so an earlier search's list does not stay on screen.
            if (SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql, GetTeacherParms(TeacherCodeBox.Text.Trim())).Tables[0].Rows.Count > 0)
            {
                this.Datagrid2.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql, GetTeacherParms(TeacherCodeBox.Text.Trim()));
                this.Datagrid2.DataBind();
                Label1.Visible = true;
                this.Datagrid2.Visible = true;
            }
            else
            {
                Label1.Visible = false;
                this.Datagrid2.Visible = false;
            }
            // Vertical merge: every column from 1 except column 2 is scanned row by row. A cell
            // whose value recurs takes a RowSpan over the following cells with the same text and
            // the same column-1 text.
            for (int j = 1; j < DataGrid1.Columns.Count; j++)
            {
                if (j != 2)
                {
                    for (int i = 0; i < this.DataGrid1.Items.Count; i++)
                    {
                        try
                        {
                            // The filter also requires the same column-1 value, so merges never
                            // cross an sjbz label, and it excludes empty values, so blank cells
                            // stay apart. If Select throws, the catch leaves that cell unmerged.
                            string findstr = dtb.Columns[j].ColumnName + "='" + DataGrid1.Items[i].Cells[j].Text + "' and " + dtb.Columns[j].ColumnName + "<>'' and " + dtb.Columns[1].ColumnName + "='" + DataGrid1.Items[i].Cells[1].Text + "'";
                            DataRow[] findrows = dtb.Select(findstr);
                            if (findrows.Length > 1)
                            {
                                // Example: if rows 0 to 3 all read the same label in column 1,
                                // then at i = 0 span reaches 4, row 0 gets RowSpan 4 and rows 1 to
                                // 3 are hidden. The span is also capped at the number of matching
                                // data rows.
                                int span = 1;
                                while (i + span < DataGrid1.Items.Count && span < findrows.Length && DataGrid1.Items[i + span].Cells[j].Text == DataGrid1.Items[i].Cells[j].Text && DataGrid1.Items[i + span].Cells[1].Text == DataGrid1.Items[i].Cells[1].Text)
                                    span++;
                                DataGrid1.Items[i].Cells[j].RowSpan = span;
                                for (int k = i + 1; k < i + span; k++)
                                    DataGrid1.Items[k].Cells[j].Visible = false;
                                // Skips the rows just hidden; the span counts only the
                                // consecutive matching rows in the grid.
                                i = i + span - 1;
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
           
        }
        /// <summary>
        /// Pivots the query rows into one output row per distinct column-0 value, labelled from
        /// input columns 3 and 1. It adds one string column per distinct non-empty column-6 value.
        /// Each cell joins column 7 of every input row with that id and that type. Example: input
        /// rows (5, type 2, 'A') and (5, type 2, 'B') give row 5 with 'AB' under column '2'.
        /// </summary>
        public DataTable GetNewDsSum(DataTable dt)
        {
            DataTable dt2 = new DataTable();
            dt2.Columns.Add(new DataColumn("id", System.Type.GetType("System.Int32")));
            dt2.Columns.Add(new DataColumn("节次1", System.Type.GetType("System.String")));
            dt2.Columns.Add(new DataColumn("节次", System.Type.GetType("System.String")));
            DataRow newrow;

            int i, j;
            string strcolum;
            bool flag = false;
            for (j = 0; j < dt.Rows.Count; j++)
            {
                // Column 6 supplies the new column name; a name that is empty or already present
                // is skipped.
                strcolum = dt.Rows[j][6].ToString();
                flag = false;
                for (i = 0; i < dt2.Columns.Count; i++)
                    if (dt2.Columns[i].ColumnName == strcolum || strcolum == "")
                        flag = true;
                if (flag == false)
                    dt2.Columns.Add(new DataColumn(strcolum, System.Type.GetType("System.String")));
            }
            for (j = 0; j < dt.Rows.Count; j++)
            {
                string strname, strname2;
                string id = dt.Rows[j][0].ToString();
                strname = dt.Rows[j][3].ToString();
                strname2 = dt.Rows[j][1].ToString();
                flag = false;
                // The scan keeps only the first input row per id, so the two labels come from that
                // row.
                for (i = 0; i < dt2.Rows.Count; i++)
                    if (dt2.Rows[i][0].ToString() == id)
                    {
                        flag = true;
                    }
                if (flag == false)
                {
                    newrow = dt2.NewRow();
                    newrow[0] = id;
                    newrow[1] = strname;
                    newrow[2] = strname2;
                    dt2.Rows.Add(newrow);
                }
            }

            for (j = 0; j < dt2.Rows.Count; j++)
            {
                for (i = 3; i < dt2.Columns.Count; i++)
                {
                    // type is named literally in the filter, so the input table must have a column
                    // called type.
                    DataRow[] findrows = dt.Select(dt.Columns[0].ColumnName + "='" + dt2.Rows[j][0] + "' and  type='" + dt2.Columns[i].ColumnName + "'");
                    for (int k = 0; k < findrows.Length; k++)
                        dt2.Rows[j][i] = dt2.Rows[j][i].ToString() + findrows[k][7].ToString();
                }
            }
            return dt2;
        }
        private void Linkbutton1_Click(object sender, System.EventArgs e)
        {
            string strsql;
            // Each value goes through EncodeQueryValue because the whole URL is placed inside a
            // single-quoted script string.
            strsql = "kbcx_rkjsPrint.aspx?xq=" + EncodeQueryValue(this.TermDropDown.SelectedValue) + "&xqmc=" + EncodeQueryValue(this.TermDropDown.SelectedItem.Text) + "&jsbh=" + EncodeQueryValue(this.TeacherCodeBox.Text);
            
            Response.Write("<script>window.open('"+strsql+"');</script>");
        }

        private string EncodeQueryValue(string value)
        {
            // UrlEncode leaves apostrophes as they are; replacing them with %27 stops one from
            // closing the single-quoted string passed to window.open.
            return HttpUtility.UrlEncode(value, Response.ContentEncoding).Replace("'", "%27");
        }
   
    }
}
