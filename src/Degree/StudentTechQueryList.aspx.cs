/*
 * Shows the result of the SQL text held in Session "xskjcgglsql" in a DataList paged by
 * AspNetPager. Nothing is bound while that key is empty. The page index is kept in Session "page"
 * and defaults to "1" here.
 */
namespace Gmis.Degree
{
    using LogicLayer;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Wuqi.Webdiyer;

    public class StudentTechQueryList : PageBase
    {
        protected DataList dgData;
        protected Label lblPageCount;
        protected Label lblCurrentPage;
        protected Label lblRecordCount;
        protected LinkButton lbnNextPage;
        protected LinkButton lbnPrevPage;
        protected AspNetPager pager;
        protected HyperLink lnkExit;

        /// <summary>
        /// Runs the stored query once in full only to count rows for the pager, then again through
        /// the paged overload to fetch just the current page.
        /// </summary>
        public void ListBind()
        {
            if (ts.IsNull(this.Session["xskjcgglsql"], "").ToString() != "")
            {
                DataTable dataTable = new CommonData().GetDataTable(this.Session["xskjcgglsql"].ToString());
                this.pager.RecordCount = dataTable.Rows.Count;
                this.pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"], "1").ToString());
                this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
                AspNetPager pager = this.pager;
                // Appends the current page number to the total-count text.
                pager.CustomInfoText = pager.CustomInfoText + " 当前记录：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
                dataTable.Clear();
                dataTable = new CommonData().GetDataTable(this.Session["xskjcgglsql"].ToString(), this.pager.PageSize, this.pager.CurrentPageIndex);
                this.dgData.DataSource = dataTable.DefaultView;
                this.dgData.DataBind();
            }
        }

        private void InitializeComponent()
        {
            this.pager.PageChanged += new PageChangedEventHandler(this.pager_PageChanged);
            base.Load += new EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.ListBind();
            }
        }

        /// <summary>
        /// Saves the new index so that ListBind, which reads Session "page", shows that page.
        /// </summary>
        private void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            this.Session["page"] = e.NewPageIndex;
            this.ListBind();
        }

        /// <summary>
        /// Maps a trimmed "0" to one literal and every other value to the other; meant for binding
        /// expressions in the list template.
        /// </summary>
        public string ReturnValue(string str)
        {
            if (str.Trim() == "0")
            {
                return "否";
            }
            return "是";
        }
    }
}
