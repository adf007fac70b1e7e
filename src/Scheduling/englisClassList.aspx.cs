/*
 * Fills the filter controls on first load, then binds the grid from
 * DataQueryClass.GetaStudentForEnglishList using the selected year, SearchYx1 value and class
 * category. BindTerm must run before BindData because the query reads those selections. The search
 * button and grid paging both rebind, with the page index held in Session["page"], a key other
 * pages in this document also use.
 */
namespace Gmis.Scheduling
{
    using GmisData;
    using LogicLayer;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO.Compression;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    ///englisClassList 的摘要说明。
    /// </summary>
    public class englisClassList : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.ImageButton btnSearch;

        protected DataGrid dgData;
        protected Dundas.Charting.WebControl.Chart Chart1;
        protected LinkButton cmdRefresh;
        protected DropDownList dlistnj;
        protected HyperLink lnkExit;
        protected Label lblnum;
        protected DropDownList drpfblb;
        protected System.Web.UI.HtmlControls.HtmlTable tblChart;
        protected SearchYx SearchYx1;

        #region 页面初始化

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindTerm();
                BindData();
            }

        }
        #endregion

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
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void BindTerm()
        {
            SearchYx1.BindDrop(true);

            //年级下拉
            dlistnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "SELECT DISTINCT LEFT(CONVERT(VARCHAR(8),CONVERT(DATETIME,LEFT(XH,2)+'-01-01'),112),4) nj FROM PY_SSRXYYCJ");
            // The query above turns the first two characters of each XH into a year. A prefix such
            // as "19" becomes "19-01-01", which SQL Server converts to a datetime by expanding the
            // two-digit year. Style 112 then formats it as yyyymmdd, and LEFT(...,4) keeps the
            // four-digit year. DISTINCT leaves one entry per year.
            dlistnj.DataTextField = "nj";
            dlistnj.DataValueField = "nj";
            dlistnj.DataBind();

            //频数表班级类别
            drpfblb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select bjlb,bjlbm from py_yyfbsz");
            // The text shown is the category name bjlb, and the value posted is its code bjlbm,
            // which BindData passes on.
            drpfblb.DataTextField = "bjlb";
            drpfblb.DataValueField = "bjlbm";
            drpfblb.DataBind();


        }


        private void BindData()
        {
            DataView dvTerm;

            dvTerm = LogicLayer.DataQueryClass.GetaStudentForEnglishList(dlistnj.SelectedValue, SearchYx1.yxValue,drpfblb.SelectedValue);

            // The view's Count covers all matching rows, not just the current page.
            lblnum.Text = "记录数共有：(" + dvTerm.Count + ")条";

            // An empty Session value leaves the view in its query order.
            dvTerm.Sort = LogicLayer.DataQueryClass.IsNull(Session["englistList"], "").ToString();

            dgData.CurrentPageIndex = int.Parse(LogicLayer.DataQueryClass.IsNull(Session["page"], "0").ToString());

            dgData.DataSource = dvTerm;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If the restored page index no longer exists for this result, the grid binds its
                // last page instead.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if (LogicLayer.DataQueryClass.IsNull(Session["englistList"], "").ToString() == e.SortExpression)
                Session["englistList"] = e.SortExpression + " desc";
            else
                Session["englistList"] = e.SortExpression;

            BindData();
        }

        //翻页
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {

            //**********改变当前页码

            Session["page"] = e.NewPageIndex;

            BindData();

        }
        private void CheckBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void CheckBox2_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void CheckBox3_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void CheckBox4_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void radGraph_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }


    }
}
