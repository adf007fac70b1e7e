/*
 * Lets a user enter assessment scores for the students of one class offering, choosing it through
 * cascading dropdowns in the order department, term, course, class. Each list is rebound from SQL
 * filtered on the lists above it, and the last choices are remembered in a cookie. BindData loads
 * the enrolled students and any stored scores into a paged grid and marks scores below the course
 * pass mark. The course's sj flag decides whether scores are typed into a text box or picked from
 * a dropdown. Saving first validates through CheckCj, then deletes and reinserts each student's
 * score row inside one transaction, awards credit when the score reaches the pass mark, and runs a
 * stored procedure for the course.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
namespace Gmis.Grades
{
    using Nsoft.Common;
    /// <summary>
    /// CourseGradeEntryPage3 的摘要说明。
    /// 描 述：
    /// 考核成绩录入
    /// </summary>
    public class CourseGradeEntryPage3 : PageBase
    {

        /// <summary>
        /// The grid is read by cell position: cell 2 is the student number, cell 4 receives the
        /// absence marker, cell 7 holds the enrollment id used when saving, and cell 8 is matched
        /// against dropdown values; columns 5 and 6 are the text-box and dropdown entry columns.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgData;
        #region TwoDropDownList 参数
         LogicLayer.py_cjDetails details = new LogicLayer.py_cjDetails();
        LogicLayer.Grade cj = new LogicLayer.Grade();
        #endregion

        #region Web 窗体设计器生成的代码
        protected System.Web.UI.WebControls.TextBox txtCourseName;
        protected System.Web.UI.WebControls.TextBox txtCourseCode;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.Label lblAverageScore;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.DropDownList drpTerm;
        protected System.Web.UI.WebControls.DropDownList drpClass;
        protected System.Web.UI.WebControls.DropDownList drpCourse;
        protected System.Web.UI.WebControls.DropDownList drpDepartment;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;

        #endregion

        /// <summary>
        /// Lists and grid are bound only on the first request; postbacks keep them through view
        /// state and rebind only inside the event handlers.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!this.Page.IsPostBack)
            {
                this.BindDropYx();
                this.BindData();
            }
        }
        #region 院系、学期、课程、班级下拉列表的绑定
        /// <summary>
        /// Lists departments whose code starts with the logged-in user's department code from
        /// session, so a prefix "01" matches "01" and "0101".
        /// </summary>
        private void BindDropYx()
        {
            string sql = "select * from py_xs where xsbh like @yx + '%' order by xsbh";
            drpDepartment.DataSource = QueryDataSet(sql, new SqlParameter("@yx", Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
            drpDepartment.DataTextField = "xsmc";
            drpDepartment.DataValueField = "xsbh";
            drpDepartment.DataBind();

            //Cookies
            HttpCookie objCookie = Request.Cookies["xls_cjlr_kc"];
            if (objCookie != null)
            {
                // The department is restored before the dependent lists are bound, because their
                // queries filter on drpDepartment.SelectedValue.
                PageCtrl.SetDrpValue(drpDepartment, objCookie.Values["yx"]);
            }
            // Term must be bound before course and course before class, since each query reads the
            // SelectedValue of the list above it; BindDropXq itself cascades into BindDropKc and
            // BindDropBj.
            this.BindDropXq();
            this.BindDropKc();
            this.BindDropBj();
        }
        /// <summary>
        /// Lists courses offered in the selected term and department whose course maps to a student
        /// category with xsfl starting with '2'; distinct collapses several class offerings of one
        /// course into one entry showing code and name.
        /// </summary>
        private void BindDropKc()
        {
            drpCourse.DataSource = QueryDataSet("select distinct kcbh,kcbh+' '+kcmc as kcmc from  py_kkbj where termcode=@termcode and yx=@yx and kcbh in (select kcbh from py_kc_xslb where xslb in (select xslbm from dm_xslb where xsfl like '2%') )  ",
                new SqlParameter("@termcode", drpTerm.SelectedValue),
                new SqlParameter("@yx", drpDepartment.SelectedValue)).Tables[0].DefaultView;
            drpCourse.DataTextField = "kcmc";
            drpCourse.DataValueField = "kcbh";
            drpCourse.DataBind();

            //Cookies
            HttpCookie objCookie = Request.Cookies["xls_cjlr_kc"];
            if (objCookie != null)
            {
                PageCtrl.SetDrpValue(drpCourse, objCookie.Values["kc"]);
            }
            this.BindDropBj();
        }
        private void BindDropBj()
        {
            drpClass.DataSource = QueryDataSet("select id,bjmc from py_kkbj where termcode=@termcode and kcbh=@kcbh and yx=@yx",
                new SqlParameter("@termcode", drpTerm.SelectedValue),
                new SqlParameter("@kcbh", drpCourse.SelectedValue),
                new SqlParameter("@yx", drpDepartment.SelectedValue)).Tables[0].DefaultView;
            drpClass.DataTextField = "bjmc";
            drpClass.DataValueField = "id";
            drpClass.DataBind();
        }
        /// <summary>
        /// Terms are limited to those with at least one offering in the department and sorted
        /// newest first, so after DataBind the first and selected entry is the latest term.
        /// </summary>
        private void BindDropXq()
        {
            string sql = "select termcode,termname from py_tabterm where termcode in(select termcode from py_kkbj where yx=@yx) order by termcode desc ";
            drpTerm.DataSource = QueryDataSet(sql, new SqlParameter("@yx", drpDepartment.SelectedValue)).Tables[0].DefaultView;
            drpTerm.DataTextField = "termname";
            drpTerm.DataValueField = "termcode";
            drpTerm.DataBind();
            this.BindDropKc();

        }
        #endregion

        #region 成绩录入显示区域的设置

        /// <summary>
        /// Loads the selected class's students into the grid, then colours scores against the pass
        /// mark and chooses the entry column.
        /// </summary>
        private void BindData()
        {
            // @bjid is always supplied; when no class is selected BuildSQL uses "where 1=2", so
            // the view is empty.
            DataView dv = QueryDataSet(BuildSQL(), new SqlParameter("@bjid", drpClass.SelectedValue)).Tables[0].DefaultView;
            // The count covers every row of the class, not only the current page.
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"], "0").ToString());
            dgData.PageSize = int.Parse(Nsoft.Common.PageBase.sPageSize);
            dgData.DataSource = dv;
            // If the stored page index is beyond the data, for example index 5 when 45 rows at 20
            // per page give 3 pages, DataBind throws and the catch retries on the last page, index
            // 2.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();

            }
            //该段代码用于为不及格成绩的学生的考核成绩设置为红色。
            string xwkjgcj="";
            string xh="";
            // The pass mark is chosen per student: a py_pyjh row with xklx "1" uses the course's
            // xwkjgcj, anything else its fxwkjgcj, and a null value defaults to 60.
            for (int i = 0; i < dgData.Items.Count; i++)
            {
                TextBox txtCJ = (TextBox)dgData.Items[i].FindControl("txtCJ");
                xh = dgData.Items[i].Cells[2].Text;
                if (ts.IsNull(QueryScalar("select xklx from py_pyjh where xh=@xh and kcbh=@kcbh", new SqlParameter("@xh", xh), new SqlParameter("@kcbh", drpCourse.SelectedValue)), "").ToString() == "1")
                    xwkjgcj = ts.IsNull(QueryScalar("select xwkjgcj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", drpCourse.SelectedValue)), "60").ToString();
                else
                    xwkjgcj = ts.IsNull(QueryScalar("select fxwkjgcj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", drpCourse.SelectedValue)), "60").ToString();
                if (txtCJ != null)
                {
                    if (txtCJ.Text != "")
                    {
                        // With a pass mark of 60, 59 turns red, 60 stays white and 0 stays white,
                        // since a zero is shown as an absence instead of a failure.
                        if (decimal.Parse(txtCJ.Text) < decimal.Parse(xwkjgcj) && decimal.Parse(txtCJ.Text) > 0)
                            txtCJ.BackColor = Color.Red;
                        else
                            txtCJ.BackColor = Color.White;
                        // Only a score written exactly as "0" replaces the name cell with the red
                        // marker 旷考.
                        if (txtCJ.Text == "0" || txtCJ.Text == "")
                        {
                            dgData.Items[i].Cells[4].ForeColor = System.Drawing.Color.Red;
                            dgData.Items[i].Cells[4].Text = "旷考";
                        }
                    }

                }
            }
            //-----------------------以上为显示方式设置部分。

            //设置是否显示提交成绩方式。
            string sj = ts.IsNull(QueryScalar("select sj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", drpCourse.SelectedValue)), "").ToString();
            // sj "1" shows the dropdown column and hides the text box column; any other value,
            // including a null sj read as "", shows the text box.
            if (sj.ToString() == "1")
            {
                dgData.Columns[5].Visible = false;
                dgData.Columns[6].Visible = true;
            }
            else
            {
                dgData.Columns[5].Visible = true;
                dgData.Columns[6].Visible = false;
            }
        }
        /// <summary>
        /// Besides building the query, each call writes the selection cookie. The left joins keep
        /// students who have no score row yet, with null cj and cjsx, and only students whose xsfl
        /// starts with '2' are listed, ordered by student number.
        /// </summary>
        public string BuildSQL()
        {
            SaveSelCookie();
            string strOut = "select a.id,a.xh,b.xm,b.yxsh,b.zydm,a.lb,a.bjid,c.cj,d.cjsx from py_kkbj_xkjg a ";
            strOut += " join xj b on a.xh=b.xh ";
            strOut += " left outer join py_cj c on a.bjid=c.bjid and a.xh=c.xh ";
            strOut += " left outer join dm_cjsx d on c.kslx=d.cjsxm";
            if (drpClass.SelectedValue != "")
                strOut = strOut + " where  a.bjid=@bjid";
            else
                strOut += " where 1=2 ";
            strOut += " and b.xsfl like '2%'";
            return strOut + " order by a.xh";
        }
        #endregion

        #region WebForm2

        /// <summary>
        /// Event handlers are wired before base.OnInit so they are in place before view state and
        /// postback events are processed.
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
            this.drpDepartment.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.drpTerm.SelectedIndexChanged += new System.EventHandler(this.droxq_SelectedIndexChanged);
            this.drpCourse.SelectedIndexChanged += new System.EventHandler(this.drpkc_SelectedIndexChanged);
            this.drpClass.SelectedIndexChanged += new System.EventHandler(this.drpbj_SelectedIndexChanged);
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colour.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// Saves every row of the current grid page in one transaction and then recomputes credits
        /// for the course.
        /// </summary>
        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {
            int intRow = 0;
            string Kslx = "";
            // CheckCj also turns empty text boxes into "0", which lets decimal.Parse below succeed
            // for blank entries.
            if (!this.CheckCj())
                return;
            LogicLayer.py_kkbjDetails bjDetails = new LogicLayer.py_kkbjDetails();
            LogicLayer.ClassOfferingLogic bj = new ClassOfferingLogic();
            py_kkbj_xkjgDetails xkjgDetails;
            xjDetails xsDetails;
            ClassEnrollmentLogic kkbj_xkjg = new ClassEnrollmentLogic();
            Student2 xs = new Student2();
            // QueryScalar calls inside the loop run on their own connections outside this
            // transaction; only QueryTable and the ExecuteNonQuery calls use it.
            SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                string sj=QueryScalar("select sj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", drpCourse.SelectedValue)).ToString();
                string cj="";
                for (; intRow < dgData.Items.Count; intRow++)
                {

                    TextBox txtCJ = (TextBox)dgData.Items[intRow].FindControl("txtCJ");
                    DropDownList drpCJ = (DropDownList)dgData.Items[intRow].FindControl("drpCJ");
                    // For dropdown courses the chosen value is the score and kslx is "1"; for
                    // typed scores a zero gives kslx "2" and any other value "1".
                    if (sj.ToString() == "1")
                    {
                        cj = drpCJ.SelectedValue;
                        Kslx = "1";
                    }
                    else
                    {
                        cj = txtCJ.Text;
                        Kslx = decimal.Parse(txtCJ.Text) == 0 ? "2" : "1";
                    }
                    // The enrollment id from cell 7 leads to the enrollment record, then to its
                    // class offering and its student.
                    xkjgDetails = kkbj_xkjg.GetDetails(dgData.Items[intRow].Cells[7].Text);
                    bjDetails = bj.GetDetails(xkjgDetails.bjid);
                    xsDetails = xs.GetDetails(xkjgDetails.xh);
                    DataTable dt = QueryTable(tran, "select * from py_pyjh where xh=@xh and kcbh=@kcbh",
                        new SqlParameter("@xh", (object)xkjgDetails.xh ?? ""),
                        new SqlParameter("@kcbh", (object)bjDetails.kcbh ?? ""));
                    string xxxq = "";
                    string xwkjgcj = "";
                    // The study term comes from the student's plan row for this course if one
                    // exists, otherwise from the student's current term dqxq.
                    if (dt.Rows.Count == 0)
                        xxxq = QueryScalar("select dqxq from xj where xh=@xh", new SqlParameter("@xh", (object)xkjgDetails.xh ?? "")).ToString();
                    else
                        xxxq = dt.Rows[0]["xxxq"].ToString();

                    // Same pass-mark choice as in BindData, here keyed by the offering's course
                    // code.
                    if (ts.IsNull(QueryScalar("select xklx from py_pyjh where xh=@xh and kcbh=@kcbh", new SqlParameter("@xh", (object)xkjgDetails.xh ?? ""), new SqlParameter("@kcbh", (object)bjDetails.kcbh ?? "")), "").ToString() == "1")
                        xwkjgcj = ts.IsNull(QueryScalar("select xwkjgcj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", (object)bjDetails.kcbh ?? "")), "60").ToString();
                    else
                        xwkjgcj = ts.IsNull(QueryScalar("select fxwkjgcj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", (object)bjDetails.kcbh ?? "")), "60").ToString();
                    // Delete and insert run as one batch, so saving again replaces the student's
                    // score for this course and term instead of adding a second row; cjsx is
                    // always stored as '0'.
                    string strsql = "delete from py_cj where xh=@xh and kcbh=@kcbh and termcode=@termcode ";
                    strsql += " insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,xwbj,xwk) values ";
                    strsql += " (@xh,@termcode,@xxxq,@kcbh,@bjid,@cj,@kcxf,'0',@kslx,@xklx,@xwbj,@xwk)";
                    SqlParameter[] cjParameters = new SqlParameter[11];
                    cjParameters[0] = new SqlParameter("@xh", (object)xkjgDetails.xh ?? "");
                    cjParameters[1] = new SqlParameter("@kcbh", (object)bjDetails.kcbh ?? "");
                    cjParameters[2] = new SqlParameter("@termcode", drpTerm.SelectedValue);
                    cjParameters[3] = new SqlParameter("@xxxq", xxxq);
                    cjParameters[4] = new SqlParameter("@bjid", xkjgDetails.bjid);
                    cjParameters[5] = new SqlParameter("@cj", decimal.Parse(cj));
                    // Full course credit is given only when the score reaches the pass mark: with
                    // pass mark 60 and credit 3, a score of 75 stores 3 and 59 stores 0.
                    cjParameters[6] = new SqlParameter("@kcxf", decimal.Parse(cj) >= decimal.Parse(xwkjgcj) ? decimal.Parse(bjDetails.kcxf) : 0m);
                    cjParameters[7] = new SqlParameter("@kslx", Kslx);
                    cjParameters[8] = new SqlParameter("@xklx", (object)xkjgDetails.lb ?? "");
                    cjParameters[9] = new SqlParameter("@xwbj", decimal.Parse(bjDetails.kcxf) > 0 ? "1" : "0");
                    // xwk takes the plan row's xklx, or "0" when the student has no plan row for
                    // the course.
                    cjParameters[10] = new SqlParameter("@xwk", dt.Rows.Count > 0 ? dt.Rows[0]["xklx"].ToString() : "0");
                    GmisData.SqlData.ExecuteNonQuery(tran, CommandType.Text, strsql, cjParameters);
                }
                // CheckCj rejects an empty grid, so the loop has run at least once and bjDetails
                // holds the last row's offering, whose course code is passed to the procedure.
                SqlParameter[] sparameter = new SqlParameter[2];
                sparameter[0] = new SqlParameter("@termcode", SqlDbType.Int);
                sparameter[0].Value = drpTerm.SelectedValue;
                sparameter[1] = new SqlParameter("@kcbh1", SqlDbType.VarChar);
                sparameter[1].Value = bjDetails.kcbh;
                GmisData.SqlData.ExecuteNonQuery(tran, CommandType.StoredProcedure, "p_py_gghxfjs_kc", sparameter);
                tran.Commit();
                PageCtrl.ShowMessage(this, "保存成功");
                //为重修学生单独更新考试类型。
                string updateKslx = "update py_cj set kslx='5' where bjid=@bjid and  xh+kcbh+convert(varchar,termcode) in(select xh+kcbh+convert(varchar,xqbh) from py_cxxsjl where bz='5') ";
                updateKslx += " update py_cj set kslx='6' where bjid=@bjid and  xh+kcbh+convert(varchar,termcode) in(select xh+kcbh+convert(varchar,xqbh) from py_cxxsjl where bz='6') ";
                ExecuteText(updateKslx, new SqlParameter("@bjid", drpClass.SelectedValue));

            }
            catch (Exception TransException)
            {
                // Rollback undoes every delete and insert of this save along with the procedure's
                // changes.
                tran.Rollback();
                PageCtrl.ShowMessage(this, "保存出错!错误信息:" + TransException.Message);
            }
            finally
            {
                conn.Close();
            }
            // The grid is rebound whether the save succeeded or failed, so it shows what is stored
            // in the database.
            BindData();
        }
        /// <summary>
        /// Each call opens a fresh connection; the adapter opens and closes it itself.
        /// </summary>
        private DataSet QueryDataSet(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                DataSet ds = new DataSet();
                new SqlDataAdapter(cmd).Fill(ds);
                return ds;
            }
        }
        /// <summary>
        /// Runs on the transaction's connection, so reads see rows already written earlier in the
        /// same save.
        /// </summary>
        private DataTable QueryTable(SqlTransaction tran, string sql, params SqlParameter[] parameters)
        {
            using (SqlCommand cmd = new SqlCommand(sql, tran.Connection, tran))
            {
                cmd.Parameters.AddRange(parameters);
                DataTable dt = new DataTable();
                new SqlDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }
        /// <summary>
        /// Returns the first column of the first row, or null when no row matches; callers pass the
        /// result through ts.IsNull with a default.
        /// </summary>
        private object QueryScalar(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }
        private void ExecuteText(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Returns true whenever decimal.Parse succeeds, so "12.5" is accepted while "abc" and ""
        /// are not.
        /// </summary>
        public bool CtypeInt(string s)
        {
            decimal dec = 0;
            try
            {
                dec = decimal.Parse(s);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs once per bound item and repeats the pass-mark lookup for that student.
        /// </summary>
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            TextBox txtCJ = (TextBox)e.Item.FindControl("txtcj");
            DropDownList drpCJ = (DropDownList)e.Item.FindControl("drpCJ");
            string xh = e.Item.Cells[2].Text;
            string xwkjgcj = "";
            if (ts.IsNull(QueryScalar("select xklx from py_pyjh where xh=@xh and kcbh=@kcbh", new SqlParameter("@xh", xh), new SqlParameter("@kcbh", drpCourse.SelectedValue)), "").ToString() == "1")
                xwkjgcj = ts.IsNull(QueryScalar("select xwkjgcj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", drpCourse.SelectedValue)), "60").ToString();
            else
                xwkjgcj = ts.IsNull(QueryScalar("select fxwkjgcj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", drpCourse.SelectedValue)), "60").ToString();

            if (txtCJ != null)
            {

                // Changes the Enter key code 13 to 9 (Tab) on the client, so Enter moves to the
                // next box instead of submitting the form in browsers that allow the change.
                txtCJ.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
                try
                {
                    // A blank or non-numeric score makes decimal.Parse throw; the empty catch
                    // leaves the default colour. Items whose cell 6 is "3" get a red name cell.
                    if (decimal.Parse(txtCJ.Text) < decimal.Parse(xwkjgcj))
                        if (decimal.Parse(txtCJ.Text) != 0)
                        txtCJ.BackColor = Color.Red;
                    if (e.Item.Cells[6].Text == "3")
                        e.Item.Cells[4].ForeColor = System.Drawing.Color.Red;
                }
                catch
                {
                }
            }
            if (drpCJ != null)
            {
                // The score options are read from cjlrfs for every row, showing mc and storing
                // lrcj.
                drpCJ.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select mc,lrcj from cjlrfs");
                drpCJ.DataTextField = "mc";
                drpCJ.DataValueField = "lrcj";
                drpCJ.DataBind();
            }
            try
            {

                // Selects the option whose value equals the stored cjsx in cell 8; items without a
                // drpCJ, such as header and footer, throw here and the catch skips them.
                for (int i = 0; i < drpCJ.Items.Count; i++)
                {
                    if (drpCJ.Items[i].Value == e.Item.Cells[8].Text)
                        drpCJ.Items[i].Selected = true;

                }
            }
            catch { }


        }

        /// <summary>
        /// Only validates and shows the average, without saving.
        /// </summary>
        private void Linkbutton1_Click(object sender, System.EventArgs e)
        {
            this.CheckCj();
        }
        /// <summary>
        /// Validates typed scores and shows their average; it returns false for an empty grid or at
        /// the first invalid score, which stops a save.
        /// </summary>
        private bool CheckCj()
        {
            if (this.dgData.Items.Count <= 0)
                return false;
            decimal cjsum = 0;
            decimal cjavg = 0;
            int j = 0;

            for (int i = 0; i < dgData.Items.Count; i++)
            {
                TextBox txtCJ = (TextBox)this.dgData.Items[i].FindControl("txtCJ");
                DropDownList drpCJ = (DropDownList)dgData.Items[i].FindControl("drpCJ");
                string sj = QueryScalar("select sj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", drpCourse.SelectedValue)).ToString();
                // Only courses whose sj is "0" are checked; for other values nothing is validated,
                // the average stays 0 and true is returned.
                if (sj == "0")
                {
                    txtCJ.Text = txtCJ.Text == "" ? "0" : txtCJ.Text;
                    cjsum += this.CtypeInt(txtCJ.Text) ? decimal.Parse(txtCJ.Text) : 0;

                    TextBox valtxtCJ = (TextBox)dgData.Items[i].FindControl("txtCJ");
                    // CtypeInt runs first, so the decimal.Parse calls are reached only for text
                    // that parses; a score outside 0–100 is marked and stops the check.
                    if (!this.CtypeInt(valtxtCJ.Text) || decimal.Parse(valtxtCJ.Text) < 0 || decimal.Parse(valtxtCJ.Text) > 100)
                    {
                        valtxtCJ.BackColor = System.Drawing.Color.YellowGreen;
                        PageCtrl.ShowMessage(this, "考核成绩出现非法数据(绿色标记部分)，请修正!");
                        return false;
                    }
                    else
                    {
                        // This check uses a fixed 60 rather than the course's pass mark.
                        if (decimal.Parse(valtxtCJ.Text) < 60 && decimal.Parse(valtxtCJ.Text) > 0)
                            valtxtCJ.BackColor = System.Drawing.Color.Red;
                        else
                            valtxtCJ.BackColor = System.Drawing.Color.White;
                        if (valtxtCJ.Text == "0" || valtxtCJ.Text == "")
                        {
                            dgData.Items[i].Cells[4].ForeColor = System.Drawing.Color.Red;
                            dgData.Items[i].Cells[4].Text = "旷考";
                        }
                            
                    }

                    if (txtCJ.Text == "" || txtCJ.Text == "0")
                        j += 1;
                }


            }
            // Zero scores are left out of the average: 80, 70 and 0 give sum 150 over 2 students,
            // 75.00; if every score is zero the average stays 0.
            if (this.dgData.Items.Count - j > 0)
                cjavg = Math.Round(cjsum / (this.dgData.Items.Count - j), 2);
            lblAverageScore.Text = "    平均成绩:" + cjavg.ToString() + "分";
            return true;

        }

        /// <summary>
        /// Rebinding the terms cascades to courses and classes before the grid is reloaded.
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.BindDropXq();
            this.BindData();
        }

        /// <summary>
        /// Rebinds the classes for the new course with the same query as BindDropBj, then reloads
        /// the grid.
        /// </summary>
        private void drpkc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Like BindDropBj, this query filters by department.
            drpClass.DataSource = QueryDataSet("select id,bjmc from py_kkbj where termcode=@termcode and kcbh=@kcbh and yx=@yx",
                new SqlParameter("@termcode", drpTerm.SelectedValue),
                new SqlParameter("@kcbh", drpCourse.SelectedValue),
                new SqlParameter("@yx", drpDepartment.SelectedValue)).Tables[0].DefaultView;
            drpClass.DataTextField = "bjmc";
            drpClass.DataValueField = "id";
            drpClass.DataBind();
            this.BindData();
        }
        //本函数的目的在于保存查询条件的cookies，是为了用户习惯性设置的第二次使用而设置的。
        private void SaveSelCookie()
        {
            // No Expires is set, so the browser keeps the cookie only for the current session.
            HttpCookie objCookie = new HttpCookie("xls_cjlr_kc");
            objCookie.Values.Add("yx", drpDepartment.SelectedValue);
            objCookie.Values.Add("kc", drpCourse.SelectedValue);
            objCookie.Values.Add("bj", drpClass.SelectedValue);
            Response.AppendCookie(objCookie);
        }

        /// <summary>
        /// A new term changes the offered courses and classes, so both are rebound before the grid.
        /// </summary>
        private void droxq_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.BindDropKc();
            this.BindData();
        }

        private void drpbj_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.BindData();
        }





    }
}
