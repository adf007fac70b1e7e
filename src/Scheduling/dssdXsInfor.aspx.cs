/*
 * Shows the students of the supervisor linked to the logged-in user, filtered by the status chosen
 * in StatusRadioList. BuildSQL first maps the login id to a supervisor number and then builds the
 * student query. BindData runs that query and reapplies paging and sort from the same Session keys
 * SupervisorSummaryPage uses. Changing the radio selection or sorting a column rebinds the grid.
 */
namespace Gmis.Scheduling
{
    using GmisData;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    ///dssdxsSearch 的摘要说明。
    /// </summary>
    public class dssdxsSearch : PageBase
    {
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected RadioButtonList StatusRadioList;
        protected DropDownList DropDownDepartment;
        protected DropDownList drods;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

        private void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
                BindData();
        }

        private void BindData()
        {
            #region 绑定数据

            DataView dvData = null;

            dvData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
            lblNum.Text = "(共:" + dvData.Table.Rows.Count.ToString() + "人)";

            #region 绑定数据
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());

            dvData.Sort = ts.IsNull(Session["dssdxssearchsort"], "").ToString();

            dgData.DataSource = dvData;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }

            #endregion

            #endregion
        }

        public string BuildSQL()
        {
            // The login id goes in as a parameter. A missing id is looked up as an empty string.
            SqlParameter[] param = { new SqlParameter("@jsbh", ts.IsNull(Session["Gmis_LoginUserId"], "").ToString()) };

            string strdssh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,
                "select dsbh from jsbh_dsbh where jsbh=@jsbh", param), "").ToString();

            // The name column is returned as HTML: an anchor whose onclick opens the student
            // record page for that xh in a new window. The doubled single quotes are SQL escapes
            // that become single quotes in the output.
            string str = "select xh,'<a href=# onclick=javascript:window.open(''" + PageBase.UrlBase + "/StudentRecords/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+xm+'</a>' xm, ";

            // zy is looked up in v_zy by the first character of xsfl joined to zydm, and lwtm
            // comes from xj_dblwxxb for the same xh. "where 1=1" lets each later filter begin with
            // "and".
            str += "zy=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm),byzh,xwzh,fpdw,lwtm=(select lwtm from xj_dblwxxb where xh=a.xh) from xj a where 1=1 ";

            //当前学生
            if (StatusRadioList.SelectedValue == "1")
                str += "  and status='1'";

            // Only the values "1" and "2" add a status filter. Any other selection, including
            // none, keeps all statuses.
            if (StatusRadioList.SelectedValue == "2")
                str += " and status='2'";

            // When no supervisor is mapped to the login, 1=2 makes the query return no rows
            // instead of every student. Otherwise the number is embedded with its single quotes
            // doubled.
            if (strdssh != "")
                str += " and dsbh='" + strdssh.Replace("'", "''") + "'";
            else
                str += " and 1=2";

            return str;
        }

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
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
            this.StatusRadioList.SelectedIndexChanged += new System.EventHandler(this.drozt_SelectedIndexChanged);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            BindData();
        }

        //翻页
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            //改变当前页码

            #region 改变当前页码
            Session["page"] = e.NewPageIndex;

            #endregion

            BindData();

        }

        /// <summary>
        /// 动态添加鼠标事件
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        #region 排序

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // A second click on the same column sorts descending, and a third click returns to
            // ascending.
            if (ts.IsNull(Session["dssdxssearchsort"], "").ToString() == e.SortExpression)
                Session["dssdxssearchsort"] = e.SortExpression + " desc";
            else
                Session["dssdxssearchsort"] = e.SortExpression;

            BindData();
        }
        #endregion

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void drozt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }
    }
}
