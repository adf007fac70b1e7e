/*
 * Shows the py_kkbj_xkjg records of one xh, optionally narrowed to one kcbh. It lets the user
 * delete a record or move it to another class of the same kcbh in the current term. Page_Load
 * fills both text boxes from the query string and fills dropbj; BindData then runs the
 * three-statement batch from BuildSQL and fills the grid, the credit totals and the
 * minimum-requirement label. Sort order and page index live in Session under pyxkxgsort and page,
 * so every later BindData call restores them. ImageButton1_Click runs two clash checks and three
 * updates inside one transaction, taking the record to move from the first grid row and the old
 * class id from the bjid query parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;
using System.Web; 
using System.Web.SessionState;
using System.Web.UI; 
using System.Web.UI.WebControls;
using Nsoft.Common;
using System.Web.UI.HtmlControls;

namespace Gmis.Scheduling
{
	public class CourseSelectionEdit : PageBase
	{
        #region  页面控件   
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.Label lbltitle;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.Label lblxm;
        protected System.Web.UI.WebControls.ImageButton ImageButton1; 
        protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.WebControls.DropDownList dropbj;
		protected System.Web.UI.WebControls.DataGrid dgData;
         
        #endregion

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request reads the query string; on postbacks the controls keep their
			// posted values.
			if  ( ! Page.IsPostBack)
            {
                txtxh.Text = Request.QueryString["xh"];
                txtkcbh.Text = Request.QueryString["kcbh"];
                // BindDrop must come after the kcbh assignment, because its query filters on
                // txtkcbh.Text.
                BindDrop();
                BindData();
                // Returning false from the confirm dialog cancels the postback, so
                // ImageButton1_Click only runs when the user accepts.
                ImageButton1.Attributes.Add("onclick", "return confirm('确定更换学生的班级吗？')");
            }
		}

        /// <summary>
        /// Lists the py_kkbj classes with the current kcbh whose termcode belongs to a PY_tabTerm
        /// row with currentxq='1'. bjmc is shown and id becomes SelectedValue, which
        /// ImageButton1_Click uses as the target class.
        /// </summary>
        private void BindDrop()
        {
            dropbj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select bjmc,id from py_kkbj where kcbh='" + SqlText(txtkcbh.Text) + "' and termcode in(select termcode from PY_tabTerm where currentxq='1') ");
            dropbj.DataTextField = "bjmc";
            dropbj.DataValueField = "id";
            dropbj.DataBind();

        }
        #region 数据绑定
        /// <summary>
        /// BuildSQL returns three result sets in a fixed order: table 0 holds the detail rows,
        /// table 1 a single summary row, and table 2 the current-term rows.
        /// </summary>
        private void BindData()
        {
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL());
            DataTable dt = ds.Tables[1];
            DataTable dt3 = ds.Tables[2];
            DataView dv = ds.Tables[0].DefaultView;

            // The page index and sort come from Session, so paging and sorting survive each
            // rebind. A missing page value gives 0, and a missing sort leaves the view unsorted.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
            dv.Sort = ts.IsNull(Session["pyxkxgsort"], "").ToString();
            dgData.PageSize = int.Parse(sPageSize);
            dgData.DataSource = dv;
            // If the stored index is past the last page, DataBind throws. For example, index 3
            // after a delete leaves two pages; the catch then rebinds on page PageCount - 1 = 1.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            // Counts every row of the table, not just the rows on the visible page.
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "门)";
            // Table 1 is an aggregate without GROUP BY, so it always has exactly one row; with no
            // matching records its sums are null and print as empty text.
            this.lbltitle.Text = "总学分:" + dt.Rows[0]["zxf"].ToString();
            lbltitle.Text += " 学位课:" + dt.Rows[0]["xwknum"].ToString() + "门," + dt.Rows[0]["xwkxf"].ToString() + "学分";
            lbltitle.Text += " 非学位课:" + dt.Rows[0]["fxwknum"].ToString() + "门," + dt.Rows[0]["fxwkxf"].ToString() + "学分";
            // Each of the four xj fields is fetched with its own scalar query. An unknown xh turns
            // all four into empty strings, and the py_pyfa_m lookup then filters on those empty
            // strings.
            string zydm = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select zydm from xj where xh='" + SqlText(txtxh.Text) + "'"), "").ToString();
            string xsfl = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsfl from xj where xh='" + SqlText(txtxh.Text) + "'"), "").ToString();
            string nj = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select nj from xj where xh='" + SqlText(txtxh.Text) + "'"), "").ToString();
            string yxsh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select yxsh from xj where xh='" + SqlText(txtxh.Text) + "'"), "").ToString();
            string strsql = "select * from py_pyfa_m where zydm='" + SqlText(zydm) + "' and xsfl='" + SqlText(xsfl) + "' and nd='" + SqlText(nj) + "' and yxsh='" + SqlText(yxsh) + "'";
            DataTable dtzdyq = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql).Tables[0];
            // Label1 is only set when a matching py_pyfa_m row exists; otherwise it keeps its
            // previous text.
            if (dtzdyq.Rows.Count > 0)
            {
                Label1.Text = "本专业最低要求(学位分:" + dtzdyq.Rows[0]["xwxf"].ToString() + " 总学分:" + dtzdyq.Rows[0]["zxf"].ToString() + ")";
            }

        }
        /// <summary>
        /// The handlers read Cells[0] as the py_kkbj_xkjg id, which this query selects first as
        /// a.id. BindData depends on the order of the three statements in this batch.
        /// </summary>
        public string BuildSQL()
        {

            string strSql = "select a.id,b.id bjbh,";
            strSql += " isnull(b.bjmc,'') bjmc, ";
            strSql += " jsbh=isnull((select dz from py_jsjbxx where b.jsbh=py_jsjbxx.jslbh),''), ";
            strSql += " yxmc=isnull((select xsmc from py_xs where b.yx=py_xs.xsbh),''), ";
            strSql += " b.kcbh, ";
            strSql += " kcmc=(select kcmc from py_kc where b.kcbh=py_kc.kcbh), ";
            strSql += " zjjsmc=isnull((select jsxm from py_rkjs where b.zjjsbh=py_rkjs.jsbh),''), ";
            strSql += " isnull(b.sksj,'') sksj, ";
            strSql += " b.kczxs, ";
            // Shows 是 when the student's py_pyjh row for that kcbh has xklx=1. It shows 否 when
            // xklx is 0, null or missing, because the left join then yields null.
            strSql += " b.kcxf,case when isnull(c.xklx,0)=1 then '是' else '否' end xklx,";
            strSql += " b.kccs, ";
            strSql += " b.rnrs, ";
            strSql += " b.xkrs, ";
            strSql += " b.kkfs, ";
            strSql += " b.id bjid,a.lb ";
            // The term filter sits in the join rather than the WHERE, so records whose class is
            // outside the current term still appear with null class columns. A kcbh filter added
            // below drops those null rows.
            strSql += " from py_kkbj_xkjg a left join py_kkbj b on a.bjid=b.id  and b.termcode in(select termcode from PY_tabTerm where currentxq='1') ";
            strSql += " left join py_pyjh c on b.kcbh=c.kcbh and a.xh=c.xh ";
            strSql += " where a.xh='" + SqlText(txtxh.Text) + "'";
            if (txtkcbh.Text.Trim() != "") strSql += " and b.kcbh='" + SqlText(txtkcbh.Text) + "'";

            // Rows with xklx 1 sort first, then by kcbh; the semicolon ends the first statement.
            strSql += " order by c.xklx desc,b.kcbh asc;";

            // Counts and credits are split on xklx 1 versus 0 or null. For example, a 3-credit
            // class with xklx 1 and a 2-credit class with xklx 0 give xwknum 1, xwkxf 3, fxwknum
            // 1, fxwkxf 2 and zxf 5.
            strSql += " select  ";
            strSql += " sum(case when isnull(c.xklx,0)=1 then 1 else 0 end) xwknum,";
            strSql += " sum(case when isnull(c.xklx,0)=1 then b.kcxf else 0 end) xwkxf,";
            strSql += " sum(case when isnull(c.xklx,0)=0 then 1 else 0 end) fxwknum,";
            strSql += " sum(case when isnull(c.xklx,0)=0 then b.kcxf else 0 end) fxwkxf,";
            strSql += " sum(b.kcxf) zxf ";
            strSql += " from py_kkbj_xkjg a left join py_kkbj b on a.bjid=b.id  ";
            strSql += " left join py_pyjh c on b.kcbh=c.kcbh and a.xh=c.xh";
            strSql += " where a.xh='" + SqlText(txtxh.Text) + "'";
            // Here the term filter is in the WHERE and no kcbh filter is applied, so the totals
            // cover all current-term classes of the xh even when the grid is narrowed to one kcbh.
            strSql += " and b.termcode in( select termcode from PY_tabTerm where currentxq='1')";
            // Third result set, which BindData reads into dt3.
            strSql += "select * from PY_tabTerm where currentxq=1";
            return strSql;
        }

        #endregion
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches every handler, including Page_Load, so it must run before
		/// the Load event fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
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
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

		#endregion

        #region 数据表格

        /// <summary>
        /// Only data rows have ItemIndex &gt;= 0; header, footer and pager items get no hover
        /// colouring.
        /// </summary>
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        /// <summary>
        /// Clicking the same column again switches to descending. A third click compares "x desc"
        /// with "x", finds no match and goes back to ascending. BindData applies the stored value
        /// as DataView.Sort.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {

            if (ts.IsNull(Session["pyxkxgsort"], "").ToString() == e.SortExpression)
                Session["pyxkxgsort"] = e.SortExpression + " desc";
            else
                Session["pyxkxgsort"] = e.SortExpression;
            BindData();
        }

        /// <summary>
        /// CourseSelectionQuery also writes the page key, so a page index carries between the two
        /// pages.
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            BindData();
        }

        #endregion

        /// <summary>
        /// Looks up xm for the trimmed xh and shows a not-found message when nothing comes back.
        /// The grid is rebound in either case.
        /// </summary>
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            lblxm.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xm from xj where xh='" + SqlText(txtxh.Text.Trim()) + "'"), "").ToString();
            if (lblxm.Text == "") lblxm.Text = "没有该学生的信息,请输入正确的学生编号!";
            BindData();
        }

        #region 数据操作

        
        /// <summary>
        /// Deletes the py_kkbj_xkjg row whose id is in the first cell of the clicked grid row, then
        /// rebinds the grid.
        /// </summary>
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {

            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from py_kkbj_xkjg where id='" + SqlText(e.Item.Cells[0].Text) + "'");
            BindData();
        }

        #endregion
        #region 换班

       
        /// <summary>
        /// An empty selection stops early with a message. Otherwise the classroom check, the
        /// teacher check, the bjid update and two xkrs recounts all run in one transaction. Any
        /// exception rolls everything back and its message is shown.
        /// </summary>
        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (dropbj.SelectedValue == "")
            {
                PageCtrl.ShowMessage(this, "请选择更换的班级!");
                return;
            }
            SqlConnection conn = new SqlConnection(DbConfig.GetSetting());           
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                string pkid = ""; //原班级记录
                // With an empty grid, pkid stays empty and the update matches id=''.
                if (dgData.Items.Count > 0)
                {
                    pkid = dgData.Items[0].Cells[0].Text;
                }
                #region 检查教室冲突
                // The quoted target id is reused four times in each check query.
                string bjidValue = "'" + SqlText(dropbj.SelectedValue) + "'";
                // Finds slots (a) of other classes (b) that share jsbh and termcode with the
                // target class (c) and fall on the same rq and jcid as one of the target's own
                // slots (d). top 10 caps the result at ten rows.
                string sqlc = "select top 10 a.*,b.jsbh from py_kkbj_sj a ";
                sqlc += " join py_kkbj b on a.bjid=b.id ";
                sqlc += " join py_kkbj c on b.jsbh=c.jsbh and b.termcode=c.termcode ";
                sqlc += " join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
                sqlc += " where c.id=" + bjidValue
                    + " and b.id<>" + bjidValue
                    + " and d.bjid=" + bjidValue
                    + " and a.bjid<>" + bjidValue
                    + "";
                DataTable dtChk = SqlData.ExecuteDataset(tran, CommandType.Text, sqlc).Tables[0];
                string msg = "";
                // Each clash adds one line with the date as yyyy年MM月dd日 plus jcmc. The C# text
                // holds literal backslash-n and backslash-r sequences, not real line breaks.
                foreach (DataRow dr in dtChk.Rows)
                    msg += DateTime.Parse(dr["rq"].ToString()).ToString("yyyy年MM月dd日") 
                        + " " + dr["jcmc"].ToString()
                        + "教室冲突!\\n\\r";
                // Throwing jumps to the catch, which rolls back before any update has run.
                if (msg!= "")
                    throw new Exception(msg);
                #endregion

                #region 检查任课老师冲突
                // Same shape as the classroom check, but it joins on zjjsbh: another class with
                // the same zjjsbh in the same term clashes when its slot shares rq and jcid with
                // one of the target's slots.
                sqlc = "select top 10 a.*,b.zjjsbh from py_kkbj_sj a ";
                sqlc += " join py_kkbj b on a.bjid=b.id ";
                sqlc += " join py_kkbj c on b.zjjsbh=c.zjjsbh and b.termcode=c.termcode  ";
                sqlc += " join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
                sqlc += " where c.id=" + bjidValue
                    + " and b.id<>" + bjidValue
                    + " and d.bjid=" + bjidValue
                    + " and a.bjid<>" + bjidValue
                    + "";
                dtChk = SqlData.ExecuteDataset(tran, CommandType.Text, sqlc).Tables[0];
                msg = "";
                foreach (DataRow dr in dtChk.Rows)
                    msg += DateTime.Parse(dr["rq"].ToString()).ToString("yyyy年MM月dd日")
                        + " " + dr["jcmc"].ToString()
                        + "任课教师冲突!\\n\\r";
                if (msg != "")
                    throw new Exception(msg);
                #endregion

                // All three writes share the transaction, so the counts never commit without the
                // move. Both recounts run after the move: if the old class had 30 records and the
                // target 20, xkrs becomes 29 and 21.
                SqlData.ExecuteNonQuery(tran, CommandType.Text, "update py_kkbj_xkjg set bjid='" + SqlText(dropbj.SelectedValue)+ "' where id='" + SqlText(pkid.ToString()) + "'");
                SqlData.ExecuteNonQuery(tran, CommandType.Text, "update py_kkbj set xkrs=(select count(*) from py_kkbj_xkjg where bjid='" + SqlText(ts.IsNull(Request.QueryString["bjid"], "").ToString()) + "') where id='" + SqlText(ts.IsNull(Request.QueryString["bjid"], "").ToString()) + "'");
                SqlData.ExecuteNonQuery(tran, CommandType.Text, "update py_kkbj set xkrs=(select count(*) from py_kkbj_xkjg where bjid='" + SqlText(dropbj.SelectedValue) + "') where id='" + SqlText(dropbj.SelectedValue) + "'");

                tran.Commit();

                // The grid is only rebound after a successful commit.
                BindData();
                }
                catch (Exception err)
                {
                    // After a commit or rollback the transaction's Connection becomes null, so a
                    // failure after the commit (for example in BindData) skips the rollback.
                    if (tran.Connection != null)
                        tran.Rollback();
                    PageCtrl.ShowMessage(this, err.Message);
                }
                finally
                {
                    // The connection is closed on both the success and the failure path.
                    conn.Close();
                }
                
            
        }

       
        #endregion
	}
}
