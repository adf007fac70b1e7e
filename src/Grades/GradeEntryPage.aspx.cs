/*
 * Serves a page where a user looks up one student by the number typed into StudentIdBox and enters
 * course grades in two grids. dgData lists each py_pyjh row for that student with the grade from
 * the earliest xxxq on record. dgData1 lists only courses whose jlcs is '2', with the grade from
 * the latest xxxq. cmdQuery checks the number before BindData runs the BuildSQL and BuildSQL1
 * queries and fills the credit labels. Each grid's ItemDataBound handler sets up a grade dropdown
 * or text box and a term dropdown on every row. SaveKc and SaveKc1 then walk those rows, validate
 * each grade, replace its py_cj row in one transaction and rebind; each grid's sort order is kept
 * in session state.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Grades
{
    public class GradeEntryPage : PageBase
    {
        #region Server Control Definition
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        /// <summary>
        /// Main grid, filled from BuildSQL; its template rows carry the lblkcbh, drpxq, lblxq,
        /// drpCJ, txtcj, lblxh, lblxwk and lblbjid controls that the bind and save code look up by
        /// ID.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label CourseNameLabel;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.DropDownList CourseDropDown;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        /// <summary>
        /// Holds the result of p_xscjcx_proc from the latest BindData call; only its third table is
        /// read.
        /// </summary>
        protected System.Data.DataSet dsXsInfo;
        /// <summary>
        /// The student number every query filters on; it is trimmed before use in parameters and
        /// checks.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox StudentIdBox;
        protected System.Web.UI.WebControls.Label DegreeCreditsLabel;
        protected System.Web.UI.WebControls.Label MinimumCreditsLabel;
        protected System.Web.UI.WebControls.HyperLink Hyperlink1;
        protected System.Web.UI.WebControls.Label EarnedCreditsLabel1;
        protected System.Web.UI.WebControls.Label EarnedCreditsLabel;
        /// <summary>
        /// Second grid, filled from BuildSQL1; its row controls use the same IDs as dgData's with a
        /// "1" suffix (lblxwk12 for the degree flag).
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgData1;
        protected System.Web.UI.WebControls.Label StudentNameLabel;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label DegreeSummaryLabel;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.LinkButton Save;
        protected System.Web.UI.WebControls.LinkButton Linkbutton3;
        /// <summary>
        /// Set to "0" by the save buttons and passed to the save routines, which write it to
        /// py_cj.xwbj.
        /// </summary>
        protected string SubmitFlag;
        #endregion

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches all event handlers before base.OnInit runs, so they are
        /// registered before postback events and Load are raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.ItemDataBound += new DataGridItemEventHandler(dgData_ItemDataBound);
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
            this.dgData1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData1_ItemCreated);
            this.dgData1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData1_SortCommand);
            this.dgData1.ItemDataBound += new DataGridItemEventHandler(dgData1_ItemDataBound);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Nothing is bound on load; after a postback the grids show what view state restored until
        /// a handler calls BindData.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Builds a new one-parameter array on each call, so every query gets its own SqlParameter
        /// objects; ADO.NET does not let one SqlParameter sit in two commands' collections at once.
        /// </summary>
        private SqlParameter[] XhParams()
        {
            return new SqlParameter[1]{
                new SqlParameter("@xh", StudentIdBox.Text.Trim())
            };
        }

        /// <summary>
        /// Refreshes everything on the page for the student in StudentIdBox: both grids, the name,
        /// the grade-row count, the earned-credit labels and the minimum-credit label. It is called
        /// after a query, a sort and a save, and both grids are always rebound together.
        /// </summary>
        private void BindData()
        {
            // DefaultView is used so the session-held sort string can be applied to the rows
            // before binding.
            DataView tb = SqlData.ExecuteDataset (DbConfig.GetSetting (),
                CommandType.Text,
                BuildSQL(false), XhParams()).Tables[0].DefaultView;

            // The name is taken from the first grid row; when the student has no plan rows, the
            // label keeps its earlier text.
            if (tb.Count > 0)
                StudentNameLabel.Text = tb.Table.Rows[0]["xm"].ToString();
            // Counts every py_cj row for the student, including both terms of a two-term course,
            // so it can exceed the number of rows in dgData.
            lblNum.Text = "(共:" + SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from py_cj where xh=@xh ", XhParams()).ToString() + "条)";
            // An empty string means no sort, leaving the ORDER BY from BuildSQL in effect.
            tb.Sort = ts.IsNull(Session["apyjhlrcj1_dssort"],"").ToString();
            dgData.DataSource = tb;
            try
            {
                dgData.DataBind();
            }
            catch 
            {
                // If binding fails, for example because the kept page index is beyond the new page
                // count after the data shrank, the grid moves to its last page and binds once
                // more; a second failure is not caught here.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            // Same binding pattern as above for the second grid, with its own session sort key.
            DataView tb1 = SqlData.ExecuteDataset(DbConfig.GetSetting(),
                CommandType.Text,
                BuildSQL1(false), XhParams()).Tables[0].DefaultView;
            tb1.Sort = ts.IsNull(Session["apyjhlrcj11_dssort"], "").ToString();
            dgData1.DataSource = tb1;
            try
            {
                dgData1.DataBind();
            }
            catch
            {
                dgData1.CurrentPageIndex = dgData1.PageCount - 1;
                dgData1.DataBind();
            }

            // Built with an explicit VarChar type and the value set afterwards, unlike XhParams;
            // the effect is the same student-number filter for the stored procedure.
            SqlParameter[] parms1 = new SqlParameter[1]{
															   new SqlParameter("@xh",SqlDbType.VarChar)												 
														   };
            parms1[0].Value = StudentIdBox.Text.Trim();
            //添加扩展信息列 进度状况
            dsXsInfo = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc", parms1);
            // Only the third result set (index 2) is read; when it has no rows, both credit labels
            // keep their previous text.
            if (dsXsInfo.Tables[2].Rows.Count > 0)
            {
                //修满学分
                DegreeCreditsLabel.Text = "已修总学分：<font color=red>" + dsXsInfo.Tables[2].Rows[0]["yxzxf"] + "</font>";
                DegreeSummaryLabel.Text = "学位课学分：<font color=red>" + dsXsInfo.Tables[2].Rows[0]["yxxwxf"] + "</font>" + " 非学位课学分：<font color=red>" + dsXsInfo.Tables[2].Rows[0]["yxfxwxf"] + "</font>";
            }
            //专业要求
            string strzydm = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
                                    CommandType.Text,
                                    "select zydm from xj where xh=@xh", XhParams()), "").ToString();
            // Each column of the student's xj row is fetched by its own scalar query; a missing
            // row or NULL value becomes an empty string through ts.IsNull.
            string strxsfl = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
                                    CommandType.Text,
                                    "select xsfl from xj where xh=@xh", XhParams()), "").ToString();
            string strnj = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
                                    CommandType.Text,
                                    "select nj from xj where xh=@xh", XhParams()), "").ToString();
            string stryxsh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
                                    CommandType.Text,
                                    "select yxsh from xj where xh=@xh", XhParams()), "").ToString();
            // Finds the py_pyfa_m row matching the student's zydm, xsfl and yxsh, with the xj
            // column nj matched against nd.
            string strSQL = "select * from py_pyfa_m where zydm=@zydm and xsfl=@xsfl and nd=@nd and yxsh=@yxsh";
            SqlParameter[] parms2 = new SqlParameter[4]{
                new SqlParameter("@zydm", strzydm.ToString()),
                new SqlParameter("@xsfl", strxsfl.ToString()),
                new SqlParameter("@nd", strnj.ToString()),
                new SqlParameter("@yxsh", stryxsh.ToString())
            };
            DataTable tbzyyj = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSQL, parms2).Tables[0];
            // When no matching row exists, MinimumCreditsLabel is left as it was.
            if (tbzyyj.Rows.Count > 0)
            {
                MinimumCreditsLabel.Text = " 专业最低要求(学位分:<font color=red>" + tbzyyj.Rows[0]["xwxf"] + "</font> 总学分:<font color=red>" + tbzyyj.Rows[0]["zxf"] + "</font>)";
            }                                  
        }

        public string BuildSQL(Boolean print)
        {
            // For courses with jlcs '2', kcxf is NULL unless syspara.xxdm equals the listed code,
            // in which case it is left(d.kcxf/2,3), the first three characters of half the credit.
            // Every other course shows d.kcxf as stored. A missing jlcs counts as 1.
            string strSQL = " select a.id,a.xh,c.xm,a.kcbh,b.kcmc,case when isnull(b.jlcs,1)='2' and (select isnull(xxdm,0) from syspara )!='10273' then null  when isnull(b.jlcs,1)='2'and (select isnull(xxdm,0) from syspara )='10273'  then left(d.kcxf/2,3)  else d.kcxf end kcxf,a.xklx,d.termcode,isnull(d.bjid,0) bjid,";
            strSQL = strSQL + "case a.xklx when '1' then'是' else '否' end xwk,d.xxxq,a.kclx,";
            strSQL = strSQL + " d.cj,a.bz,isnull(d.xwbj,0) as tjbj,case when isnull(b.jlcs,1)='2' then  '两学期' else '一学期' end ssxqs    ";
            strSQL = strSQL + " from py_pyjh a ";
            strSQL = strSQL + " left join py_kc b on a.kcbh=b.kcbh";
            // The grade row joined is the one with the smallest xxxq for that student and course;
            // with no grade row, the d columns are NULL and the row still appears.
            strSQL = strSQL + " left outer join py_cj d on a.xh=d.xh and a.kcbh=d.kcbh and d.xxxq=(select min(xxxq) from py_cj where xh=a.xh and kcbh=a.kcbh ) ";
            // The xj join is left, but the later status filter drops plan rows whose xj row is
            // missing or whose status is not '1'.
            strSQL = strSQL + " left join xj c on a.xh=c.xh   where 1=1 ";
            strSQL = strSQL + " and a.xh=@xh";
            strSQL = strSQL + " and c.status='1' ";

            // Rows with the higher xklx come first, then rows are ordered by course number.
            strSQL = strSQL + "   order by a.xklx desc,a.kcbh";
            return strSQL;
        }
        /// <summary>
        /// Returns the SQL for dgData1: the same columns as BuildSQL, restricted to courses whose
        /// jlcs is '2' and joined to the grade row with the largest xxxq.
        /// </summary>
        public string BuildSQL1(Boolean print)
        {
            // When the student has fewer than two py_cj rows for the course, kcxf, termcode, xxxq
            // and cj are NULL, so a course with only its first term recorded shows an empty
            // second-term row. With exactly two rows and the listed syspara code, kcxf is halved
            // as in BuildSQL.
            string strSQL = " select a.id,a.xh,c.xm,a.kcbh,b.kcmc,case when (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh )<'2' and (select isnull(xxdm,0) from syspara )!='10273'  then null when (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh )<'2' and (select isnull(xxdm,0) from syspara )='10273'  then null when (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh )='2' and (select isnull(xxdm,0) from syspara )='10273'  then left(d.kcxf/2,3) else d.kcxf end kcxf,a.xklx,case when (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh )<'2'  then null else d.termcode end termcode, isnull(d.bjid,0) bjid,";
            strSQL = strSQL + "case a.xklx when '1' then'是' else '否' end xwk, case when (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh )<'2'  then null else d.xxxq end xxxq,a.kclx,";
            strSQL = strSQL + " case when (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh )<'2'  then null else d.cj end cj,a.bz,isnull(d.xwbj,0) as tjbj,case when isnull(b.jlcs,0)='2' then  '两学期' else '一学期' end ssxqs    ";
            strSQL = strSQL + " from py_pyjh a ";
            strSQL = strSQL + " left join py_kc b on a.kcbh=b.kcbh";
            // Joining on max(xxxq) means that with two grade rows this grid shows the later one,
            // while dgData shows the earlier one.
            strSQL = strSQL + " left outer join py_cj d on a.xh=d.xh and a.kcbh=d.kcbh and d.xxxq=(select max(xxxq) from py_cj where xh=a.xh and kcbh=a.kcbh )";
            strSQL = strSQL + " left join xj c on a.xh=c.xh   where 1=1 ";
            strSQL = strSQL + " and a.xh=@xh";
            strSQL = strSQL + " and c.status='1' and isnull(b.jlcs,1)='2'  ";
            strSQL = strSQL + "   order by a.xklx desc,a.kcbh";
            return strSQL;
        }

        /// <summary>
        /// Checks, in this order, that the number is not blank, that an xj row with status '1'
        /// exists for it, and, when the session holds Gmis_LoginUserYx, that the student's yxsh
        /// matches it. Only then does it bind. Each failed check shows a message and returns
        /// without rebinding.
        /// </summary>
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //判断学号是否存在

            if (StudentIdBox.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "学号不能为空！");
                return;
            }

            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(xh) from xj where xh=@xh and status='1' ", XhParams()).ToString() == "0")
            {
                PageCtrl.ShowMessage(this, "输入的学号不存在,请核对！");
                return;
            }
            else
            {
                // An empty or missing session value skips the department check entirely.
                if (ts.IsNull(Session["Gmis_LoginUserYx"], "").ToString() != "")
                {
                    SqlParameter[] parmsYx = new SqlParameter[2]{
                        new SqlParameter("@xh", StudentIdBox.Text.Trim()),
                        new SqlParameter("@yxsh", ts.IsNull(Session["Gmis_LoginUserYx"], "").ToString())
                    };
                    // The session value is matched with LIKE, so any % or _ it contains acts as a
                    // wildcard; without them it is an exact match.
                    if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(xh) from xj where xh=@xh and status='1' and yxsh like @yxsh ", parmsYx).ToString() == "0")
                    {
                        PageCtrl.ShowMessage(this, "输入的学号不是本院系的学生,请核对！");
                        return;
                    }
                }
            }
                                  
            BindData();


        }

        /// <summary>
        /// Reloads the page at its path with a client-side redirect, dropping the query string and
        /// all posted state.
        /// </summary>
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >=0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");  
            }
       

        }

        /// <summary>
        /// Toggles the dgData sort between ascending and descending on repeated clicks of the same
        /// column. For example, clicking kcbh gives "kcbh", a second click gives "kcbh desc", and a
        /// third click sees "kcbh desc" not equal to "kcbh" and stores "kcbh" again.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (ts.IsNull(Session["apyjhlrcj1_dssort"], "").ToString() == e.SortExpression)
                Session["apyjhlrcj1_dssort"] = e.SortExpression + " desc";
            else
                Session["apyjhlrcj1_dssort"] = e.SortExpression;
            // Rebinding applies the new sort to both grids through BindData.
            BindData();


        }
        /// <summary>
        /// Returns true when Decimal.Parse accepts the text under the current culture, so values
        /// such as "85.5" pass; null or unparsable text makes the parse throw, and the method
        /// returns false.
        /// </summary>
        public bool CtypeInt(string s)
        {
            Decimal num = new Decimal(0);
            try
            {
                num = Decimal.Parse(s);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Although raised once for each bound item, this handler walks every item currently in
        /// dgData.Items rather than only e.Item. For each row it shows a dropdown of cjlrfs grades
        /// or the grade text box, depending on py_kc.sj, and it fills the term dropdown. Any
        /// exception silently ends the walk, leaving later rows unset.
        /// </summary>
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            try
            {
                string strjsj = "";
                string s1 = "";
                //获取当前学期
                s1 = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select termCode from py_tabterm  where currentxq='1'"), "").ToString();
                // strjsj is declared outside the loop, so a row without lblkcbh reuses the
                // previous row's sj value.
                foreach (DataGridItem dgitem in dgData.Items)
                {

                    // FindControl returns null when a row lacks that control, which is why most
                    // uses below are guarded.
                    Label lblkcbh = (Label)dgitem.FindControl("lblkcbh");
                    DropDownList drpxq = (DropDownList)dgitem.FindControl("drpxq");
                    Label lblxq = (Label)dgitem.FindControl("lblxq");
                    DropDownList drpCJ = (DropDownList)dgitem.FindControl("drpCJ");
                    TextBox txtcj = (TextBox)dgitem.FindControl("txtcj");
                    // The scalar result is turned to text directly; a course number with no py_kc
                    // row would make ToString fail and end the walk through the catch.
                    if (lblkcbh != null)
                        //查看课程是否课内实践环节
                        strjsj = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh=@kcbh", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text.Trim()) }).ToString();
                    //如果课内实践环节
                    if (strjsj == "1")
                    {
                        if (drpCJ != null && txtcj != null)
                        {

                            // Options come from cjlrfs, with mc shown as the text and lrcj as the
                            // value; the existing grade text is then matched against lrcj.
                            drpCJ.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select mc,lrcj from cjlrfs");
                            drpCJ.DataTextField = "mc";
                            drpCJ.DataValueField = "lrcj";
                            drpCJ.DataBind();
                            //如果状体为修改显示课程成绩
                            if (txtcj.Text != "")
                            {
                                for (int i = 0; i < drpCJ.Items.Count; i++)
                                {
                                    if (drpCJ.Items[i].Value == txtcj.Text)
                                        drpCJ.Items[i].Selected = true;
                                }
                            }
                            else  //为初始绑定设置下拉框初始值为首条
                            {
                                // Throws if cjlrfs is empty, which the outer catch absorbs,
                                // stopping the remaining rows.
                                drpCJ.Items[0].Selected = true;
                            }



                            // The text box is hidden but still holds the stored grade, so its
                            // value stays available to later code on the row.
                            txtcj.Visible = false;
                            drpCJ.Visible = true;

                        }

                    }
                    //否则显示成绩文本框
                    else
                    {
                        // txtcj is not null-checked here; a row without it throws, and the walk
                        // stops.
                        txtcj.Visible = true;

                        // Grades below 60 are painted red. Text that does not parse as a decimal
                        // throws and ends the walk for later rows.
                        if(drpCJ!=null)
                        drpCJ.Visible = false;
                        //控制cj不及格改为红色
                        if ((txtcj.Text != "") && (decimal.Parse(txtcj.Text) < 60))
                            txtcj.BackColor = System.Drawing.Color.Red;
                    }
                    //bind 学期  select termCode,termName from py_tabterm order by termCode desc
                    if (drpxq != null && lblxq != null)
                    {
                        // The term list is ordered newest termCode first, and it is read again for
                        // every row.
                        drpxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select termCode,termName from py_tabterm order by termCode desc");
                        drpxq.DataTextField = "termName";
                        drpxq.DataValueField = "termCode";
                        drpxq.DataBind();
                        // A row with no grade preselects the term flagged currentxq '1'. A row
                        // with a grade preselects its own stored term from lblxq. If no value
                        // matches, the list's default first item stays selected.
                        if (txtcj.Text == "")
                        {
                            for (int i = 0; i < drpxq.Items.Count; i++)
                            {
                                if (drpxq.Items[i].Value == s1)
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
               
             
            }
            catch
            { }





        }
        /// <summary>
        /// Saves every row of dgData in order; tjcs is written to xwbj. For each row it works out
        /// xxxq from the chosen term, reads the grade from the text box or dropdown, and zeroes the
        /// credit for a failing grade. It then deletes and reinserts the row's py_cj record in one
        /// transaction. A validation failure returns at once, so rows above it are already saved
        /// and rows below it are not.
        /// </summary>
        private void SaveKc(string tjcs)
        {  //保存成绩
            String strjsj = ""; //课程是否为实践环节
            String strdqxq = ""; //本学期是第几学期
            String strkxsj = ""; //课程学分
            String strcj = ""; //课程成绩
            String strkscj = "";//考试类型
            String strcjxh = "";//及格成绩
            String sttjcs = ""; //提交次数
            string sql = "";
            //单据批处理
            for (int i = 0; i < dgData.Items.Count; i++)
            {
                // The batch text is reset per row so each ExecuteNonQuery sends only that row's
                // statements.
                sql = "";
                // These lookups are not null-checked; a missing lblxh, drpxq or lblxq throws
                // outside the try below, which aborts the whole save.
                Label lblxh = (Label)dgData.Items[i].FindControl("lblxh");
                Label lblxwk = (Label)dgData.Items[i].FindControl("lblxwk");               
                TextBox txtcj = (TextBox)dgData.Items[i].FindControl("txtcj");
                DropDownList drpCJ = (DropDownList)dgData.Items[i].FindControl("drpCJ");               
                DropDownList drpxq = (DropDownList)dgData.Items[i].FindControl("drpxq");
                Label lblxq = (Label)dgData.Items[i].FindControl("lblxq"); //当前学期           
                Label lblkcbh = (Label)dgData.Items[i].FindControl("lblkcbh");//课程编号
                Label lblbjid = (Label)dgData.Items[i].FindControl("lblbjid");//班级ID
                //求学生本学期是入学后的学期
                SqlParameter[] parmsXq = new SqlParameter[2]{
                    new SqlParameter("@xh", lblxh.Text),
                    new SqlParameter("@termcode", drpxq.SelectedValue)
                };
                // Computes xxxq as (months from the student's rxrq to the term's begindate + 7) /
                // 6 with integer division, or 1 when either date is missing. Months 0 gives 7/6 =
                // 1, months 5 gives 12/6 = 2, and months 12 gives 19/6 = 3.
                strdqxq = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "	select dqxq=isnull((datediff(month,(select rxrq from xj where xh=@xh),(select begindate from py_tabterm where termcode=@termcode ))+7)/6,'1')", parmsXq).ToString();
                //查看课程是否课内实践环节
                if (lblkcbh != null)
                    strjsj = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh=@kcbh", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text.Trim()) }).ToString();

                //如果不是课内实践环节 
                try
                {
                    // Courses with any sj but 1 are checked as typed numbers. sj 1, including
                    // one left over from a previous row, reads the dropdown.
                    if (strjsj != "1")
                    {
                        //判断数据合法性
                        if (txtcj.Text == "")
                            txtcj.Text = "0";
                        // A blank grade has already become "0" and passes. Text like "abc", "-5"
                        // or "101" paints the box YellowGreen, shows the message and returns
                        // before BindData, so the box keeps its colour.
                        if (!CtypeInt(txtcj.Text) || ((decimal.Parse(txtcj.Text) < 0) || (decimal.Parse(txtcj.Text) > 100)))
                        {
                            txtcj.BackColor = System.Drawing.Color.YellowGreen;
                            PageCtrl.ShowMessage(this, "考核成绩出现非法数据(绿色标记部分)，请修正!");
                            return;
                        }
                        // kslx becomes "2" only for the exact text "0"; "0.0" or "00" gives "1".
                        strcj = txtcj.Text.Trim();
                        strkscj = strcj == "0" ? "2" : "1";
                    }
                    else
                    {
                        // The dropdown value is the lrcj code; it must parse as a decimal for the
                        // pass check below, or the row falls into the catch.
                        strcj = drpCJ.SelectedValue;
                        strkscj = "1";
                    }

                    // Credits default to the course's py_kc kcxf, or an empty string when none is
                    // stored.
                    strkxsj = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select  kcxf from py_kc where kcbh=@kcbh ", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text.Trim()) }), "").ToString();

                    //程成绩是否及格
                    if (lblxwk != null)
                    {
                        // lblxwk "1" uses py_kc.xwkjgcj as the pass mark, and any other value uses
                        // fxwkjgcj; a NULL mark becomes 60. For example, a grade of 55 against 60
                        // saves kcxf as "0", while 75 keeps the course credit.
                        if (lblxwk.Text == "1")
                            strcjxh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwkjgcj from py_kc where kcbh=@kcbh", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text.Trim()) }), "60").ToString();
                        else
                            strcjxh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select fxwkjgcj from py_kc where kcbh=@kcbh", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text.Trim()) }), "60").ToString();
                        //判断成绩是否及格课程学分记0
                        if (decimal.Parse(strcj) < decimal.Parse(strcjxh))
                            strkxsj = "0";
                    }

                    // The grade "0", which includes a row left blank, is not saved. Any existing
                    // py_cj row for that course then stays as it was.
                    sttjcs = tjcs;
                    //只存在成绩行更新成绩表,成绩为空就表示没有成绩不保存
                    if (strcj.ToString() != "0")
                    {
                        //把学期下有这门课程入物理表先delete,再insert
                        sql = sql + "set xact_abort on begin tran delete from py_cj where xh=@xh" +
                                            " and kcbh=@kcbh" +
                                            " and termCode=@oldterm";
                        // With xact_abort on, a runtime error inside this batch rolls back the
                        // whole transaction, so the delete never stands without its insert.
                        // Deleting by @oldterm (the stored term) and inserting with @termcode (the
                        // chosen term) lets a grade move to another term.
                        sql = sql + " insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,xwk,kslx,xwbj,cjsx,xklx)";
                        sql = sql + " select @xh,@termcode,@xxxq,@kcbhins,@bjid" +
                                             ",@cj,@kcxf,@xwk,@kslx,@xwbj,'0','1' commit tran";
                        // @kcbh is trimmed while @kcbhins is not, so a course number with
                        // surrounding spaces would be deleted under one value and inserted under
                        // another.
                        SqlParameter[] parmsSave = new SqlParameter[12]{
                            new SqlParameter("@xh", lblxh.Text),
                            new SqlParameter("@kcbh", lblkcbh.Text.Trim()),
                            new SqlParameter("@oldterm", lblxq.Text),
                            new SqlParameter("@termcode", drpxq.SelectedValue),
                            new SqlParameter("@xxxq", strdqxq),
                            new SqlParameter("@kcbhins", lblkcbh.Text),
                            new SqlParameter("@bjid", lblbjid.Text),
                            new SqlParameter("@cj", strcj),
                            new SqlParameter("@kcxf", strkxsj),
                            new SqlParameter("@xwk", lblxwk.Text),
                            new SqlParameter("@kslx", strkscj),
                            new SqlParameter("@xwbj", sttjcs)
                        };
                        // 插入物理表 


                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql, parmsSave);

                    }
                }
                catch
                {
                    // The error message is shown and the loop goes on to the next row.
                    PageCtrl.ShowMessage(this, "保存出错！");
                }


            }

            // This is reached after every row has been processed, including rows that went through
            // the catch above.
            PageCtrl.ShowMessage(this, "保存成功!");
            //因ddl未作持久化处理所以需要重新绑定grid否则下拉框选项显示为第1条
            BindData();
        }


        //保存为学生课程成绩
        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {
            // The flag travels to SaveKc as tjcs and is stored as xwbj on each saved row.
            SubmitFlag = "0";

            SaveKc(SubmitFlag);
        }

        /// <summary>
        /// Performs the same client-side reload to the page path as cmdRefresh_Click.
        /// </summary>
        private void Linkbutton3_Click(object sender, System.EventArgs e)
        {

            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        /// <summary>
        /// Saves the second grid with the same flag value as the first grid's save button.
        /// </summary>
        private void Linkbutton1_Click(object sender, System.EventArgs e)
        {
            SubmitFlag = "0";
            SaveKc1(SubmitFlag);
        }
        /// <summary>
        /// Applies the same per-row save as SaveKc to dgData1, with the same rules: a blank grade
        /// becomes "0" and is skipped, a grade outside 0–100 stops the save, a failing grade zeroes
        /// the credit, and the delete and insert run in one transaction. Control IDs carry the "1"
        /// suffix, and the degree flag label is lblxwk12.
        /// </summary>
        private void SaveKc1(string tjcs)
        {  //保存成绩
            String strjsj = ""; //课程是否为实践环节
            String strdqxq = ""; //本学期是第几学期
            String strkxsj = ""; //课程学分
            String strcj = ""; //课程成绩
            String strkscj = "";//考试类型
            String strcjxh = "";//及格成绩
            String sttjcs = ""; //提交次数
            string sql = "";
            //单据批处理
            for (int i = 0; i < dgData1.Items.Count; i++)
            {
                sql = "";
                // A missing control here throws outside the try and aborts the save, as in SaveKc.
                Label lblxh = (Label)dgData1.Items[i].FindControl("lblxh1");
                Label lblxwk = (Label)dgData1.Items[i].FindControl("lblxwk12");
                TextBox txtcj = (TextBox)dgData1.Items[i].FindControl("txtcj1");
                DropDownList drpCJ = (DropDownList)dgData1.Items[i].FindControl("drpCJ1");
                DropDownList drpxq = (DropDownList)dgData1.Items[i].FindControl("drpxq1");
                Label lblxq = (Label)dgData1.Items[i].FindControl("lblxq1"); //当前学期           
                Label lblkcbh = (Label)dgData1.Items[i].FindControl("lblkcbh1");//课程编号
                Label lblbjid = (Label)dgData1.Items[i].FindControl("lblbjid1");//班级ID
                //求学生本学期是入学后的学期
                SqlParameter[] parmsXq = new SqlParameter[2]{
                    new SqlParameter("@xh", lblxh.Text),
                    new SqlParameter("@termcode", drpxq.SelectedValue)
                };
                // Same xxxq formula as in SaveKc, based on the term chosen in this grid's drpxq1.
                strdqxq = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "	select dqxq=isnull((datediff(month,(select rxrq from xj where xh=@xh),(select begindate from py_tabterm where termcode=@termcode ))+7)/6,'1')", parmsXq).ToString();
                //查看课程是否课内实践环节
                if (lblkcbh != null)
                    strjsj = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh=@kcbh", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text.Trim()) }).ToString();

                //如果不是课内实践环节 
                try
                {
                    // Only sj "1" switches to the dropdown grade; strjsj also carries over from
                    // the previous row when lblkcbh1 is missing.
                    if (strjsj != "1")
                    {
                        //判断数据合法性
                        if (txtcj.Text == "")
                            txtcj.Text = "0";
                        // An invalid grade returns before BindData; rows above it in dgData1 are
                        // already saved.
                        if (!CtypeInt(txtcj.Text) || ((decimal.Parse(txtcj.Text) < 0) || (decimal.Parse(txtcj.Text) > 100)))
                        {
                            txtcj.BackColor = System.Drawing.Color.YellowGreen;
                            PageCtrl.ShowMessage(this, "考核成绩出现非法数据(绿色标记部分)，请修正!");
                            return;
                        }
                        strcj = txtcj.Text.Trim();
                        strkscj = strcj == "0" ? "2" : "1";
                    }
                    else
                    {
                        // The lrcj value of the chosen option must parse as a decimal for the
                        // pass-mark comparison below.
                        strcj = drpCJ.SelectedValue;
                        strkscj = "1";
                    }

                    // The credit and pass mark come from py_kc exactly as in SaveKc.
                    strkxsj = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select  kcxf from py_kc where kcbh=@kcbh ", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text.Trim()) }), "").ToString();

                    //程成绩是否及格
                    if (lblxwk != null)
                    {
                        if (lblxwk.Text == "1")
                            strcjxh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwkjgcj from py_kc where kcbh=@kcbh", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text.Trim()) }), "60").ToString();
                        else
                            strcjxh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select fxwkjgcj from py_kc where kcbh=@kcbh", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text.Trim()) }), "60").ToString();
                        //判断成绩是否及格课程学分记0
                        if (decimal.Parse(strcj) < decimal.Parse(strcjxh))
                            strkxsj = "0";
                    }

                    // Rows with grade "0" skip the delete and insert, so their stored py_cj row is
                    // left untouched.
                    sttjcs = tjcs;
                    //只存在成绩行更新成绩表,成绩为空就表示没有成绩不保存
                    if (strcj.ToString() != "0")
                    {
                        //把学期下有这门课程入物理表先delete,再insert
                        sql = sql + "set xact_abort on begin tran delete from py_cj where xh=@xh" +
                                            " and kcbh=@kcbh" +
                                            " and termCode=@oldterm";
                        // The insert writes cjsx '0' and xklx '1' alongside the chosen term and
                        // computed xxxq, inside the same transaction as the delete.
                        sql = sql + " insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,xwk,kslx,xwbj,cjsx,xklx)";
                        sql = sql + " select @xh,@termcode,@xxxq,@kcbhins,@bjid" +
                                             ",@cj,@kcxf,@xwk,@kslx,@xwbj,'0','1' commit tran";
                        SqlParameter[] parmsSave = new SqlParameter[12]{
                            new SqlParameter("@xh", lblxh.Text),
                            new SqlParameter("@kcbh", lblkcbh.Text.Trim()),
                            new SqlParameter("@oldterm", lblxq.Text),
                            new SqlParameter("@termcode", drpxq.SelectedValue),
                            new SqlParameter("@xxxq", strdqxq),
                            new SqlParameter("@kcbhins", lblkcbh.Text),
                            new SqlParameter("@bjid", lblbjid.Text),
                            new SqlParameter("@cj", strcj),
                            new SqlParameter("@kcxf", strkxsj),
                            new SqlParameter("@xwk", lblxwk.Text),
                            new SqlParameter("@kslx", strkscj),
                            new SqlParameter("@xwbj", sttjcs)
                        };

                        // 插入物理表 

                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql, parmsSave);

                    }
                }
                catch
                {
                    // The failure is reported and the loop continues with the next row.
                    PageCtrl.ShowMessage(this, "保存出错！");
                }


            }

            // Reached once the loop ends, whatever the catch above reported for individual rows.
            PageCtrl.ShowMessage(this, "保存成功!");
            //因ddl未作持久化处理所以需要重新绑定grid否则下拉框选项显示为第1条
            BindData();
        }
        /// <summary>
        /// Uses its own session key, so dgData1's sort toggles independently of dgData's, with the
        /// same asc/desc behaviour.
        /// </summary>
        private void dgData1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (ts.IsNull(Session["apyjhlrcj11_dssort"], "").ToString() == e.SortExpression)
                Session["apyjhlrcj11_dssort"] = e.SortExpression + " desc";
            else
                Session["apyjhlrcj11_dssort"] = e.SortExpression;
            // BindData rebinds both grids, each with its own stored sort.
            BindData();
        }

        /// <summary>
        /// Mirrors dgData_ItemDataBound for dgData1, using the "1"-suffixed control IDs. It walks
        /// every current item, picks a grade dropdown or text box from py_kc.sj, marks grades below
        /// 60 red and preselects the term. An exception silently stops the walk.
        /// </summary>
        private void dgData1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            try
            {
                string strjsj = "";
                string s1 = "";
                //获取当前学期
                s1 = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select termCode from py_tabterm  where currentxq='1'"), "").ToString();
                // Each row repeats the sj lookup and reloads the term and grade lists from the
                // database.
                foreach (DataGridItem dgitem in dgData1.Items)
                {

                    Label lblkcbh = (Label)dgitem.FindControl("lblkcbh1");
                    DropDownList drpxq = (DropDownList)dgitem.FindControl("drpxq1");
                    Label lblxq = (Label)dgitem.FindControl("lblxq1");
                    DropDownList drpCJ = (DropDownList)dgitem.FindControl("drpCJ1");
                    TextBox txtcj = (TextBox)dgitem.FindControl("txtcj1");
                    if (lblkcbh != null)
                        //查看课程是否课内实践环节
                        strjsj = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh=@kcbh", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text.Trim()) }).ToString();
                    //如果课内实践环节
                    if (strjsj == "1")
                    {
                        // Both controls are needed before the dropdown is filled; a row missing
                        // either is left as rendered.
                        if (drpCJ != null && txtcj != null)
                        {

                            drpCJ.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select mc,lrcj from cjlrfs");
                            drpCJ.DataTextField = "mc";
                            drpCJ.DataValueField = "lrcj";
                            drpCJ.DataBind();
                            //如果状体为修改显示课程成绩
                            if (txtcj.Text != "")
                            {
                                for (int i = 0; i < drpCJ.Items.Count; i++)
                                {
                                    if (drpCJ.Items[i].Value == txtcj.Text)
                                        drpCJ.Items[i].Selected = true;
                                }
                            }
                            else  //为初始绑定设置下拉框初始值为首条
                            {
                                drpCJ.Items[0].Selected = true;
                            }



                            txtcj.Visible = false;
                            drpCJ.Visible = true;

                        }

                    }
                    //否则显示成绩文本框
                    else
                    {
                        // A row without txtcj1 throws here, which ends processing for the
                        // remaining rows.
                        txtcj.Visible = true;

                        if (drpCJ != null)
                            drpCJ.Visible = false;
                        //控制cj不及格改为红色
                        if ((txtcj.Text != "") && (decimal.Parse(txtcj.Text) < 60))
                            txtcj.BackColor = System.Drawing.Color.Red;
                    }
                    //bind 学期  select termCode,termName from py_tabterm order by termCode desc
                    if (drpxq != null && lblxq != null)
                    {
                        drpxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select termCode,termName from py_tabterm order by termCode desc");
                        drpxq.DataTextField = "termName";
                        drpxq.DataValueField = "termCode";
                        drpxq.DataBind();
                        // Because BuildSQL1 blanks cj when fewer than two grade rows exist, a
                        // course with only its first term recorded gets the current term
                        // preselected.
                        if (txtcj.Text == "")
                        {
                            for (int i = 0; i < drpxq.Items.Count; i++)
                            {
                                if (drpxq.Items[i].Value == s1)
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


            }
            catch
            { }
        }

        /// <summary>
        /// Adds the same hover colours to dgData1's data rows as dgData_ItemCreated does.
        /// </summary>
        private void dgData1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // ItemIndex is -1 for header, footer and pager items, so they keep their own styling.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

    }

}
