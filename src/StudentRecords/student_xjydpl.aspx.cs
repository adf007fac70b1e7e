/*
 * Lets a user filter students in the xj table, tick rows in a grid, and record one change of type
 * for every ticked student in a single action. On the first request BindDrop fills the
 * change-type, department, major and grade lists and restores the four SeachSel filters from
 * cookies. Query, refresh and sort all go through BindData, which runs the SELECT that BuildSQL
 * assembles; BuildSQL also writes the filter cookies back. Picking a change type runs ydqkpd,
 * which shows or hides the extra inputs and sets the two radios. cmdAdd_Click then takes the
 * ticked xh values from GetChkID and, for each one, inserts an xj_xjyd row and updates xj. The
 * sort expression is shared across postbacks in Session["xlslistsort"], and the page index is read
 * from Session["page"].
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI;
using ICSharpCode.SharpZipLib.Zip;



namespace Gmis.StudentRecords
{
    /// <summary>
    /// 学生异动
    /// </summary>
    public partial class student_xjydpl : PageBase
    {
        /// <summary>
        /// Shows the row count of the last query as "(共:N人)", set by BindData before paging, so it
        /// counts every matching row and not only the visible page.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        /// <summary>
        /// Unlike cmdRefresh, this clears the stored sort expression before rebinding.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.DataGrid dgData;
        /// <summary>
        /// The four SeachSel controls each add a WHERE fragment (QuerySql) in BuildSQL, and their
        /// settings persist between visits in the xlslistSeachSel1 to xlslistSeachSel4 cookies.
        /// </summary>
        protected Gmis.SeachSel SeachSel1;
        protected Gmis.SeachSel SeachSel2;
        protected Gmis.SeachSel SeachSel3;
        protected Gmis.SeachSel SeachSel4;
        /// <summary>
        /// Hidden on the first load; ydqkpd shows it only for change types 102, 109 and 110,
        /// together with the inputs those types need.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow TransferRow;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        /// <summary>
        /// Its selected value is stored as ydm for each student and chooses which extra updates
        /// cmdAdd_Click runs (101, 102, 109, 110).
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList dlistyd;
        protected System.Web.UI.WebControls.Label TransferTargetLabel;
        /// <summary>
        /// For change type 102 its value is written to xj.nj.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList GradeDropDown;
        /// <summary>
        /// Its value is written to xj.yxsh for change types 109 and 110, and it also filters the
        /// majors listed in MajorDropDown.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList DeptDropDown;
        /// <summary>
        /// Its value is written to xj.zydm for change type 110 only.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList MajorDropDown;
        protected System.Web.UI.WebControls.TextBox TransferDocNoBox;
        /// <summary>
        /// When ticked, cmdAdd_Click sets jsxym='3'; when not ticked, it sets jsxym to an empty
        /// string.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox MarkSchoolCheck;
        /// <summary>
        /// cmdAdd_Click reads only this radio: when checked, status becomes '2', otherwise '1'.
        /// ydqkpd sets it per change type.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton rdtocd;
        /// <summary>
        /// ydqkpd sets it as the opposite of rdtocd, but the status written in cmdAdd_Click depends
        /// on rdtocd alone.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton ToEnrolledRadio;
        protected System.Web.UI.WebControls.TextBox TransferNoticeDateBox;
        protected System.Web.UI.WebControls.TextBox TransferReasonBox;
        protected System.Web.UI.WebControls.Label EnrollYearLabel;
        /// <summary>
        /// Required. An empty value stops cmdAdd_Click before any student is touched, and the text
        /// is stored as ydrq.
        /// </summary>
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit TransferDateEdit;
        /// <summary>
        /// Required only for change type 102, where its text is written to xj.rxrq.
        /// </summary>
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit ReEnrollDateEdit;
        /// <summary>
        /// For change type 101 its value is carried into the bz column of the xj_xjyd row.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList EnrollYearDropDown;
        /// <summary>
        /// Its yxValue, when not empty, restricts the grid to one yxsh in BuildSQL.
        /// </summary>
        protected Gmis.SearchYxZy SearchYxZy1;

        /// <summary>
        /// List contents and hidden inputs are set up only on the first request, so a postback
        /// keeps the user's current selections and the layout that ydqkpd produced.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindDrop();
                TransferRow.Visible = false;
                TransferTargetLabel.Visible = false;
                DeptDropDown.Visible = false;
                MajorDropDown.Visible = false;
                GradeDropDown.Visible = false;
                ReEnrollDateEdit.Visible = false;
            }
        }

        #region web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the handlers, Page_Load included, before base.OnInit, so
        /// they are in place before the page reaches its Load stage.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		#endregion
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dlistyd.SelectedIndexChanged += new System.EventHandler(this.dlistyd_SelectedIndexChanged);
            this.DeptDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }

       
        /// <summary>
        /// Rebinds with the current filters and keeps the stored sort expression.
        /// </summary>
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Validates the dates and the selection, then for each ticked xh confirms the student
        /// exists in xj, inserts an xj_xjyd history row, and rewrites xjydbj, status and jsxym.
        /// Change types 102, 109 and 110 also update the grade, department or major. There is no
        /// transaction, so each statement is committed as it runs.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            string strSQL = "0";
            string nj="";
	        string yxsh="";
	        string id="";
            // GetChkID returns the ticked first-column values joined by commas, for example
            // "A1,B2"; when no row is ticked it returns an empty string, which sends control to
            // the "select students" message below.
            id=GetChkID(dgData);
            string row_id=id;
            string[] ArrayID;
            char[] charSeparators = new char[] {','};
            ArrayID = row_id.Split(charSeparators);
            // This date check runs before the loop, so a missing date writes nothing at all.
            if (TransferDateEdit.Text == "")
                PageCtrl.ShowMessage(this, "请输入异动日期");
            else
            {
                if (id != "")
                {
                    // Each ticked xh is handled on its own, with a separate statement per table
                    // per student.
                    for (int i = 0; i < ArrayID.Length; i++)
                    {
                        // strSQL is reset to "0" at the start of each iteration so the existence
                        // check and the inserts below run for this student.
                        strSQL = "0";
                        // nj stays empty for every type except 101, and that value ends up in bz.
                        if(dlistyd.SelectedValue=="101")
                            nj=EnrollYearDropDown.SelectedValue;
                        // For type 102 this update runs before the existence check and before the
                        // xj_xjyd insert.
                        if(dlistyd.SelectedValue=="102" && ArrayID[i].ToString()!="")
                        {
                            // For the first student this returns before any write has happened, so
                            // a missing re-enrol date aborts the whole batch cleanly.
                            if(ReEnrollDateEdit.Text=="")
                            {
                                PageCtrl.ShowMessage(this,"请输入恢复入学时间！");
                                return;
                            }
                            // Sets rxrq and nj and puts status to '1'. The status update further
                            // down rewrites status again from rdtocd, and ydqkpd unticks rdtocd
                            // for type 102, so the final value is also '1'.
                            string strSQL1="update xj set rxrq=@rxrq,nj=@nj,status='1' where xh=@xh";
                            SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSQL1,
                                new SqlParameter("@rxrq", ReEnrollDateEdit.Text),
                                new SqlParameter("@nj", GradeDropDown.SelectedValue),
                                new SqlParameter("@xh", ArrayID[i].ToString()));
                        }
                        if (strSQL == "0")
                        {
                            // Each xh is looked up again in xj before the history row is written.
                            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "SELECT xh FROM xj WHERE xh=@xh",
                                new SqlParameter("@xh", ArrayID[i].ToString())).Tables[0];
                            if (dt.Rows.Count < 1)
                            {
                                // Stops at the first unknown xh. Students earlier in the list keep
                                // the rows already written for them.
                                Response.Write("<script language=javascript>alert('不存在该学号的在校生，请重新输入!');</script>");
                                return;
                            }
                            else
                            {
                                // One history row per student holds the change type, the reason,
                                // the document number, both dates, and nj in bz.
                                strSQL = "insert into xj_xjyd(xh,ydm,ydyy,ydwh,ydrq,tfrq,bz) values(@xh,@ydm,@ydyy,@ydwh,@ydrq,@tfrq,@bz)";
                                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSQL,
                                    new SqlParameter("@xh", ArrayID[i].ToString()),
                                    new SqlParameter("@ydm", dlistyd.SelectedValue),
                                    new SqlParameter("@ydyy", TransferReasonBox.Text),
                                    new SqlParameter("@ydwh", TransferDocNoBox.Text),
                                    new SqlParameter("@ydrq", TransferDateEdit.Text),
                                    new SqlParameter("@tfrq", TransferNoticeDateBox.Text),
                                    new SqlParameter("@bz", nj));
                                // Built from two independent choices. For example, rdtocd ticked
                                // and MarkSchoolCheck unticked produce "update  xj set
                                // xjydbj='1',status='2',jsxym='' where xh=@xh".
                                strSQL = "update  xj set xjydbj='1'";
                                if (rdtocd.Checked)
                                    strSQL = strSQL + ",status='2'";
                                else
                                    strSQL = strSQL + ",status='1'";

                                if (MarkSchoolCheck.Checked)
                                    strSQL = strSQL + ",jsxym='3'";
                                else
                                    strSQL = strSQL + ",jsxym=''";

                                strSQL = strSQL + " where xh=@xh";
                                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSQL,
                                    new SqlParameter("@xh", ArrayID[i].ToString()));

                                //异动成转校生
                                try
                                {
                                    // yxsh is cleared on every pass, so only types 109 and 110 run
                                    // the extra update below.
                                    yxsh = "";
                                    if (dlistyd.SelectedValue.ToString() == "109")
                                        yxsh = "update xj set yxsh=@yxsh where xh=@xh";

                                    if (dlistyd.SelectedValue.ToString() == "110")
                                        yxsh = "update xj set yxsh=@yxsh,zydm=@zydm where xh=@xh";
                                    // The same three parameters are supplied for both statements.
                                    // The 109 statement uses only @yxsh and @xh.
                                    if (yxsh != "")
                                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, yxsh,
                                            new SqlParameter("@yxsh", DeptDropDown.SelectedValue.ToString()),
                                            new SqlParameter("@zydm", MajorDropDown.SelectedValue.ToString()),
                                            new SqlParameter("@xh", ArrayID[i].ToString()));
                                }
                                catch
                                {
                                    // The try covers only the department and major update, so a
                                    // failure here shows a message and the loop carries on with
                                    // the next student.
                                    PageCtrl.ShowMessage(this, "保存出错！");
                                }
                            }
                        }
                    }
                }
                else
                    PageCtrl.ShowMessage(this, "请选择批量异动的学生！");
            }
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            BindData(); 
        }

        /// <summary>
        /// Adds hover colouring to data rows and a delete confirmation to any LinkButton1 in the
        /// row.
        /// </summary>
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {	
            // Header and footer items have an ItemIndex of -1, so only data rows get the
            // mouse-over colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver" ,"javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }

            // Not every item contains LinkButton1, so the null check is needed. When the confirm
            // dialog returns false, the click does not post back.
            LinkButton c= (LinkButton) e.Item.FindControl("LinkButton1");
            if (c != null)
            c.Attributes.Add("onclick","return confirm('如果删除该学生，系统将该删除该学生的所有信息！确定要删除该记录吗?')");
        }
        
        /// <summary>
        /// Clicking the same column again toggles its direction. For example, "xh" becomes "xh
        /// desc"; a third click compares "xh desc" with "xh", finds no match, and stores "xh"
        /// again.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if(ts.IsNull(Session["xlslistsort"],"").ToString() == e.SortExpression)
                Session["xlslistsort"] = e.SortExpression + " desc";
            else
                Session["xlslistsort"] = e.SortExpression ;
            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Clearing the sort lets the query's own "order by nj desc" decide the order until a
            // header is clicked.
            Session["xlslistsort"] = null;
            BindData();
        }
        #region "页面代码绑定"
        /// <summary>
        /// Binds each filter's field list first and then copies the saved settings from that
        /// filter's cookie. A filter with no cookie keeps its bound defaults. A cookie whose
        /// codeindex or valueindex is missing or not an integer makes Int32.Parse throw.
        /// </summary>
        private void SeachSelIni()
        {
            SeachSel3.BindField(false);
            SeachSel4.BindField(false);
            SeachSel1.BindField(false);
            SeachSel2.BindField(false);
            HttpCookie c = Request.Cookies["xlslistSeachSel3"];
            if (c!= null)
            {
                SeachSel3.Field = c.Values["field"];
                SeachSel3.CodeIndex = Int32.Parse(c.Values["codeindex"]);
                SeachSel3.ValueIndex = Int32.Parse(c.Values["valueindex"]);
                SeachSel3.ValueText = c.Values["valuetext"];
                SeachSel3.ValueFDate = c.Values["valuefdate"];
                SeachSel3.ValueTDate = c.Values["valuetdate"];
            }
            c = Request.Cookies["xlslistSeachSel4"];
            if (c!= null)
            {
                SeachSel4.Field = c.Values["field"];
                SeachSel4.CodeIndex = Int32.Parse(c.Values["codeindex"]);
                SeachSel4.ValueIndex = Int32.Parse(c.Values["valueindex"]);
                SeachSel4.ValueText = c.Values["valuetext"];
                SeachSel4.ValueFDate = c.Values["valuefdate"];
                SeachSel4.ValueTDate = c.Values["valuetdate"];
            }
            c = Request.Cookies["xlslistSeachSel1"];
            if (c!= null)
            {
                SeachSel1.Field = c.Values["field"];
                SeachSel1.CodeIndex = Int32.Parse(c.Values["codeindex"]);
                SeachSel1.ValueIndex = Int32.Parse(c.Values["valueindex"]);
                SeachSel1.ValueText = c.Values["valuetext"];
                SeachSel1.ValueFDate = c.Values["valuefdate"];
                SeachSel1.ValueTDate = c.Values["valuetdate"];
            }
            c = Request.Cookies["xlslistSeachSel2"];
            if (c!= null)
            {
                SeachSel2.Field = c.Values["field"];
                SeachSel2.CodeIndex = Int32.Parse(c.Values["codeindex"]);
                SeachSel2.ValueIndex = Int32.Parse(c.Values["valueindex"]);
                SeachSel2.ValueText = c.Values["valuetext"];
                SeachSel2.ValueFDate = c.Values["valuefdate"];
                SeachSel2.ValueTDate = c.Values["valuetdate"];
            }
        }

        /// <summary>
        /// Writes one cookie per filter with the same six keys that SeachSelIni reads back.
        /// BuildSQL calls this method, so every query saves the filters in use at that moment.
        /// </summary>
        private void SaveSelCookie()
        {
            HttpCookie c = new HttpCookie("xlslistSeachSel3");
            c.Values.Add("field",SeachSel3.Field);
            c.Values.Add("codeindex",SeachSel3.CodeIndex.ToString());
            c.Values.Add("valueindex",SeachSel3.ValueIndex.ToString());
            c.Values.Add("valuetext",SeachSel3.ValueText);
            c.Values.Add("valuefdate",SeachSel3.ValueFDate);
            c.Values.Add("valuetdate",SeachSel3.ValueTDate);
            Response.AppendCookie(c);
            c = new HttpCookie("xlslistSeachSel4");
            c.Values.Add("field",SeachSel4.Field);
            c.Values.Add("codeindex",SeachSel4.CodeIndex.ToString());
            c.Values.Add("valueindex",SeachSel4.ValueIndex.ToString());
            c.Values.Add("valuetext",SeachSel4.ValueText);
            c.Values.Add("valuefdate",SeachSel4.ValueFDate);
            c.Values.Add("valuetdate",SeachSel4.ValueTDate);
            Response.AppendCookie(c);
            c = new HttpCookie("xlslistSeachSel1");
            c.Values.Add("field",SeachSel1.Field);
            c.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
            c.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
            c.Values.Add("valuetext",SeachSel1.ValueText);
            c.Values.Add("valuefdate",SeachSel1.ValueFDate);
            c.Values.Add("valuetdate",SeachSel1.ValueTDate);
            Response.AppendCookie(c);
            c = new HttpCookie("xlslistSeachSel2");
            c.Values.Add("field",SeachSel2.Field);
            c.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
            c.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
            c.Values.Add("valuetext",SeachSel2.ValueText);
            c.Values.Add("valuefdate",SeachSel2.ValueFDate);
            c.Values.Add("valuetdate",SeachSel2.ValueTDate);
            Response.AppendCookie(c);
        }
        #endregion
        /// <summary>
        /// Walks every grid row and collects Cells[0] text for rows whose "chkSel" box is ticked.
        /// Each row template must contain a CheckBox with that ID, because the cast result is used
        /// without a null check.
        /// </summary>
        public static string GetChkID(System.Web.UI.WebControls.DataGrid dgData)
        {
            int i;
            string id="";
            for (i=0; i<dgData.Items.Count; i++)
            {
                DataGridItem dti= dgData.Items[i];
                CheckBox cb = (CheckBox)dti.FindControl("chkSel");
                if (cb.Checked)
                    id=id+dti.Cells[0].Text+",";
            }
            // Drops the trailing comma, so "A1,B2," becomes "A1,B2". An empty string is returned
            // unchanged.
            if(id!="")id=id.Substring(0,id.Length-1);
            return id;
        }

        /// <summary>
        /// Sets every filter's table to xj before restoring filter state, then fills the change
        /// types, departments, majors and grades.
        /// </summary>
        private void BindDrop()
		{
			SeachSel1.TableName = "xj";
			SeachSel2.TableName = "xj";
			SeachSel3.TableName = "xj";
			SeachSel4.TableName = "xj";
            SeachSelIni();
            this.SearchYxZy1.BindDrop(true);
            BindYD();
			// Departments are listed in xsbh order. Right after DataBind the first one is
			// selected, and the major query below relies on that selection.
			DeptDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0];
			DeptDropDown.DataTextField="xsmc";
			DeptDropDown.DataValueField="xsbh";
			DeptDropDown.DataBind();
			// Lists only majors found in xj for the selected department, matching v_zy.id against
			// the first character of xsfl followed by zydm. Its value field is zydm, which
			// cmdAdd_Click writes for type 110.
			MajorDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from v_zy where id in(select distinct left(xsfl,1)+zydm from xj where yxsh=@yxsh)",
				new SqlParameter("@yxsh", DeptDropDown.SelectedValue)).Tables[0];
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			// Lists each distinct non-empty nj, newest first, for the type 102 grade choice.
			GradeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj where isnull(nj,'') not in('') order by nj desc").Tables[0];
			GradeDropDown.DataTextField="nj";
			GradeDropDown.DataValueField="nj";
			GradeDropDown.DataBind();			
		}
        private void BindYD()
		{
            // Lists every change type in dm_xjyd except ydlbm '110'. Binding to the DataSet uses
            // its first table.
            dlistyd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select ydlbm,ydlb from dm_xjyd where ydlbm not in('110')");
			dlistyd.DataTextField="ydlb";
			dlistyd.DataValueField="ydlbm";
			dlistyd.DataBind();			
		}
        #region "绑定数据库表"
        /// <summary>
        /// Runs BuildSQL, shows the total count, applies the stored page index and sort to the
        /// DataView, and binds the grid.
        /// </summary>
        private void BindData()
        {
            string SqlStr;
            SqlStr=BuildSQL(); 
            DataView dv;
            dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,SqlStr).Tables[0].DefaultView ;
            lblNum.Text = "(共:"+ dv.Table.Rows.Count.ToString()+"人)";
            // Session["page"] is one-based and defaults to "1", which gives page index 0.
            dgData.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["page"],"1").ToString())-1;
            // An empty sort expression leaves the rows in the SQL order.
            dv.Sort= ts.IsNull(Session["xlslistsort"],"").ToString();
            dgData.DataSource = dv;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If binding throws, for example because a stored page index is beyond a smaller
                // result, the grid retries on its last page. With 3 pages and a stored index of 4,
                // it retries with index 2.
                dgData.CurrentPageIndex =  dgData.PageCount - 1;
                dgData.DataBind();
            }
        }
        #endregion
        #region"函数"
        /// <summary>
        /// Saves the filter cookies first, then builds the SELECT from fixed columns, the
        /// department filter and the four SeachSel fragments, ordered by nj descending.
        /// </summary>
        public string BuildSQL()
        {
            SaveSelCookie();
            // The xm column is returned as an HTML link that opens the student's view page.
            // Doubled quotes inside the SQL literal become single quotes in the HTML, and &, < and
            // > in xm are escaped in SQL before they are embedded.
            string SqlStr = " select xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm, ";
            // Style 111 makes csrq a yyyy/mm/dd string. dsxm is built as an escaped link the same
            // way, and it is NULL when no xk_dsxx row matches dsbh.
            SqlStr=SqlStr+ " ygzdw rxqgzdw,csrq=convert(varchar,csrq,111),xslb,pylb=(select lqlb from dm_lqlb where lqlbm=xj.pylbm),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+UrlBase+"/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''scrollbars=yes,toolbar=no,resizable=yes,status=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
            SqlStr = SqlStr + " yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";
            SqlStr = SqlStr + " from xj";
            // "1=1" lets every filter be appended with a leading " and", whether or not any filter
            // precedes it.
            SqlStr = SqlStr + " where 1=1";
            string sqltj = "";
            // Single quotes in the department value are doubled because the value is concatenated
            // into the SQL as a literal.
            if (SearchYxZy1.yxValue != "") sqltj = sqltj + " and xj.yxsh='" + (SearchYxZy1.yxValue ?? "").Replace("'", "''") + "'";
            // The fragments are appended in the order 3, 4, 1, 2, and each is expected to start
            // with its own connector.
            sqltj = sqltj + SeachSel3.QuerySql + SeachSel4.QuerySql + SeachSel1.QuerySql + SeachSel2.QuerySql;
            SqlStr = SqlStr + sqltj + "order by nj desc";
            return SqlStr;
        }
        #endregion

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Reconfigures the form for the newly chosen change type.
        /// </summary>
        private void dlistyd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ydqkpd();
        }
        /// <summary>
        /// 根据异动情况进行设置
        /// </summary>
        private void ydqkpd()
        {
            // Each case sets the two radios and the visibility of the transfer inputs. The radios
            // chosen here decide the status that cmdAdd_Click writes.
            switch (dlistyd.SelectedValue.ToString())
            {
                // Types 001 to 015 all tick rdtocd and hide every extra input.
                case ("001"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;

                    break;
                case ("002"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("003"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("004"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("005"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("006"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("007"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("008"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("009"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("010"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("011"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("012"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("013"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("014"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("015"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                // Shows the enrol-year picker and ticks rdtocd. TransferRow and the dropdowns keep
                // whatever visibility they had before.
                case ("101"):
                    EnrollYearLabel.Visible = true;
                    EnrollYearDropDown.Visible = true;
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                // Shows the grade list and re-enrol date that the type 102 update needs, hides the
                // enrol-year picker, and ticks ToEnrolledRadio.
                case ("102"):
                    TransferRow.Visible = true;
                    TransferTargetLabel.Visible = true;
                    this.TransferTargetLabel.Text = "恢复入学年级和时间";
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = true;
                    ReEnrollDateEdit.Visible = true;
                    EnrollYearLabel.Visible = false;
                    EnrollYearDropDown.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    ToEnrolledRadio.Checked = true;
                    rdtocd.Checked = false;
                    break;
                case ("103"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                // Types 104 and 106 tick ToEnrolledRadio instead of rdtocd and hide every extra
                // input.
                case ("104"):
                    ToEnrolledRadio.Checked = true;
                    rdtocd.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("105"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("106"):
                    ToEnrolledRadio.Checked = true;
                    rdtocd.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("107"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("108"):
                    ToEnrolledRadio.Checked = false;
                    rdtocd.Checked = true;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                // Shows only the department list, whose value becomes xj.yxsh.
                case ("109"):
                    TransferRow.Visible = true;
                    TransferTargetLabel.Visible = true;
                    this.TransferTargetLabel.Text = "转入的院系";
                    DeptDropDown.Visible = true;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ToEnrolledRadio.Checked = true;
                    rdtocd.Checked = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                // Shows both the department and major lists, then refills majors for the
                // department currently selected.
                case ("110"):
                    TransferRow.Visible = true;
                    TransferTargetLabel.Visible = true;
                    this.TransferTargetLabel.Text = "转入的专业";
                    DeptDropDown.Visible = true;
                    MajorDropDown.Visible = true;
                    GradeDropDown.Visible = false;
                    // Uses the same query as BindDrop, so the majors offered match those found in
                    // xj for that department.
                    MajorDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from v_zy where id in(select distinct left(xsfl,1)+zydm from xj where yxsh=@yxsh)",
                        new SqlParameter("@yxsh", DeptDropDown.SelectedValue)).Tables[0];
                    MajorDropDown.DataTextField = "zymc";
                    MajorDropDown.DataValueField = "zydm";
                    MajorDropDown.DataBind();
                    ToEnrolledRadio.Checked = true;
                    rdtocd.Checked = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                // Types 201 to 203 tick ToEnrolledRadio; types 204 and 205 tick rdtocd. All of
                // them hide the extra inputs.
                case ("201"):
                    ToEnrolledRadio.Checked = true;
                    rdtocd.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("202"):
                    ToEnrolledRadio.Checked = true;
                    rdtocd.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("203"):
                    ToEnrolledRadio.Checked = true;
                    rdtocd.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("204"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                case ("205"):
                    rdtocd.Checked = true;
                    ToEnrolledRadio.Checked = false;
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
                // Any other code hides the extra inputs but leaves both radios as they were.
                default:
                    TransferRow.Visible = false;
                    TransferTargetLabel.Visible = false;
                    DeptDropDown.Visible = false;
                    MajorDropDown.Visible = false;
                    GradeDropDown.Visible = false;
                    ReEnrollDateEdit.Visible = false;
                    break;
            }
        }
    }
}
