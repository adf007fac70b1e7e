/*
 * Lists the scores of one course in one term, highest first, cut to a top percentage of the
 * students at or above a minimum score. First load binds the term selector and the college list,
 * then the course list for the chosen college, then the grid. BindData checks the two number boxes
 * and runs BuildSQL's query with BuildParameters' values; BuildSQL itself runs a count query first
 * to size the TOP clause. Paging, sorting, refresh and query handlers store the page and sort in
 * the Session keys "xskccjpmpage" and "xskccjpmsort" and call BindData, which reads them back; a
 * college change only rebinds the course list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.Grades
{
    /// <summary>
    /// Summary description for CourseScoreRankingPage.
    /// </summary>
    public class CourseScoreRankingPage : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.DropDownList ddlCollege;
        protected System.Web.UI.WebControls.DropDownList drokc;
        protected System.Web.UI.WebControls.TextBox txtTopPercent;
        protected System.Web.UI.WebControls.TextBox txtMinScore;
        /// <summary>
        /// Kept in step with dgData: both take their page from "xskccjpmpage", which holds a
        /// 1-based page number.
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected searchterm searchterm1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Lists are bound only on the first request; on postbacks the event handlers rebind
            // what they change.
            if (!Page.IsPostBack)
            {
                //initial search by term
                 BindDrop();
                 // BindDropKc filters by ddlCollege.SelectedValue, so it has to run after BindDrop
                 // has filled the college list.
                 BindDropKc();
                 BindData();
            }
        }

        #region 绑定下拉列表

        private void BindDrop()
        {
            searchterm1.BindDrop(false);

            //控制学院班级级联
            string yxbzgDM = Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwhbh from py_xs where xsbh=@xsbh", new SqlParameter("@xsbh", Session["Gmis_LoginUserYx"].ToString())), "").ToString();

            // yxbzgDM is the xwhbh of the college row whose xsbh is the login's college, or ""
            // when there is none. Three cases follow: a login with no college sees every college;
            // a login whose college is its own xwhbh sees every college grouped under it by xwhbh;
            // any other login sees the colleges whose xsbh matches its college code by LIKE.
            if (Session["Gmis_LoginUserYx"].ToString() == "")
            {
                ddlCollege.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;//所属学院
                ddlCollege.DataTextField = "xsmc";
                ddlCollege.DataValueField = "xsbh";
                ddlCollege.DataBind();
            }
            else
            {
                if (Session["Gmis_LoginUserYx"].ToString() == yxbzgDM)
                {
                    ddlCollege.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh=@xsbh)", new SqlParameter("@xsbh", Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;//所属学院
                    ddlCollege.DataTextField = "xsmc";
                    ddlCollege.DataValueField = "xsbh";
                    ddlCollege.DataBind();
                }
                else
                {
                    // The session value is the LIKE pattern as it stands; nothing is added around
                    // it.
                    ddlCollege.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh like @xsbh order by xsbh", new SqlParameter("@xsbh", Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;//所属学院
                    ddlCollege.DataTextField = "xsmc";
                    ddlCollege.DataValueField = "xsbh";
                    ddlCollege.DataBind();
                }
            }

            // Only the unrestricted list gets a blank first item; unless another item is picked,
            // its empty value is what BindDropKc filters courses by.
            if (Session["Gmis_LoginUserYx"].ToString() == "")
            {
                ddlCollege.Items.Insert(0, new ListItem("--请选择--", ""));
            }
        }

        private void BindDropKc()
        {
            // Courses come from py_kkbj rows for the college, shown as code and name joined by a
            // space, with the code as value.
            drokc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select kcbh,kcbh+' '+kcmc kcmc from py_kkbj where yx=@yx  order by kcbh", new SqlParameter("@yx", ddlCollege.SelectedValue)).Tables[0].DefaultView;//课程
            drokc.DataTextField = "kcmc";
            drokc.DataValueField = "kcbh";
            drokc.DataBind();

            // isnull turns a missing xxdm into 0. When the value is "11292" the list is rebound
            // from py_kc by yxsh, replacing the py_kkbj list bound above.
            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "11292")
            {
                drokc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select kcbh,kcbh+' '+kcmc kcmc from py_kc where yxsh=@yx  order by kcbh", new SqlParameter("@yx", ddlCollege.SelectedValue)).Tables[0].DefaultView;//课程
                drokc.DataTextField = "kcmc";
                drokc.DataValueField = "kcbh";
                drokc.DataBind();
            }
        }
        #endregion

        private void BindData()
        {
            // Page changes, sorting and 刷新 rebind with the boxes as they are: blanks get 查询's
            // defaults here, and text that is no number is reported before BuildSQL parses it.
            if (txtMinScore.Text.Trim() == "")
            {
                txtMinScore.Text = "0";
            }
            if (txtTopPercent.Text.Trim() == "")
            {
                txtTopPercent.Text = "100";
            }
            decimal minScore, percent;
            // Both boxes must parse as decimals; otherwise a message is shown and the grid keeps
            // what it showed before.
            if (!decimal.TryParse(txtMinScore.Text, out minScore) || !decimal.TryParse(txtTopPercent.Text, out percent))
            {
                PageCtrl.ShowMessage(this, "请输入正确数值!");
                return;
            }
            // The row count behind the TOP clause is taken inside BuildSQL, so the list query uses
            // the same term, course and score as that count.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL(), BuildParameters()).Tables[0].DefaultView;
            // Counts the rows returned, which are already cut to the top N.
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";
            this.pager.PageSize = 14;
            this.pager.RecordCount = dv.Count;
            // The stored page is 1-based and defaults to 1 when nothing is stored.
            this.pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["xskccjpmpage"],"1").ToString());
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";

            // DataGrid pages are 0-based, so stored page 3 becomes grid index 2.
            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["xskccjpmpage"], "1").ToString()) - 1;
            // An empty sort leaves the rows in the query's order, highest score first.
            dv.Sort = ts.IsNull(this.Session["xskccjpmsort"], "").ToString();
            this.dgData.DataSource = dv;
            // When the stored page lies past the end, for example index 4 when a narrower query
            // leaves two pages, DataBind throws; the grid then moves to its last page, index 1,
            // and binds again.
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }
        }

        /// <summary>
        /// A new array is built on each call because a SqlParameter can belong to only one command,
        /// and BuildSQL's count query and BindData's list query each need their own.
        /// </summary>
        private SqlParameter[] BuildParameters()
        {
            // termValue falls back to "" when null; @cj passes the minimum score as text.
            return new SqlParameter[] {
                new SqlParameter("@termcode", searchterm1.termValue ?? ""),
                new SqlParameter("@kcbh", drokc.SelectedValue),
                new SqlParameter("@cj", txtMinScore.Text)
            };
        }

        /// <summary>
        /// The percentage applies to the number of listed scores at or above the minimum score. For
        /// example, 37 such rows at 20% gives 7.4, which rounds to top 7. decimal.Round rounds half
        /// to even, so 2.5 becomes 2.
        /// </summary>
        public string BuildSQL()
        {
            string sql = "";

                // With a blank box only the order clause comes back; BindData fills the box before
                // calling, so its calls always take this branch.
                if (txtTopPercent.Text.Trim() != "")
                {

                    // Both text boxes must hold numbers here. BindData fills them with 0 and 100
                    // when they are blank and stops when they hold no number.
                    decimal jgcj = decimal.Parse(txtMinScore.Text);                                         //分数线

                    // The count uses the same joins and filters as the list below, so N is a share
                    // of the very rows that get listed.
                    decimal num = decimal.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) num from py_cj a left join xj b on a.xh=b.xh where b.xsfl like '1%' and a.termcode=@termcode and a.kcbh=@kcbh and a.cj>=@cj", BuildParameters()).ToString());
                    // Example: with percent 100 the TOP equals the count, so every counted row is
                    // listed.
                    sql = "select top " + decimal.Round(num * (decimal.Parse(txtTopPercent.Text) / 100), 0).ToString() +
                    " a.xh,b.xm,c.xsmc,d.mc zymc,case a.xwk when '0' then '否' when '1' then '是' end xwk,";
                    // khcj, the score converted to numeric, is the column the closing ORDER BY
                    // sorts on. xwk reads 否 for '0', 是 for '1' and null for anything else.
                    sql += " convert(numeric,a.cj) khcj from py_cj a left join xj b on a.xh=b.xh left join py_xs c on b.yxsh=c.xsbh";
                    // Only students whose xsfl starts with '1' are listed, as the count above
                    // counts them.
                    sql += " left join py_zy d on b.zydm=d.zydm left join py_kc e on a.kcbh=e.kcbh where b.xsfl like '1%'";

                    sql += " and a.termcode=@termcode";
                    sql += " and a.kcbh=@kcbh";
                    
                    // Keeps the list filter equal to the count filter; without it TOP would cut a
                    // larger set than the one counted.
                    if (txtMinScore.Text.Trim() != "")
                    {
                        sql += " and a.cj>=@cj";
                    }
            }

            // Sorting descending before TOP keeps the highest scores; rows tied at the cutoff
            // score have no fixed order, so which of them is kept can vary.
            return sql + " order by khcj desc";
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the handlers, Page_Load among them, before base.OnInit
		/// runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 AP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.ddlCollege.SelectedIndexChanged += new System.EventHandler(this.droyx_SelectedIndexChanged);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        #region 刷新事件
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Rebinds with the boxes as they are and the page and sort stored in Session.
            BindData();
        }

        #endregion

        #region 翻页
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // NewPageIndex is 0-based here, so 1 is added to keep the stored value 1-based.
            this.Session["xskccjpmpage"] = e.NewPageIndex + 1;
            BindData();
        }
        #endregion


        #region 格式化数据列表
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }
        #endregion

        #region dgData_SortCommand
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column again toggles the order: "xm", then "xm desc", then, since
            // "xm desc" differs from "xm", back to "xm".
            if (ts.IsNull(this.Session["xskccjpmsort"], "").ToString() == e.SortExpression)
            {
                this.Session["xskccjpmsort"] = e.SortExpression + " desc";
            }
            else
            {
                this.Session["xskccjpmsort"] = e.SortExpression;
            }
            BindData();
        }

        #endregion

        #region 查询图片事件
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Page and sort stored in Session are kept, so a new query opens on the stored page,
            // falling back to the last page through BindData's catch.
            if (txtMinScore.Text.Trim()=="")
            {
                txtMinScore.Text = "0";
            }
            if (txtTopPercent.Text.Trim() == "")
            {
                txtTopPercent.Text = "100";
            }
            BindData();
        }

        #endregion

        #region 院系
        private void droyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only the course list is rebound; the grid changes on the next query.
            BindDropKc();
        }
        #endregion
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's page number is already 1-based, so it is stored unchanged.
            this.Session["xskccjpmpage"] = e.NewPageIndex;
            BindData();
        }
    }
}
