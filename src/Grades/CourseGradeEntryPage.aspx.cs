/*
 * Lets a user pick a course code, grade year and term, lists the matching students with their
 * marks in a paged DataGrid, and saves marks back to py_cj. On the first request Page_Load fills
 * the grade-year and term lists and restores the last course code and grade year from the akcjhcj
 * cookie. The query button checks the course code, stores it in session and ViewState, then calls
 * BindData, which runs BuildSQL, binds the grid and writes the cookie again. As rows bind,
 * dgData_ItemDataBound uses the course's sj value to choose a text box or a drop-down for the
 * mark, and preselects a term. The save button calls SaveKc, which validates and writes each row
 * and then rebinds; the sort expression and page index reach BindData through session keys.
 */
namespace Gmis.Grades
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;


	public class CourseGradeEntryPage : PageBase
	{
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label CourseTitleLabel;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        protected System.Web.UI.WebControls.DropDownList GradeYearList;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.Label CourseNameLabel;
        protected System.Web.UI.WebControls.DropDownList CourseList;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        
        protected System.Data.DataSet dsXsInfo;

        protected System.Web.UI.WebControls.TextBox CourseCodeBox;
        protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.DropDownList TermList;
        protected System.Web.UI.WebControls.LinkButton Linkbutton3;

        /// <summary>
        /// Holds the flag handed to SaveKc; Linkbutton2 sets it to "0" just before saving.
        /// </summary>
        protected string SubmitFlag;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only on the first request: on postbacks the lists keep their items and selections
			// from view state, and rebinding them here would reset what the user chose.
			if(!this.Page.IsPostBack)
			{
                // BindDrop must run first, because assigning GradeYearList.SelectedValue below
                // needs the grade-year items to exist already.
                BindDrop();
                // This is the cookie BindData writes after each query, so reopening the page
                // refills the last course code and grade year; the grid stays empty until the
                // query button is used.
                HttpCookie mycookie = Request.Cookies["akcjhcj"];
                if (mycookie != null)
                {
                    this.CourseCodeBox.Text = mycookie.Values["kcbh_akcjh"].ToString();
                    this.GradeYearList.SelectedValue = mycookie.Values["nj_akcjh"].ToString();
                }
            }
		}

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null passes through as null. All SQL in this page is built by
        /// concatenating values passed through here.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void BindDrop()
        {
            // Distinct non-blank nj values from xj, newest first; the placeholder inserted at
            // index 0 has an empty value, which BuildSQL treats as no grade-year filter.
            DataTable dtnj = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj where isnull(nj,'')<>'' order by nj desc").Tables[0];
            this.GradeYearList.DataSource = dtnj;
            this.GradeYearList.DataTextField = "nj";
            this.GradeYearList.DataValueField = "nj";
            this.GradeYearList.DataBind();
            this.GradeYearList.Items.Insert(0, new ListItem("--请选择--", ""));

            // Terms are listed by termcode descending; the empty-valued placeholder means BuildSQL
            // adds no term filter.
            this.TermList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select termcode,termname from py_tabterm order by termcode desc").Tables[0];
            this.TermList.DataTextField = "termname";
            this.TermList.DataValueField = "termcode";
            this.TermList.DataBind();
            this.TermList.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// Runs the BuildSQL query, binds the grid with the session-held page and sort, shows or
        /// hides the extra-term button by the course's jlcs, and saves the course code and grade
        /// year in a cookie. Both the query and save paths end here.
        /// </summary>
        private void BindData()
        {
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL(false)).Tables[0].DefaultView;
            // The course name is taken from the first row only when rows exist; with no rows the
            // label keeps its earlier text.
            if (dv.Count > 0) this.CourseNameLabel.Text = dv.Table.Rows[0]["kcmc"].ToString();
            // The count is of all rows returned, not of the rows on the current page.
            this.lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条)";
           

            // The page index comes from the session key akcjhlrcj_dspage, parsed as an int.
            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["akcjhlrcj_dspage"], "0").ToString());
            // The sort expression comes from the session key dgData_SortCommand writes, so sorting
            // survives rebinding after a save.
            dv.Sort = ts.IsNull(this.Session["akcjhlrcj_dssort"], "").ToString();
            dgData.PageSize = int.Parse(sPageSize);//每页的记录数
            this.dgData.DataSource = dv;
            // If binding throws, for example when the stored page index is past the last page
            // after the row count shrank, the grid falls back to its last page and binds again.
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            // jlcs defaults to 1 when null; "2" shows Linkbutton3 with the second-term caption,
            // "3" with the second-or-third-term caption, and any other value hides it.
            string jlcs = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select isnull(jlcs,1) from py_kc where kcbh='"+SqlText(this.CourseCodeBox.Text.Trim())+"'").ToString();
            if ((jlcs == "2") || (jlcs == "3"))
            {
                this.Linkbutton3.Visible = true;
                if (jlcs == "2") this.Linkbutton3.Text = "新增第二学期成绩";
                else this.Linkbutton3.Text = "新增第二或第三学期成绩";
            }
            else
                this.Linkbutton3.Visible = false;
            //设置Cookie
            HttpCookie mycookie = new HttpCookie("akcjhcj");
            // Trimmed course code and the selected grade year are what Page_Load reads back on the
            // next first request.
            mycookie.Values.Add("kcbh_akcjh", this.CourseCodeBox.Text.Trim());
            mycookie.Values.Add("nj_akcjh", this.GradeYearList.SelectedValue);
            Page.Response.AppendCookie(mycookie);
            
        }

		/// <summary>
		/// Builds the grid query: every py_pyjh row for the course, joined to py_kc, to py_cj on
		/// both xh and kcbh, and to xj. Without a term filter a student with several py_cj rows for
		/// the course appears once per row; a selected term keeps only py_cj rows of that term for
		/// students who have such a row for this course. The print argument does not change the
		/// text.
		/// </summary>
		public string BuildSQL(bool print)
		{
            string sqltxt = " select a.id,a.xh,c.xm,a.kcbh,b.kcmc,a.kcxf,a.xklx,d.termcode,";
            sqltxt += "case a.xklx when '1' then'是' else '否' end xwk,d.xxxq,a.kclx,";
            sqltxt += "d.cj";
            

            
            // tjbj reads xwbj, the column SaveKc fills from its tjcs argument, and shows 0 when
            // the student has no py_cj row.
            sqltxt += " ,a.bz,isnull(d.xwbj,0) as tjbj ";
            sqltxt += " from py_pyjh a ";
            
            sqltxt += " left join py_kc b on a.kcbh=b.kcbh";
            sqltxt += " left outer join py_cj d on a.xh=d.xh and a.kcbh=d.kcbh ";
            // where 1=1 lets every following filter start with " and ".
            sqltxt += " left join xj c on a.xh=c.xh   where 1=1 ";
            sqltxt += " and a.kcbh='" + SqlText(this.CourseCodeBox.Text.Trim()) + "'";
            if ((this.GradeYearList.SelectedValue != "")) sqltxt += " and c.nj='" + SqlText(this.GradeYearList.SelectedValue) + "'";


           
            // Because this filter is on the left-joined xj table, rows with no matching xj record
            // are dropped as well as rows whose status is not '1'.
            sqltxt += " and c.status='1' ";

            //查询指定学期的学生
            if (this.TermList.SelectedValue != "")
                sqltxt += " and d.termcode='"+SqlText(this.TermList.SelectedValue)+"' and a.xh in (select xh from py_cj where termcode='"+SqlText(this.TermList.SelectedValue)+"' and kcbh='"+SqlText(this.CourseCodeBox.Text.Trim())+"')";


            // Rows with xklx '1' sort ahead of other values because of the descending order, then
            // by xh.
            sqltxt += " order by a.xklx desc,a.xh ";
            
          
            
            return sqltxt;
        }


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers, Page_Load included, are attached here before base.OnInit, so they are in place
		/// when the page raises Load and the postback events.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        /// <summary>
        /// Checks in turn that the code is non-empty, exists in py_kc and, when the user's
        /// department is set, belongs to that department; any failure shows a message and returns
        /// without rebinding.
        /// </summary>
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.CourseCodeBox.Text != "")
            {
                if (int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select count(kcbh) from py_kc where kcbh='" + SqlText(this.CourseCodeBox.Text) + "'").ToString()) > 0)
                {
                    // An empty Gmis_LoginUserYx skips the department check, so such a user may
                    // query any existing course.
                    if (this.Session["Gmis_LoginUserYx"].ToString() != "")
                    {
                        if (int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(kcbh) from py_kc where kcbh='"+SqlText(this.CourseCodeBox.Text)+"' and  yxsh='"+SqlText(this.Session["Gmis_LoginUserYx"].ToString())+"' ").ToString())==0 )
                        {
                            PageCtrl.ShowMessage(this,"该课程编号不是本院系课程，请核实！");
                            return ;
                        }
                    }
                    // ViewState keeps the trimmed code that was actually queried, and SaveKc reads
                    // it back, so editing the box after a query does not change which course a
                    // save targets.
                    this.Session["xscjxg_kcbh"] = this.CourseCodeBox.Text;
                    this.ViewState["akcjh_kcbh"] = this.CourseCodeBox.Text.Trim();
                }
                else
                {
                    PageCtrl.ShowMessage(this,"此课程编号不存在！");
                    return;
                }
            }
            else
            {
                PageCtrl.ShowMessage(this,"课程编号不能为空！");
                return;
            }
            this.BindData();
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Reloading the page by script makes the next request a first request, so Page_Load
            // runs its cookie branch and the grid starts empty.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

		/// <summary>
		/// 改变鼠标移动行的颜色
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

		/// <summary>
		/// 排序
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice adds " desc"; a third click compares "xh desc" with
			// "xh", finds them different and goes back to ascending.
			if(ts.IsNull(this.Session["akcjhlrcj_dssort"],"").ToString() == e.SortExpression)
				this.Session["akcjhlrcj_dssort"] = e.SortExpression + " desc";
			else
				this.Session["akcjhlrcj_dssort"] = e.SortExpression;
            this.BindData();
		}

		/// <summary>
		/// True when s parses with decimal.Parse, so "85.5" passes while "abc" or "" fail; the
		/// parsed value is thrown away.
		/// </summary>
		public bool CtypeInt(string s)
		{
			   decimal intValue=0;

				try
				{
					intValue = decimal.Parse(s);
					return true;
				}
				catch
				{
					return false;
				}
		}

		/// <summary>
		/// 数据绑定
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			try
			{
				#region 绑定学期
				
                string txq = "";
                string currxq = "";
                // The current term is the termCode flagged currentxq='1'; rows with no mark
                // preselect it in the term drop-down.
                currxq = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select termCode from py_tabterm  where currentxq='1'"), "").ToString();
                // txq stays "" when the box is empty, which selects the text-box branch below.
                if (this.CourseCodeBox.Text.Trim() != "")
                    txq = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh='" + SqlText(this.CourseCodeBox.Text.Trim()) + "'").ToString();
                // Each call walks every item currently in dgData.Items rather than only e.Item, so
                // earlier rows are set up again each time a row binds.
                foreach (DataGridItem dgi in dgData.Items)
                {
                    DropDownList drpxq = (DropDownList)dgi.FindControl("drpxq");
                    Label lblxq = (Label)dgi.FindControl("lblxq");
                    DropDownList drpcj = (DropDownList)dgi.FindControl("drpCJ");
                    TextBox txtcj = (TextBox)dgi.FindControl("txtcj");
                    // This must agree with the sj check in SaveKc. The drop-down is used only when
                    // sj is "1", and SaveKc reads it only then.
                    if (txq == "1")
                    {
                        if ((drpcj != null) && (txtcj != null))
                        {
                            // Grade levels come from cjlrfs: mc is shown, lrcj is the stored value
                            // that SaveKc saves as the mark.
                            drpcj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select mc,lrcj from cjlrfs");
                            drpcj.DataTextField = "mc";
                            drpcj.DataValueField = "lrcj";
                            drpcj.DataBind();

                            // An existing mark selects the level whose value equals it; with no
                            // mark the first level is chosen.
                            if (txtcj.Text != "")
                            {
                                for (int i = 0; i < drpcj.Items.Count; i++)
                                {
                                    if (drpcj.Items[i].Value == txtcj.Text)
                                        drpcj.Items[i].Selected = true;
                                }
                            }
                            else
                                drpcj.Items[0].Selected = true;
                            txtcj.Visible = false;
                            drpcj.Visible = true;
                        }
                    }
                    else
                    {
                        txtcj.Visible = true;
                        if (drpcj != null) drpcj.Visible = false;
                        // A typed mark below 60 is shown on a red background; a non-numeric text
                        // makes decimal.Parse throw.
                        if (txtcj.Text != "" && decimal.Parse(txtcj.Text) < 60) txtcj.BackColor = Color.Red;
                    }
                    if ((drpxq != null) && (lblxq != null))
                    {
                        // Every row gets the full term list, newest first.
                        drpxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select termCode,termName from py_tabterm order by termCode desc");
                        drpxq.DataTextField = "termName";
                        drpxq.DataValueField = "termCode";
                        drpxq.DataBind();
                        // Without a mark the current term is preselected; with a mark the term
                        // shown in lblxq is selected.
                        if (txtcj.Text == "")
                        {
                            for (int i = 0; i < drpxq.Items.Count; i++)
                            {
                                if (drpxq.Items[i].Value == currxq)
                                    drpxq.Items[i].Selected = true;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < drpxq.Items.Count; i++)
                            {
                                if (drpxq.Items[i].Value == lblxq.Text)
                                    drpxq.Items[i].Selected = true;
                            }
                        }
                    }
                }
				#endregion
			}
			catch
			{}
			
		}


		/// <summary>
		/// 保存学生成绩
		/// </summary>
		/// <param name="tjcs">保存方式（0暂时保存，1提交保存）</param>
		private void SaveKc(string tjcs)
		{
			// For each grid row it builds the mark, credit, pass threshold and derived term, then
			// replaces that student's py_cj row for this course and term. Only SaveKc's sj check
			// picks the input control, in step with dgData_ItemDataBound.
			string termcode="";
			string kslx="";
            string xf = "";
            string xwk = "";
			string cj="";
			string sj="";
			string xnxq="";
			string sqltxt="";

            // Restores the course code that was actually queried before any lookup uses the box.
            if (this.ViewState["akcjh_kcbh"] != null) this.CourseCodeBox.Text = this.ViewState["akcjh_kcbh"].ToString();
            // The department check repeats the one in cmdQuery, since a save is a separate
            // postback.
            string yx = ts.IsNull(this.Session["Gmis_LoginUserYx"], "").ToString();
            if (yx != "")
            {
                if (int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(kcbh) from py_kc where kcbh='" + SqlText(this.CourseCodeBox.Text.Trim()) + "' and  yxsh='" + SqlText(yx) + "' ").ToString()) == 0)
                {
                    PageCtrl.ShowMessage(this, "该课程编号不是本院系课程，请核实！");
                    return;
                }
            }

            // sj is read once for all rows and picks, per row, the text box or the drop-down as
            // the mark's source.
            sj = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh='" + SqlText(this.CourseCodeBox.Text.Trim()) + "'").ToString();
			for(int i=0;i<this.dgData.Items.Count;i++)
			{
				sqltxt="";
				Label lblxh=(Label)this.dgData.Items[i].FindControl("lblxh");
                Label lblxwk = (Label)this.dgData.Items[i].FindControl("lblxwk");
				TextBox txtcj=(TextBox)this.dgData.Items[i].FindControl("txtcj");
                DropDownList drpcj = (DropDownList)this.dgData.Items[i].FindControl("drpCJ");
                DropDownList drpxq = (DropDownList)this.dgData.Items[i].FindControl("drpxq");
                Label lblxq = (Label)this.dgData.Items[i].FindControl("lblxq");
                // Stored in xxxq: whole months from the student's rxrq to the chosen term's
                // begindate, plus 7, integer-divided by 6, or '1' when null. For example, 0 months
                // gives 7/6 = 1 and 12 months gives 19/6 = 3.
                termcode = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,
                    "	select dqxq=isnull((datediff(month,(select rxrq from xj where xh='" + SqlText(lblxh.Text) + "'),(select begindate from py_tabterm where termcode='" + SqlText(drpxq.SelectedValue) + "' ))+7)/6,'1')").ToString();
				try
				{
                    #region 单学期学生成绩
                    // Unless the course's sj is "1", the mark is typed as a number from 0 to 100.
                    // Otherwise it is the value of the grade-level drop-down.
                    if (sj != "1")
					{
                        // A blank mark becomes "0", and such rows are skipped by the write below.
                        if (txtcj.Text == "") txtcj.Text = "0";
						// The first invalid row stops the whole save with a message; rows before
						// it are already written, later rows are not, and the grid is not rebound.
						if(!CtypeInt(txtcj.Text.ToString()) || (decimal.Parse(txtcj.Text)<0) || (decimal.Parse(txtcj.Text)>100))
						{
                            txtcj.BackColor  = Color.YellowGreen;
                            PageCtrl.ShowMessage(this, "考核成绩出现非法数据(绿色标记部分)，请修正!");
							return;
						}
                        else
                        {
                            cj = txtcj.Text.Trim();
                            // "0" maps to kslx "2" and any other valid mark to "1"; "0.0" counts
                            // as non-zero text and is saved with "1".
                            kslx = (cj == "0") ? "2" : "1";
                        }

					}
					else
					{
                        // In drop-down mode the selected lrcj value is the mark, unchecked, with
                        // kslx always "1".
                        cj = drpcj.SelectedValue;
                        kslx = "1";
					}

					/*** 取得课程学分 ***/
					xf=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select  kcxf from py_kc where kcbh='" + SqlText(this.CourseCodeBox.Text.Trim()) + "' "),"").ToString();
					/*** 学位课与非学位课的及格成绩判断 ***/
                    if (lblxwk != null)
                    {

                        // The pass threshold is xwkjgcj when lblxwk is "1" and fxwkjgcj otherwise,
                        // 60 when null.
                        if (lblxwk.Text == "1")
                            xwk = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,
                                " select xwkjgcj from py_kc where kcbh='" + SqlText(this.CourseCodeBox.Text.Trim()) + "'"), "60").ToString();
                        else
                            xwk = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,
                                " select fxwkjgcj from py_kc where kcbh='" + SqlText(this.CourseCodeBox.Text.Trim()) + "'"), "60").ToString();

                        // A mark below the threshold earns no credit: with threshold 60, 45 stores
                        // kcxf "0" and 85 keeps the course credit.
                        if (decimal.Parse(cj) < decimal.Parse(xwk)) 
                            xf = "0";
                    }

					// The save flag is stored in the xwbj column, which BuildSQL reads back as
					// tjbj.
					xnxq=tjcs;
					
					// Only rows whose mark text is not exactly "0" are written; a "0" row leaves
					// any existing py_cj row untouched.
					if(cj.ToString()!="0")
					{
						// The delete and insert run as one batch, so each save replaces the
						// student's row for this course and selected term instead of adding a
						// duplicate.
						sqltxt=sqltxt + "delete from py_cj where xh='"+SqlText(lblxh.Text)+"' and kcbh='"+SqlText(this.CourseCodeBox.Text.Trim())+"' and termCode='"+ SqlText(drpxq.SelectedValue) +"'";
						sqltxt=sqltxt + " insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,xwk,kslx,xwbj,cjsx,xklx)";
						sqltxt=sqltxt + " select '"+SqlText(lblxh.Text)+"','"+SqlText(drpxq.SelectedValue)+"','"+SqlText(termcode)+"','"+SqlText(this.CourseCodeBox.Text)+"','0','"+SqlText(cj)+"','"+SqlText(xf)+"','"+SqlText(lblxwk.Text)+"','"+kslx+"','"+SqlText(xnxq)+"','0','1'";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sqltxt);
					}
                    #endregion
				}
				catch
				{
					// A failing row shows the error message and the loop moves on to the next row.
					PageCtrl.ShowMessage(this,"保存出错！");
				}
			}
			// Reached once the loop finishes, even when some rows hit the error above; the rebind
			// then shows what was stored.
			PageCtrl.ShowMessage(this,"保存成功!");
            BindData();
		}
		#region 审核

        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {
            // Saves with flag "0", which lands in xwbj for every written row.
            this.SubmitFlag = "0";
            this.SaveKc(SubmitFlag);
        }

		#endregion
        /// <summary>
        /// Hands the current filters to the print page through the session keys kcbh, nj and
        /// termcode, then opens it in a new window by startup script.
        /// </summary>
        private void linkPrint_Click(object sender, System.EventArgs e)
        {
            Session["kcbh"] = this.CourseCodeBox.Text.Trim();
            Session["nj"] = this.GradeYearList.SelectedValue;
            Session["termcode"] = this.TermList.SelectedValue;
            Page.RegisterStartupScript("1", "<script language=javascript>window.open('akcjhlrcjprint.aspx')</script>");
        }

       
		/// <summary>
		/// 进入选修课成绩2学期页面
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void Linkbutton3_Click(object sender, System.EventArgs e)
        {
            // Passing true ends the current response right after the redirect.
            this.Page.Response.Redirect("CourseGradeDetailPage.aspx",true);
        }


	}
}
