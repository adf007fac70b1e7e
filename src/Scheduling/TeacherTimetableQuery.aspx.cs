/*
 * Lets a user look up a teacher's py_kkbj rows for a term in one of two views chosen by radio
 * buttons. In the term view, BindData lists the term's rows in the paged dgData4 grid, filtered by
 * teacher code when one is given. In the week view, it calls the p_kbcx_proc stored procedure and
 * pivots the result through GetNewDsSum into rows by id and columns by type. It then builds
 * DataGrid1's columns, merges equal adjacent cells and fills two side grids, one for rows without
 * and one for rows with py_kkbj_sj entries. One link opens a print page chosen by a syspara
 * setting; the other stores a report definition of the term list in session and opens a report
 * page that reads it.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Nsoft.Common;
using GmisData;
using System.Data.SqlClient;

namespace Gmis.Scheduling
{
    /// <summary>
    /// TeacherTimetableQuery 的摘要说明。
    /// </summary>
    public class TeacherTimetableQuery : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.DropDownList TermDropDown;
        protected System.Web.UI.WebControls.TextBox TeacherNameBox;
        protected System.Web.UI.WebControls.TextBox TeacherCodeBox;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        protected System.Web.UI.WebControls.DataGrid Datagrid2;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.DataGrid Datagrid3;
        /// <summary>
        /// When checked, BindData shows the term list; otherwise it builds the week grid.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton TermViewRadio;
        protected System.Web.UI.WebControls.RadioButton WeekViewRadio;
        /// <summary>
        /// Paged grid for the term view; Linkbutton2_Click casts each of its columns to BoundColumn
        /// and reads its DataField and HeaderText.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgData4;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                // Bound only on the first request, so the chosen term survives postbacks.
                BindDrop();
            }
        }
        private void BindDrop()
        {
            DataView dv;

            // Terms are ordered by termcode descending, so the first, default item has the highest
            // code.
            dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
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
            this.WeekViewRadio.CheckedChanged += new System.EventHandler(this.Rd1_CheckedChanged);
            this.TermViewRadio.CheckedChanged += new System.EventHandler(this.Rd2_CheckedChanged);
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // A blank or whitespace-only code stops the search before any query runs.
            if (TeacherCodeBox.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "请选择教师!");
                return;
            }
            BindData();
        }
        private SqlParameter[] GetTeacherParms(string teacherCode)
        {
            // Returns a new pair on each call, so every query below has its own parameter objects;
            // the teacher code is used exactly as the caller passes it, trimmed or not.
            SqlParameter[] parms = new SqlParameter[2];
            parms[0] = new SqlParameter("@termcode", SqlDbType.VarChar);
            parms[0].Value = TermDropDown.SelectedValue;
            parms[1] = new SqlParameter("@zjjsbh", SqlDbType.VarChar);
            parms[1].Value = teacherCode;
            return parms;
        }
        private void BindData()
        {
            // The term view runs only when TermViewRadio is checked; any other state, including
            // neither box checked, builds the week grid.
            if (this.TermViewRadio.Checked == true)
            {
                string strSql;
                DataView dv;
                strSql = "select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
                strSql += "jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
                strSql += "  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";
                strSql += " from py_kkbj";
                strSql += "  where termcode=@termcode";
                // With no teacher code, @zjjsbh is still passed but not referenced, so every row
                // for the term is listed.
                if (TeacherCodeBox.Text != "")
                {
                    strSql = strSql + " and zjjsbh=@zjjsbh";
                }
                strSql += " order by kcbh ";
                dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql, GetTeacherParms(this.TeacherCodeBox.Text)).Tables[0].DefaultView;
                this.dgData4.DataSource = dv;
                // DataBind throws when CurrentPageIndex lies past the last page of a smaller
                // result, for example after a new search; the catch moves to the last page and
                // binds again.
                try
                {
                    this.dgData4.DataBind();
                }
                catch
                {
                    this.dgData4.CurrentPageIndex = this.dgData4.PageCount - 1;
                    this.dgData4.DataBind();
                }
            }
            else
            {
                // Week view: the procedure gets the term as @xq, the untrimmed teacher code as
                // @kblx and the fixed value 'ls' as @lx.
                SqlParameter[] parms = new SqlParameter[3];
                parms[0] = new SqlParameter("@xq", SqlDbType.VarChar);
                parms[0].Value = TermDropDown.SelectedValue;

                parms[1] = new SqlParameter("@kblx", SqlDbType.VarChar);
                parms[1].Value = TeacherCodeBox.Text;

                parms[2] = new SqlParameter("@lx", SqlDbType.VarChar);
                parms[2].Value = "ls";

                // GetNewDsSum reads this result by position (0 id, 1 and 3 labels, 6 type, 7 text)
                // and filters on a column named type, so the procedure must return that shape.
                DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_kbcx_proc", parms).Tables[0];
                dt = GetNewDsSum(dt);
                // Sorting the view by id fixes the grid's row order, which the merge step below
                // compares row by row.
                dt.DefaultView.Sort = "id";
                DataGrid1.Columns.Clear();
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    if (i >= 3)//大于3以后表示的是周
                    {
                        try
                        {
                            // A name that is not an integer throws and keeps its name; the rename
                            // must come before the BoundColumn, so that DataField matches the
                            // column.
                            dt.Columns[i].ColumnName = PageCtrl.GetWeekName(int.Parse(dt.Columns[i].ColumnName));
                        }
                        catch { }
                    }
                    BoundColumn newTemplate = new BoundColumn();
                    newTemplate.DataField = dt.Columns[i].ColumnName;
                    newTemplate.HeaderText = dt.Columns[i].ColumnName;
                    if (i == 2)
                    {
                        newTemplate.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                        newTemplate.ItemStyle.Width = 20;
                    }
                    if (i == 1)
                    {

                        newTemplate.HeaderText = "";
                        newTemplate.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                        newTemplate.ItemStyle.Width = 20;
                    }
                    // The id column is hidden but is still used by the view's sort.
                    if (i == 0)
                        newTemplate.Visible = false;
                    DataGrid1.Columns.Add(newTemplate);
                }
                this.DataGrid1.DataSource = dt.DefaultView;
                this.DataGrid1.DataBind();
                string strsql = "select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
                // Selects rows for this teacher and term with no py_kkbj_sj entry, leaving out
                // those whose sfjzpk is '1'; a null sfjzpk counts as not '1'.
                strsql += ",sksj from py_kkbj where isnull(sfjzpk,'')<>'1' and id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))";
                strsql = strsql + " and termcode=@termcode and zjjsbh=@zjjsbh";
                // The query runs once to test for rows and again to bind; the label and grid are
                // shown only when rows exist, and otherwise hidden so an earlier list does not
                // stay on screen.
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
                strsql = "select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
                // Second side list: rows with sfjzpk '1' that do have py_kkbj_sj entries, for the
                // same teacher and term, shown through Label2 and Datagrid3.
                strsql += ",sksj from py_kkbj where sfjzpk='1' and  id in(select distinct id from py_kkbj where id in(select distinct bjid from py_kkbj_sj))";
                strsql = strsql + " and termcode=@termcode and zjjsbh=@zjjsbh";
                if (SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql, GetTeacherParms(TeacherCodeBox.Text.Trim())).Tables[0].Rows.Count > 0)
                {
                    this.Datagrid3.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql, GetTeacherParms(TeacherCodeBox.Text.Trim()));
                    this.Datagrid3.DataBind();
                    Label2.Visible = true;
                    this.Datagrid3.Visible = true;
                }
                else
                {
                    Label2.Visible = false;
                    this.Datagrid3.Visible = false;
                }
                // Merge pass over each column from 1 except column 2, so the hidden id column is
                // never touched.
                for (int j = 1; j < DataGrid1.Columns.Count; j++)
                {
                    if (j != 2)
                    {
                        for (int i = 0; i < this.DataGrid1.Items.Count; i++)
                        {
                            try
                            {
                                // The filter demands the same value in column j, a non-empty value
                                // and the same column-1 text, so runs never merge across column-1
                                // groups and blank cells stay apart. An exception from Select
                                // leaves the cell as it is.
                                string findstr = dt.Columns[j].ColumnName + "='" + DataGrid1.Items[i].Cells[j].Text + "' and " + dt.Columns[j].ColumnName + "<>'' and " + dt.Columns[1].ColumnName + "='" + DataGrid1.Items[i].Cells[1].Text + "'";

                                DataRow[] findrows = dt.Select(findstr);
                                if (findrows.Length > 1)
                                {
                                    // With three adjacent matching rows, this cell spans 3 rows and the
                                    // next 2 cells in the column are hidden, then i skips past
                                    // them so they are not re-examined.
                                    int span = 1;
                                    // The loop stops at the end of the grid, at the number of
                                    // matching data rows, or at the first row that differs in
                                    // column j or column 1.
                                    while (i + span < DataGrid1.Items.Count && span < findrows.Length && DataGrid1.Items[i + span].Cells[j].Text == DataGrid1.Items[i].Cells[j].Text && DataGrid1.Items[i + span].Cells[1].Text == DataGrid1.Items[i].Cells[1].Text)
                                        span++;
                                    DataGrid1.Items[i].Cells[j].RowSpan = span;
                                    for (int k = i + 1; k < i + span; k++)

                                        DataGrid1.Items[k].Cells[j].Visible = false;
                                    // The span counts only the consecutive matching rows in the
                                    // grid, since the filter checks equality, not adjacency.
                                    i = i + span - 1;
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds a pivot with fixed columns id, 节次1 and 节次, then one string column per distinct
        /// non-empty value of input column 6 in first-seen order. Each distinct input column-0
        /// value gets one row, labelled from input columns 3 and 1 of its first occurrence. Each
        /// type cell joins input column 7 of all matching rows in input order. Example: input rows
        /// (7, type 3, 'X') and (7, type 5, 'Y') give row 7 with 'X' under '3' and 'Y' under '5'.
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
                // A column is added only when the name is non-empty and not already among the
                // existing columns, which the inner loop checks one by one.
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
                // Only the first input row for each id creates an output row; later rows with that
                // id add nothing here.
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
                    DataRow[] findrows = dt.Select(dt.Columns[0].ColumnName + "='" + dt2.Rows[j][0] + "' and  type='" + dt2.Columns[i].ColumnName + "'");
                    // Cells start as DBNull, which ToString turns into an empty string, so the
                    // first append starts clean; a cell with no matching rows stays DBNull.
                    for (int k = 0; k < findrows.Length; k++)
                        dt2.Rows[j][i] = dt2.Rows[j][i].ToString() + findrows[k][7].ToString();
                }
            }
            return dt2;
        }
        private void Linkbutton1_Click(object sender, System.EventArgs e)
        {
            string strsql = "";

            // Reads xxdm from the first syspara row, so that table must hold at least one row.
            // When xxdm equals 10856, kbcx_rkjsPrint1.aspx is used; otherwise kbcx_rkjsPrint.aspx
            // is. Both receive the same term value, term name and teacher code.
            if (SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara").Tables[0].Rows[0]["xxdm"].ToString() == "10856")
                strsql = "kbcx_rkjsPrint1.aspx?xq=" + EncodeQueryValue(this.TermDropDown.SelectedValue) + "&xqmc=" + EncodeQueryValue(this.TermDropDown.SelectedItem.Text) + "&jsbh=" + EncodeQueryValue(this.TeacherCodeBox.Text);
            else
                strsql = "kbcx_rkjsPrint.aspx?xq=" + EncodeQueryValue(this.TermDropDown.SelectedValue) + "&xqmc=" + EncodeQueryValue(this.TermDropDown.SelectedItem.Text) + "&jsbh=" + EncodeQueryValue(this.TeacherCodeBox.Text);
            // The second side list is hidden on this postback, while the other grids keep their
            // state.
            Label2.Visible = false;
            Datagrid3.Visible = false;
            // The script opens the page in a new window; the URL sits inside single quotes, which
            // EncodeQueryValue keeps from being broken.
            Response.Write("<script>window.open('" + strsql + "');</script>");
        }

        private string EncodeQueryValue(string value)
        {
            // Apostrophes pass through UrlEncode unchanged, so they are replaced with %27 to stay
            // inside the quoted script string.
            return HttpUtility.UrlEncode(value, Response.ContentEncoding).Replace("'", "%27");
        }

        /// <summary>
        /// Wired to WeekViewRadio: rebinds for whichever radio state is current, then hides the
        /// term list.
        /// </summary>
        private void Rd1_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
            dgData4.Visible = false;
        }

        /// <summary>
        /// Wired to TermViewRadio: rebinds, hides the second side list and shows the term list.
        /// </summary>
        private void Rd2_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
            Label2.Visible = false;
            Datagrid3.Visible = false;
            dgData4.Visible = true;
        }

        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {
            // Builds a report definition from the term-list query and passes it to the report page
            // through session state.
            NsoftReport.QueryDefBean qdb = new NsoftReport.QueryDefBean();
            System.Collections.ArrayList al = new System.Collections.ArrayList(); System.Collections.ArrayList bl = new System.Collections.ArrayList();
            // Same query as the term view, so the exported rows match what dgData4 lists.
            string strsql = "select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
            strsql += "jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
            strsql += "  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";
            strsql += " from py_kkbj";
            strsql += "  where termcode=@termcode";
            if (TeacherCodeBox.Text != "")
            {
                strsql = strsql + " and zjjsbh=@zjjsbh";
            }
            strsql += " order by kcbh ";
            System.Data.DataTable dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql, GetTeacherParms(this.TeacherCodeBox.Text)).Tables[0];
            al.Add(dt1);
            // Widths are read by dgData4 column index, so the grid may have at most ten columns.
            int[] colbwidth = new int[] { 10, 10, 10, 30, 10, 10, 10, 10, 10, 10 };//设置列的宽度	

            for (int i = 0; i < dgData4.Columns.Count; i++)
            {
                NsoftReport.QueryDataItemBean qdib = new NsoftReport.QueryDataItemBean();
                // The cast requires each dgData4 column to be a BoundColumn, and its DataField
                // must name a column of dt1 for the type lookup below.
                System.Web.UI.WebControls.BoundColumn TheColumn = (System.Web.UI.WebControls.BoundColumn)dgData4.Columns[i];
                qdib.setItemID(0); //标识栏（字段）的编号
                qdib.setItemName(TheColumn.DataField);
                qdib.setLabel(TheColumn.HeaderText); //显示栏（字段）的标题
                System.Type dbtype = dt1.Columns[TheColumn.DataField.ToString()].DataType;
                // Strings and any type not listed get data type 12; the listed integer, double and
                // decimal types get 2.
                switch (dbtype.ToString())
                {
                    case "System.String":    //字符串类型
                        qdib.setDataType(12);
                        break;
                    case "System.Int16":		//短整型
                    case "System.Int32":
                    case "System.Int64":		//整型
                    case "System.Double":		//浮点型 
                    case "System.Decimal":		//货币型
                        qdib.setDataType(2);
                        break;
                    default:
                        qdib.setDataType(12);
                        break;
                }
                qdib.setDisplayWidth(colbwidth[i]);	   //显示长度	
                qdib.setDisplayMask(""); //格式

                //如果是隐含的字段，则设置“setVisible”属性为false；否则设置为true（缺省为true）
                if (TheColumn.DataField.Equals("GPICKLIST"))
                    qdib.setVisible(false);
                else
                    qdib.setVisible(true);
                // Items are added in grid column order, so the report keeps the grid's column
                // order.
                bl.Add(qdib);
            }
            qdb.setDataItems(bl); //定义统计报表的标识栏和显示栏	
            qdb.setResultSets(al); //定义查询的结果集
            NsoftReport.QueryModule qm = new NsoftReport.QueryModule();
            // Must be called after setDataItems and setResultSets, since it works on what they
            // set; its return value replaces qdb.
            qdb = qm.dataToArray(qdb);   //必须执行的方法，用于将查询得到的数据转换成模板要求的格式

            qdb.setQueryName("院系排课情况");//设置统计表的名字（标题）
            qdb.setQueryType(1);//设置统计后的数据是图片格式：0、数据表格；1、图片
            qdb.setPrintPara("1,45,true");//设置打印格式：自动计算列宽、页边距、横向/纵向
            qdb.setFooterLeftText("");//设置页角左边文字
            qdb.setFooterCenterText("共&S页 第&P页 打印日期:&D");//设置页角中部文字
            qdb.setFooterRightText("");//设置页角右标识
            qdb.setColNumber(0);//设置打印后的数据列数：假如你设置为2，则打印后数据分两行显示
            qdb.setPageSize(0);//设置页的大小：缺省大小为 PageBase.PAGE_SIZE
            qdb.setBeginText("");//开始文字
            qdb.setEndText("");//结束文字

            qdb.setReportType(0);
            qdb.setGroupItems("");//层次
            qdb.setRowItems("");//行标识栏
            qdb.setColItems("");//列标识栏
            qdb.setTempUrl("");//所使用的模板的URL
            qdb.setTitle("排课情况");//报表头标题
            // The session key must match the reportID in the URL opened below, or the report page
            // cannot find the definition.
            this.Session["pkqkReport"] = qdb;

            // The script is registered with key "1", so only one copy is added and the report
            // window opens when the page renders.
            this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + PageBase.UrlBase + "/NsoftReport/doPrint.aspx?reportID=pkqkReport')</script>");
        }
    }
}
