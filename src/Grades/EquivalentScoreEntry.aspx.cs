/*
 * Lets staff view and edit the score rows of one student whose category code starts with "3". The
 * query button checks the typed student number and keeps it in session. BindData then loads that
 * student's py_cj rows into a paged grid, with credit totals, programme minimums and a
 * blind-review status. Each grid handler (edit, update, cancel, delete, page) changes grid or
 * session state and then calls BindData again, so session keys tdxlscjrl_xh, page and
 * xlscjcxkcbhsort carry the student, page and sort between requests. An update recomputes the
 * row's credit from pass thresholds and writes the row and a change-log entry in one transaction.
 */
namespace Gmis.Grades
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using GmisData;
	using Belbedor.Common;
	using Infragistics.WebUI.UltraWebGrid;
    /// <summary>
    /// Grid controls bound in the markup are reached through FindControl by template id, so
    /// renaming a template control breaks the lookups below without a compile error.
    /// </summary>
    public class EquivalentScoreEntry : Belbedor.Common.PageBase
    {
        #region 页面Init处理
        override protected void OnInit(System.EventArgs e)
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
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);

            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 页面控件声明
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.TextBox CourseCodeBox;
        protected System.Web.UI.WebControls.DropDownList FilterDropDown;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.TextBox StudentIdBox;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.Label StudentNameLabel;
        protected System.Web.UI.WebControls.Label MinTotalCreditsLabel;
        protected System.Web.UI.WebControls.Label EarnedCreditsLabel;
        protected System.Web.UI.WebControls.Label CourseNameLabel;
        protected System.Web.UI.WebControls.Label CreditBreakdownLabel;
        protected System.Web.UI.WebControls.Label BlindReviewLabel;
        /// <summary>
        /// Filled by BindData from the stored procedure; only its third result table is read.
        /// </summary>
        protected System.Data.DataSet dsXsInfo;
        #endregion

        #region Page_Load 页面载入处理
        private void Page_Load(object sender, System.EventArgs e)
        {
            // A student number kept in session by an earlier query is restored, so a fresh request
            // or a refresh opens on that student; with none, BindData runs with an empty number
            // and the grid stays empty.
            if (!Page.IsPostBack)
            {
                if (ts.IsNull(Session["tdxlscjrl_xh"], "").ToString() != "")
                    StudentIdBox.Text = Session["tdxlscjrl_xh"].ToString();
                BindData();
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds everything the page shows for the student in StudentIdBox. Every handler calls
        /// it after changing state, which is why it reads page index and sort from session rather
        /// than trusting the grid's own values.
        /// </summary>
        private void BindData()
        {
            // BuildSQL ignores its flag; the query is filtered only by the @xh parameter bound
            // here.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL(false), new SqlParameter("@xh", StudentIdBox.Text)).Tables[0].DefaultView;
            // The count is of all rows for the student, not just the rows on the current page.
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条)";
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"], "0").ToString());	//当前页
            // An empty sort string leaves the order from the SQL itself (degree course first, then
            // course number).
            dv.Sort = ts.IsNull(this.Session["xlscjcxkcbhsort"], "").ToString();
            dgData.PageSize = int.Parse(sPageSize);
            dgData.DataSource = dv;
            try
            {
                // If the page index stored in session is past the last page, DataBind throws. The
                // catch then moves to the last page: for example, session page 2 with only two
                // pages left gives PageCount - 1 = 1. The session value itself is not corrected.
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            //绑定后加载计算分数
            SqlParameter[] parameters = new SqlParameter[]{
                                                              new SqlParameter("@xh",SqlDbType.NVarChar)};
            parameters[0].Value = StudentIdBox.Text;
            dsXsInfo = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc", parameters);

            // The procedure is expected to return at least three tables. When the summary table
            // has no row, the two credit labels keep whatever text view state gave them.
            if (dsXsInfo.Tables[2].Rows.Count > 0)
            {
                EarnedCreditsLabel.Text = "已修总学分：<font color=red>" + dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() + "</font>";
                CreditBreakdownLabel.Text = "学位课学分：<font color=red>" + dsXsInfo.Tables[2].Rows[0]["yxxwxf"].ToString() + "</font> 非学位课学分：<font color=red>" + dsXsInfo.Tables[2].Rows[0]["yxfxwxf"].ToString() + "</font>";
            }

            // Four separate lookups on xj; an unknown student gives four empty strings, and the
            // programme query below then matches nothing.
            string zydm = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select zydm from xj where xh=@xh", new SqlParameter("@xh", StudentIdBox.Text)), "").ToString();
            string xsfl = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsfl from xj where xh=@xh", new SqlParameter("@xh", StudentIdBox.Text)), "").ToString();
            string nj = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select nj from xj where xh=@xh", new SqlParameter("@xh", StudentIdBox.Text)), "").ToString();
            string yxsh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select yxsh from xj where xh=@xh", new SqlParameter("@xh", StudentIdBox.Text)), "").ToString();
            // The programme is matched on major, category, year (nj goes into nd) and yxsh; only
            // its first row is shown.
            string strMsg = "select * from py_pyfa_m where zydm=@zydm and xsfl=@xsfl and nd=@nd and yxsh=@yxsh";
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strMsg,
                new SqlParameter("@zydm", zydm), new SqlParameter("@xsfl", xsfl), new SqlParameter("@nd", nj), new SqlParameter("@yxsh", yxsh)).Tables[0];
            if (dt.Rows.Count > 0)
                MinTotalCreditsLabel.Text = " 专业最低要求(学位分:<font color=red>" + dt.Rows[0]["xwxf"].ToString() + "</font> 总学分:<font color=red>" + dt.Rows[0]["zxf"].ToString() + "</font>)";

            // This lookup trims the student number, while the other queries use the text as typed.
            DataTable dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from db_msxsxx where xh=@xh", new SqlParameter("@xh", StudentIdBox.Text.Trim())).Tables[0];
            if (dt1.Rows.Count > 0)
            {
                BlindReviewLabel.Visible = true;
                // A blind-review record with a non-empty msrq counts as returned; with no record
                // at all the label is hidden.
                if (ts.IsNull(dt1.Rows[0]["msrq"], "").ToString() != "")
                    BlindReviewLabel.Text = "盲审结果己返回";
                else
                    BlindReviewLabel.Text = "盲审结果未返回";
            }
            else
                BlindReviewLabel.Visible = false;
            
        }

        #region BuildSQL 组织查询语句函数
        /// <summary>
        /// 组织查询语句函数
        /// </summary>
        /// <param name="print">是否打印标志：true－打印；false－不打印</param>
        /// <returns></returns>
        public string BuildSQL(bool print)
        {

            // Credit is shown as 0 for any score below 60, whatever the per-course thresholds used
            // on update. The score is rounded to an integer and returned as text. A kslx of '3'
            // replaces the remark, and kslx is selected a second time as cjsxm for the edit
            // template's label.
            string strMySQL = " select a.id,a.xh,a.kcbh,b.kcmc,case when cj<60 then 0 else a.kcxf end kcxf,convert(varchar,convert(int,round(cj,0)))  cj,a.gghcj,a.xwk,case a.xwk when '1' then'是' when '0' then '否' end xwk1,a.xxxq,c.xm,case when kslx='3' then '免修' else a.bz end bz,d.cjsx,a.kslx cjsxm,a.kslx from py_cj a left join py_kc b on a.kcbh=b.kcbh";
            strMySQL = strMySQL + " left join xj c on a.xh=c.xh left join dm_cjsx d on a.kslx=d.cjsxm where 1=1";

            strMySQL = strMySQL + " and a.xh=@xh";
            // Rows appear for categories starting with 2 or 3, though the query button only
            // accepts numbers whose category starts with 3.
            strMySQL = strMySQL + " and (c.xsfl like '2%' or c.xsfl like '3%')";
            strMySQL = strMySQL + " order by a .xwk desc,a.kcbh";
            return strMySQL;
        }
        #endregion

        #region cmdRefresh_Click 刷新按钮处理
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Sends a client script that reloads the bare page path, so the next request is a
            // fresh GET and state comes back from session.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }
        #endregion

        #region dgData_ItemCreated 创建数据列表处理
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have a negative ItemIndex, so only data rows get the
            // hover colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

            //1.在鼠标经过表格时，表格颜色变化;
            //2.在鼠标离开表格时，表格颜色恢复原来的颜色
            //3.删除时弹出确定对话框

            LinkButton myDeleteButton = (LinkButton)e.Item.FindControl("LinkButton1");
            // Only templates holding LinkButton1 get the prompt; returning false from confirm
            // cancels the delete postback.
            if (myDeleteButton != null)
                myDeleteButton.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");

        }
        #endregion

        #region dgData_SortCommand
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            //处理排序 
            if (ts.IsNull(this.Session["xlscjcxkcbhsort"], "").ToString() == e.SortExpression)
                this.Session["xlscjcxkcbhsort"] = e.SortExpression + " desc";
            else
                this.Session["xlscjcxkcbhsort"] = e.SortExpression;
            // Clicking the same column twice stores "expr desc"; a third click no longer equals
            // "expr", so the sort goes back to ascending.
            BindData();
        }
        #endregion

        #region dgData_EditCommand 编辑
        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = e.Item.ItemIndex;
            // The grid is rebound first so the edit template's controls exist.
            // dgData_ItemDataBound has already filled drocjsx by then, so the loop below can
            // select values in it.
            BindData();
            foreach (DataGridItem item in dgData.Items)
            {
                // Only the row in edit mode has these controls; the null checks skip every other
                // row. Each dropdown is matched against a label bound to the row's current value.
                DropDownList droxwk1 = (DropDownList)item.FindControl("droxwk1");
                DropDownList droxxxq = (DropDownList)item.FindControl("droxxxq");
                DropDownList droxxxq1 = (DropDownList)item.FindControl("droxxxq1");
                Label lblxwk1 = (Label)item.FindControl("lblxwk1");
                Label lblxxxq1 = (Label)item.FindControl("lblxxxq1");
                DropDownList drocjsx = (DropDownList)item.FindControl("drocjsx");
                Label lblcjsx1 = (Label)item.FindControl("lblcjsx1");
                if (droxwk1 != null && lblxwk1 != null)
                {
                    for (int i = 0; i < droxwk1.Items.Count; i++)
                    {
                        if (droxwk1.Items[i].Value == lblxwk1.Text)
                            droxwk1.Items[i].Selected = true;
                    }
                }
                if (droxxxq != null && lblxxxq1 != null)
                {
                    for (int i = 0; i < droxxxq.Items.Count; i++)
                    {
                        if (droxxxq.Items[i].Value == lblxxxq1.Text)
                            droxxxq.Items[i].Selected = true;
                    }
                }

                // Both term dropdowns take their value from the same label, lblxxxq1.
                if (droxxxq1 != null && lblxxxq1 != null)
                {
                    for (int i = 0; i < droxxxq1.Items.Count; i++)
                    {
                        if (droxxxq1.Items[i].Value == lblxxxq1.Text)
                            droxxxq1.Items[i].Selected = true;
                    }
                }

                if (drocjsx != null && lblcjsx1 != null)
                {
                    for (int i = 0; i < drocjsx.Items.Count; i++)
                    {
                        // If no item equals the label text, the dropdown keeps its default
                        // selection.
                        if (drocjsx.Items[i].Value == lblcjsx1.Text)
                            drocjsx.Items[i].Selected = true;
                    }
                }


            }
        }
        #endregion

        #region 更新
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            TextBox txtcj, txtggcj, txtycj, txtbz;
            DropDownList droxwk1, droxxxq, droxxxq1, drocjsx;
            Label lblxqbh, lblkcbh, lblxh;
            // Controls are looked up the same way in both branches except the degree dropdown,
            // which is "droxwk1" in the edit row and "droxwk" otherwise.
            if (dgData.EditItemIndex >= 0)
            {
                // An out-of-range item returns at once and leaves the grid in edit mode.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                txtcj = (TextBox)e.Item.FindControl("txtcj");
                txtggcj = (TextBox)e.Item.FindControl("txtggcj");
                droxwk1 = (DropDownList)e.Item.FindControl("droxwk1");
                droxxxq = (DropDownList)e.Item.FindControl("droxxxq");
                droxxxq1 = (DropDownList)e.Item.FindControl("droxxxq1");
                lblxqbh = (Label)e.Item.FindControl("lblid");
                lblkcbh = (Label)e.Item.FindControl("lblkcbh");
                txtycj = (TextBox)e.Item.FindControl("txtycj");
                txtbz = (TextBox)e.Item.FindControl("txtbz");
                drocjsx = (DropDownList)e.Item.FindControl("drocjsx");
                lblxh = (Label)e.Item.FindControl("lblxh");
            }
            else
            {
                txtcj = (TextBox)e.Item.FindControl("txtcj");
                txtggcj = (TextBox)e.Item.FindControl("txtggcj");
                droxwk1 = (DropDownList)e.Item.FindControl("droxwk");
                droxxxq = (DropDownList)e.Item.FindControl("droxxxq");
                droxxxq1 = (DropDownList)e.Item.FindControl("droxxxq1");
                lblxqbh = (Label)e.Item.FindControl("lblid");
                lblkcbh = (Label)e.Item.FindControl("lblkcbh");
                txtycj = (TextBox)e.Item.FindControl("txtycj");
                txtbz = (TextBox)e.Item.FindControl("txtbz");
                drocjsx = (DropDownList)e.Item.FindControl("drocjsx");
                lblxh = (Label)e.Item.FindControl("lblxh");
            }

            // An empty score is rejected before any database work.
            if (txtcj.Text == "")
            {
                PageCtrl.ShowMessage(this, "修改成绩不可为空!");
                return;
            }
            try
            {
                // Writes happen only in edit mode; otherwise control falls through to leaving edit
                // mode and rebinding.
                if (dgData.EditItemIndex >= 0)
                {
                    //完成更改
                    SqlConnection Conn = new SqlConnection(DbConfig.GetSetting());
                    Conn.Open();
                    SqlTransaction Trans;
                    // The transaction covers only the update and the log insert below. The lookups
                    // in between go through the connection string and run outside it.
                    Trans = Conn.BeginTransaction();

                    // The course's sj value chooses between the checked path and the unchecked
                    // path. A course not found in py_kc makes this throw, and the outer catch
                    // shows the message.
                    string kkbj = SqlData.ExecuteScalar(DbConfig.GetSetting(),
                        CommandType.Text, "select sj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", lblkcbh.Text)).ToString();
                    string cj = "";
                    string ycj = "";
                    try
                    {
                        string kcxf = "0";
                        // Only when the flag is 0 is the typed score checked. The colours
                        // mark a non-numeric or out-of-range score in yellow-green, which stops
                        // the update, and a score between 0 and 60 in red.
                        if (kkbj == "0")
                        {
                            if (txtcj.Text == "")
                                txtcj.Text = "0";
                            // CtypeInt runs first, so decimal.Parse is reached only for numeric
                            // text. For example, "abc" and "105" are both rejected and the grid
                            // stays in edit mode.
                            if (!CtypeInt(txtcj.Text) || decimal.Parse(txtcj.Text) < 0 || decimal.Parse(txtcj.Text) > 100)
                            {
                                txtcj.BackColor = System.Drawing.Color.YellowGreen;//黄绿色
                                Trans.Rollback();
                                PageCtrl.ShowMessage(this, "成绩必须在0到100之间!");
                                return;
                            }
                            // A score of 45 is shown red; 0 and 60 stay white.
                            if (decimal.Parse(txtcj.Text) < 60 && decimal.Parse(txtcj.Text) > 0)
                                txtcj.BackColor = System.Drawing.Color.Red;//红色
                            else
                                txtcj.BackColor = System.Drawing.Color.White;//白色
                            //学分判断
                            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),
                                CommandType.Text, "select isnull(xwkjgcj,'60') as xwkjgcj,isnull(fxwkjgcj,'60') as fxwkjgcj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", lblkcbh.Text)).Tables[0];
                            if (dt.Rows.Count > 0)
                            {
                                // For example, with a degree pass mark of 70, a score of 65 gives
                                // credit "0". A score of 75 takes the credit already stored in
                                // py_cj for this course and student. If that is empty or "0", it
                                // falls back to the course's own credit.
                                if (droxwk1.SelectedValue == "1")
                                {
                                    if (decimal.Parse(txtcj.Text) < decimal.Parse(dt.Rows[0]["xwkjgcj"].ToString()))
                                        kcxf = "0";
                                    else
                                    {
                                        kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
                                            CommandType.Text, "select top 1 kcxf from py_cj where kcbh=@kcbh and xh=@xh", new SqlParameter("@kcbh", lblkcbh.Text), new SqlParameter("@xh", lblxh.Text)), "").ToString();
                                        if (kcxf == "" || kcxf == "0")
                                            kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
                                            CommandType.Text, "select  kcxf from py_kc where kcbh=@kcbh ", new SqlParameter("@kcbh", lblkcbh.Text)), "").ToString();
                                    }
                                }
                                else
                                {
                                    if (decimal.Parse(txtcj.Text) < decimal.Parse(dt.Rows[0]["fxwkjgcj"].ToString()))
                                        kcxf = "0";
                                    else
                                    {
                                        kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
                                            CommandType.Text, "select top 1 kcxf from py_cj where kcbh=@kcbh and xh=@xh", new SqlParameter("@kcbh", lblkcbh.Text), new SqlParameter("@xh", lblxh.Text)), "").ToString();
                                        if (kcxf == "" || kcxf == "0")
                                            kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
                                            CommandType.Text, "select  kcxf from py_kc where kcbh=@kcbh ", new SqlParameter("@kcbh", lblkcbh.Text)), "").ToString();
                                    }
                                }
                            }
                            cj = txtcj.Text;
                            // The text box holding the previous score supplies the old value for
                            // the change log; empty becomes "0".
                            if (txtycj.Text == "")
                                ycj = "0";
                            else
                                ycj = txtycj.Text;



                        }
                        else
                        {
                            // For other courses the score is taken from the text box unchecked, and
                            // the credit lookup uses the queried student number rather than the
                            // row's own.
                            cj = txtcj.Text;
                            // In this branch the log's old score stays empty. The course credit is
                            // used only when the stored credit is exactly "0", so a missing row
                            // leaves kcxf empty.
                            kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
                                    CommandType.Text, "select top 1 kcxf from py_cj where kcbh=@kcbh and xh=@xh", new SqlParameter("@kcbh", lblkcbh.Text), new SqlParameter("@xh", StudentIdBox.Text)), "").ToString();
                            if (kcxf == "0")
                                kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
                                CommandType.Text, "select  kcxf from py_kc where kcbh=@kcbh ", new SqlParameter("@kcbh", lblkcbh.Text)), "").ToString();
                        }


                        //更新语句
                        string strMsg = "update py_cj set cj=@cj,xwk=@xwk,kcxf=@kcxf,xxxq=@xxxq,kslx=@kslx,bz=@bz where id=@id";
                        // The row is found by the id in the lblid label, not by student and
                        // course.
                        SqlData.ExecuteNonQuery(Trans, CommandType.Text, strMsg,
                            new SqlParameter("@cj", cj), new SqlParameter("@xwk", droxwk1.SelectedValue), new SqlParameter("@kcxf", kcxf),
                            new SqlParameter("@xxxq", droxxxq.SelectedValue), new SqlParameter("@kslx", drocjsx.SelectedValue),
                            new SqlParameter("@bz", txtbz.Text), new SqlParameter("@id", lblxqbh.Text));
                        //插入修改记录
                        string strMsg1 = " insert into py_cj_xgjl(xh,xqbh,kcbh,cj1,cj2,xgr,xgrq)values(@xh,@xqbh,@kcbh,@cj1,@cj2,@xgr,@xgrq)";
                        // Each successful edit adds a log row with old and new score, the
                        // logged-in user from session, and the date as a yyyy-MM-dd string.
                        SqlData.ExecuteNonQuery(Trans, CommandType.Text, strMsg1,
                            new SqlParameter("@xh", lblxh.Text), new SqlParameter("@xqbh", droxxxq.SelectedValue), new SqlParameter("@kcbh", lblkcbh.Text),
                            new SqlParameter("@cj1", ycj), new SqlParameter("@cj2", cj),
                            new SqlParameter("@xgr", ts.IsNull(Session["Gmis_LoginUserName"], "").ToString()),
                            new SqlParameter("@xgrq", DateTime.Now.ToString("yyyy-MM-dd")));

                        // BindData here still shows edit mode; the reset at the end of the method
                        // rebinds again in view mode.
                        Trans.Commit();
                        BindData();
                    }
                    catch
                    {
                        // Any failure in the update or the log insert rolls back both, and the
                        // grid stays in edit mode.
                        Trans.Rollback();
                        PageCtrl.ShowMessage(this, "修改出错！");
                    }
                    finally
                    {
                        Conn.Close();
                    }

                }
            }
            catch (Exception ex)
            {
                // Returning here also keeps the row in edit mode.
                PageCtrl.ShowMessage(this, ex.Message);
                return;
            }
            // Reached after a successful commit or when no row was in edit mode.
            dgData.EditItemIndex = -1;
            BindData();
        }
        #endregion

        #region dgData_CancelCommand 取消更新
        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Leaving edit mode needs a rebind, because the edit template's controls stay until
            // the grid is rebuilt.
            dgData.EditItemIndex = -1;
            BindData();
        }
        #endregion

        #region 删除
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string termcode = "";
            Label lblxqbh = (Label)e.Item.FindControl("lblid");
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from v_current_term").Tables[0];

            if (dt.Rows.Count > 0)
                termcode = dt.Rows[0]["termcode"].ToString();
            Label lblxh = (Label)e.Item.FindControl("lblxh");
            Label lblxxxq = (Label)e.Item.FindControl("lblxxxq");
            Label lblkcbh = (Label)e.Item.FindControl("lblkcbh");
            // One batch first clears any earlier temp copy for the same student, course and term,
            // then copies the row into py_cj_temp. The student number comes from session, not from
            // the row.
            string strMsg = " delete py_cj_temp where xh=@xh and kcbh=@kcbh and xxxq=@xxxq insert into py_cj_temp(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk)";
            strMsg = strMsg + "select xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk from py_cj where id=@id";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strMsg,
                new SqlParameter("@xh", ts.IsNull(this.Session["tdxlscjrl_xh"], "").ToString()), new SqlParameter("@kcbh", lblkcbh.Text),
                new SqlParameter("@xxxq", lblxxxq.Text), new SqlParameter("@id", lblxqbh.Text));
            // The source row is removed only after the copy command has run.
            strMsg = "delete from py_cj where id=@id";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strMsg, new SqlParameter("@id", lblxqbh.Text));
            // If this removed the last row of the last page, BindData's catch moves the grid back
            // one page.
            BindData();
        }
        #endregion

        #region 翻页
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // BindData reads the page index from session, so it is stored there rather than set on
            // the grid.
            this.Session["page"] = e.NewPageIndex;
            BindData();
        }
        #endregion

        //判断字符是否为数字
        public bool CtypeInt(string s)
        {
            // Returns true for any text decimal.Parse accepts under the current culture: "12.5"
            // passes, "" and "abc" fail.
            decimal i = 0;
            try
            {
                i = decimal.Parse(s);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // An empty number is answered with a script alert and nothing is loaded.
            if (ts.IsNull(StudentIdBox.Text, "").ToString() == "")
            {
                Response.Write("<script>alert('请输入学号!');</script>");
                return;
            }
            string xsfl = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsfl from xj where xh=@xh", new SqlParameter("@xh", StudentIdBox.Text)), "").ToString();
            // The student must exist and have a category starting with "3"; an unknown number
            // gives an empty string and is rejected too.
            if (xsfl.Length == 0 || xsfl.Substring(0, 1) != "3")
            {
                PageCtrl.ShowMessage(this, "请输入同等学力生学号!");
                return;
            }
            // A new student always starts on the first page; the stored sort is kept.
            this.Session["page"] = 0;
            // Stored so a refresh, or a later request to this page, reopens the same student.
            Session["tdxlscjrl_xh"] = this.StudentIdBox.Text;
            this.StudentNameLabel.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
                CommandType.Text, "select xm from xj where xh=@xh", new SqlParameter("@xh", StudentIdBox.Text)), "").ToString();
            BindData();
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // The exit value is passed in the query string to the add page.
            Response.Redirect("GradeEditPage.aspx?exit=tdxls");
        }

        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only the edit template has this dropdown. It is refilled from dm_cjsx on every bind,
            // with cjsxm as the value to match the column selected in BuildSQL.
            DropDownList drocjsx = (DropDownList)e.Item.FindControl("drocjsx");
            if (drocjsx != null)
            {
                drocjsx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),
                    CommandType.Text, "select * from dm_cjsx");
                drocjsx.DataTextField = "cjsx";
                drocjsx.DataValueField = "cjsxm";
                drocjsx.DataBind();
            }
        }

    }
}
