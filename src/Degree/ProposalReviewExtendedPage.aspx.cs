/*
 * Lists xw_lwktbgsqb records of xj students with status '1' and xsfl 30 or 31, filtered by
 * department and grade pickers, a student-id range and the drostatus value of sftg, and lets a
 * reviewer set sftg to '2' or back to '1'. Every handler ends in BindData, which runs BuildSQL,
 * turns names into popup links and pages the rows five at a time using a page number and sort
 * expression kept in Session. When ApproveAllCheck is ticked, approving also rewrites the
 * student's py_ktbg row with today's date, and the checkbox picks which confirm prompt the approve
 * buttons show.
 */
namespace Gmis.Degree
{
    using GmisData;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Wuqi.Webdiyer;

    public class ProposalReviewExtendedPage : PageBase
    {
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected RadioButtonList drostatus;
        /// <summary>
        /// Department picker; a non-empty yxValue becomes a b.yxsh filter in BuildSQL.
        /// </summary>
        protected SearchYx SearchYx1;
        /// <summary>
        /// When ticked, approvals also write a py_ktbg row, and its state chooses which confirm
        /// text the approve buttons carry.
        /// </summary>
        protected CheckBox ApproveAllCheck;
        protected LinkButton ApproveAllButton;
        /// <summary>
        /// Student-id bounds: StudentIdStart alone gives an exact match, both give an inclusive
        /// range, and StudentIdEnd alone is ignored.
        /// </summary>
        protected TextBox StudentIdEnd;
        protected TextBox StudentIdStart;
        protected HtmlInputImage Image2;
        /// <summary>
        /// Pager shown beside the grid; BindData resets its size, count, current page and info text
        /// on every bind, and its PageChanged event writes the chosen page into Session.
        /// </summary>
        protected AspNetPager pager;
        /// <summary>
        /// Grade picker; a non-empty njValue becomes a b.nj filter in BuildSQL.
        /// </summary>
        protected SearchNj SearchNj1;

        /// <summary>
        /// Runs only on the first request; on postbacks the grid comes back from view state and
        /// each event handler rebinds it itself.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // On first load the checkbox is in its initial state, so this picks the starting
                // approve-all prompt; chkkt_CheckedChanged swaps it later.
                if (this.ApproveAllCheck.Checked)
                {
                    ApproveAllButton.Attributes.Add("onclick", "return confirm('是否确定全部审核通过，审核通过后系统立即开题，确定吗？')");
                }
                else
                {
                    ApproveAllButton.Attributes.Add("onclick", "return confirm('是否确定全部审核通过，确定吗？')");
                }
                // Pickers are filled before BindData because BuildSQL reads their values.
                this.BindDrop();
                this.BindData();
            }
        }

        private void BindDrop()
        {
            this.SearchYx1.BindDrop(true);
            this.SearchNj1.BindDrop(true);
        }

        /// <summary>
        /// Re-queries the whole filtered set on every call and lets the grid page it in memory, so
        /// lblNum and the pager show the full row count rather than one page.
        /// </summary>
        private void BindData()
        {
            DataTable table = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0];
            BuildNameLinks(table);
            this.lblNum.Text = "(共有" + table.Rows.Count.ToString() + "人)";
            // Five rows per page: with 23 rows the pager reports five pages, the last holding
            // three.
            this.pager.PageSize = 5;
            this.pager.RecordCount = table.Rows.Count;
            // Session key ktbhktjgsh_tdxlspage holds a one-based page number written by both
            // paging handlers and read here for the pager and the grid.
            this.pager.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(this.Session["ktbhktjgsh_tdxlspage"], "1").ToString());
            // Info text is built up in four appends: record count, page count, current page and
            // page size.
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            AspNetPager pager = this.pager;
            pager.CustomInfoText = pager.CustomInfoText + " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            pager = this.pager;
            pager.CustomInfoText = pager.CustomInfoText + " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
            pager = this.pager;
            pager.CustomInfoText = pager.CustomInfoText + " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";
            // The grid index is zero-based, so stored page 3 becomes CurrentPageIndex 2.
            this.dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(this.Session["ktbhktjgsh_tdxlspage"], "1").ToString()) - 1;
            // The sort expression kept by dgData_SortCommand, such as "xh" or "xh desc", is
            // applied to the whole view before the grid takes its page.
            table.DefaultView.Sort = PageBase.ts.IsNull(this.Session["tdxlsktbgshsort"], "").ToString();
            this.dgData.DataSource = table.DefaultView;
            // If the stored page is past the end, for example after a filter cuts four pages to
            // two, DataBind throws on the bad index and the second attempt binds the last page
            // instead.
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
        /// Replaces each row's xm value with an HTML anchor that opens the student's tdxlsjbxx.aspx
        /// view in a new window, so the cell value becomes markup rather than plain text. Rows
        /// lacking xm or xh get a null xm and no link.
        /// </summary>
        private static void BuildNameLinks(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                if (row["xm"] == DBNull.Value || row["xh"] == DBNull.Value)
                {
                    row["xm"] = DBNull.Value;
                    continue;
                }
                // Encoding is layered per context: xh is URL-encoded into the query string, the
                // URL is escaped for the JavaScript string, the script for the HTML attribute, and
                // the name text is HTML-encoded.
                string url = PageBase.UrlBase + "/StudentRecords/tdxlsjbxx.aspx?xh=" + HttpUtility.UrlEncode(row["xh"].ToString()) + "&Action=view";
                string script = "javascript:window.open('" + HttpUtility.JavaScriptStringEncode(url) + "','','')";
                row["xm"] = "<a href=\"#\" onclick=\"" + HttpUtility.HtmlAttributeEncode(script) + "\">" + HttpUtility.HtmlEncode(row["xm"].ToString()) + "</a>";
            }
        }

        /// <summary>
        /// Doubles each single quote so it is read as part of the quoted SQL literal: O'Neil
        /// becomes O''Neil. Null passes through as null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Shared by BindData and btnqbshtg_Click, so approve-all acts on exactly the rows the
        /// current filters select, across every page.
        /// </summary>
        public string BuildSQL()
        {
            // Looks up the dsbh mapped to the logged-in user's id in jsbh_dsbh; when that yields a
            // non-empty value the list is limited to that dsbh's students, otherwise no dsbh
            // filter is added.
            string dsbh = PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select dsbh from jsbh_dsbh where jsbh='" + SqlEscape(PageBase.ts.IsNull(this.Session["Gmis_LoginUserId"], "").ToString()) + "'"), "").ToString();
            // Besides the base columns, pyyj comes back twice: cut to its first five characters
            // plus '...' for the grid, and in full as pyyj_t. A 12-character pyyj shows as its
            // first five characters followed by '...'.
            string str = "select b.xm xm," +"yxmc=(select xsmc from py_xs where xsbh=b.yxsh),convert(varchar(10),a.sqrq,120) sqrq,a.bz ktdd," +"a.xh,b.xm,dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),lwtm,tmly,lwlx=(select lwlx from dm_lwlx where lwlxm=a.lwlx),case when ywht='1' then '有' else '无' end ywht,jfs,lwksny,lwjzny,cxrs,tgrs,btgrs,zzxm,xzzcry,a.bz,left(pyyj,5)+'...' as pyyj,pyyj as pyyj_t " +" from xw_lwktbgsqb a,xj b where a.xh=b.xh and b.status='1'  ";
            if (this.SearchYx1.yxValue != "")
            {
                str = str + " and b.yxsh='" + SqlEscape(this.SearchYx1.yxValue) + "'";
            }
            if (this.SearchNj1.njValue != "")
            {
                str = str + " and b.nj='" + SqlEscape(this.SearchNj1.njValue) + "'";
            }
            // With start 2020001 and end 2020099 both bounds are included; the end box only
            // matters when the start box is filled.
            if (this.StudentIdStart.Text.Trim() != "")
            {
                if (this.StudentIdEnd.Text.Trim() == "")
                {
                    str = str + " and b.xh='" + SqlEscape(this.StudentIdStart.Text) + "'";
                }
                else
                {
                    str = str + " and b.xh>='" + SqlEscape(this.StudentIdStart.Text) + "' and b.xh<='" + SqlEscape(this.StudentIdEnd.Text) + "'";
                }
            }
            // sftg is always constrained to the drostatus selection, so an approved row leaves any
            // list that is not showing sftg '2'.
            str = str + " and sftg='" + SqlEscape(this.drostatus.SelectedValue) + "'";
            str += " and b.xsfl in('30','31')";
            if (dsbh != "")
            {
                str = str + " and b.dsbh='" + SqlEscape(dsbh) + "' ";
            }
            return str;
        }

        /// <summary>
        /// Handlers are wired during Init so Page_Load and the control events are attached for this
        /// request.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.ApproveAllCheck.CheckedChanged += new EventHandler(this.chkkt_CheckedChanged);
            this.drostatus.SelectedIndexChanged += new EventHandler(this.drostatus_SelectedIndexChanged);
            this.ApproveAllButton.Click += new EventHandler(this.btnqbshtg_Click);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.pager.PageChanged += new PageChangedEventHandler(this.pager_PageChanged);
            this.cmdRefresh.Click += new EventHandler(this.cmdRefresh_Click);
            this.Image2.ServerClick += new ImageClickEventHandler(this.Image2_ServerClick);
            base.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Rebinds with the current filters; Image2's click does the same.
        /// </summary>
        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// Converts the grid's zero-based NewPageIndex to the one-based number BindData expects:
        /// index 0 is stored as 1.
        /// </summary>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.Session["ktbhktjgsh_tdxlspage"] = e.NewPageIndex + 1;
            this.BindData();
        }

        /// <summary>
        /// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
        /// colours. Items without LinkButton1 return null and are skipped; the prompt follows the
        /// checkbox each time items are created, including when rebuilt on postback.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton button = (LinkButton) e.Item.FindControl("LinkButton1");
            if (button != null)
            {
                if (this.ApproveAllCheck.Checked)
                {
                    button.Attributes.Add("onclick", "return confirm('是否确定审核通过，审核通过后系统立即开题，确定吗？')");
                }
                else
                {
                    button.Attributes.Add("onclick", "return confirm('是否确定审核通过，确定吗？')");
                }
            }
        }

        /// <summary>
        /// Clicking the same column twice toggles direction: "xh", then "xh desc"; a third click
        /// sees "xh desc" differ from "xh" and returns to ascending.
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if (PageBase.ts.IsNull(this.Session["tdxlsktbgshsort"], "").ToString() == e.SortExpression)
            {
                this.Session["tdxlsktbgshsort"] = e.SortExpression + " desc";
            }
            else
            {
                this.Session["tdxlsktbgshsort"] = e.SortExpression;
            }
            this.BindData();
        }

        private void Image2_ServerClick(object sender, ImageClickEventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// Only rebinds; the column switching is done in drostatus_SelectedIndexChanged.
        /// </summary>
        private void droStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// Status "2" hides grid column 17, shows column 18 and hides approve-all; other statuses
        /// do the reverse. The indexes are positions in dgData.Columns, so inserting or moving a
        /// grid column shifts them.
        /// </summary>
        private void drostatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.drostatus.SelectedValue == "2")
            {
                this.dgData.Columns[17].Visible = false;
                this.dgData.Columns[18].Visible = true;
                this.ApproveAllButton.Visible = false;
            }
            else
            {
                this.dgData.Columns[17].Visible = true;
                this.dgData.Columns[18].Visible = false;
                this.ApproveAllButton.Visible = true;
            }
            this.BindData();
        }

        /// <summary>
        /// Cells[0] must hold the row's xh, which keys every statement here. sftg becomes '2'; with
        /// ApproveAllCheck ticked, any py_ktbg row for that xh is deleted before one dated today
        /// (yyyy-MM-dd) is inserted in the same batch, so re-approving does not add a second row
        /// through this path.
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xw_lwktbgsqb set sftg='2' where xh='" + SqlEscape(e.Item.Cells[0].Text) + "'");
            if (this.ApproveAllCheck.Checked)
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from py_ktbg where xh='" + SqlEscape(e.Item.Cells[0].Text) + "'  insert into py_ktbg values('" + SqlEscape(e.Item.Cells[0].Text) + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "')");
            this.BindData();
        }

        /// <summary>
        /// Re-runs BuildSQL instead of reading dgData.Items, so every matching row on every page is
        /// approved, each with its own statements. With the box ticked each xh also gets its
        /// py_ktbg row replaced by one dated today; BindData then shows the refreshed list.
        /// </summary>
        private void btnqbshtg_Click(object sender, EventArgs e)
        {
            int num;
            DataTable dtAll = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0];
            if (this.ApproveAllCheck.Checked)
            {
                for (num = 0; num < dtAll.Rows.Count; num++)
                {
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xw_lwktbgsqb set sftg='2' where xh='" + SqlEscape(dtAll.Rows[num]["xh"].ToString()) + "'");
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from py_ktbg where xh='" + SqlEscape(dtAll.Rows[num]["xh"].ToString()) + "' insert into py_ktbg values('" + SqlEscape(dtAll.Rows[num]["xh"].ToString()) + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "')");
                }
            }
            else
            {
                for (num = 0; num < dtAll.Rows.Count; num++)
                {
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xw_lwktbgsqb set sftg='2' where xh='" + SqlEscape(dtAll.Rows[num]["xh"].ToString()) + "'");
                }
            }
            this.BindData();
        }

        /// <summary>
        /// Swaps the confirm prompts on the approve-all button and on each current grid row's
        /// LinkButton1 to match the new checkbox state. Attributes.Clear removes the previous
        /// onclick first, and with it any other attribute on those buttons.
        /// </summary>
        private void chkkt_CheckedChanged(object sender, EventArgs e)
        {
            int num;
            if (this.ApproveAllCheck.Checked)
            {
                this.ApproveAllButton.Attributes.Clear();
                this.ApproveAllButton.Attributes.Add("onclick", "return confirm('是否确定全部审核通过，审核通过后系统立即开题，确定吗？')");
                for (num = 0; num < this.dgData.Items.Count; num++)
                {
                    LinkButton button = (LinkButton) this.dgData.Items[num].FindControl("LinkButton1");
                    button.Attributes.Clear();
                    button.Attributes.Add("onclick", "return confirm('是否确定审核通过，审核通过后系统立即开题，确定吗？')");
                }
            }
            else
            {
                this.ApproveAllButton.Attributes.Clear();
                this.ApproveAllButton.Attributes.Add("onclick", "return confirm('是否确定全部审核通过，确定吗？')");
                for (num = 0; num < this.dgData.Items.Count; num++)
                {
                    LinkButton button2 = (LinkButton) this.dgData.Items[num].FindControl("LinkButton1");
                    button2.Attributes.Clear();
                    button2.Attributes.Add("onclick", "return confirm('是否确定审核通过，确定吗？')");
                }
            }
        }

        /// <summary>
        /// The pager's page index is already one-based, matching what BindData assigns back to
        /// pager.CurrentPageIndex, so it is stored as is.
        /// </summary>
        private void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            this.Session["ktbhktjgsh_tdxlspage"] = e.NewPageIndex;
            this.BindData();
        }

        /// <summary>
        /// Nothing is deleted: the row's sftg is set back to '1', keyed by the xh in Cells[0], and
        /// py_ktbg is left untouched.
        /// </summary>
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xw_lwktbgsqb set sftg='1' where xh='" + SqlEscape(e.Item.Cells[0].Text) + "'");
            this.BindData();
        }
    }
}
