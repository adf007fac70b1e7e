/*
 * Lists rows from xw_lwcg joined to xj, filtered by the yx/zy choice and the pass radios, and lets
 * a row's status be set or its edit page be opened. Page_Load binds only on the first request.
 * Each later handler changes a filter, page or sort value and then calls BindData, which runs
 * BuildSQL, rewrites each xm cell into a popup link and binds the grid. The grid page index and
 * the sort expression are kept in Session so they survive postbacks. The sort key is the same one
 * ThesisReviewPage uses, so a sort chosen on one page carries over to the other.
 */
namespace Gmis.Graduation
{
    using GmisData;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Text;

    public class ThesisAchievementPage : PageBase
    {
        protected LinkButton LinkButton1;
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected RadioButton PassedRadio;
        protected RadioButton UnpassedRadio;
        protected SearchYxZy SearchYxZy1;

        private void Page_Load(object sender, EventArgs e)
        {
            // Only the first request binds here; on postbacks the handler that changed the filter,
            // page or sort rebinds, so the grid is not bound twice.
            if (!this.Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so every handler, Page_Load included, is
        /// attached before the Load event is raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            PassedRadio.CheckedChanged += new System.EventHandler(PassedRadio_CheckedChanged);
            UnpassedRadio.CheckedChanged += new System.EventHandler(UnpassedRadio_CheckedChanged);
            LinkButton1.Click += new EventHandler(LinkButton1_Click);
            dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
            dgData.PageIndexChanged += new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
            dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
            dgData.UpdateCommand += new DataGridCommandEventHandler(dgData_UpdateCommand);
            dgData.DeleteCommand += new DataGridCommandEventHandler(dgData_DeleteCommand);
            this.Load += new EventHandler(Page_Load);

        }

        /// <summary>
        /// 绑定下拉列表
        /// </summary>
        private void BindDrop()
        {
            this.SearchYxZy1.BindDrop(false);
        }
        #region 绑定数据
        private void BindData()
        {
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
            foreach (DataRow row in dt.Rows)
            {
                // Replaces the plain xm text with link markup before binding, so the grid shows a
                // clickable name whose target comes from the same row's xh.
                row["xm"] = StudentLink(row["xh"], row["xm"]);
            }

            lblNum.Text = "(共有" + dt.Rows.Count.ToString() + "条)";

            // Session["page"] holds a zero-based grid index and defaults to 0 when unset.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
            dt.DefaultView.Sort = ts.IsNull(Session["xlsdbshsort"], "").ToString();
            dgData.DataSource = dt.DefaultView;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // A stored page index can exceed the page count after a filter shrinks the result,
                // which makes DataBind throw; binding is then retried on the last page, e.g.
                // stored index 4 with only 2 pages left gives index 1.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null gives an empty string.
        /// </summary>
        private static string Quote(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private string StudentLink(object xh, object xm)
        {
            // Encoding runs from the innermost context outward: the key is URL-encoded into the
            // query string, the whole URL is escaped for the single-quoted JavaScript string, and
            // the script is then attribute-encoded for the double-quoted onclick.
            string script = "javascript:window.open('" + HttpUtility.JavaScriptStringEncode(UrlBase + "/xjgl/student_info1.aspx?studentid=" + HttpUtility.UrlEncode(Convert.ToString(xh)) + "&Action=view") + "','','toolbar=yes,scrollbar=yes;status=yes,resizable=yes')";
            return "<a href=# onclick=\"" + HttpUtility.HtmlAttributeEncode(script) + "\" >" + HttpUtility.HtmlEncode(Convert.ToString(xm)) + "</a>";
        }

        /// <summary>
        /// 生成查询语句
        /// </summary>
        /// <returns></returns>
        private string BuildSQL()
        {


            StringBuilder sb = new StringBuilder();
            sb.Append(" select a.xh,xm xm,b.xb, ");

            sb.Append(" a.*,c.fblb");
            sb.Append(" from xw_lwcg a ");
            sb.Append(" join xj b on a.xh=b.xh left join dm_lwfblb c on a.fbnb=c.fblbm");
            // Each filter below is joined with and, so it narrows this base condition.
            sb.Append(" where (b.xsfl='11' or b.xsfl='13')");
            if (SearchYxZy1.yxValue != "")
            {
                sb.Append(" and b.yxsh='" + Quote(SearchYxZy1.yxValue) + "'");
            }

            if (SearchYxZy1.zyValue != "")
            {
                sb.Append(" and b.zydm='" + Quote(SearchYxZy1.zyValue) + "'");
            }

            // When neither radio is checked, no status condition is added and rows of both states
            // are listed.
            if (PassedRadio.Checked)
            {
                sb.Append(" and a.xh in(select xh from xj_dblwxxb where status='1')");
            }

            if (UnpassedRadio.Checked)
            {
                sb.Append(" and a.xh in(select xh from xj_dblwxxb where status='0')");
            }

            return sb.ToString();
        }
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("DefenseCommitteePage.aspx");
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {

            // Clicking the same column twice switches it to descending; a third click compares
            // against the desc form, finds no match and goes back to ascending.
            if (ts.IsNull(Session["xlsdbshsort"], "").ToString() == e.SortExpression)
            {
                Session["xlsdbshsort"] = e.SortExpression + " desc";
            }
            else
            {
                Session["xlsdbshsort"] = e.SortExpression;
            }
            BindData();
        }

        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // ItemIndex counts within the displayed page, as do the DataKeys entries.
            string bh = dgData.DataKeys[e.Item.ItemIndex].ToString();
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update  xj_dblwxxb set status='1' where xh='" + Quote(bh) + "'");

            BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {

                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");


            }

            // Items without this button, such as the header, return null from FindControl, hence
            // the check.
            LinkButton lb = (LinkButton)e.Item.FindControl("Linkbutton2");
            if (lb != null)
                lb.Attributes.Add("onclick", "return confirm('是否确认?')");


        }

        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // The first cell's rendered text is passed on as the xh value.
            Response.Redirect("xlsdbsh_fwhedit.aspx?xh=" + e.Item.Cells[0].Text);
        }

        private void PassedRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Column 16 is shown only while the unpassed radio is chosen.
            dgData.Columns[16].Visible = false;
            BindData();
        }

        private void UnpassedRadio_CheckedChanged(object sender, EventArgs e)
        {
            dgData.Columns[16].Visible = true;
            BindData();
        }
    }
}
